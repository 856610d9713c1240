/*
 * Shows the dev log popup once per log version and lets the player page through the entries in
 * either language. Start compares the version number with the DevLogs PlayerPrefs key. The menu
 * opens only when the stored value is lower, and the key is then raised so the menu does not open
 * again. Paging stays within the list bounds and, after each move, shows the text in the matching
 * language and hides Next or Previous at the ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class DevLogs : MonoBehaviour
{
    private int update;
    private int currentUpdate;
    public List<GameObject> frTxt = new List<GameObject>();
    public List<GameObject> enTxt = new List<GameObject>();
    public GameObject next;
    public GameObject previous;
    public List<GameObject> DevLogsMenu = new List<GameObject>();
    public GameObject DevLogMenu;
    // Start is called before the first frame update
    void Start()
    {
        update = 3;
        // Starts on the last entry of DevLogsMenu.
        currentUpdate = DevLogsMenu.Count - 1;
        if (!PlayerPrefs.HasKey("DevLogs"))
        {
            PlayerPrefs.SetInt("DevLogs", 0);
        }
        if (PlayerPrefs.GetInt("DevLogs") < update)
        {
            PlayerPrefs.SetInt("DevLogs", update);
            DevLogMenu.SetActive(true);
            SetButton();
            SetTxt(PlayerPrefs.GetInt("Language"));
        }
        else
        {
            PlayerPrefs.SetInt("DevLogs", update);
        }
    }
    public void ButtonSetTxt()
    {
        SetTxt(LanguageManager.Instance.language);
        SetButton();
    }
    public void Next()
    {
        DevLogsMenu[currentUpdate].SetActive(false);
        currentUpdate++;
        if (currentUpdate >= DevLogsMenu.Count)
        {
            currentUpdate = DevLogsMenu.Count - 1;
        }
        DevLogsMenu[currentUpdate].SetActive(true);
        ButtonSetTxt();
    }
    public void Previous()
    {
        DevLogsMenu[currentUpdate].SetActive(false);
        currentUpdate--;
        if (currentUpdate < 0)
        {
            currentUpdate = 0;
        }
        DevLogsMenu[currentUpdate].SetActive(true);
        ButtonSetTxt();
    }
    public void SetButton()
    {
        if ((currentUpdate + 1) >= DevLogsMenu.Count)
        {
            next.SetActive(false);
        }
        else
        {
            next.SetActive(true);
        }
        if ((currentUpdate - 1) < 0)
        {
            previous.SetActive(false);
        }
        else
        {
            previous.SetActive(true);
        }
    }
    public void SetTxt(int language)
    {
        // Language 0 shows the English text and 1 the French text; any other value changes
        // nothing. frTxt and enTxt use the same indices as DevLogsMenu.
        if (language == 0)
        {
            frTxt[currentUpdate].SetActive(false);
            enTxt[currentUpdate].SetActive(true);
        }
        else if (language == 1)
        {
            enTxt[currentUpdate].SetActive(false);
            frTxt[currentUpdate].SetActive(true);
        }
    }
}
