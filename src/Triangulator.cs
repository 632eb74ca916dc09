/*
 * Splits a polygon outline into triangles by ear clipping. Triangulate orders the vertices
 * counterclockwise using Area, then repeatedly clips corners that Snip accepts as ears. The result
 * is a flat index array into the input points, three per triangle, with n−2 triangles for a simple
 * polygon of n points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Triangulator 
{
    private List<Vector2> m_points = new List<Vector2>();
    
    public Triangulator(Vector2[] points) 
    {
        m_points = new List<Vector2>(points);
    }
    
    public int[] Triangulate() 
    {
        List<int> indices = new List<int>();

        int n = m_points.Count;
        if (n < 3)
            return indices.ToArray();

        int[] V = new int[n];
        // V maps working positions to point indices; reversing a clockwise outline lets every
        // later test assume counterclockwise order.
        if (Area() > 0) 
        {
            for (int v = 0; v < n; v++)
                V[v] = v;
        } 
        else 
        {
            for (int v = 0; v < n; v++)
                V[v] = (n - 1) - v;
        }

        int nv = n;
        // If 2*nv corners in a row fail to clip, as with self-intersecting input, the loop stops
        // and returns the triangles found so far.
        int count = 2 * nv;
        int s=0, t=0;
        for (int v = nv - 1; nv > 2; ) 
        {
            if ((count--) <= 0)
                break;

            s = v;
            if (nv <= s)
                s = 0;
            v = s+1;
            if (nv <= v)
                v = 0;
            t = v + 1;
            if (nv <= t) 
                t = 0;

            if (Snip(s, v, t, nv, V)) {
                int a, b, c;
                a = V[s];
                b = V[v];
                c = V[t];
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);

                for (int i = v, j = v + 1; j < nv; i++, j++)
                    V[i] = V[j];

                nv--;
                count = 2 * nv;
            }
        }
        // Reversal flips each triangle's winding. For (0,0),(1,0),(0,1) the only ear is 2,0,1,
        // returned as 1,0,2.
        indices.Reverse();
        return indices.ToArray();
    }

    /// <summary>
    /// Shoelace formula, positive for counterclockwise order with y up. For (0,0),(1,0),(0,1) the
    /// terms are 0, 0 and 1, giving 0.5.
    /// </summary>
    private float Area() 
    {
        int n = m_points.Count;
        float A = 0.0f;

        for(int p = n - 1, q = 0; q < n; p = q++) 
        {
            Vector2 pval = m_points[p];
            Vector2 qval = m_points[q];
            A += pval.x * qval.y - qval.x * pval.y;
        }
        return (A * 0.5f);
    }

    private bool Snip(int u, int v, int w, int n, int[] V) 
    {
        int p;
        Vector2 A = m_points[V[u]];
        Vector2 B = m_points[V[v]];
        Vector2 C = m_points[V[w]];
        // Reflex and collinear corners fail this cross-product test and are never ears.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;
        for (p = 0; p < n; p++) 
        {
            if ((p == u) || (p == v) || (p == w))
                continue;
            Vector2 P = m_points[V[p]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }
        return true;
    }

    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P) 
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        // Points on an edge pass all three tests, so they count as inside and block the ear.
        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }

}
