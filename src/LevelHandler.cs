/*
 * Runs a three-round match as a state machine checked every frame. Each round spawns its enemy
 * plushies once, then starts the InGameTimer phases as the timer sets strategyTimeDone and
 * fightingTimeDone; extra time doubles Time.timeScale. When DistanceAttack reports roundDone,
 * Update counts an ally win, resets the phase flags and moves to the next round. After round three
 * the result screen appears once, two wins pay the mission reward, and the game is paused.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour
{

    [SerializeField] private GameObject victory;
    [SerializeField] private GameObject defeat;

    [SerializeField] private GameObject fireAmongus;
    [SerializeField] private GameObject plantAmongus;
    [SerializeField] private GameObject waterAmongus;
    [SerializeField] private GameObject flipo;

    /// <summary>
    /// Rounds are chosen by this string, built as "round" plus roundNumber.
    /// </summary>
    private string round = "round1";
    private int roundNumber = 1;
    /// <summary>
    /// One-shot flag shared by all rounds: it guards each round's setup, and the result branch
    /// reuses it so victory or defeat is shown only once.
    /// </summary>
    private bool firstTime = true;
    public bool strategyTimeInitiated;
    private bool fightingTimeInitiated;
    private bool extraTimeInitiated;

    public bool strategyTimeDone;
    public bool fightingTimeDone;

    /// <summary>
    /// Set by a DistanceAttack when one side has no plushies left, so the end of a battle is
    /// reported once per round.
    /// </summary>
    public bool battleEnded;
    public bool roundDone;
    public bool alliesWon;

    public int winsCounter;

    private InGameTimer inGameTimer;
    private GameStatus gameStatus;
    private InGameCoins inGameCoins;

    // Start is called before the first frame update
    void Start()
    {

        inGameTimer = FindObjectOfType<InGameTimer>();
        gameStatus = FindObjectOfType<GameStatus>();
        inGameCoins = FindObjectOfType<InGameCoins>();

    }

    // Update is called once per frame
    void Update()
    {

        // Round completion is checked first, so the frame that sees roundDone only moves to the
        // next round and runs no phase logic.
        if (roundDone)
        {

            roundDone = false;

            if (alliesWon)
            {
                
                alliesWon = false;
                winsCounter++;

            }

            NextRound();

        }
        else
        {

            if (round.Equals("round1"))
            {

                Round1();

            }
            else if (round.Equals("round2"))
            {

                Round2();

            }
            else if (round.Equals("round3"))
            {

                Round3();

            }
            else if(firstTime)
            {

                firstTime = false;
                // Two of three rounds must be won: for example, wins in rounds 1 and 3 give
                // winsCounter 2 and the victory screen.
                if(winsCounter >= 2)
                {

                    victory.gameObject.SetActive(true);
                    FindObjectOfType<GameStatus>().MissionCompleted();

                }
                else
                {

                    defeat.gameObject.SetActive(true);

                }
            
                // A time scale of 0 also freezes scaled-time waits such as the timer's
                // WaitForSeconds.
                Time.timeScale = 0f;

            }

        }

    }

    private void Round1()
    {

        // Round 1 waits for the training explanation, so nothing spawns and no timer starts until
        // the dialogue has ended.
        if(firstTime && gameStatus.trainingLevelExplanationDone)
        {

            // The match starts with notLocking on, so refresh is usable and cards are redealt
            // between rounds unless Lock is pressed.
            inGameCoins.notLocking = true;
            Instantiate(plantAmongus, new Vector3(0, 2f, 0), Quaternion.identity);
            firstTime = false;

        }

        if (!strategyTimeInitiated && gameStatus.trainingLevelExplanationDone)
        {

            inGameTimer.Strategy();
            strategyTimeInitiated = true;

        }
        else
        {

            if(strategyTimeDone && !fightingTimeInitiated)
            {

                inGameTimer.Fighting();
                fightingTimeInitiated = true;

            }
            else
            {

                if(fightingTimeDone && !extraTimeInitiated)
                {

                    inGameTimer.ExtraTime();
                    // Extra time runs at double speed; Round2 and Round3 set the scale back to 1
                    // during their setup.
                    Time.timeScale = 2f;
                    extraTimeInitiated = true;

                }

            }

        }
        
    }

    private void Round2()
    {
        
        if(firstTime)
        {

            // Cards are redealt only while notLocking is on; with the padlock engaged, the current
            // offer carries over to the next round.
            if(inGameCoins.notLocking)
            {

                inGameCoins.RefreshCards();

            }
            inGameCoins.GetRoundCoins();
            Time.timeScale = 1f;

            PlushyStats[] plushiesInScene = FindObjectsOfType<PlushyStats>();

            foreach (PlushyStats t in plushiesInScene)
            {

                // Every plushy still in the scene has StartPosition called before the new enemies
                // spawn.
                t.StartPosition();

            }

            Instantiate(fireAmongus, new Vector3(-2f, 3f, 0), Quaternion.identity);
            Instantiate(waterAmongus, new Vector3(2f, 3f, 0), Quaternion.identity);

            firstTime = false;
            // Cleared here so the next empty rival search can end this round.
            battleEnded = false;

        }

        if (!strategyTimeInitiated)
        {

            inGameTimer.Strategy();
            strategyTimeInitiated = true;

        }
        else
        {

            if(strategyTimeDone && !fightingTimeInitiated)
            {

                inGameTimer.Fighting();
                fightingTimeInitiated = true;

            }
            else
            {

                if(fightingTimeDone)
                {

                    inGameTimer.ExtraTime();
                    Time.timeScale = 2f;

                }

            }
            
        }
        

    }

    private void Round3()
    {

        if(firstTime)
        {

            if(inGameCoins.notLocking)
            {

                inGameCoins.RefreshCards();

            }
            inGameCoins.GetRoundCoins();
            Time.timeScale = 1f;

            PlushyStats[] plushiesInScene = FindObjectsOfType<PlushyStats>();

            foreach (PlushyStats t in plushiesInScene)
            {

                t.StartPosition();

            }

            Instantiate(flipo, new Vector3(0, 4f, 0), Quaternion.identity);

            firstTime = false;
            battleEnded = false;

        }

        if (!strategyTimeInitiated)
        {

            inGameTimer.Strategy();
            strategyTimeInitiated = true;

        }
        else
        {

            if(strategyTimeDone && !fightingTimeInitiated)
            {

                inGameTimer.Fighting();
                fightingTimeInitiated = true;

            }
            else
            {

                if(fightingTimeDone)
                {

                    inGameTimer.ExtraTime();
                    Time.timeScale = 2f;

                }

            }
            
        }


    }

    public void NextRound()
    {

        // Every phase flag is cleared so the next round runs its one-time setup and then the
        // strategy phase.
        firstTime = true;
        strategyTimeInitiated = false;
        strategyTimeDone = false;
        fightingTimeInitiated = false;
        fightingTimeDone = false;
        extraTimeInitiated = false;

        roundNumber++;
        // After round 3 this produces "round4", which matches no round branch, so Update goes to
        // the result screen.
        round = "round" + roundNumber.ToString();

    }

}
