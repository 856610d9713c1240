using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the loading panel while a scene loads in the background.
/// </summary>
public class LoadingSceneAsync : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static LoadingSceneAsync _instance;
    public static LoadingSceneAsync Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public GameObject loadingPanel;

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

    /// <summary>
    /// sceneIndex is a build index: 0 the menu, 2 the game.
    /// </summary>
    public void StartLoadScene(int sceneIndex)
    {
        loadingPanel.SetActive(true);
        StartCoroutine(LoadScene(sceneIndex));
    }

    IEnumerator LoadScene(int sceneIndex)
    {
        yield return SceneManager.LoadSceneAsync(sceneIndex);
    }
}
