/*
 * Main menu that starts the game on a tap that is not over UI, jumps to a typed stage number, and
 * shows time-race objects by mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ui_main : MonoBehaviour {
    public static ui_main instance;
    public InputField ipf_stage;
    public GameObject[] ar_timeRaceObj;
    private void Awake()
    {
        instance = GetComponent<ui_main>();
    }
    void OnEnable()
    {
        check();
    }
    public void StartGame()
    {
        game.instance.st_game = game.en_game.game;
    }
    public void goStage()
    {
        int currentStage;
        string str_stage = ipf_stage.text;

        // A dot without a minus turns the text into a negative number: 1.5 becomes -15, while -1.5
        // fails to parse and changes nothing.
        if (str_stage.Contains(".") && !str_stage.Contains("-"))
        {
            str_stage = str_stage.Remove(str_stage.IndexOf("."), 1);
            str_stage = "-" + str_stage;
        }

        if(int.TryParse(str_stage, out currentStage))
        {
            game.instance.changeStage(currentStage);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // isPointerOnUI checks only touches, so a mouse click always starts the game.
        if (Input.GetMouseButtonDown(0) && !ui_pointerState.isPointerOnUI)
        {
            game.instance.st_game = game.en_game.game;
        }
    }

    public void check()
    {
        foreach (GameObject i in ar_timeRaceObj)
        {
            i.SetActive(game.instance.bl_timeRace);
        }
    }
}
