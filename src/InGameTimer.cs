/*
 * Counts down the phase clock shown in timeCounter. Strategy counts 15 seconds in white, Fighting
 * counts 60 seconds in red, and ExtraTime stops the count and shows a label. When a countdown runs
 * out, it marks the first unfinished phase done on LevelHandler, and that is how the level moves
 * from strategy to fighting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameTimer : MonoBehaviour
{

    public Text timeCounter;

    private bool timerGoing;
    private int seconds;
    private Color color;

    private LevelHandler levelHandler;
    void Start()
    {

        levelHandler = FindObjectOfType<LevelHandler>();
        timeCounter.text = "15";
        timerGoing = false;
        color = new Color32(242, 5, 5, 255);

    }
    
    public void Strategy()
    {

         
        timerGoing = true;
        timeCounter.color = Color.white;
        seconds = 15;
        // Restarting drops any countdown still running, so two coroutines never decrement seconds
        // together.
        StopAllCoroutines();
        StartCoroutine(UpdateTimer());

    }

    public void Fighting()
    {

        timerGoing = true;
        timeCounter.color = color;
        seconds = 60;
        StopAllCoroutines();
        StartCoroutine(UpdateTimer());

    }

    public void ExtraTime()
    {

        timerGoing = false;
        timeCounter.text = "Extra Time";

    }

    IEnumerator UpdateTimer()
    {

        while (timerGoing)
        {

            timeCounter.text = seconds.ToString() ;

            seconds--;

            // The text shows 0 just before seconds reaches -1, so a 15-second count displays 15
            // down to 0 and ends the phase as 0 appears, about 15 seconds after it started.
            if(seconds == -1)
            {

                timerGoing = false;
                if(!levelHandler.strategyTimeDone)
                {

                    levelHandler.strategyTimeDone = true;

                }
                else
                {

                    if(!levelHandler.fightingTimeDone)
                    {

                        levelHandler.fightingTimeDone = true;

                    }

                }
                

                StopAllCoroutines();

            }

            yield return new WaitForSeconds(1f);

        }

    }

}
