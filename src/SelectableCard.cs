/*
 * Handles choosing a card from the hand and placing its plushy. Selecting a card lowers any other
 * raised card in cardsDeck and slides this one up or down. While a card is raised, placement is
 * allowed and strategy time is running, each click spawns its plushy at the clicked world point if
 * the purse covers the cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectableCard : MonoBehaviour
{

    public List<SelectableCard> cardsDeck = new List<SelectableCard>();
    public GameObject thisCard;

    private Vector3 position;

    private float x;
    private float y = 1f;
    private float z;

    public bool isSpawnable = false;
    /// <summary>
    /// True while the card sits in the hand; false means it is raised and ready to spawn.
    /// </summary>
    private bool cardAvailable = true;

    private InGameCoins inGameCoins;
    private LevelHandler levelHandler;

    void Start()
    {
        
        inGameCoins = FindObjectOfType<InGameCoins>();
        levelHandler = FindObjectOfType<LevelHandler>();

    }

    // Update is called once per frame
    void Update()
    {

        // SpawnPlushy comes last in the condition, so coins are deducted only after every other
        // check has passed; reordering the condition would charge for clicks that spawn nothing.
        if (isSpawnable && !cardAvailable && Input.GetMouseButtonDown(0) && levelHandler.strategyTimeInitiated && !levelHandler.strategyTimeDone && inGameCoins.SpawnPlushy(thisCard.GetComponent<ShowCards>().card[thisCard.GetComponent<ShowCards>().id].cost))
        {
                
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Zeroed so the plushy spawns on the 2D plane rather than at the camera's depth.
            mousePosition.z = 0;
            Instantiate(thisCard.GetComponent<ShowCards>().card[thisCard.GetComponent<ShowCards>().id].plushy, mousePosition, Quaternion.identity);

        }
        
    }

    public void CardSelected()
    {

        for (int i = 0; i < cardsDeck.Count; i++)
        {

            if (!cardsDeck[i].cardAvailable)
            {

                cardsDeck[i].CardSelected();

            }

        }

        position = GetComponent<RectTransform>().localPosition;
        StartCoroutine(doAnimation());

    }

    IEnumerator doAnimation()
    {

        if (cardAvailable)
        {

            // Slides the local y from 0 up to 38 with about 9 ms per step; lowering runs from 39
            // back down to 0.
            for (int i = 0; i < 39; i++)
            {

                position.y = i;
                GetComponent<RectTransform>().localPosition = position;
                yield return new WaitForSeconds(0.009f);
                cardAvailable = false;

            }

        }
        else
        {

            if (!cardAvailable)
            {
                for (int i = 39; i > -1; i--)
                {

                    position.y = i;
                    GetComponent<RectTransform>().localPosition = position;
                    yield return new WaitForSeconds(0.009f);
                    cardAvailable = true;

                }

            }

        }

    }

}
