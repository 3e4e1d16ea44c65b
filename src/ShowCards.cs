/*
 * Fills one card's images and texts from a Plushies entry in the card list. GenerateCard picks a
 * random index and stores it in id, while ShowWhichCardIs displays a given index without changing
 * id. SelectableCard reads id to find the cost and plushy of the card on display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowCards : MonoBehaviour
{
    [SerializeField] private Image cardBorder;
    [SerializeField] private Image cardBackground;
    [SerializeField] private Image cardRarity;
    [SerializeField] private Image cardElement;
    [SerializeField] private Image cardArtwork;

    [SerializeField] private Text nameText;
    [SerializeField] private Text healthText;
    [SerializeField] private Text attackDamageText;
    [SerializeField] private Text rangeText;
    [SerializeField] private Text speedText;

    [SerializeField] private Text cost;

    /// <summary>
    /// Pool of card definitions; it must not be empty, since Random.Range(0, 0) returns 0 and
    /// indexing an empty list then fails.
    /// </summary>
    public List<Plushies> card = new List<Plushies>();

    public int id;

    public void GenerateCard()
    {

        // The integer Random.Range excludes its upper bound, so with 4 entries id is 0 to 3, and
        // the same card can come up again on later calls.
        id = Random.Range(0, card.Count);

        cardBorder.sprite = card[id].cardBorder;
        cardBackground.sprite = card[id].cardBackground;
        cardRarity.sprite = card[id].cardRarity;
        cardElement.sprite = card[id].cardElement;
        cardArtwork.sprite = card[id].cardArtwork;
        nameText.text = card[id].name;
        healthText.text = card[id].maxHealth.ToString();
        attackDamageText.text = card[id].attackDamage.ToString();
        rangeText.text = card[id].range;
        speedText.text = card[id].speed.ToString();
        cost.text = card[id].cost.ToString();

    }

    /// <summary>
    /// The parameter hides the field, so after this call the card on display and the stored id can
    /// differ.
    /// </summary>
    public void ShowWhichCardIs(int id)
    {

        cardBorder.sprite = card[id].cardBorder;
        cardBackground.sprite = card[id].cardBackground;
        cardRarity.sprite = card[id].cardRarity;
        cardElement.sprite = card[id].cardElement;
        cardArtwork.sprite = card[id].cardArtwork;
        nameText.text = card[id].name;
        healthText.text = card[id].maxHealth.ToString();
        attackDamageText.text = card[id].attackDamage.ToString();
        rangeText.text = card[id].range;
        speedText.text = card[id].speed.ToString();
        cost.text = card[id].cost.ToString();

    }



}
