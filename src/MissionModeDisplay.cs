using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the notice of a mission that earned a free game mode play, then hides it.
/// </summary>
public class MissionModeDisplay : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static MissionModeDisplay _instance;
    public static MissionModeDisplay Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public GameObject rushMission;
    public GameObject bossMission;
    public GameObject massMission;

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

    public void ActiveRushMission()
    {
        StartCoroutine(MissionCo(rushMission));
    }

    public void ActiveBossMission()
    {
        StartCoroutine(MissionCo(bossMission));
    }

    public void ActiveMassMission()
    {
        StartCoroutine(MissionCo(massMission));
    }

    IEnumerator MissionCo(GameObject mission)
    {
        mission.SetActive(true);

        // Realtime wait, so the notice still hides while Time.timeScale is 0 or 0.1.
        yield return new WaitForSecondsRealtime(3f);

        mission.SetActive(false);
    }
}
