using System.Collections.Generic;
using UnityEngine;

namespace Delaunay
{
	/// <summary>
	/// One triangle of a triangulation; its three sites are its corners.
	/// </summary>
	public class Triangle {

		public List<Vector2> sites;

		public Triangle (Vector2 a, Vector2 b, Vector2 c)
		{
			sites = new List<Vector2> { a, b, c };
		}
	}
}
