/*
 * Shows a countdown while scanning is unavailable. Enable activates the object and starts a
 * coroutine that writes the remaining time as HH:MM:SS once a second, and hides the panel once the
 * time drops below zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ScanLimitReachedPanel : MonoBehaviour
{
    [SerializeField]
    private Text _timerText;

    public void Enable(TimeSpan remaining)
    {
        gameObject.SetActive(true);
        StartCoroutine(UpdateTimer(remaining));
    }

    /// <summary>
    /// Disabling the object, including the self-hide at zero, stops the countdown, so Enable must
    /// be called again to restart it.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator UpdateTimer(TimeSpan remaining)
    {
        while(true)
        {
            // TimeSpan.Hours leaves out whole days, so 1 day and 2 hours shows as 02.
            _timerText.text = remaining.Hours.ToString("00") + ":" + remaining.Minutes.ToString("00") + ":" + remaining.Seconds.ToString("00");
            yield return new WaitForSeconds(1f);
            remaining = remaining.Subtract(new TimeSpan(0, 0, 1));
            // When 1 s remains, the text shows 00:00:01 and then 00:00:00, and the panel hides on
            // the next tick at -1 s.
            if (remaining.TotalSeconds < 0)
            {
                Debug.Log("UI timer ran out. Making scan available.");
                gameObject.SetActive(false);
                yield break;
            }
        }
    }
}
