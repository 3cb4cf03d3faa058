/*
 * A map block that spawns pooled effects through Pooly. Effects are placed at the block's x and z
 * but at the hero's height, and remove() also deactivates the block.
 */
using Ez.Pooly;
using UnityEngine;

public class block : MonoBehaviour
{
  public Transform ef_wave, ef_destroy;
  public bool bl_randomY = true, use_ef_hit=true;
  // Use this for initialization
  void Awake()
  {
    if (bl_randomY)
    {
      // Random.Range with ints excludes the upper bound, so the height is 0.5 or 0 with even odds.
      transform.position = new Vector3(transform.position.x,Random.Range(0,2)==0?0.5f:0,transform.position.z);
    }
  }
  public void hit()
  {
    if(!use_ef_hit)
    {
      return;
    }
    Pooly.Spawn(ef_wave, new Vector3(transform.position.x, hero.instance.transform.position.y+0.1f, transform.position.z), Quaternion.identity);
  }
  public void hitPos(Vector3 pos)
  {
    Pooly.Spawn(ef_wave, pos, Quaternion.identity);
  }
  public void remove()
  {
    Pooly.Spawn(ef_destroy, new Vector3(transform.position.x, hero.instance.transform.position.y + 0.1f, transform.position.z), Quaternion.identity);
    gameObject.SetActive(false);
  }
}
