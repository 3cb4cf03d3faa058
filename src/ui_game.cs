/*
 * In-game HUD that shows time-race objects by mode, pauses by setting Time.timeScale to 0 and
 * swapping the pause and resume buttons, and closes the game-over panel when hidden.
 */
using UnityEngine;

public class ui_game : MonoBehaviour {
    public GameObject[] ar_timeRaceObj;
    public GameObject gbj_pause;
    public GameObject gbj_unPause;

    private void OnEnable()
    {
        foreach (GameObject i in ar_timeRaceObj)
        {
            i.SetActive(game.instance.bl_timeRace);
        }

    }
    private void OnDisable()
    {
        ui_manager.close("game/gameOver");
    }
    public void reset()
    {
        game.instance.reset();
    }
    public void quit()
    {
        Application.Quit();
    }
    public void pause()
    {
        sound_manager.ar_instance[0].playOneShot("pause");
        Time.timeScale = 0;
        gbj_pause.SetActive(false);
        gbj_unPause.SetActive(true);


    }
    public void unPause()
    {
        sound_manager.ar_instance[0].playOneShot("pause");
        Time.timeScale = 1;
        gbj_pause.SetActive(true);
        gbj_unPause.SetActive(false);
    }

    /// <summary>
    /// When the app goes to the background, the game pauses unless the game-over panel is open;
    /// returning does nothing, so the player must resume by hand.
    /// </summary>
    void OnApplicationPause(bool bl)
    {
        if (bl)
        {
            if (ui_manager.isOpen("game/gameOver"))
            {

            }
            else
            {
                pause();
            }
        }
        else
        {
        }
    }
    
}
