/*
 * Button handlers that open the total leaderboard, or the time-race leaderboard for the current
 * stage, through service_manager.
 */
using UnityEngine;

public class bt_rank : MonoBehaviour
{

    public void openTotalRank()
    {
        service_manager.instance.open_leaderboard_total();
    }
    public void openTimeRaceRank()
    {
        service_manager.instance.open_leaderboard_timeRace(game.instance.currentStage);
    }
}
