/*
 * Builds one stage button for every tenth stage up to the maximum and refreshes them each time the
 * panel opens; closing the panel refreshes the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ui_mode : MonoBehaviour {

    public GameObject pre_bt_stage;
    public Transform box_bt_stage;

    List<bt_mode_rankGame> ar_bt_stage = new List<bt_mode_rankGame>();

    private void Awake()
    {
        for (int i = 0; i < box_bt_stage.childCount; i++)
        {
            Destroy(box_bt_stage.GetChild(i).gameObject);
        }
        for (int i = 0; i <= game.instance.maxStage; i++)
        {
            // Example: maxStage 35 yields buttons 10, 20 and 30; maxStage 39 also yields 40,
            // because i runs up to maxStage inclusive.
            if ((i + 1) % 10 == 0)
            {
                GameObject gbj = Instantiate(pre_bt_stage, box_bt_stage);
                bt_mode_rankGame bt = gbj.GetComponent<bt_mode_rankGame>();
                bt.n = i + 1;
                ar_bt_stage.Add(bt);
            }
        }
    }
    private void OnEnable()
    {
        check();
    }
    private void OnDisable()
    {
        ui_main.instance.check();
    }

    void check()
    {
        for (int i = 0; i < ar_bt_stage.Count; i++)
        {
            ar_bt_stage[i].check();
        }
    }
}
