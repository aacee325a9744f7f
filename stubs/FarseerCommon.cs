// Stands in for Farseer Physics 3.x; this is not the real library. It gives the polygon helpers
// the game uses to build its rectangle shapes: a vertex list with centroid, translate and scale,
// a rectangle maker, a vertex reducer and a convex partition that expects convex input.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> vertices)
            : base(vertices)
        {
        }

        /// <summary>Area centroid of the polygon; the plain average if it has no area.</summary>
        public Vector2 GetCentroid()
        {
            float area = 0f;
            Vector2 sum = Vector2.Zero;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i];
                Vector2 b = this[(i + 1) % Count];
                float cross = a.X * b.Y - b.X * a.Y;
                area += cross;
                sum += (a + b) * cross;
            }

            if (area == 0f)
            {
                Vector2 average = Vector2.Zero;
                foreach (Vector2 v in this)
                    average += v;
                return Count > 0 ? average / Count : average;
            }
            return sum / (3f * area);
        }

        public void Translate(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
                this[i] += value;
        }

        public void Scale(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
                this[i] *= value;
        }
    }

    public static class PolygonTools
    {
        /// <summary>A rectangle centred on the origin with the given half width and half height.</summary>
        public static Vertices CreateRectangle(float hx, float hy)
        {
            Vertices vertices = new Vertices();
            vertices.Add(new Vector2(-hx, -hy));
            vertices.Add(new Vector2(hx, -hy));
            vertices.Add(new Vector2(hx, hy));
            vertices.Add(new Vector2(-hx, hy));
            return vertices;
        }
    }
}

namespace FarseerPhysics.Common.PolygonManipulation
{
    public static class SimplifyTools
    {
        /// <summary>Drops each vertex that lies closer than distance to the last one kept.</summary>
        public static Vertices ReduceByDistance(Vertices vertices, float distance)
        {
            Vertices result = new Vertices();
            foreach (Vector2 v in vertices)
            {
                if (result.Count == 0 || Vector2.Distance(v, result[result.Count - 1]) >= distance)
                    result.Add(v);
            }

            if (result.Count > 1 && Vector2.Distance(result[0], result[result.Count - 1]) < distance)
                result.RemoveAt(result.Count - 1);
            return result;
        }
    }
}

namespace FarseerPhysics.Common.Decomposition
{
    public static class BayazitDecomposer
    {
        /// <summary>Returns a copy of the polygon as its only part: the game passes convex rectangles.</summary>
        public static List<Vertices> ConvexPartition(Vertices vertices)
        {
            List<Vertices> parts = new List<Vertices>();
            parts.Add(new Vertices(vertices));
            return parts;
        }
    }
}
