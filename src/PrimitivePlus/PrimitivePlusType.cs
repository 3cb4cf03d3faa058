/*
 * Selects the mesh GetMeshType builds; unmatched values build a cube.
 */
namespace PrimitivePlus
{
    public enum PrimitivePlusType
    {
        Cube,
        Sphere,
        Heart
    }
}
