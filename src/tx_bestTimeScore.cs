/*
 * Each frame writes the best time with two decimals and an s, such as 12.50s, or writes ---- when
 * the best time is below 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class tx_bestTimeScore : MonoBehaviour {
    Text tx;
    void Awake()
    {
        tx = GetComponent<Text>();
    }
    void Update()
    {
        if (game.instance.bestTimeScore < 1)
        {
            tx.text = "----";
        }
        else
        {
            tx.text = game.instance.bestTimeScore.ToString("F2")+"s";
        }
    }
}
