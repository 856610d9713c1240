using UnityEngine;

/// <summary>
/// Keeps the text language in language, 0 English and 1 French, saved under "Language". It is set
/// in Awake so every Start can read it.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static LanguageManager _instance;
    public static LanguageManager Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public int language;

    void Awake()
    {
        //////////SINGLETON///////////////
        if (_instance == null)
            _instance = this;
        else
        {
            Destroy(transform.gameObject);
            return;
        }
        //////////////////////////////////

        // On first run the language follows the system, French or else English, and is saved.
        if (!PlayerPrefs.HasKey("Language"))
        {
            if (Application.systemLanguage == SystemLanguage.French)
            {
                language = 1;
            }
            else
            {
                language = 0;
            }
            PlayerPrefs.SetInt("Language", language);
        }
        else
        {
            language = PlayerPrefs.GetInt("Language");
        }
    }
}
