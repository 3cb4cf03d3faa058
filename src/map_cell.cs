/*
 * At start, sets its first child's mesh material to the current chapter's bottom material.
 */
using UnityEngine;

public class map_cell : MonoBehaviour {
  private MeshRenderer mr;
  void Start () {
    mr = transform.GetChild(0).GetComponent<MeshRenderer>();
    mr.material = game.instance.ar_bottomMat[game.instance.currentChapter];
  }
}
