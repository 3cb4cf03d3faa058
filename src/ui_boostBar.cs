/*
 * Each frame sets the bar's width to the hero's boost timer as a fraction of boost time, and tints
 * the bar plusColor on frames where that fraction grew.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_boostBar : MonoBehaviour {
    public RectTransform rt;
    public Image img;

    Vector2 ssize;
    float prevPer;
    float per;
    public Color plusColor;
    Color sColor;

    private void Awake()
    {
        ssize = rt.sizeDelta;
        sColor = img.color;
    }
    void Update()
    {
        per = hero.instance.boostTimer / hero.instance.boostTime;

        // prevPer starts at 0, so the first frame with any boost shows plusColor.
        if(per > prevPer)//양이 늘어날 경우
        {
            img.color = plusColor;
        }
        else
        {
            img.color = sColor;
        }
        prevPer = per;

        rt.sizeDelta = new Vector2(ssize.x * per, ssize.y);
    }
}
