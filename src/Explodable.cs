using System.Collections.Generic;
using Delaunay;
using UnityEngine;

/// <summary>
/// Breaks the object into fragments cut to its collider's outline: Delaunay triangles of the
/// outline's corners and some random points, or the Voronoi cells of the random points.
/// </summary>
public class Explodable : MonoBehaviour
{
    public enum ShatterType
    {
        Triangle,
        Voronoi
    };

    public ShatterType shatterType;
    public int extraPoints = 5;
    public string fragmentLayer = "Default";
    public string sortingLayerName = "Default";
    public int orderInLayer;

    public List<GameObject> fragments = new List<GameObject>();

    /// <summary>
    /// Makes the fragments now and keeps them inactive under this object.
    /// </summary>
    public void fragmentInEditor()
    {
        foreach (GameObject frag in fragments)
        {
            Destroy(frag);
        }
        fragments.Clear();

        generateFragments();
    }

    /// <summary>
    /// Sets the fragments free where the object is and hides the object.
    /// </summary>
    public void explode()
    {
        if (fragments.Count == 0)
        {
            generateFragments();
        }

        foreach (GameObject frag in fragments)
        {
            frag.transform.SetParent(null);
            frag.SetActive(true);
        }

        gameObject.SetActive(false);
    }

    private void generateFragments()
    {
        List<Vector2> outline = getOutline();

        float xMin = outline[0].x, xMax = outline[0].x, yMin = outline[0].y, yMax = outline[0].y;
        foreach (Vector2 p in outline)
        {
            xMin = System.Math.Min(xMin, p.x);
            xMax = System.Math.Max(xMax, p.x);
            yMin = System.Math.Min(yMin, p.y);
            yMax = System.Math.Max(yMax, p.y);
        }

        List<Vector2> points = new List<Vector2>();
        for (int i = 0; i < extraPoints; i++)
        {
            points.Add(new Vector2(Random.Range(xMin, xMax), Random.Range(yMin, yMax)));
        }

        if (shatterType == ShatterType.Triangle)
        {
            points.AddRange(outline);
            foreach (Triangle triangle in Voronoi.Triangulate(points))
            {
                addFragments(ClipperHelper.clip(outline, triangle));
            }
        }
        else
        {
            foreach (List<Vector2> region in Voronoi.Regions(points, new Rect(xMin, yMin, xMax - xMin, yMax - yMin)))
            {
                addFragments(ClipperHelper.clip(outline, region));
            }
        }

        foreach (ExplodableAddon addon in GetComponents<ExplodableAddon>())
        {
            addon.OnFragmentsGenerated(fragments);
        }
    }

    /// <summary>
    /// The polygon collider's points, or the box collider's corners.
    /// </summary>
    private List<Vector2> getOutline()
    {
        PolygonCollider2D polygon = GetComponent<PolygonCollider2D>();
        if (polygon != null)
        {
            return new List<Vector2>(polygon.points);
        }

        BoxCollider2D box = GetComponent<BoxCollider2D>();
        Vector2 half = box.size / 2;
        return new List<Vector2>
        {
            box.offset + new Vector2(-half.x, -half.y),
            box.offset + new Vector2(half.x, -half.y),
            box.offset + new Vector2(half.x, half.y),
            box.offset + new Vector2(-half.x, half.y)
        };
    }

    private void addFragments(List<List<Vector2>> polygons)
    {
        foreach (List<Vector2> polygon in polygons)
        {
            GameObject frag = new GameObject(gameObject.name + " fragment");
            frag.layer = LayerMask.NameToLayer(fragmentLayer);
            frag.transform.SetParent(transform, false);
            frag.AddComponent<PolygonCollider2D>().points = polygon.ToArray();
            frag.AddComponent<Rigidbody2D>();

            MeshRenderer meshRenderer = frag.AddComponent<MeshRenderer>();
            meshRenderer.sortingLayerName = sortingLayerName;
            meshRenderer.sortingOrder = orderInLayer;

            frag.SetActive(false);
            fragments.Add(frag);
        }
    }
}
