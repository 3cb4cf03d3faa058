/*
 * In Awake, creates one copy of pre at this object's position with the prefab's own rotation,
 * under parent if it is set, else under this object's parent.
 */
using UnityEngine;
public class pre_instantiate : MonoBehaviour {
    public GameObject pre;
    public Transform parent;
    void Awake()
    {
        if (parent != null)
        {
            Instantiate(pre, transform.position, pre.transform.rotation, parent);
        }
        else
        {
            Instantiate(pre, transform.position, pre.transform.rotation, transform.parent);
        }
    }
}
