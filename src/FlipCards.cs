/*
 * Deals a pack one card at a time. Each click shows the card back and starts a coroutine that
 * turns the card in 180 steps, drawing a card id from ShowCards halfway through. The flip state
 * lives in shared flags that the coroutine's two Flip calls toggle. Once every card is flipped, a
 * further click shows the obtained cards on the summon view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlipCards : MonoBehaviour{

    private float x;
    private float y = 1;
    private float z;

    [SerializeField] int howManyCards;
    [SerializeField] GameObject cardBack;
    [SerializeField] GameObject summon;
    [SerializeField] List<GameObject> cards = new List<GameObject>();
    [SerializeField] List<int> cardsObtained = new List<int>();
    private GameObject card;
    private ShowCards packedCards;

    /// <summary>
    /// Starts at 1, so it equals howManyCards during the last card's closing Flip; with 3 cards,
    /// the third flip sets activeSummon.
    /// </summary>
    private int cardsCounter = 1;

    private bool activeSummon;
    private bool clickable;
    private bool cardBackIsActive;

    private int timer;

    private void Start(){
        card = GameObject.Find("Card");
        packedCards = FindObjectOfType<ShowCards>();

        cardBackIsActive = false;
        clickable = true;
        activeSummon = false;
    }

    private void Update(){
        if (Input.GetMouseButtonDown(0)){
            if(clickable == true && activeSummon == false){
                cardBack.SetActive(true);
                // Stays false until the coroutine's final Flip, so clicks during a flip cannot
                // start a second coroutine.
                clickable = false;
                startFlip();
            }
            if(activeSummon == true){ 
                ActiveSummon(); 
            }    
        }
    }

    public void startFlip(){
        StartCoroutine(CalculateFlip());
    }

    public void Flip(){
        if(cardBackIsActive == true){
            // The check runs before the increment, so the counter still holds this card's number.
            if(cardsCounter == howManyCards){
                activeSummon = true;
            }
            clickable = true;
            cardBackIsActive = false;
            cardsCounter++;
        }
        else{
            // x and z are never assigned and stay 0. The 90 one-degree steps, this 180 turn and
            // the last 90 steps add up to 360, so the card ends in its starting pose.
            transform.Rotate(x, 180, z);
            cardBackIsActive = true;

            cardBack.SetActive(false);
        }
    }

    IEnumerator CalculateFlip(){
        for (int i = 0; i < 180; i++) {
            yield return new WaitForSeconds(.008f);
            transform.Rotate(x, y, z);
            
            timer += 1;
            // At step 90 the card is edge-on, so the drawn card's id is recorded and its face is
            // swapped in out of view.
            if(timer == 90){
                packedCards.GenerateCard();
                cardsObtained.Add(packedCards.id);
                Flip();
            }
            if(timer == 180){
                Flip();
            }
        }

        // Resetting lets the next flip count from zero again.
        timer = 0;
    }


    public void ActiveSummon(){
        // Pairs slot i with the i-th drawn id, so both lists need at least howManyCards entries.
        for (int i = 0; i < howManyCards; i++){
            cards[i].GetComponent<ShowCards>().ShowWhichCardIs(cardsObtained[i]);
        }

        card.SetActive(false);
        summon.SetActive(true);
    }

}
