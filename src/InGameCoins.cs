/*
 * Holds the in-match coin purse and the four offered cards. It starts at 5 coins and deals four
 * cards, charges 2 for a refresh, adds 2 each round, and deducts a plushy's cost only when the
 * purse covers it. notLocking is toggled by Lock and shown by the padlock colour, and it gates
 * both manual refresh and the redeal between rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameCoins : MonoBehaviour
{

    [SerializeField] private List<GameObject> cards = new List<GameObject>();
    public Text coinText;
    public Image padlock;

    private int coin;
    public bool notLocking;

    private void Start()
    {
        
        coin = 5;
        coinText.text = coin.ToString();
        notLocking = false;

        // Assumes cards holds at least four entries, each with a ShowCards component.
        for (int i = 0; i < 4; i++)
        {

            cards[i].GetComponent<ShowCards>().GenerateCard();

        }

    }

    public void RefreshCards()
    {

        for (int i = 0; i < 4; i++)
        {

            cards[i].GetComponent<ShowCards>().GenerateCard();

        }

    }

    public void RefreshButton()
    {
            
        if (notLocking && coin >= 2)
        {

            coin -= 2;
            coinText.text = coin.ToString();
            RefreshCards();

        }

    }

    public void Lock()
    {

        if (notLocking)
        {

            padlock.color = Color.white;
            notLocking = false;

        }
        else
        {

            padlock.color = new Color32(0, 0, 0, 127);
            notLocking = true;

        }

    }

    public void GetRoundCoins()
    {

        coin += 2;
        coinText.text = coin.ToString();

    }

    public bool SpawnPlushy(int cost)
    {

        bool canSpawn = false;
        // Spending down to exactly zero is allowed: with 3 coins, a cost of 3 leaves 0 and returns
        // true, while a cost of 4 changes nothing and returns false.
        if(coin - cost >= 0)
        {

            coin -= cost;
            coinText.text = coin.ToString();
            canSpawn = true;

        }

        return canSpawn;

    }

}
