/*
 * Cycles a shot-rate setting through levels 1, 2 and 3 on each ChangeSpeed call. Each level shows
 * its own pattern of the shot1 to shot3 markers and writes a delay to gamemode3Speed on the Shoot
 * found by the Shooter tag. Level 1 is 0.2 seconds with spawnAmmu on; levels 2 and 3 are 0.1 and
 * 0.05 with it off. The first call also shows conseilTxt for five seconds.
 */
using System.Collections;
using UnityEngine;

public class SpeedShotButton : MonoBehaviour
{
    private static SpeedShotButton _instance;

    public int speed = 1;
    public bool spawnAmmu = true;

    public GameObject shot1;
    public GameObject shot2;
    public GameObject shot3;

    private GameObject shooter;
    private bool seeTab;
    public GameObject conseilTxt;

    public static SpeedShotButton Instance
    { get { return _instance; } }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(transform.gameObject);
            return;
        }
    }

    /// <summary>
    /// Needs a GameObject tagged Shooter that carries Shoot. Resets to level 1 each time the scene
    /// starts.
    /// </summary>
    private void Start()
    {
        speed = 1;
        spawnAmmu = true;
        shot1.SetActive(false);
        shot2.SetActive(true);
        shot3.SetActive(false);
        shooter = GameObject.FindGameObjectWithTag("Shooter");
        shooter.GetComponent<Shoot>().gamemode3Speed = 0.2f;
    }

    public void ChangeSpeed()
    {
        if (!seeTab)
        {
            StartCoroutine(ViewConseil());
            // seeTab limits the hint to one showing per instance.
            seeTab = true;
        }

        speed++;
        // Wraps 3 back to 1, so the levels run 1, 2, 3, 1.
        if (speed == 4)
        {
            speed = 1;
        }

        if (speed == 1)
        {
            spawnAmmu = true;
            shot1.SetActive(false);
            shot2.SetActive(true);
            shot3.SetActive(false);
            shooter.GetComponent<Shoot>().gamemode3Speed = 0.2f;
        }
        else if (speed == 2)
        {
            spawnAmmu = false;
            shot1.SetActive(true);
            shot2.SetActive(false);
            shot3.SetActive(true);
            shooter.GetComponent<Shoot>().gamemode3Speed = 0.1f;
        }
        else if (speed == 3)
        {
            spawnAmmu = false;
            shot1.SetActive(true);
            shot2.SetActive(true);
            shot3.SetActive(true);
            shooter.GetComponent<Shoot>().gamemode3Speed = 0.05f;
        }
    }

    private IEnumerator ViewConseil()
    {
        conseilTxt.SetActive(true);
        yield return new WaitForSeconds(5);
        conseilTxt.SetActive(false);
    }
}
