/*
 * Shows the player's saved statistics as a set of pages that the player steps through in a loop.
 * Start seeds missing PlayerPrefs counters with zero, shows page 0 and labels the previous and
 * next buttons; next and previous move currentMenu with wraparound, then call SetMenus and
 * SetMover in that order. SetText copies the stored counters into their Text fields, passing the
 * integer ones through SetNumber. statsMenus and both title lists are read with the same index, so
 * they must have matching lengths.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatsMenu : MonoBehaviour
{
	public Text previousTxt;
	public Text nextTxt;
	/// <summary>
	/// Index into statsMenus of the page on screen; next and previous keep it between 0 and
	/// statsMenus.Count - 1.
	/// </summary>
	private int currentMenu;

	/// <summary>
	/// Pages of statistics; after SetMenus exactly one is active. Each title list holds one entry
	/// per page at the same index.
	/// </summary>
	public List<GameObject> statsMenus = new List<GameObject>();
	public List<string> statsMenusTitleFr = new List<string>();
	public List<string> statsMenusTitleEn = new List<string>();

	public Text nbParty;
	public Text topScore;
	public Text timeParty;
	public Text timePlay;
	public Text shotCount;
	public Text bombeCount;
	public Text moneyEarn;
	public Text addSee;
	public Text shipUnlock;
	public Text planetUnlock;
	public Text musicUnlock;
	public Text colorUnlock;
	public Text nbLottery;
	public Text redUse;
	public Text pinkUse;
	public Text yellowUse;
	public Text blueUse;
	public Text orangeUse;
	public Text violetUse;
	public Text greenUse;
	public Text redKill;
	public Text pinkKill;
	public Text yellowKill;
	public Text blueKill;
	public Text orangeKill;
	public Text greenKill;
	public Text violetKill;
	public Text whiteKill;
	public Text boss1Kill;
	public Text boss2Kill;
	public Text boss3Kill;
	public Text boss4Kill;
	public Text bestCombo;
	public Text rush;
	public Text rushBonus;
	public Text boss;
	public Text bossGames;
	public Text rushGames;
	public Text massGames;
	public Text massScore;

	public void Start()
	{
		// StatsCreate marks that this block has been written, so it runs once per save and never
		// overwrites counters gathered later.
		if (!PlayerPrefs.HasKey("StatsCreate"))
		{
			PlayerPrefs.SetInt("StatsCreate", 1);
			PlayerPrefs.SetInt("TimeParty", 0);
			PlayerPrefs.SetInt("TimePlay", 0);
			PlayerPrefs.SetInt("ShotCount", 0);
			PlayerPrefs.SetInt("BombeCount", 0);
			PlayerPrefs.SetInt("TimeParty", 0);
			PlayerPrefs.SetInt("MoneyEarn", 0);
			PlayerPrefs.SetInt("AddSee", 0);
			PlayerPrefs.SetInt("ShipUnlockCount", 0);
			PlayerPrefs.SetInt("PlanetUnlockCount", 0);
			PlayerPrefs.SetInt("MusicUnlockCount", 0);
			PlayerPrefs.SetInt("ColorUnlockCount", 0);
			PlayerPrefs.SetInt("NbLotteryPlay", 0);
			PlayerPrefs.SetInt("RedUse", 0);
			PlayerPrefs.SetInt("PinkUse", 0);
			PlayerPrefs.SetInt("YellowUse", 0);
			PlayerPrefs.SetInt("BlueUse", 0);
			PlayerPrefs.SetInt("OrangeUse", 0);
			PlayerPrefs.SetInt("GreenUse", 0);
			PlayerPrefs.SetInt("VioletUse", 0);
			PlayerPrefs.SetInt("RedKill", 0);
			PlayerPrefs.SetInt("PinkKill", 0);
			PlayerPrefs.SetInt("YellowKill", 0);
			PlayerPrefs.SetInt("BlueKill", 0);
			PlayerPrefs.SetInt("OrangeKill", 0);
			PlayerPrefs.SetInt("GreenKill", 0);
			PlayerPrefs.SetInt("VioletKill", 0);
			PlayerPrefs.SetInt("WhiteKill", 0);
			PlayerPrefs.SetInt("Boss1Kill", 0);
			PlayerPrefs.SetInt("Boss2Kill", 0);
			PlayerPrefs.SetInt("Boss3Kill", 0);
			PlayerPrefs.SetInt("Boss4Kill", 0);
			PlayerPrefs.SetFloat("BestCombo", 0);
			PlayerPrefs.SetString("BestComboStr", "0.0");
		}
		// These keys are checked one by one rather than under StatsCreate, so a save that already
		// has StatsCreate but lacks them still gets them seeded.
		if (!PlayerPrefs.HasKey("RushScore")) { PlayerPrefs.SetInt("RushScore", 0); }
		if (!PlayerPrefs.HasKey("RushScoreBonus")) { PlayerPrefs.SetInt("RushScoreBonus", 0); }
		if (!PlayerPrefs.HasKey("BossScore")) { PlayerPrefs.SetInt("BossScore", 0); }
		if (!PlayerPrefs.HasKey("RushGames")) { PlayerPrefs.SetInt("RushGames", 0); }
		if (!PlayerPrefs.HasKey("BossGames")) { PlayerPrefs.SetInt("BossGames", 0); }
		if (!PlayerPrefs.HasKey("MassGames")) { PlayerPrefs.SetInt("MassGames", 0); }
		if (!PlayerPrefs.HasKey("MassScore")) { PlayerPrefs.SetInt("MassScore", 0); }

		// statsMenus must hold at least one page, since SetMenus indexes the chosen element
		// directly.
		currentMenu = 0;
		SetMenus(currentMenu);
		SetMover();
	}

	/// <summary>
	/// Caps display values at 1999999999, so 2100000000 becomes 1999999999; values at or below the
	/// cap, including negatives, are returned unchanged.
	/// </summary>
	public int SetNumber(int nb)
	{
		if (nb > 1999999999)
		{
			nb = 1999999999;
		}
		return nb;
	}

	/// <summary>
	/// Keys not seeded in Start, such as NbParty and PlayerScore0, read as 0 through GetInt when
	/// they are absent.
	/// </summary>
	public void SetText()
	{
		nbParty.text = string.Empty + SetNumber(PlayerPrefs.GetInt("NbParty"));
		topScore.text = string.Empty + SetNumber(PlayerPrefs.GetInt("PlayerScore0"));
		// The division is on ints, so the remainder is dropped before rounding: a stored 119 gives
		// 119 / 60 = 1 and shows 1 min.
		timeParty.text = string.Empty + SetNumber(Mathf.RoundToInt(PlayerPrefs.GetInt("TimeParty") / 60)) + " min";
		timePlay.text = string.Empty + SetNumber(Mathf.RoundToInt(PlayerPrefs.GetInt("TimePlay") / 60)) + " min";
		// The stored value is shown as is with a k suffix; no scaling happens here.
		shotCount.text = string.Empty + SetNumber(PlayerPrefs.GetInt("ShotCount")) + "k";
		bombeCount.text = string.Empty + SetNumber(PlayerPrefs.GetInt("BombeCount"));
		moneyEarn.text = string.Empty + SetNumber(PlayerPrefs.GetInt("MoneyEarn"));
		addSee.text = string.Empty + SetNumber(PlayerPrefs.GetInt("AddSee"));
		shipUnlock.text = string.Empty + SetNumber(PlayerPrefs.GetInt("ShipUnlockCount"));
		planetUnlock.text = string.Empty + SetNumber(PlayerPrefs.GetInt("PlanetUnlockCount"));
		musicUnlock.text = string.Empty + SetNumber(PlayerPrefs.GetInt("MusicUnlockCount"));
		colorUnlock.text = string.Empty + SetNumber(PlayerPrefs.GetInt("ColorUnlockCount"));
		nbLottery.text = string.Empty + SetNumber(PlayerPrefs.GetInt("NbLotteryPlay"));
		redUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("RedUse"));
		pinkUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("PinkUse"));
		yellowUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("YellowUse"));
		blueUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("BlueUse"));
		orangeUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("OrangeUse"));
		greenUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("GreenUse"));
		violetUse.text = string.Empty + SetNumber(PlayerPrefs.GetInt("VioletUse"));
		redKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("RedKill"));
		pinkKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("PinkKill"));
		yellowKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("YellowKill"));
		blueKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("BlueKill"));
		orangeKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("OrangeKill"));
		greenKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("GreenKill"));
		violetKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("VioletKill"));
		whiteKill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("WhiteKill"));
		boss1Kill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("Boss1Kill"));
		boss2Kill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("Boss2Kill"));
		boss3Kill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("Boss3Kill"));
		boss4Kill.text = string.Empty + SetNumber(PlayerPrefs.GetInt("Boss4Kill"));
		// The best combo is kept as a preformatted string, so it bypasses SetNumber and is shown
		// exactly as saved.
		bestCombo.text = string.Empty + PlayerPrefs.GetString("BestComboStr");
		rush.text = string.Empty + SetNumber(PlayerPrefs.GetInt("RushScore"));
		rushBonus.text = string.Empty + SetNumber(PlayerPrefs.GetInt("RushScoreBonus"));
		boss.text = string.Empty + SetNumber(PlayerPrefs.GetInt("BossScore"));
		bossGames.text = string.Empty + SetNumber(PlayerPrefs.GetInt("BossGames"));
		rushGames.text = string.Empty + SetNumber(PlayerPrefs.GetInt("RushGames"));
		massGames.text = string.Empty + SetNumber(PlayerPrefs.GetInt("MassGames"));
		massScore.text = string.Empty + SetNumber(PlayerPrefs.GetInt("MassScore"));
	}
	/// <summary>
	/// Hides every page, then shows the one at active; an index outside the list throws from the
	/// List indexer.
	/// </summary>
	public void SetMenus(int active)
	{
		for (int i = 0; i < statsMenus.Count; i++)
		{
			statsMenus[i].SetActive(false);
		}

		statsMenus[active].SetActive(true);
	}

	/// <summary>
	/// Wraps from the last page back to 0, then refreshes the visible page before the button
	/// labels.
	/// </summary>
	public void next()
	{
		currentMenu += 1;
		if (currentMenu >= statsMenus.Count)
		{
			currentMenu = 0;
		}
		SetMenus(currentMenu);
		SetMover();
	}

	/// <summary>
	/// Wraps from page 0 to the last page.
	/// </summary>
	public void previous()
	{
		currentMenu -= 1;
		if (currentMenu < 0)
		{
			currentMenu = statsMenus.Count - 1;
		}
		SetMenus(currentMenu);
		SetMover();
	}

	/// <summary>
	/// Labels the buttons with the titles of the neighbouring pages, wrapping at both ends: with
	/// three pages and currentMenu 0, next shows title 1 and previous shows title 2.
	/// </summary>
	public void SetMover()
	{
		int next = currentMenu + 1;
		int previousSet = currentMenu - 1;
		if (next >= statsMenus.Count)
		{
			next = 0;
		}
		if (previousSet < 0)
		{
			previousSet = statsMenus.Count - 1;
		}

		// Language 0 picks the English titles and 1 the French; any other value leaves both labels
		// as they were.
		if (LanguageManager.Instance.language == 0)
		{
			nextTxt.text = statsMenusTitleEn[next];
		}
		else if (LanguageManager.Instance.language == 1)
		{
			nextTxt.text = statsMenusTitleFr[next];
		}

		if (LanguageManager.Instance.language == 0)
		{
			previousTxt.text = statsMenusTitleEn[previousSet];
		}
		else if (LanguageManager.Instance.language == 1)
		{
			previousTxt.text = statsMenusTitleFr[previousSet];
		}
	}
}
