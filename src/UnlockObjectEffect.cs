/*
 * Plays a reveal for an unlocked or viewed item: a white flash fades out while the item container
 * spins and then settles. UnlockObject and UnlockColor set the sprites and type label; Effect then
 * resets the rotation, restores the spin speed and starts FlashWhite, while Update drives the spin
 * from the shared speed and isColor fields. After the fade, FlashWhite plays a sound, writes the
 * item name and shows the OK button. At start the class also compares its own progress key with
 * BossLevelKill to reveal an upgrade earned from a boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockObjectEffect : MonoBehaviour
{
	private static UnlockObjectEffect _instance;

	public static UnlockObjectEffect Instance { get { return _instance; } }
	public GameObject OKButton;
	public GameObject objectContainer;
	public GameObject unlockedObjectContainer;
	public GameObject unlockedColorShipContainer;
	public Text objectType;
	public Image objectImage;
	public Image colorShipImage;
	public Text objectName;
	public Image flashWhite;
	public float speed;
	private float startSpeed;
	private bool isUnlock;
	private bool isColor;
	public GameObject rotatorPos;
	private Sprite currentSprite;
	private Sprite currentcolorShipSprite;
	public GameObject unlockTxt;
	private int bossLevelKillUnlock;

	/// <summary>
	/// Keeps the first instance as the one Instance returns and destroys any later copy.
	/// </summary>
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
		// Keeps the inspector value so each reveal restarts the spin from it.
		startSpeed = speed;

		if (!PlayerPrefs.HasKey("BossLevelKillUnlock"))
		{
			PlayerPrefs.SetInt("BossLevelKillUnlock", 0);
			bossLevelKillUnlock = 0;
		}
		else
		{
			bossLevelKillUnlock = PlayerPrefs.GetInt("BossLevelKillUnlock");
		}

		UpgradeUnlocked();
	}

	private void Update()
	{
		if (isUnlock)
		{
			// speed -= deltaTime * speed scales speed by (1 - deltaTime) each frame, so at 60
			// frames a second it loses about 1.7% per frame until it reaches 5.
			if (speed > 5)
			{
				speed -= Time.deltaTime * speed;
				unlockedObjectContainer.transform.localEulerAngles -= new Vector3(0, speed, -speed);

				if (isColor)
				{
					unlockedColorShipContainer.transform.localEulerAngles -= new Vector3(0, speed, -speed);
				}
			}
		}

		// Once the spin has slowed to 5 or less, the containers ease toward rotatorPos's rotation
		// by a factor of twice deltaTime each frame.
		if (speed <= 5)
		{
			unlockedObjectContainer.transform.localRotation = Quaternion.Lerp(
				unlockedObjectContainer.transform.localRotation,
				rotatorPos.transform.localRotation, Time.deltaTime * 2);

			if (isColor)
			{
				unlockedColorShipContainer.transform.localRotation = Quaternion.Lerp(
					unlockedColorShipContainer.transform.localRotation,
					rotatorPos.transform.localRotation, Time.deltaTime * 2);
			}
		}
	}

	public void UpgradeUnlocked()
	{
		StartCoroutine(UpgradeUnlockCo());
	}

	IEnumerator UpgradeUnlockCo()
	{
		yield return new WaitForEndOfFrame();

		// Reveals at most one upgrade per call: with BossLevelKillUnlock 0 and BossLevelKill 2, it
		// shows upgrades[1] and stores 1, leaving upgrades[2] for the next call. The counter is
		// raised before FlashWhite reads upgrades[bossLevelKillUnlock], so the name matches the
		// image shown.
		if (bossLevelKillUnlock < PlayerPrefs.GetInt("BossLevelKill"))
		{
			UnlockObject(3, UpgradeManager.Instance.upgrades[bossLevelKillUnlock + 1].upgradeImage, true);
			bossLevelKillUnlock++;
			PlayerPrefs.SetInt("BossLevelKillUnlock", bossLevelKillUnlock);
		}
	}

	/// <summary>
	/// Type codes 0 to 3 give the ship, planet, music and upgrade labels; any other code keeps the
	/// previous label. isNew selects the unlock banner and, later, the select or locked sound.
	/// </summary>
	public void UnlockObject(int objectTypeI, Sprite objectSpriteI, bool isNew)
	{
		if (isNew)
		{
			unlockTxt.SetActive(true);
		}
		else
		{
			unlockTxt.SetActive(false);
		}
		objectContainer.SetActive(true);
		unlockedColorShipContainer.SetActive(false);
		currentSprite = objectSpriteI;
		isColor = false;

		if (LanguageManager.Instance.language == 0)
		{
			if (objectTypeI == 0)
			{
				objectType.text = "Ship";
			}

			if (objectTypeI == 1)
			{
				objectType.text = "Planet";
			}

			if (objectTypeI == 2)
			{
				objectType.text = "Music";
			}

			if (objectTypeI == 3)
			{
				objectType.text = "Upgrade";
			}
		}

		if (LanguageManager.Instance.language == 1)
		{
			if (objectTypeI == 0)
			{
				objectType.text = "Vaisseau";
			}

			if (objectTypeI == 1)
			{
				objectType.text = "Planète";
			}

			if (objectTypeI == 2)
			{
				objectType.text = "Musique";
			}

			if (objectTypeI == 3)
			{
				objectType.text = "Amélioration";
			}
		}

		Effect(objectTypeI, isNew);
	}

	public void UnlockColor(Sprite colorImageI, Sprite shipImageI, bool isNew)
	{
		if (isNew)
		{
			unlockTxt.SetActive(true);
		}
		else
		{
			unlockTxt.SetActive(false);
		}
		objectContainer.SetActive(true);
		unlockedColorShipContainer.SetActive(true);
		currentSprite = colorImageI;
		currentcolorShipSprite = shipImageI;
		isColor = true;

		if (LanguageManager.Instance.language == 0)
		{
			objectType.text = "Color";
		}

		if (LanguageManager.Instance.language == 1)
		{
			objectType.text = "Couleur";
		}

		colorShipImage.sprite = shipImageI;
		// Code 4 goes only to Effect; since isColor is set, FlashWhite names the item from the
		// ship sprite.
		Effect(4, isNew);
	}

	private void Effect(int objectTypeI, bool isNew)
	{
		StartCoroutine(FlashWhite(objectTypeI, isNew));

		// The OK button stays hidden until FlashWhite finishes.
		OKButton.SetActive(false);
		unlockedObjectContainer.transform.localEulerAngles = Vector3.zero;
		unlockedColorShipContainer.transform.localEulerAngles = Vector3.zero;
		objectImage.sprite = currentSprite;
		colorShipImage.sprite = currentcolorShipSprite;
		objectName.text = "";
		speed = startSpeed;
		isUnlock = true;
	}

	IEnumerator FlashWhite(int objectTypeI, bool isNew)
	{
		Color flash = flashWhite.color;
		flash.a = 1;
		flashWhite.color = flash;
		yield return new WaitForSecondsRealtime(0.5f);

		// Alpha drops by 0.02 every 0.05 s, about 50 steps or 2.5 s, between two half-second
		// pauses in unscaled time.
		while (flash.a > 0)
		{
			flash.a -= 0.02f;
			flashWhite.color = flash;
			yield return new WaitForSecondsRealtime(0.05f);
		}
		yield return new WaitForSecondsRealtime(0.5f);

		if (isNew)
		{
			SoundManager.Instance.PlaySelectSound();
		}
		else
		{
			SoundManager.Instance.PlayLockedSound();
		}

		// Upgrades take their localized name from the list; other items use the sprite's asset
		// name.
		if (objectTypeI == 3)
		{
			if (LanguageManager.Instance.language == 0)
			{
				objectName.text = UpgradeManager.Instance.upgrades[bossLevelKillUnlock].upgradeNameEn;
			}

			if (LanguageManager.Instance.language == 1)
			{
				objectName.text = UpgradeManager.Instance.upgrades[bossLevelKillUnlock].upgradeNameFr;
			}
		}
		else if (isColor)
		{
			objectName.text = currentcolorShipSprite.name;
		}
		else
		{
			objectName.text = currentSprite.name;
		}

		OKButton.SetActive(true);
	}
}
