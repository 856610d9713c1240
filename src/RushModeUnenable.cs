/*
 * Hides its object in gamemode 1. On later re-enables, bomb objects refresh the bomb container
 * when Bomb is active; other objects turn themselves off again in gamemode 1.
 */
using UnityEngine;

public class RushModeUnenable : MonoBehaviour
{
    public bool isBomb;
    bool firstActive = true;

    private void Start()
    {
        if(SpawnEnnemi.Instance.currentGamemode == 1)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // The first OnEnable runs before Start, so it is skipped here and only marks that the
        // first activation has happened.
        if (!firstActive)
        {
            if (SpawnEnnemi.Instance.isActiveAndEnabled)
            {
                if (isBomb && Bomb.Instance.isActiveAndEnabled)
                {
                    Bomb.Instance.SetBombContainer();
                }
                else if (SpawnEnnemi.Instance.currentGamemode == 1)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        else
        {
            firstActive = false;
        }


    }
}
