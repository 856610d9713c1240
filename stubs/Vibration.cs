// Stand-in for the vibration plug-in: a phone's vibration motor. Nothing happens here.
public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
    }
}
