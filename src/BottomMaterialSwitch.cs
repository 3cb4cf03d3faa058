using UnityEngine;

public class BottomMaterialSwitch : MonoBehaviour
{
  public MeshRenderer TargetRenderer;
  // Start is called before the first frame update
  void Start()
  {
    // currentChapter must be a valid index into ar_bottomMat. Assigning .material gives this
    // renderer its own material instance.
    TargetRenderer.material = game.instance.ar_bottomMat[game.instance.currentChapter];
  }
}
