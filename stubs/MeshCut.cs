// A working replacement for the mesh cutter that CutBuilding calls: it splits a mesh by a plane,
// clipping the triangles that cross it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MeshCut
{
    // The victim keeps the side behind the normal and comes first; a new object beside it holds the other side.
    public static GameObject[] Cut(GameObject victim, Vector3 anchorPoint, Vector3 normalDirection)
    {
        var filter = victim.GetComponent<MeshFilter>();
        Vector3 anchor = anchorPoint - victim.transform.position;
        List<Vector3> behind = new(), ahead = new();
        for (int i = 0; i < filter.mesh.triangles.Length; i += 3)
        {
            Vector3[] triangle = filter.mesh.triangles.Skip(i).Take(3).Select(v => filter.mesh.vertices[v]).ToArray();
            Clip(triangle, anchor, normalDirection * -1, behind);
            Clip(triangle, anchor, normalDirection, ahead);
        }
        var other = new GameObject(victim.name);
        other.transform.position = victim.transform.position;
        filter.mesh = Build(behind);
        other.AddComponent<MeshFilter>().mesh = Build(ahead);
        return new[] { victim, other };
    }

    // Keeps the part of the triangle on the normal's side of the plane, as a fan of triangles.
    static void Clip(Vector3[] triangle, Vector3 anchor, Vector3 normal, List<Vector3> into)
    {
        List<Vector3> polygon = new();
        for (int i = 0; i < 3; i++)
        {
            Vector3 a = triangle[i], b = triangle[(i + 1) % 3];
            float da = Vector3.Dot(a - anchor, normal), db = Vector3.Dot(b - anchor, normal);
            if (da >= 0)
            {
                polygon.Add(a);
            }
            if (da * db < 0)
            {
                polygon.Add(a + (b - a) * (da / (da - db)));
            }
        }
        for (int i = 2; i < polygon.Count; i++)
        {
            into.AddRange(new[] { polygon[0], polygon[i - 1], polygon[i] });
        }
    }

    static Mesh Build(List<Vector3> corners)
    {
        return new Mesh { vertices = corners.ToArray(), triangles = Enumerable.Range(0, corners.Count).ToArray() };
    }
}
