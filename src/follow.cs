/*
 * Copies the target's world position onto this object every frame and leaves rotation unchanged.
 */
using UnityEngine;

public class follow : MonoBehaviour {
    public Transform target;
    
    void Update()
    {
        transform.position = target.position;
    }
}
