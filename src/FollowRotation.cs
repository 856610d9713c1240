using UnityEngine;

/// <summary>
/// Eases the chosen local Euler angles toward the target's by rotSpeed each frame.
/// </summary>
public class FollowRotation : MonoBehaviour {

    public GameObject objectToFollow;

    Vector3 rot;

    public float rotSpeed;


    public bool x;
    public bool y;
    public bool z;
    // Update is called once per frame
    void Update () {
        // Angles are lerped the short way, so 350 toward 10 passes through 0.
        rot = this.transform.localEulerAngles;
        if(x)
            rot.x = Mathf.LerpAngle(rot.x, objectToFollow.transform.localEulerAngles.x, rotSpeed);
        if(y)
            rot.y = Mathf.LerpAngle(rot.y, objectToFollow.transform.localEulerAngles.y, rotSpeed);
        if(z)
            rot.z = Mathf.LerpAngle(rot.z, objectToFollow.transform.localEulerAngles.z, rotSpeed);
        this.transform.localEulerAngles = rot;
    }
}
