/*
 * Gates the play button with a rating prompt. Start makes sure the "NbParty" and "LikeApp" keys
 * exist and hides the prompt panel. ClickPlay either shows the panel or loads scene 2 through
 * LoadingSceneAsync, and IsLike stores that the prompt was answered.
 */
using UnityEngine;

public class ClickPlayButton : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static ClickPlayButton _instance;
    
    
    public static ClickPlayButton Instance
    {

        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public GameObject likeTab;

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
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.HasKey("NbParty"))
        {
            PlayerPrefs.SetInt("NbParty", 0);
        }

        if (!PlayerPrefs.HasKey("LikeApp"))
        {
            PlayerPrefs.SetInt("LikeApp", 0);
        }

        likeTab.SetActive(false);
    }

    public void ClickPlay()
    {
        int nbParty = PlayerPrefs.GetInt("NbParty");

        // The prompt shows when the count is 1 or a non-zero multiple of 3, such as 1, 3, 6 or 9,
        // and never for 0, 2, 4 or 5. It is skipped once LikeApp is 1.
        if ((nbParty % 3 == 0 && nbParty != 0 ) || nbParty == 1)
        {
            if (PlayerPrefs.GetInt("LikeApp") == 0)
            {
                likeTab.SetActive(true);
                
            }
            else
            {
                LaunchGame();
            }
        }
        else
        {
            LaunchGame();
        }
        
    }

    public void IsLike()
    {
        PlayerPrefs.SetInt("LikeApp", 1);
    }

    public void LaunchGame()
    {
        SoundManager.Instance.PlayButtonSound();
        LoadingSceneAsync.Instance.StartLoadScene(2);
    }

    /// <summary>
    /// Opens the external store page and then starts the game as well.
    /// </summary>
    public void OpenPlayStore()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Renbevel.OrbitalStrike");
        LaunchGame();
    }

    /// <summary>
    /// Only opens an external page; it changes no setting and loads no scene.
    /// </summary>
    public void OpenPrivacyPolicy()
    {

        Application.OpenURL("http://developer.example/portfolio/orbitalstrikeprivacypolicy");
    }
    
}
