// Stand-in for the on-screen joystick plug-in: GetInputDirection() gives the direction that the
// host's input holds (held), zero once let go or while the stick is disabled.
using UnityEngine;

public class LeftJoystick : MonoBehaviour
{
    public static Vector3 held;

    public Vector3 GetInputDirection()
    {
        return enabled ? held : Vector3.zero;
    }
}

public class RightJoystick : MonoBehaviour
{
    public static Vector3 held;

    public Vector3 GetInputDirection()
    {
        return enabled ? held : Vector3.zero;
    }
}
