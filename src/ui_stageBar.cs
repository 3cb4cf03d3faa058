/*
 * Stage progress bar: each frame sizes the bar by the hero's z position between the map's start
 * and goal, and setup labels the current and next stages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_stageBar : MonoBehaviour {
    public static ui_stageBar instance;
    public Text tx_currentStage;
    public Text tx_nextStage;
    public RectTransform bar;
    float bar_max;

    public GameObject gbj_comingSoon;
    private void Awake()
    {
        instance = GetComponent<ui_stageBar>();
        bar_max = bar.sizeDelta.x;
    }
    void Update()
    {
        // Example: start 0, goal 200 and hero at 50 give 0.25; only values above 1 are clamped, so
        // a hero behind the start gives a negative width.
        float per = (hero.instance.transform.position.z - map.instance.startZ) / (map.instance.goalZ - map.instance.startZ);
        if(per > 1)
        {
            per = 1;
        }
        bar.sizeDelta = new Vector2(bar_max * per, bar.sizeDelta.y);
    }

    public void setup(int currentStage)
    {
        tx_currentStage.text = currentStage.ToString();

        // Once past the last stage while playing the final stage, no next number is shown and the
        // coming-soon object appears; otherwise the next number shows only when playing the best
        // stage, and a dash shows otherwise.
        if(game.instance.bestStage>game.instance.maxStage && game.instance.currentStage == game.instance.maxStage)
        {
            tx_nextStage.text = string.Empty;
            gbj_comingSoon.SetActive(true);
        }
        else
        {
            if (game.instance.currentStage == game.instance.bestStage)
            {
                tx_nextStage.text = (currentStage + 1).ToString();
            }
            else
            {
                tx_nextStage.text = "-";
            }
            gbj_comingSoon.SetActive(false);
        }
    }
}
