/*
 * At Start always removes its object: it destroys the object when bl_destroy is set and otherwise
 * only deactivates it.
 */
using UnityEngine;

public class onlyIOS : MonoBehaviour {
    public bool bl_destroy;
    // Use this for initialization
    void Start () {
        if (bl_destroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
