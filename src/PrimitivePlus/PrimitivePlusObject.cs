/*
 * Builds a GameObject from a PrimitivePlusType value. Its name, its shared mesh (looked up through
 * PrimitivePlusMeshes) and the checks that pick its collider all come from that value's name. It
 * also gets a new material using the "Diffuse" shader, and a PrimitivePlusMaterial component is
 * added last.
 */
using UnityEngine;

namespace PrimitivePlus
{
    public static class PrimitivePlusObject
    {
        public static GameObject CreatePrimitivePlus(PrimitivePlusType type)
        {
            string name = type.ToString();
            GameObject result = new GameObject(name);
            MeshFilter meshFilter = result.AddComponent<MeshFilter>();
            meshFilter.sharedMesh = PrimitivePlusMeshes.GetMeshType(type);
            meshFilter.sharedMesh.name = name;
            Material material = new Material(Shader.Find("Diffuse"));
            result.AddComponent<MeshRenderer>().sharedMaterial = material;
            if (name == "Cube")
            {
                result.AddComponent<BoxCollider>();
            }
            else if (name == "Sphere" || name == "Heart")
            {
                result.AddComponent<SphereCollider>();
            }
            else
            {
                // Triangle count is the index count divided by three. For example, 600 indices
                // give 200 triangles, so a MeshCollider is added; 900 give 300, so the object gets
                // no collider.
                if (meshFilter.sharedMesh.triangles.Length / 3 < 255)
                {
                    result.AddComponent<MeshCollider>();
                }
            }
            result.AddComponent<PrimitivePlusMaterial>();
            return result;
        }
    }
}
