/*
 * Exits the application through Application.Quit when QuitApplication is called.
 */
using UnityEngine;

public class QuitApp : MonoBehaviour
{
    public void QuitApplication()
    {
        Application.Quit();
    }
}
