/*
 * Central game-state controller reached through the static instance. It keeps stage progress, skin
 * choice, the rating flag and per-stage time-race records in PlayerPrefs. Two state setters drive
 * the screens: st_game runs the main, game and clear transitions (UI panels, hero and camera
 * calls, score reporting), and st_play switches between play and the game-over panel. hero calls
 * back in through the clear state, gameOver and the time-race flag, while reset and changeStage
 * push the current stage into map, hero, camera and stage bar. On pause or quit it reschedules
 * local reminder notifications.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Text;

using EasyMobile;

public class game : MonoBehaviour
{
    /// <summary>
    /// Revives granted per run; copied into life each time st_game becomes game, and revive spends
    /// one.
    /// </summary>
    public static int lifeForOneTime = 1;
    public static game instance;
    public Color[] ar_stageColor;
    public Color[] ar_stageColor2;
    public Color[] ar_stageColor3;
    public Material[] ar_bottomMat;
    public Light[] ar_light;

    public static int life = 0;
    private int adsCount = 0;
    /// <summary>
    /// Zero means no stage has been chosen this session, so currentStage falls back to bestStage.
    /// </summary>
    private int _currentStage = 0;
    public bool bl_timeRace = false;
    public bool bl_timeRaceCheck = false;
    public bool bl_timeRaceNewScore = false;
    public float timeScore = 0;

    public int currentSkin
    {
        get
        {
            return PlayerPrefs.GetInt("currentSkin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("currentSkin", value);
        }
    }
    public int maxStage
    {
        get
        {
            return 40;
        }
    }
    public int bestStage
    {
        get
        {
            return PlayerPrefs.GetInt("bestStage", 1);
        }
        set
        {
            PlayerPrefs.SetInt("bestStage", value);
        }
    }
    /// <summary>
    /// The getter returns the chosen stage, or bestStage when none is set, clamped to maxStage;
    /// with bestStage 41 it gives 40. The setter stores the raw value and raises bestStage when it
    /// is exceeded, so advancing never lowers saved progress.
    /// </summary>
    public int currentStage
    {
        get
        {
            int result = _currentStage;
            if (result == 0)
            {
                result = bestStage;
            }
            if(result > maxStage)
            {
                result = maxStage;
            }
            return result;
        }
        set
        {
            _currentStage = value;
            if(_currentStage > bestStage)
            {
                bestStage = _currentStage;
            }
        }
    }
    /// <summary>
    /// Maps the stage to a colour index from 0 to 4. Stages not divisible by 10 cycle by stage
    /// number: stage 7 gives (7-1)%5 = 1. Multiples of 10 use their tens digit: stage 20 gives
    /// (20/10-1)%5 = 1, and stage 30 gives 2.
    /// </summary>
    public int currentChapter
    {
        get
        {
            if(currentStage < 0)
            {
                return 0;
            }

            if(currentStage%10 == 0)
            {
                return ((currentStage)/10 -1)%5;
            }
            else
            {
                return (currentStage-1)%5;
            }
        }
    }
    /// <summary>
    /// Best time for the current stage, saved as a two-decimal string under a key containing the
    /// stage number; a missing key reads as 0.
    /// </summary>
    public float bestTimeScore
    {
        get
        {
            return float.Parse(PlayerPrefs.GetString("timeScore"+currentStage.ToString(), "0"));
        }
        set
        {
            PlayerPrefs.SetString("timeScore"+currentStage.ToString(), value.ToString("F2"));
        }
    }
    public bool wasRate
    {
        get
        {
            return PlayerPrefs.GetInt("wasRate", 0)==1;
        }
        set
        {
            PlayerPrefs.SetInt("wasRate", value?1:0);
        }
    }


    DateTime lastAdsTime = DateTime.Now;
    TimeSpan adsTime = new TimeSpan(0, 0, 30);

    [HideInInspector] public bool wasFirstClear = false;
    [HideInInspector] public bool bl_reviveTest = false;
    #region ENUM
    public enum en_game
    {
        main,
        game,
        clear,
    }
    en_game _st_game = en_game.main;

    public enum en_play
    {
        play,
        over
    }
    en_play _st_play = en_play.play;
    #endregion
	void Awake()
	{ // 안드로이드에서 사용하려면 60fps 설정 필요
        Application.targetFrameRate = 60;
        instance = GetComponent<game>();
    }

    void Start()
    {
        ui_stageBar.instance.setup(currentStage);
        checkStageColor();
    }

    void Update()
    {
        // The clock runs only during play, and only after hero sets bl_timeRaceCheck when the
        // button is first released, so idle time before the first turn is not counted.
        if(st_game == en_game.game && bl_timeRaceCheck == true)
        {
            timeScore += Time.deltaTime;
        }
    }

    public void setReviveTest() { bl_reviveTest = true; }
    public void setWasRate() { wasRate = true; }

    public void setStateMain()
    {
        st_game = en_game.main;
    }
    /// <summary>
    /// Each transition runs only on a real change, so assigning the current state again does
    /// nothing.
    /// </summary>
    public en_game st_game
    {
        get { return _st_game; }
        set
        {
            if(_st_game != value)
            {
                _st_game = value;
                switch (_st_game)
                {
                    case en_game.main:
                        reset();

                        ui_manager.open("main");
                        ui_manager.close("game");
                        ui_manager.close("clear");

                        ui_stageBar.instance.setup(currentStage);

                        adsCount++;
                        // The rating popup needs three things: not yet rated, a new stage cleared
                        // in the last run, and bestStage ending in 1. For example, clearing stage
                        // 10 for the first time raises bestStage to 11.
                        if (wasRate == false && wasFirstClear == true && bestStage % 10 == 1)
                        {
                            ui_manager.open("pop_rate");
                        }
                        st_play = en_play.play;
                        break;

                    case en_game.game:
                        // Cleared on entering play, so the rating check on the next return to main
                        // sees only a clear from this run.
                        wasFirstClear = false;
                        life = lifeForOneTime;

                        ui_manager.open("game");
                        ui_manager.close("main");
                        break;

                    case en_game.clear:
                        sound_manager.ar_instance[0].playOneShot("clear");
                        if(instance.bl_timeRace)
                        {
                            bl_timeRaceCheck = false;
                            // A stored best under 1 second, including the default 0, counts as no
                            // record, so the first finish always saves. This runs before
                            // currentStage++, so the time is filed under the stage just cleared.
                            if (timeScore < bestTimeScore || bestTimeScore < 1)
                            {
                                service_manager.instance.reportScore_timeRace(currentStage);
                                bestTimeScore = timeScore;
                                bl_timeRaceNewScore = true;
                            }
                        }


                        // Progress advances only when the furthest unlocked stage is cleared;
                        // replaying an earlier stage leaves both stage values unchanged.
                        if (currentStage == bestStage)
                        {
                            wasFirstClear = true;

                            renveria_igaworks.firstTimeExperience("stageclear_" + currentStage.ToString());
                            renveria_igaworks.retention("stageclear_" + currentStage.ToString());
                            // Going through the setter also raises bestStage, which unlocks the
                            // next stage.
                            currentStage++;
                            service_manager.instance.reportScore_clear();
                        }
                        ui_manager.open("clear");
                        ui_manager.close("game");
                        hero.instance.clear();
                        cam_game.instance.st_state = cam_game.en_state.clear;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Acts only on a real change; entering over plays a sound, opens the game-over panel and
    /// switches the camera.
    /// </summary>
    public en_play st_play
    {
        get { return _st_play; }
        set
        {
            if(_st_play != value)
            {
                _st_play = value;
                switch(_st_play)
                {
                    case en_play.play:
                        break;
                    case en_play.over:
                        sound_manager.ar_instance[0].playOneShot("over2");
                        ui_manager.open("game/gameOver");
                        cam_game.instance.st_state = cam_game.en_state.gameOver;
                        break;
                }
            }
        }
    }

    public void gameOver()
    {
        st_play = en_play.over;
    }

    /// <summary>
    /// Setting play first lets a later gameOver switch st_play to over again. Then a life is spent
    /// and the hero respawns at its last checkpoint.
    /// </summary>
    public void revive()
    {
        st_play = en_play.play;
        life--;
        hero.instance.revive();
        ui_manager.close("game/gameOver");
        cam_game.instance.reset();
    }

    /// <summary>
    /// Returns the current stage to its starting layout: clears the time-race clock and flags, then
    /// resets map, hero, colours, camera and stage bar.
    /// </summary>
    public void reset()
    {
        timeScore = 0;
        bl_timeRaceCheck = false;
        bl_timeRaceNewScore = false;
        map.instance.reset();
        hero.instance.reset();
        checkStageColor();
        cam_game.instance.reset();
        ui_stageBar.instance.setup(currentStage);
    }

    /// <summary>
    /// Wipes every saved preference, including progress, skin, records, rating and language, then
    /// reloads the scene.
    /// </summary>
    public void resetAll()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Goes through the currentStage setter, so choosing a stage above bestStage also raises
    /// bestStage.
    /// </summary>
    public void changeStage(int n)
    {
        currentStage = n;
        reset();
        checkStageColor();
    }

    public void checkStageColor()
    {
        setStageColor(currentChapter);
    }

    /// <summary>
    /// Only the first two colour arrays are applied.
    /// </summary>
    public void setStageColor(int n)
    {
        if(n < 0)
        {
            return;
        }
        // n indexes both colour arrays directly, so each needs an entry for every index
        // currentChapter can return.
        cam.instance.camera.backgroundColor = instance.ar_stageColor[n];
        for(int i = 0; i < ar_light.Length; i++)
        {
            ar_light[i].color = instance.ar_stageColor2[n];
        }
    }

    void OnApplicationQuit()
    {
        make_pushNotice();
    }

    /// <summary>
    /// Reminders are scheduled only when the app goes to the background; resuming does nothing.
    /// </summary>
    void OnApplicationPause(bool bl)
    {
        if(bl == false)
        {
        }
        else if(bl == true)
        {
            make_pushNotice();
        }
    }

	// push notification
    public void make_pushNotice()
    {
        Debug.Log("notification inited : " + Notifications.IsInitialized());

        if(Notifications.IsInitialized() == false)
        {
            return;
        }

        // Cancelling pending notifications first means repeated pauses leave only the two newest
        // reminders, one day and two days out.
        Notifications.CancelAllPendingLocalNotifications();
        
        // Notification 1
        // Fire the notification one day later
        DateTime un1Time = DateTime.Now + new TimeSpan(1, 0, 0, 0);

        // Local notification content
        NotificationContent un1Content = PrepareNotificationContent();

        Notifications.ScheduleLocalNotification(un1Time, un1Content);

        // Notification 2
        // Fire the notification two days later
        
        DateTime un2Time = DateTime.Now + new TimeSpan(2, 0, 0, 0);
        NotificationContent un2Content = PrepareNotificationContent();
        
        Notifications.ScheduleLocalNotification(un2Time, un2Content);
    }
    
    /// <summary>
    /// Both reminders get the same localized title and body from localStr.
    /// </summary>
    NotificationContent PrepareNotificationContent()
    {
        NotificationContent content = new NotificationContent();

        // Mandatory properties on iOS
        content.title = localStr.getStr("notice");
        content.body = localStr.getStr("notice0");

        content.categoryId = "notice";

        return content;
    }
}
