/*
 * Runs the upgrade shop: one upgrade is shown at a time, the player picks a quantity, and owned
 * counts are kept in ownNb and saved in PlayerPrefs under each upgrade's English name. Start loads
 * or seeds those counts and the BossLevelKill gate, then calls SetMenu once the first frame ends.
 * Next, Previous, More and Less change the index or quantity and then call SetMenu, which works
 * out the price and bonus that Buy spends. A finished rewarded video grants one unit of the
 * current upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
	private static UpgradeManager _instance;

	public static UpgradeManager Instance { get { return _instance; } }
	public List<Upgrade> upgrades = new List<Upgrade>();
	public Image upgradeImage;
	public Text upgradeEffectTxt;
	public Text upgradeNameTxt;
	public Text buyNbTxt;
	public Text priceNbTxt;
	public Text ownNbTxt;
	public Text unlockTxt;
	public GameObject buyContent;
	private int reducWinNb;
	public int reducPalier = 10;
	private int currentUpgradeIndex;
	private int buyObjectNb;
	private int price;
	private int bossLevelKill;
	/// <summary>
	/// One owned count per upgrade, in the same order as upgrades.
	/// </summary>
	private List<int> ownNb = new List<int>();

	private void Awake()
	{
		if (_instance == null)
			_instance = this;
		else
		{
			Destroy(transform.gameObject);
			return;
		}
	}

	void Start()
	{
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID");

		if (!PlayerPrefs.HasKey("BossLevelKill"))
		{
			PlayerPrefs.SetInt("BossLevelKill", 0);
			bossLevelKill = 0;
		}
		else
		{
			bossLevelKill = PlayerPrefs.GetInt("BossLevelKill");
		}

		unlockTxt.text = "";

		for (int i = 0; i < upgrades.Count; i++)
		{
			// The English name is the save key, so two upgrades sharing a name would share one
			// count.
			if (PlayerPrefs.HasKey(upgrades[i].upgradeNameEn))
			{
				ownNb.Add(PlayerPrefs.GetInt(upgrades[i].upgradeNameEn));
			}
			else
			{
				PlayerPrefs.SetInt(upgrades[i].upgradeNameEn, 0);
				ownNb.Add(PlayerPrefs.GetInt(upgrades[i].upgradeNameEn));
			}
		}

		StartCoroutine(StartSetMenu());
	}

	IEnumerator StartSetMenu()
	{
		yield return new WaitForEndOfFrame();
		SetMenu();
	}

	public void SetMenu()
	{
		// Upgrades above the highest boss level killed stay locked: with BossLevelKill 1, indexes
		// 0 and 1 can be bought and index 2 asks for boss level 2. bossLevelKill is read only in
		// Start.
		if (currentUpgradeIndex > bossLevelKill)
		{
			if (LanguageManager.Instance.language == 0)
			{
				unlockTxt.text = "You need to kill boss level " + currentUpgradeIndex + " to unlock this item !";
			}
			if (LanguageManager.Instance.language == 1)
			{
				unlockTxt.text = "Vous devez triompher du boss niveau " + currentUpgradeIndex + " pour débloquer cet objet !";
			}

			ownNbTxt.text = string.Empty + ownNb[currentUpgradeIndex];
			buyContent.SetActive(false);
		}
		else
		{
			unlockTxt.text = "";
			buyContent.SetActive(true);
			buyNbTxt.text = string.Empty + buyObjectNb;
			// Price counts only the units paid for; bonus units are free.
			price = buyObjectNb * upgrades[currentUpgradeIndex].upgradePrice;

			// Bonus units start at reducPalier; from 10 on, the bonus is half the quantity,
			// rounded down by the int division, so buying 15 adds 7 free at the price of 15.
			if (buyObjectNb >= reducPalier)
			{
				float perWin = buyObjectNb / 3;
				if (buyObjectNb >= 10)
				{
					perWin = buyObjectNb / 2;
				}
				int winNb = Mathf.FloorToInt(perWin);

				if (winNb > 0)
				{
					if (LanguageManager.Instance.language == 0)
					{
						buyNbTxt.text = string.Empty + buyObjectNb + " + " + winNb + " Free";
					}
					if (LanguageManager.Instance.language == 1)
					{
						buyNbTxt.text = string.Empty + buyObjectNb + " + " + winNb + " offert";
					}
					reducWinNb = winNb;
				}
			}
			else
			{
				buyNbTxt.text = string.Empty + buyObjectNb;
				reducWinNb = 0;
			}

			if (buyObjectNb < reducPalier)
			{
				buyNbTxt.text = string.Empty + buyObjectNb;
			}

			priceNbTxt.text = string.Empty + price;
			ownNbTxt.text = string.Empty + ownNb[currentUpgradeIndex];
		}

		upgradeImage.sprite = upgrades[currentUpgradeIndex].upgradeImage;

		if (LanguageManager.Instance.language == 0)
		{
			upgradeEffectTxt.text = upgrades[currentUpgradeIndex].upgradeEffectEn;
			upgradeNameTxt.text = upgrades[currentUpgradeIndex].upgradeNameEn;
		}
		if (LanguageManager.Instance.language == 1)
		{
			upgradeEffectTxt.text = upgrades[currentUpgradeIndex].upgradeEffectFr;
			upgradeNameTxt.text = upgrades[currentUpgradeIndex].upgradeNameFr;
		}
	}

	/// <summary>
	/// Changing upgrade resets the chosen quantity to 0 and wraps at both ends.
	/// </summary>
	public void Next()
	{
		currentUpgradeIndex += 1;
		buyObjectNb = 0;
		if (currentUpgradeIndex >= upgrades.Count)
		{
			currentUpgradeIndex = 0;
		}
		SetMenu();
	}

	public void Previous()
	{
		currentUpgradeIndex -= 1;
		buyObjectNb = 0;
		if (currentUpgradeIndex < 0)
		{
			currentUpgradeIndex = upgrades.Count - 1;
		}
		SetMenu();
	}

	public void More()
	{
		buyObjectNb += 1;
		SetMenu();
	}

	public void Less()
	{
		buyObjectNb -= 1;
		if (buyObjectNb < 0)
		{
			buyObjectNb = 0;
		}
		SetMenu();
	}

	public void Buy()
	{
		// A zero quantity does nothing; otherwise the whole price must be affordable, or only the
		// locked sound plays.
		if (buyObjectNb != 0)
		{
			if (CustomizeMenu.Instance.diamondAmount >= price)
			{
				CustomizeMenu.Instance.RemoveDiamond(price);
				// Adds both the paid quantity and the bonus from the last SetMenu, then saves the
				// new total.
				ownNb[currentUpgradeIndex] += buyObjectNb + reducWinNb;
				PlayerPrefs.SetInt(upgrades[currentUpgradeIndex].upgradeNameEn, ownNb[currentUpgradeIndex]);
				SoundManager.Instance.PlayBuySound();
				SetMenu();
			}
			else
			{
				SoundManager.Instance.PlayLockedSound();
			}
		}
	}

	public void RequestAddToUpgrade()
	{
		UnityEngine.Advertisements.ShowOptions so = new UnityEngine.Advertisements.ShowOptions();
		so.resultCallback = AddToUpgrade;
		UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", so);
	}

	/// <summary>
	/// Called by the ad service with the outcome; only Finished grants one unit and raises the
	/// AddSee counter that the stats menu displays.
	/// </summary>
	public void AddToUpgrade(UnityEngine.Advertisements.ShowResult sr)
	{
		if (sr == UnityEngine.Advertisements.ShowResult.Finished)
		{
			PlayerPrefs.SetInt("AddSee", PlayerPrefs.GetInt("AddSee") + 1);
			ownNb[currentUpgradeIndex]++;
			PlayerPrefs.SetInt(upgrades[currentUpgradeIndex].upgradeNameEn, ownNb[currentUpgradeIndex]);
			SoundManager.Instance.PlayBuySound();
			SetMenu();
		}
		else
		{
			AddError.Instance.PrintError();
		}
	}
}
