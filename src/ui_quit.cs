/*
 * Quits the application when quit is called, for example from a button.
 */
using UnityEngine;

public class ui_quit : MonoBehaviour {
    public void quit()
    {
        Application.Quit();
    }
}
