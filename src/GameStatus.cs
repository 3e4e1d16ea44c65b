/*
 * Keeps the claw coins and the training-explanation flag across scene loads as one surviving
 * object. The first copy is kept with DontDestroyOnLoad, and any later copy that finds another one
 * already present destroys itself.
 */
using UnityEngine;

public class GameStatus : MonoBehaviour
{

    public int clawCoins = 500;
    public bool trainingLevelExplanationDone;

    private static GameStatus _instance;
    public static GameStatus Instance
    {

        get
        {

            if (_instance == null)
            {

                _instance = FindObjectOfType<GameStatus>();

            }
            return _instance;

        }

    }
    
    void Awake()
    {
        
        if (FindObjectsOfType<GameStatus>().Length > 1)
        {

            Destroy(this.gameObject);

        }
        else
        {

            DontDestroyOnLoad(this.gameObject);

        }

    }

    public void MissionCompleted()
    {

        this.clawCoins += 500;

    }

}
