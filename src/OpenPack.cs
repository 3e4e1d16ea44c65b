/*
 * When the pack is hit, the zipper pieces are hidden and the card is revealed. The card's "open"
 * animation flag stays set for 1.1 seconds of game time and is then cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenPack : MonoBehaviour{
    public bool destroyPack;
    public GameObject zipper;
    public GameObject zipperLine;
    public GameObject card;

    Animator animator;

    void Start(){
        // A finished level leaves the game frozen; the opening and the flips wait on game time.
        Time.timeScale = 1f;
        animator = card.GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D col){
        destroyPack = true;
        zipper.SetActive(false);
        zipperLine.SetActive(false);

        // Without an Animator on the card, the card stays hidden and no animation runs.
        if (animator != null){
            card.SetActive(true);
            StartCoroutine(Die());
        }
    }


    IEnumerator Die(){
        animator.SetBool("open", true);
        yield return new WaitForSeconds(1.1f);
        animator.SetBool("open", false);
    }
}
