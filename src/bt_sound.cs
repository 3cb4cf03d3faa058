/*
 * Each frame shows ar_sprite[0] while sound is on and ar_sprite[1] while it is off, so ar_sprite
 * needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_sound : MonoBehaviour
{
    public Sprite[] ar_sprite;
    public Image img;
    private void Update()
    {
        if (sound_manager.option_sound)
        {
            img.sprite = ar_sprite[0];
        }
        else
        {
            img.sprite = ar_sprite[1];
        }
    }
}
