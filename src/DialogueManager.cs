/*
 * Plays a Dialogue one sentence at a time. StartDialogue queues every sentence and shows the
 * first. Each DisplayNextSentence call dequeues the next one and types it one character per frame.
 * An empty queue ends the dialogue by marking the training explanation done in GameStatus and
 * hiding the dialogue object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Dialogue
{
    public string name;

    [TextArea(0, 10)]
    public string[] sentences;
}

public class DialogueManager : MonoBehaviour
{
    [SerializeField] private GameObject gameObject;

    public Text nameText;
    public Text dialogueText;
    /// <summary>
    /// Created in Start, so StartDialogue must not run before this component's Start has happened.
    /// </summary>
    private Queue<string> sentences;

    private GameStatus gameStatus;


    // Start is called before the first frame update
    void Start()
    {

        gameStatus = FindObjectOfType<GameStatus>();

        sentences = new Queue<string>();

    }

    public void StartDialogue(Dialogue dialogue)
    {

        nameText.text = dialogue.name;
        sentences.Clear();

        foreach (string sentence in dialogue.sentences)
        {

            sentences.Enqueue(sentence);

        }

        DisplayNextSentence();

    }


    public void DisplayNextSentence()
    {

        if(sentences.Count == 0)
        {

            EndDialogue();
            return;

        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
        // Stops a typing coroutine that is still running, so a skipped sentence doesn't keep
        // appending letters to the new one.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));

    }

    IEnumerator TypeSentence(string sentence)
    {

        dialogueText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {

            dialogueText.text += letter;
            yield return null;

        }

    }

    public void EndDialogue()
    {

        gameStatus.trainingLevelExplanationDone = true;
        gameObject.SetActive(false);

    }

}
