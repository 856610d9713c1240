/*
 * Spins its object each frame by speed degrees per second about each local axis whose flag is set,
 * forward when plus is set and backward otherwise.
 */
using UnityEngine;

public class SimpleRotator : MonoBehaviour
{
    public float speed;
    public bool y;
    public bool z;
    public bool x;
    public bool plus;

    void Update()
    {
        // Example: speed 90 at 60 frames per second turns each enabled axis by 1.5 degrees a
        // frame. All enabled axes share one direction.
        Vector3 rotation = transform.localEulerAngles;

        if(x)
        {
            if (plus)
            {
                rotation.x += speed * Time.deltaTime;
            }
            else
            {
                rotation.x -= speed * Time.deltaTime;
            }
        }
        
        if(y)
        {
            if(plus)
            {
                rotation.y += speed * Time.deltaTime;
            }else
            {
                rotation.y -= speed * Time.deltaTime;
            }
            
        }

        if (z)
        {
            if (plus)
            {
                rotation.z += speed * Time.deltaTime;
            }
            else
            {
                rotation.z -= speed * Time.deltaTime;
            }
        }

        transform.localEulerAngles = rotation;
    }
}
