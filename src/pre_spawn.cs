/*
 * In Awake, spawns pre from the Pooly pool at this object's position and rotation. The parent is
 * picked in this order: parent if it is set, else target's parent, else this object's own parent.
 */
using UnityEngine;

public class pre_spawn : MonoBehaviour {
    public Transform pre;
    public Transform parent;
    public Transform target;

    void Awake()
    {
        if (parent != null)
        {
            Ez.Pooly.Pooly.Spawn(pre, transform.position, transform.rotation, parent);
        }
        else if(target != null)
        {
            Ez.Pooly.Pooly.Spawn(pre, transform.position, transform.rotation, target.parent);
        }
        else
        {
            Ez.Pooly.Pooly.Spawn(pre, transform.position, transform.rotation, transform.parent);
        }
    }
}
