/*
 * Opens the configured url through Application.OpenURL when link is called.
 */
using UnityEngine;

public class urlLink : MonoBehaviour {
    public string url;

    public void link()
    {
        Application.OpenURL(url);
    }
}
