/*
 * Each frame writes the running time score with two decimals and an s suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class tx_currentTimeScore : MonoBehaviour {
    Text tx;
    void Awake()
    {
        tx = GetComponent<Text>();
    }
    void Update()
    {
        tx.text = game.instance.timeScore.ToString("F2")+"s";
    }
}
