using System.Collections.Generic;
using UnityEngine;

public class androidEscapeBase : MonoBehaviour {
    /// <summary>
    /// Shared focus stack: the newest enabled entry handles Escape; being static, it outlives scene
    /// loads.
    /// </summary>
    public static List<GameObject> ar_focus = new List<GameObject>();
    /// <summary>
    /// The frame whose Escape press closed the top entry, so the entry left on top does not take
    /// the same press.
    /// </summary>
    protected static int escapeFrame = -1;

}
