/*
 * Stage button that shows its stage number n. It is clickable only below game.instance.bestStage,
 * and on click it switches to that stage and closes the mode panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_mode_rankGame : MonoBehaviour
{
  private int _n;
  public Text tx;
  public Button bt;
  public int n
  {
    get
    {
      return _n;
    }
    set
    {
      _n = value;
      tx.text = _n.ToString();
    }
  }

  public void OnClick()
  {
    sound_manager.ar_instance[0].playOneShot("setup");
    game.instance.changeStage(n);
    ui_manager.close("main/mode");
  }

  public void check()
  {
    // For example, with bestStage 12 the button for stage 11 is enabled and the button for stage
    // 12 is disabled.
    if(n<game.instance.bestStage)
    {
      bt.interactable=true;
    }
    else
    {
      bt.interactable=false;
    }
  }
}
