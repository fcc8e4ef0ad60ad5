using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CounterHandler : MonoBehaviour
{
    public GameMaster gameMaster;
    public Text counterText;
    public int incrementRange;
    public int delayRange;
    public int counter;

    void Start()
    {
        counter = 0;
        counterText.text = counter.ToString();
        StartCoroutine(CounterUpdate());
    }

    IEnumerator CounterUpdate()
    {
        // Random.Range with int arguments excludes the max, so increments fall in
        // 1..incrementRange-1 and delays in 1..delayRange-1 seconds.
        while (counter < 5332)
        {
            //let the scoreboard update at a random duration
            yield return new WaitForSeconds(Random.Range(1, delayRange));

            //increment by a random amount
            counter += Random.Range(1, incrementRange);
            // Clamp so the displayed score stops exactly at the limit; reaching it ends the loop.
            if (counter > 5332) counter = 5332;
            counterText.text = counter.ToString();
        }

        //If the score is >= 5332 then end the game
        gameMaster.EndGame();
    }
}
