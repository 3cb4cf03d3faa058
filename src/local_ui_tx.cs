/*
 * Fills the attached Text with the localized string for code on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class local_ui_tx : MonoBehaviour
{
    private Text tx;
    public string code;

    void Awake()
    {
        tx = GetComponent<Text>();
        tx.text = localStr.getStr(code);
    }
}
