using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Delaunay
{
	/// <summary>
	/// The Delaunay triangulation of a set of points, and the Voronoi cell of each point within a
	/// rectangle.
	/// </summary>
	public static class Voronoi {

		/// <summary>
		/// Bowyer-Watson: each point in turn removes the triangles whose circumcircle holds it and
		/// fills the hole with triangles to it. A far larger triangle around all points starts it,
		/// and the triangles that keep one of its corners are dropped at the end.
		/// </summary>
		public static List<Triangle> Triangulate (List<Vector2> points)
		{
			float xMin = points.Min (p => p.x), xMax = points.Max (p => p.x);
			float yMin = points.Min (p => p.y), yMax = points.Max (p => p.y);
			float size = System.Math.Max (xMax - xMin, yMax - yMin) * 10000f + 1f;
			Vector2 center = new Vector2 ((xMin + xMax) / 2, (yMin + yMax) / 2);
			Vector2[] super = { center + new Vector2 (-size, -size), center + new Vector2 (size, -size), center + new Vector2 (0, size) };

			List<Vector2[]> triangles = new List<Vector2[]> { super };
			foreach (Vector2 point in points.Distinct ()) {
				List<Vector2[]> bad = triangles.Where (t => InCircumcircle (t, point)).ToList ();
				List<(Vector2, Vector2)> edges = bad.SelectMany (t => new[] { (t[0], t[1]), (t[1], t[2]), (t[2], t[0]) }).ToList ();
				triangles.RemoveAll (bad.Contains);
				foreach (var (a, b) in edges.Where (e => edges.Count (f => f.Equals (e) || f.Equals ((e.Item2, e.Item1))) == 1))
					triangles.Add (new[] { a, b, point });
			}
			return triangles.Where (t => !t.Any (super.Contains)).Select (t => new Triangle (t[0], t[1], t[2])).ToList ();
		}

		static bool InCircumcircle (Vector2[] t, Vector2 p)
		{
			double ax = t[0].x - p.x, ay = t[0].y - p.y, bx = t[1].x - p.x, by = t[1].y - p.y, cx = t[2].x - p.x, cy = t[2].y - p.y;
			double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
			double orientation = ((double)t[1].x - t[0].x) * ((double)t[2].y - t[0].y) - ((double)t[1].y - t[0].y) * ((double)t[2].x - t[0].x);
			return orientation > 0 ? det > 0 : det < 0;
		}

		/// <summary>
		/// Each site's cell: the bounds cut by every half-plane nearer that site than another.
		/// </summary>
		public static List<List<Vector2>> Regions (List<Vector2> sites, Rect bounds)
		{
			List<Vector2> distinct = sites.Distinct ().ToList ();
			List<List<Vector2>> regions = new List<List<Vector2>> ();
			foreach (Vector2 site in distinct) {
				List<Vector2> cell = new List<Vector2> {
					new Vector2 (bounds.xMin, bounds.yMin), new Vector2 (bounds.xMax, bounds.yMin),
					new Vector2 (bounds.xMax, bounds.yMax), new Vector2 (bounds.xMin, bounds.yMax)
				};
				foreach (Vector2 other in distinct.Where (s => !s.Equals (site)))
					cell = NearerTo (cell, site, other);
				if (cell.Count >= 3)
					regions.Add (cell);
			}
			return regions;
		}

		/// <summary>
		/// The part of the polygon at least as near a as b.
		/// </summary>
		static List<Vector2> NearerTo (List<Vector2> polygon, Vector2 a, Vector2 b)
		{
			Vector2 middle = (a + b) / 2, normal = b - a;
			List<Vector2> result = new List<Vector2> ();
			for (int i = 0; i < polygon.Count; i++) {
				Vector2 p = polygon[i], q = polygon[(i + 1) % polygon.Count];
				float sp = (p.x - middle.x) * normal.x + (p.y - middle.y) * normal.y;
				float sq = (q.x - middle.x) * normal.x + (q.y - middle.y) * normal.y;
				if (sp <= 0)
					result.Add (p);
				if ((sp <= 0) != (sq <= 0))
					result.Add (p + (q - p) * (sp / (sp - sq)));
			}
			return result;
		}
	}
}
