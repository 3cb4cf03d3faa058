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
        // Deactivating removes this entry at once, so a handler now on top whose Update runs later
        // this frame also sees the press.
        ar_focus.Remove(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ar_focus[ar_focus.Count - 1] == this.gameObject)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
