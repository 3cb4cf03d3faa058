using UnityEngine;

public class onlyAndroid : MonoBehaviour {
    public bool bl_destroy;
	// Use this for initialization
	void Start () {
    }
}
