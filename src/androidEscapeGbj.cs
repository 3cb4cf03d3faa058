/*
 * Deactivates its own object on Escape when it is on top of ar_focus, and deactivating removes it
 * from the stack through OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public class androidEscapeGbj : androidEscapeBase
{

    private void OnEnable()
    {
        ar_focus.Add(this.gameObject);
    }

    private void OnDisable()
    {
        ar_focus.Remove(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && escapeFrame != Time.frameCount)
        {
            if (ar_focus[ar_focus.Count - 1] == this.gameObject)
            {
                // Must come before SetActive(false), because OnDisable hands the top to another
                // entry that would otherwise take the same key press.
                escapeFrame = Time.frameCount;
                this.gameObject.SetActive(false);
            }
        }
    }
}
