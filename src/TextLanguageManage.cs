/*
 * Sets this object's Text component to en when the saved Language is 0 and to fr when it is 1,
 * leaving it untouched otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLanguageManage : MonoBehaviour
{
	public string fr;
	public string en;

	void Start()
	{
		if (PlayerPrefs.HasKey("Language"))
		{
			if (PlayerPrefs.GetInt("Language") == 0)
			{
				this.gameObject.GetComponent<Text>().text = en;
			}

			if (PlayerPrefs.GetInt("Language") == 1)
			{
				this.gameObject.GetComponent<Text>().text = fr;
			}
		}
	}
}
