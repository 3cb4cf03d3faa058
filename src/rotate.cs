/*
 * Spins the object by rot times speed times 100 degrees per second; for example, (0,1,0) at speed
 * 1 gives 100° about Y.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
    public Vector3 rot;
    public  float speed = 1;
    void Update () {
        transform.Rotate(rot * Time.deltaTime * speed * 100);
	}
}
