/*
 * Button that always targets game.instance.bestStage, refreshing its label on each enable and
 * switching to that stage on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_mode_stage : MonoBehaviour
{
  public Text tx;
  public Button bt;

  public int n
  {
    get
    {
      return game.instance.bestStage;
    }
  }

  void OnEnable()
  {
    check();
  }

  public void OnClick()
  {
    game.instance.changeStage(n);
    ui_manager.close("main/mode");
  }

  public void check()
  {
    tx.text = game.instance.bestStage.ToString();
  }
}
