using UnityEngine;

public static class util
{
  /// <summary>
  /// Puts tr and every transform below it on the named layer.
  /// </summary>
  public static void setLayerAllChild(Transform tr, string layerName)
  {
    tr.gameObject.layer = LayerMask.NameToLayer(layerName);
    for (int i = 0; i < tr.childCount; i++)
    {
      setLayerAllChild(tr.GetChild(i), layerName);
    }
  }
}
