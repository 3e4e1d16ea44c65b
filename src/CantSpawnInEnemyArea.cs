/*
 * Hovering over this object's collider blocks plushy placement on every SelectableCard, and during
 * the strategy phase it also shows the enemyArea marker. Leaving the collider hides the marker. It
 * re-enables placement only while strategy time is running, so outside that window placement stays
 * blocked. The phase is read from LevelHandler's strategyTimeInitiated and strategyTimeDone flags.
 */
using UnityEngine;

public class CantSpawnInEnemyArea : MonoBehaviour
{
    
    /// <summary>
    /// Refilled by a fresh scene search on every mouse event, so cards created after Start are
    /// still covered.
    /// </summary>
    SelectableCard[] selectables;

    [SerializeField] private GameObject enemyArea;

    private LevelHandler levelHandler;

    private void Start()
    {
        
        levelHandler = FindObjectOfType<LevelHandler>();

    }

    private void OnMouseOver()
    {

        // The strategy phase means it has been started but has not yet finished.
        if(levelHandler.strategyTimeInitiated && !levelHandler.strategyTimeDone)
        {
            
            enemyArea.SetActive(true);
            selectables = FindObjectsOfType<SelectableCard>();
            foreach (SelectableCard card in selectables)
            {

                card.isSpawnable = false;

            }

        }
        else
        {

            enemyArea.SetActive(false);
            selectables = FindObjectsOfType<SelectableCard>();
            foreach (SelectableCard card in selectables)
            {

                card.isSpawnable = false;

            }

        }

    }

    private void OnMouseExit()
    {

        // Exiting turns spawning back on only inside the strategy window, so the cursor leaving
        // during fighting still leaves every card unable to spawn.
        if(levelHandler.strategyTimeInitiated && !levelHandler.strategyTimeDone)
        {
            
            enemyArea.SetActive(false);
            selectables = FindObjectsOfType<SelectableCard>();
            foreach (SelectableCard card in selectables)
            {

                card.isSpawnable = true;

            }

        }
        else
        {

            enemyArea.SetActive(false);
            selectables = FindObjectsOfType<SelectableCard>();
            foreach (SelectableCard card in selectables)
            {

                card.isSpawnable = false;

            }

        }


    }

}
