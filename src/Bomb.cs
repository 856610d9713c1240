/*
 * Tracks the player's bomb stock, clamped to 0–3, and mirrors it on three icon objects and a bomb
 * button. Bombs fire from the Space key or BombExplosion, which calls Shoot.Bomb on the same
 * GameObject. After each use a refill animation on the button blocks clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bomb : MonoBehaviour
{
    private static Bomb _instance;

    public static Bomb Instance
    {
        get
        {
            return _instance;
        }
    }

    public List<GameObject> bombs = new List<GameObject>();
    [HideInInspector]
    public int currentBomb; 
    public int startBomb;
    public GameObject bombButton;
    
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

    private void Start()
    {
        
        // In game mode 1 the -3 below passes through the 0–3 clamp, so a startBomb of 3 or less
        // leaves the player with no bombs.
        currentBomb = startBomb;
        SetBombContainer();
        if(SpawnEnnemi.Instance.currentGamemode == 1)
        {
            SetBombAmount(-3);
            
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            BombExplosion();
        }
    }

    

    public void BombExplosion()
    {
        if(currentBomb > 0)
        {
            // Counts lifetime bomb uses in PlayerPrefs. GetInt returns 0 for a missing key, so the
            // first use stores 1.
            PlayerPrefs.SetInt("BombeCount", PlayerPrefs.GetInt("BombeCount") + 1);

            SetBombAmount(-1);
            if (ActiveVibrations.Instance.vibrate)
            {
                Vibration.Vibrate(500);
            }
            
            GetComponent<Shoot>().Bomb();

            StartCoroutine(BombDelay());
        }
        
    }

    /// <summary>
    /// Disables the button and refills its image over 25 steps of 0.04 every 0.1 s, reaching a fill
    /// of 1.0 after about 2.5 s before clicks work again.
    /// </summary>
    IEnumerator BombDelay()
    {
        bombButton.GetComponent<Button>().interactable = false;
        bombButton.GetComponent<Image>().fillAmount = 0;
        for (int i = 0; i < 25; i++)
        {
            bombButton.GetComponent<Image>().fillAmount += 0.04f;
            yield return new WaitForSeconds(0.1f);
        }
        
        bombButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Adds a signed amount, then clamps to 0..3. For example, 2 + 5 gives 3 and 1 - 3 gives 0, and
    /// a count of 0 hides the button.
    /// </summary>
    public void SetBombAmount(int amount)
    {
        currentBomb += amount;

        if(currentBomb > 3)
        {
            currentBomb = 3;
        }
        if(currentBomb < 0)
        {
            currentBomb = 0;
        }
        if(currentBomb == 0)
        {
            bombButton.SetActive(false);
        }
        else
        {
           bombButton.SetActive(true);
        }
        
        SetBombContainer();
    }

    public void SetBombContainer()
    {
        // Icon i is shown when i is below currentBomb, so a count of 2 shows bombs[0] and bombs[1]
        // and hides bombs[2]. The list needs at least three entries.
        for(int i = 0; i < 3; i++)
        {
            if(currentBomb-1 >= i)
            {
                if (bombs[i])
                {
                    bombs[i].SetActive(true);
                }
            }
            else
            {
                if (bombs[i])
                {
                    bombs[i].SetActive(false);
                }
            }
        }

        if (bombButton)
        {
            if (currentBomb <= 0)
            {
                bombButton.SetActive(false);
            }
            else
            {
                bombButton.SetActive(true);
            }
        }


    }
}
