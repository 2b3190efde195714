/*
 * Counts TotalTime down once per second in a coroutine started by Start and writes the remainder
 * to TimeText as minutes and seconds. When the count reaches zero, it activates ResultObject.
 * While IsPaused is true, the loop yields one frame at a time and does not decrement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour
{
    public Text TimeText;
    public int TotalTime = 180;
    private int minute;
    private int second;
    public GameObject ResultObject;
    public bool IsPaused;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(startTime());
    }

    // Update is called once per frame
    void Update()
    {

    }
    public IEnumerator startTime()
    {
        while (TotalTime > 0)
        {
            if (!IsPaused)
            {
                yield return new WaitForSeconds(1);
                TotalTime--;
                TimeText.text = "Time:" + TotalTime;
                // At zero the result is shown, the last time text is still written, and then the
                // while condition ends the coroutine.
                if (TotalTime <= 0)
                {
                    ShowResult();
                }
                // For example, 125 gives minute 2 and second 5, shown as 02:05.
                minute = TotalTime / 60;
                second = TotalTime % 60;
                if (second >= 10)
                {
                    TimeText.text = "0" + minute + ":" + second;
                }
                else
                {
                    TimeText.text = "0" + minute + ":0" + second;
                }
            }
            else
            {
                yield return null;
            }

        }
    }

    void ShowResult()
    {
        
        ResultObject.SetActive(true);
    }


}
