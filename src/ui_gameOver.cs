/*
 * On enable, shows the revive option when the hero has a saved transform and either lives remain
 * or the revive test flag is set; otherwise it shows restart.
 */
using UnityEngine;

public class ui_gameOver : MonoBehaviour {
    public GameObject s_revive;
    public GameObject s_restart;
    private void OnEnable()
    {
        if (hero.instance.saveTrans != null && (game.life > 0 || game.instance.bl_reviveTest))
        {
            s_revive.SetActive(true);
            s_restart.SetActive(false);
        }
        else
        {
            s_revive.SetActive(false);
            s_restart.SetActive(true);
        }
    }
}
