using System.Collections.Generic;
using UnityEngine;

namespace PrimitivePlus
{
    /// <summary>
    /// Builds a new mesh of about unit size, centred on the origin, for each primitive type.
    /// Triangles wind clockwise seen from outside, as Unity expects for front faces.
    /// </summary>
    public static class PrimitivePlusMeshes
    {
        public static Mesh GetMeshType(PrimitivePlusType type)
        {
            switch (type)
            {
                case PrimitivePlusType.Sphere:
                    return Sphere();
                case PrimitivePlusType.Heart:
                    return Heart();
                default:
                    return Cube();
            }
        }

        // Unit cube: four vertices per face, so each face keeps its own corners.
        static Mesh Cube()
        {
            // Per face: outward normal n, face up v, face right u (u = n x v).
            Vector3[] faces =
            {
                new Vector3(0, 0, -1), new Vector3(0, 1, 0), new Vector3(1, 0, 0),
                new Vector3(0, 0, 1), new Vector3(0, 1, 0), new Vector3(-1, 0, 0),
                new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1),
                new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, -1),
                new Vector3(0, 1, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0),
                new Vector3(0, -1, 0), new Vector3(0, 0, 1), new Vector3(-1, 0, 0),
            };
            Vector3[] vertices = new Vector3[24];
            int[] triangles = new int[36];
            for (int f = 0; f < 6; f++)
            {
                Vector3 n = faces[f * 3] * 0.5f;
                Vector3 v = faces[f * 3 + 1] * 0.5f;
                Vector3 u = faces[f * 3 + 2] * 0.5f;
                vertices[f * 4] = n - u - v;
                vertices[f * 4 + 1] = n - u + v;
                vertices[f * 4 + 2] = n + u + v;
                vertices[f * 4 + 3] = n + u - v;
                int[] quad = { 0, 1, 2, 0, 2, 3 };
                for (int k = 0; k < 6; k++)
                {
                    triangles[f * 6 + k] = f * 4 + quad[k];
                }
            }
            Mesh mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.name = "Cube";
            return mesh;
        }

        // UV sphere of radius 0.5: a pole at each end and rings of segments vertices between.
        static Mesh Sphere()
        {
            const int segments = 12;
            const int rings = 8;
            List<Vector3> vertices = new List<Vector3>();
            vertices.Add(new Vector3(0f, 0.5f, 0f));
            for (int i = 1; i < rings; i++)
            {
                float theta = Mathf.PI * i / rings;
                for (int j = 0; j < segments; j++)
                {
                    float phi = 2f * Mathf.PI * j / segments;
                    vertices.Add(new Vector3(Mathf.Sin(theta) * Mathf.Cos(phi), Mathf.Cos(theta), Mathf.Sin(theta) * Mathf.Sin(phi)) * 0.5f);
                }
            }
            vertices.Add(new Vector3(0f, -0.5f, 0f));
            int bottom = vertices.Count - 1;
            int last = 1 + (rings - 2) * segments;
            List<int> triangles = new List<int>();
            for (int j = 0; j < segments; j++)
            {
                int next = (j + 1) % segments;
                triangles.AddRange(new int[] { 0, 1 + next, 1 + j });
                for (int i = 0; i < rings - 2; i++)
                {
                    int a = 1 + i * segments + j;
                    int b = 1 + i * segments + next;
                    triangles.AddRange(new int[] { a, b, b + segments, a, b + segments, a + segments });
                }
                triangles.AddRange(new int[] { last + j, last + next, bottom });
            }
            Mesh mesh = new Mesh();
            mesh.vertices = vertices.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.name = "Sphere";
            return mesh;
        }

        // Puffy heart about 1 wide: the outline x = 16 sin^3 t, y = 13 cos t - 5 cos 2t - 2 cos 3t - cos 4t
        // at z = 0, fanned to a front centre and a back centre pushed out of the plane.
        static Mesh Heart()
        {
            const int points = 32;
            const float scale = 1f / 32f;
            const float depth = 0.15f;
            Vector3[] vertices = new Vector3[points + 2];
            vertices[0] = new Vector3(0f, 0f, -depth);
            vertices[1] = new Vector3(0f, 0f, depth);
            for (int k = 0; k < points; k++)
            {
                float t = 2f * Mathf.PI * k / points;
                float s = Mathf.Sin(t);
                float x = 16f * s * s * s;
                // The outline spans y -17 to about 12, so shift by 2.5 to centre it.
                float y = 13f * Mathf.Cos(t) - 5f * Mathf.Cos(2f * t) - 2f * Mathf.Cos(3f * t) - Mathf.Cos(4f * t) + 2.5f;
                vertices[k + 2] = new Vector3(x * scale, y * scale, 0f);
            }
            // t runs clockwise seen from the front (-z), starting at the top dip.
            int[] triangles = new int[points * 6];
            for (int k = 0; k < points; k++)
            {
                int p = k + 2;
                int q = (k + 1) % points + 2;
                triangles[k * 6] = 0;
                triangles[k * 6 + 1] = p;
                triangles[k * 6 + 2] = q;
                triangles[k * 6 + 3] = 1;
                triangles[k * 6 + 4] = q;
                triangles[k * 6 + 5] = p;
            }
            Mesh mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.name = "Heart";
            return mesh;
        }
    }
}
