using UnityEngine;

namespace PrimitivePlus
{
    // Marker component added to every created primitive.
    public class PrimitivePlusMaterial : MonoBehaviour
    {
    }
}
