/*
 * An object that orbits its parent and, once bullets bring its life to zero, scatters points and
 * destroys itself.
 */
using UnityEngine;

public class FollowerSmall : MonoBehaviour
{
    #region Fields
    public int life;
    public int nbPointInstancied;
    public GameObject point;
    public GameObject parent;
    #endregion

    #region Methods
    void Update()
    {
        // Turns 10 degrees about world z every frame, so its speed depends on the frame rate.
        gameObject.transform.RotateAround(parent.transform.position, Vector3.forward, 10);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerBullet")
        {
            life--;

            // Death needs life to hit exactly 0, so a starting life of 0 or less never triggers
            // it.
            if (life == 0)
            {
                for (int i = 0; i < nbPointInstancied; i++)
                {
                    Instantiate(point, transform.position + (UnityEngine.Random.insideUnitSphere / 1.5f), Quaternion.identity);
                }
                other.gameObject.SetActive(false);
                Destroy(this.gameObject);
            }
        }
    }
    #endregion
}
