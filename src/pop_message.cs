/*
 * Singleton popup that shows a message with one or two buttons and passes the pressed button's
 * index to subscribers of the static OnButton event. Callers open the popup and then subscribe. A
 * click takes a copy of the handlers, closes the popup (which clears OnButton), and calls the
 * copied handlers at the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class pop_message : MonoBehaviour {
    public static pop_message instance;
    public GameObject pop;
    public Text tx;
    public GameObject[] ar_bt;
    public Text[] ar_tx_bt;

    public delegate void OnButtonEvent(int n);
    public static event OnButtonEvent OnButton;
    void Awake()
    {
        instance = GetComponent<pop_message>();
        close();
    }
    public void open(string message)
    {
        instance.tx.text = message;
        instance.pop.SetActive(true);
        instance.ar_tx_bt[0].text = localStr.getStr("ok");
        instance.ar_bt[0].SetActive(true);
        instance.ar_bt[1].SetActive(false);

    }
    public void close()
    {
        // Clearing every subscriber here means each open needs fresh subscriptions; Awake also
        // calls close, so the popup starts hidden.
        OnButton = null;
        instance.pop.SetActive(false);
    }
    public void open(string message, string str0)
    {
        instance.tx.text = message;
        instance.pop.SetActive(true);
        instance.ar_tx_bt[0].text = str0;
        instance.ar_bt[0].SetActive(true);
        instance.ar_bt[1].SetActive(false);
    }
    
    public void open(string message, string str0,string str1)
    {
        instance.tx.text = message;
        instance.pop.SetActive(true);
        instance.ar_tx_bt[0].text = str0;
        instance.ar_tx_bt[1].text = str1;
        instance.ar_bt[0].SetActive(true);
        instance.ar_bt[1].SetActive(true);
    }
    
    public void OnClick(int n)
    {
        StartCoroutine(co_OnClick(n));
    }
    IEnumerator co_OnClick(int n)
    {
        // Copied before close() clears OnButton, so a handler that opens a new popup and
        // subscribes again keeps that new subscription.
        OnButtonEvent onButton = OnButton;
        close();
        yield return new WaitForEndOfFrame();
        if (onButton != null)
        {
            onButton(n);
        }
    }
}
