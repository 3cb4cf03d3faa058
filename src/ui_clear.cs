/*
 * On enable, shows the time-race objects only in time-race mode and the new-score object only for
 * a new time-race record; next returns the game to the main state.
 */
using UnityEngine;

public class ui_clear : MonoBehaviour {
    public GameObject obj_newScore;
    public GameObject[] ar_timeRaceObj;
    private void OnEnable()
    {
        foreach(GameObject i in ar_timeRaceObj)
        {
            i.SetActive(game.instance.bl_timeRace);
        }
        obj_newScore.SetActive(game.instance.bl_timeRaceNewScore);
    }
	public void next () {
        game.instance.st_game = game.en_game.main;
    }
}
