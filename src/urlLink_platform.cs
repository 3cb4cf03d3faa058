/*
 * link opens url_android through Application.OpenURL.
 */
using UnityEngine;

public class urlLink_platform : MonoBehaviour {
    public string url_android;
    public string url_ios;

    public void link()
    {
        Application.OpenURL(url_android);
    }
}
