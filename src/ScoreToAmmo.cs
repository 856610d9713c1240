/*
 * In game mode 3, Start sets the score label to "ammo" for language 0 or "munitions" for language
 * 1; any other case leaves it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreToAmmo : MonoBehaviour
{
    public Text scoreTxt;

    private void Start()
    {
        if (SpawnEnnemi.Instance.currentGamemode == 3)
        {
            if (LanguageManager.Instance.language == 0)
            {
                scoreTxt.text = "ammo";
            }
            else if (LanguageManager.Instance.language == 1)
            {
                scoreTxt.text = "munitions";
            }
        }
    }
}
