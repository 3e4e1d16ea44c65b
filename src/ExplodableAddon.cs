/*
 * Base for components that react after the Explodable on the same object produces fragments; Start
 * caches it, also in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Explodable))]
public abstract class ExplodableAddon : MonoBehaviour
{
    protected Explodable explodable;

    void Start()
    {
        explodable = GetComponent<Explodable>();
    }

    public abstract void OnFragmentsGenerated( List<GameObject> fragments );
}
