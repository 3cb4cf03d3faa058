/*
 * On click, revives at once when the revive test flag is set; otherwise it shows a rewarded ad of
 * the revive type.
 */
using UnityEngine;

public class bt_revive : MonoBehaviour
{

    public void onClick()
    {
        if (game.instance.bl_reviveTest)
        {
            game.instance.revive();
        }
        else
        {
            ads_manager.showReward(ads_manager.rewardType.revive);
        }
    }
}
