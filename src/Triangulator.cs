using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon, convex or concave and in either winding, into triangles by ear clipping.
/// </summary>
public class Triangulator
{
    private Vector2[] points;

    public Triangulator(Vector2[] points)
    {
        this.points = points;
    }

    /// <summary>
    /// Indices into the points, three per triangle, n - 2 triangles for n points; each triangle
    /// keeps the polygon's own winding.
    /// </summary>
    public int[] Triangulate()
    {
        int n = points.Length;
        if (n < 3)
        {
            return new int[0];
        }

        // Work on a counter-clockwise list so a convex corner always has a positive cross product.
        bool clockwise = SignedArea() < 0;
        List<int> remaining = new List<int>(n);
        for (int i = 0; i < n; i++)
        {
            remaining.Add(clockwise ? n - 1 - i : i);
        }

        List<int> triangles = new List<int>((n - 2) * 3);
        while (remaining.Count > 3)
        {
            int ear = FindEar(remaining);
            // No clean ear is left only for degenerate input (collinear or touching points);
            // clipping anyway keeps the count at n - 2 and ends the loop.
            if (ear < 0)
            {
                ear = 0;
            }
            int count = remaining.Count;
            AddTriangle(triangles, remaining[(ear + count - 1) % count], remaining[ear], remaining[(ear + 1) % count], clockwise);
            remaining.RemoveAt(ear);
        }
        AddTriangle(triangles, remaining[0], remaining[1], remaining[2], clockwise);

        return triangles.ToArray();
    }

    /// <summary>
    /// Twice the area enclosed, positive for a counter-clockwise outline.
    /// </summary>
    private float SignedArea()
    {
        float area = 0f;
        for (int i = 0; i < points.Length; i++)
        {
            Vector2 a = points[i];
            Vector2 b = points[(i + 1) % points.Length];
            area += a.x * b.y - b.x * a.y;
        }
        return area;
    }

    /// <summary>
    /// Position in the list of a convex corner whose triangle holds no other remaining point, or -1.
    /// </summary>
    private int FindEar(List<int> remaining)
    {
        int count = remaining.Count;
        for (int i = 0; i < count; i++)
        {
            int prev = remaining[(i + count - 1) % count];
            int cur = remaining[i];
            int next = remaining[(i + 1) % count];
            Vector2 a = points[prev];
            Vector2 b = points[cur];
            Vector2 c = points[next];
            if (Cross(a, b, c) <= 0f)
            {
                continue;
            }

            bool empty = true;
            for (int j = 0; j < count; j++)
            {
                int other = remaining[j];
                if (other == prev || other == cur || other == next)
                {
                    continue;
                }
                if (InTriangle(points[other], a, b, c))
                {
                    empty = false;
                    break;
                }
            }
            if (empty)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Cross product of (b - a) and (c - b): positive when a, b, c turn left.
    /// </summary>
    private static float Cross(Vector2 a, Vector2 b, Vector2 c)
    {
        return (b.x - a.x) * (c.y - b.y) - (b.y - a.y) * (c.x - b.x);
    }

    /// <summary>
    /// True when p lies inside or on the counter-clockwise triangle a, b, c.
    /// </summary>
    private static bool InTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
    {
        return Cross(a, b, p) >= 0f && Cross(b, c, p) >= 0f && Cross(c, a, p) >= 0f;
    }

    private static void AddTriangle(List<int> triangles, int a, int b, int c, bool clockwise)
    {
        // The list was reversed for a clockwise outline; reverse each triangle back.
        triangles.Add(clockwise ? c : a);
        triangles.Add(b);
        triangles.Add(clockwise ? a : c);
    }
}
