/*
 * At Start, writes the application version into tx, prefixed with ver.
 */
using UnityEngine;
using UnityEngine.UI;

public class tx_version : MonoBehaviour {

    public Text tx;
    // Use this for initialization
    void Start () {
        tx.text = "ver." + Application.version.ToString();
	}
}
