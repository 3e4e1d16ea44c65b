/*
 * Makes each generated fragment explodable in turn, copying the parent's shatter type, fragment
 * layer, sorting settings and object layer so the fragments shatter like their source.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplodableFragments : ExplodableAddon
{
	public override void OnFragmentsGenerated(List<GameObject> fragments)
	{
        foreach( var frag in fragments )
        {
            var newExplodable = frag.AddComponent<Explodable>();
            newExplodable.shatterType = explodable.shatterType;
            newExplodable.fragmentLayer = explodable.fragmentLayer;
            newExplodable.sortingLayerName = explodable.sortingLayerName;
            newExplodable.orderInLayer = explodable.orderInLayer;

            frag.layer = explodable.gameObject.layer;

            // Runs after the settings are copied, so the fragment's own pieces inherit them.
            newExplodable.fragmentInEditor();
        }
	}
}
