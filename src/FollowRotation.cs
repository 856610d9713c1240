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
        // Angles are lerped as plain numbers, so 350 toward 10 passes through 180.
        rot = this.transform.localEulerAngles;
        if(x)
            rot.x = Mathf.Lerp(rot.x, objectToFollow.transform.localEulerAngles.x, rotSpeed);
        if(y)
            rot.y = Mathf.Lerp(rot.y, objectToFollow.transform.localEulerAngles.y, rotSpeed);
        if(z)
            rot.z = Mathf.Lerp(rot.z, objectToFollow.transform.localEulerAngles.z, rotSpeed);
        this.transform.localEulerAngles = rot;
    }
}
