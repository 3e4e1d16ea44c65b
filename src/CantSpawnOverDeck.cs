/*
 * Blocks plushy placement on every SelectableCard while the cursor is over this object's collider
 * and allows it again on exit, without checking the round phase.
 */
using UnityEngine;

public class CantSpawnOverDeck : MonoBehaviour
{
    
    SelectableCard[] selectables;

    private void OnMouseOver()
    {

        selectables = FindObjectsOfType<SelectableCard>();
        foreach (SelectableCard card in selectables)
        {

            card.isSpawnable = false;

        }

    }

    private void OnMouseExit()
    {

        selectables = FindObjectsOfType<SelectableCard>();
        foreach (SelectableCard card in selectables)
        {

            card.isSpawnable = true;

        }

    }

}
