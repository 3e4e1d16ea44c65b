/*
 * Intersects a boundary polygon with a triangle or another polygon using the Clipper library, and
 * returns the overlapping pieces as lists of Vector2. Both shapes are scaled by the shared
 * multiplier into integer points. The boundary is added as the subject and the other shape as the
 * clip, and the resulting paths are divided back by the same multiplier. The result may hold
 * several polygons, or none when the shapes do not overlap.
 */
using System;
using System.Collections.Generic;
using ClipperLib;
using UnityEngine;
using Delaunay;

public static class ClipperHelper
{
	/// <summary>
	/// Scale between float and integer coordinates, keeping about three decimal places; a
	/// coordinate of 1.5 becomes 1500.
	/// </summary>
	static float multiplier = 1000.0f;

	public static List<List<Vector2>> clip( List<Vector2> boundary, Triangle piece ) 
	{
        List<List<IntPoint>> largePolygon = createPolygons( boundary );
        List<List<IntPoint>> smallPolygon = createPolygons( piece );

		List<List<IntPoint>> solution = new List<List<IntPoint>>();

		Clipper clpr = new Clipper();
        clpr.AddPaths(smallPolygon, PolyType.ptClip, true);
        clpr.AddPaths(largePolygon, PolyType.ptSubject, true);
        // Even-odd filling on both inputs means an area that a self-overlapping path covers twice
        // counts as outside.
        clpr.Execute(ClipType.ctIntersection, solution, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd );

		List<List<Vector2>> result = new List<List<Vector2>>();
		foreach (List<IntPoint> curSolution in solution) 
		{
			List<Vector2> curResult = new List<Vector2>();
			foreach (var p in curSolution) 
			{
				// Divides by the multiplier to return to world units, so 1500 comes back as 1.5.
				curResult.Add( new Vector2(p.X,p.Y) / multiplier );
			}
		    result.Add(curResult);
		}

		return result;
	}

	/// <summary>
	/// Same intersection as the triangle overload, but the clip shape is a polygon of any vertex
	/// count.
	/// </summary>
	public static List<List<Vector2>> clip( List<Vector2> boundary, List<Vector2> region )
	{
		List<List<IntPoint>> largePolygon = createPolygons( boundary );
        List<List<IntPoint>> smallPolygon = createPolygons( region );

		List<List<IntPoint>> solution = new List<List<IntPoint>>();

		Clipper clpr = new Clipper();
        clpr.AddPaths(smallPolygon, PolyType.ptClip, true);
        clpr.AddPaths(largePolygon, PolyType.ptSubject, true);
        clpr.Execute(ClipType.ctIntersection, solution, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd );

		List<List<Vector2>> result = new List<List<Vector2>>();
		foreach (List<IntPoint> curSolution in solution) 
		{
			List<Vector2> curResult = new List<Vector2>();
			foreach (var p in curSolution) 
			{
				curResult.Add( new Vector2(p.X,p.Y) / multiplier );
			}
		    result.Add(curResult);
		}

		return result;
	}

    /// <summary>
    /// Wraps the vertex list as one closed path; an empty list gives one empty path.
    /// </summary>
    static List<List<IntPoint>> createPolygons( List<Vector2> source )
    {
		List<List<IntPoint>> polygons = new List<List<IntPoint>>( 1 );
		polygons.Add( new List<IntPoint>(source.Count) );
        foreach (var vert in source)
		{
			polygons[0].Add( new IntPoint(vert.x * multiplier, vert.y * multiplier) );
		}

		return polygons;
    }
	
    /// <summary>
    /// Reads the triangle's three sites in order as one path.
    /// </summary>
    static List<List<IntPoint>> createPolygons( Triangle tri )
	{
		List<List<IntPoint>> polygons = new List<List<IntPoint>>( 1 );
		polygons.Add( new List<IntPoint>(3) );

		for ( int i = 0; i < 3; i++ )
		{
			polygons[0].Add( new IntPoint( tri.sites[i].x  * multiplier , tri.sites[i].y  * multiplier) );
		}

		return polygons;
   }
}
