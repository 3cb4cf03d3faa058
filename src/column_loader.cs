using UnityEngine;
using Ez;
using Ez.Pooly;

public class column_loader : MonoBehaviour
{
  // Start is called before the first frame update
  void Start()
  {
    // Spawns the current chapter's column prefab under box_column, at this object's position and
    // rotation.
    Pooly.Spawn(map.instance.pre_column[game.instance.currentChapter], transform.position, transform.rotation, map.instance.box_column);
  }
}
