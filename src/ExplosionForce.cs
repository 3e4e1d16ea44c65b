using UnityEngine;

/// <summary>
/// Only looked up by ExplodeOnClick; it holds nothing.
/// </summary>
public class ExplosionForce : MonoBehaviour
{
}
