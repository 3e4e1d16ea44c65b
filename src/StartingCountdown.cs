/*
 * Resets the time scale and shows a 3, 2, 1, GO! countdown one second apart, then hides it. If the
 * training explanation has not yet been seen, it then activates the dialogue object and starts the
 * serialized dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartingCountdown : MonoBehaviour
{
    [SerializeField] private Text countdownDisplay;
    [SerializeField] private Dialogue dialogue;

    private int countdownTime = 3;
    private GameStatus gameStatus;

    public DialogueManager dialogueManager;

    void Start()
    {
        
        gameStatus = FindObjectOfType<GameStatus>();
        // Undoes any pause or double speed that LevelHandler may have left in place.
        Time.timeScale = 1f;
        StartCoroutine(CountdownToStart());

    }

    IEnumerator CountdownToStart()
    {

        while (countdownTime > 0)
        {

            countdownDisplay.text = countdownTime.ToString();
            yield return new WaitForSeconds(1f);
            countdownTime--;

        }

        countdownDisplay.text = "GO!";
        yield return new WaitForSeconds(1f);

        countdownDisplay.gameObject.SetActive(false);

        if(!gameStatus.trainingLevelExplanationDone)
        {

            dialogueManager.gameObject.SetActive(true);
            // The brief wait lets the newly activated DialogueManager run Start and create its
            // queue before StartDialogue uses it.
            yield return new WaitForSeconds(0.01f);
            dialogueManager.StartDialogue(dialogue);

        }

    }

}
