/*
 * Pushes gbj_quit, not its own object, onto ar_focus while enabled, and activates gbj_quit on
 * Escape when gbj_quit is the top entry, so only when nothing newer is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class androidEscapeQuitOpen : androidEscapeBase {

    public GameObject gbj_quit;
    private void OnEnable()
    {
        ar_focus.Add(gbj_quit);
    }

    private void OnDisable()
    {
        ar_focus.Remove(gbj_quit);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && escapeFrame != Time.frameCount)
        {
            if (ar_focus[ar_focus.Count - 1] == gbj_quit)
            {
                gbj_quit.SetActive(true);
            }
        }
    }
}
