/*
 * Checks two geometry routines, ClipperHelper.clip and Explodable's shattering, by comparing areas
 * rather than exact vertices. Clip intersects the 2×2 Square with a triangle, a rectangle or a
 * far-off triangle. Explode turns a 4×6 box collider into fragment polygons, and those fragments
 * are shattered again. The shoelace Area helper measures both. The assembly attribute runs tests
 * one at a time because they reset and step the one static Engine.
 */
using System.Collections.Generic;
using System.Linq;
using Delaunay;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GeometryTests
{
    /// <summary>
    /// Corners go counter-clockwise from the origin, so the area is 4.
    /// </summary>
    static readonly List<Vector2> Square = new List<Vector2> { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) };

    /// <summary>Shoelace area of each polygon, summed.</summary>
    internal static float Area(IEnumerable<IList<Vector2>> polygons) =>
        polygons.Sum(p => System.Math.Abs(Enumerable.Range(0, p.Count).Sum(i => p[i].x * p[(i + 1) % p.Count].y - p[(i + 1) % p.Count].x * p[i].y)) / 2);

    [Fact]
    public void ClipKeepsTheOverlapOfTheBoundaryWithATriangleOrAPolygon()
    {
        var triangle = new Triangle(new Vector2(1, 1), new Vector2(3, 1), new Vector2(1, 3));
        var rectangle = new List<Vector2> { new Vector2(1, -1), new Vector2(3, -1), new Vector2(3, 0.5f), new Vector2(1, 0.5f) };

        // The overlap is the unit square [1,2]×[1,2], since every point there has x+y ≤ 4, giving
        // area 1.
        Assert.Equal(1f, Area(ClipperHelper.clip(Square, triangle)), 3);
        // Only x in [1,2] and y in [0,0.5] overlap, so the area is 1 × 0.5 = 0.5.
        Assert.Equal(0.5f, Area(ClipperHelper.clip(Square, rectangle)), 3);
        // A disjoint shape must give no polygon at all, not an empty or zero-area one.
        Assert.Empty(ClipperHelper.clip(Square, new List<Vector2> { new Vector2(5, 5), new Vector2(6, 5), new Vector2(6, 6) }));
    }

    [Theory]
    [InlineData(Explodable.ShatterType.Triangle)]
    [InlineData(Explodable.ShatterType.Voronoi)]
    public void ExplodeBreaksTheObjectIntoFragmentsThatFillItsOutline(Explodable.ShatterType shatterType)
    {
        // This test does not go through Game.Start, so it clears the engine itself.
        Engine.Reset();
        var pack = new GameObject("Pack");
        pack.transform.position = new Vector3(1, 2, 0);
        BoxCollider2D box = pack.AddComponent<BoxCollider2D>();
        box.size = new Vector2(4, 6);
        pack.AddComponent<Explodable>().shatterType = shatterType;
        pack.AddComponent<ExplodableFragments>();
        // One step runs before explode so the new components have been through an engine update.
        Engine.Step();

        pack.GetComponent<Explodable>().explode();
        Engine.Step();

        List<GameObject> fragments = pack.GetComponent<Explodable>().fragments;
        Assert.False(pack.activeSelf);
        Assert.True(fragments.Count > 1);
        // Fragments are detached from the pack, stay active and keep its y of 2.
        Assert.All(fragments, f => Assert.True(f.activeInHierarchy && f.transform.parent == null && f.transform.position.y == 2));
        // The box is 4 by 6, so all the fragments together must cover 24.
        Assert.Equal(24f, Area(fragments.Select(f => f.GetComponent<PolygonCollider2D>().points)), 0.01);
        // Each fragment has its own Explodable; its pieces must sum to that fragment's own area.
        Assert.All(fragments, f => Assert.Equal(
            Area(new[] { f.GetComponent<PolygonCollider2D>().points }),
            Area(f.GetComponent<Explodable>().fragments.Select(g => g.GetComponent<PolygonCollider2D>().points)), 0.01));
    }
}
