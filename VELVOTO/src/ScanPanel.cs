/*
 * A timed step: Show unlocks the buttons and starts a delay, after which Scan is reported as if it
 * had been pressed, and Hide cancels a delay that is still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorbeDor;

public class ScanPanel : DefaultPanel
{
    [SerializeField]
    private float _delayTiming = 3f;

    public enum ButtonType
    {
        None,
        Back,
        Scan
    }

    public override void Show()
    {
        base.Show();
        
        // With the default delay of 3 s, pressing Back within 3 s reports Back first and locks the
        // panel, so the later Scan report is dropped.
        StartCoroutine(ScanDelay());
    }

    public override void Hide()
    {
        StopAllCoroutines();
        base.Hide();
    }

    public void OnBackButton()
    {

        OnPanelButtonClicked((int)ButtonType.Back);
    }

    IEnumerator ScanDelay()
    {
        yield return new WaitForSeconds(_delayTiming);
        OnPanelButtonClicked((int)ButtonType.Scan);
    }
}
