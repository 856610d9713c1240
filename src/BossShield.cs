/*
 * Deactivates player bullets that hit it and costs the player one life on contact.
 */
using UnityEngine;

public class BossShield : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerBullet")
        {
            other.gameObject.SetActive(false);
        }
        if (other.tag == "Player")
        {
            LifeDisplay.Instance.ChangeLife(-1);
        }
    }
}
