/*
 * Shows the persistent claw coin balance and spends it on summons. A single summon costs 5 and a
 * multi summon 50, deducted from GameStatus before the matching scene loads. When the balance is
 * short, the notEnoughClawCoins panel appears instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClawCoins : MonoBehaviour
{
    [SerializeField] private GameObject notEnoughClawCoins;

    private Text clawCoinsText;
    private GameStatus gameStatus;
    private SceneLoader sceneLoader;

    
    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        sceneLoader = FindObjectOfType<SceneLoader>();
        clawCoinsText = GetComponent<Text>();
        // The label is written only here, so it shows the balance as it stood when the scene
        // started.
        clawCoinsText.text = gameStatus.clawCoins.ToString();
    }

    public void SingleSummon()
    {

        if(gameStatus.clawCoins >= 5)
        {

            gameStatus.clawCoins -= 5;
            sceneLoader.LoadSingleSummon();

        }
        else
        {

            notEnoughClawCoins.gameObject.SetActive(true);

        }

    }

    public void MultiSummon()
    {

        if(gameStatus.clawCoins >= 50)
        {

            gameStatus.clawCoins -= 50;
            sceneLoader.LoadMultiSummon();

        }
        else
        {

            notEnoughClawCoins.gameObject.SetActive(true);

        }

    }

    public void CloseMessage()
    {

        notEnoughClawCoins.gameObject.SetActive(false);

    }

}
