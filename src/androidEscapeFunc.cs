/*
 * Runs the func event on Escape when this object is the newest entry in the shared ar_focus stack;
 * enabling pushes the object and disabling removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class androidEscapeFunc : androidEscapeBase {
    public UnityEvent func;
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
            // The list cannot be empty here, because OnEnable added this object before any Update
            // ran.
            if (ar_focus[ar_focus.Count - 1] == this.gameObject)
            {
                func.Invoke();
            }
        }
    }
}
