/*
 * An instruction screen that ends in one of two ways: a fixed time passes, or the device is held
 * in landscape long enough. Either way it reports code 0 through OnPanelButtonClicked. Show also
 * hides the legal-line helper if one is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class VRInstructionPanel : DefaultPanel
{
    [SerializeField]
    private Transform _progressBar;

    [SerializeField]
    private float _showVideoFor = 15f;

    [SerializeField]
    private float _landscapeHoldDelay = 3f;

    public override void Show()
    {
        base.Show();
        StartCoroutine(ShowVideo());
        StartCoroutine(DetectLandscape());

		//Turn off the legal lines when video is shown
		LegalLineHelper legal = Constants.Scene.GetHelperInContent<LegalLineHelper>();
		if (legal != null)
		{
			legal.Hide();
		}
    }


    IEnumerator ShowVideo()
    {
        yield return new WaitForSeconds(_showVideoFor);
        // Whichever coroutine reports first locks the panel, so the report from the other one is
        // ignored.
        OnPanelButtonClicked(0);
    }

    IEnumerator DetectLandscape()
    {
        float holdTime = 0f;

        while (true)
        {
            yield return null;

            Vector3 accel = Input.acceleration;
            // The bar scale is holdTime divided by the delay and is set before this frame's
            // update, so it lags one frame behind.
            _progressBar.localScale = new Vector3(holdTime / _landscapeHoldDelay, 1f, 1f);
            // The device counts as landscape while acceleration x stays below -0.8, and with the
            // default 3 s delay it must be held for just over 3 s.
            if (accel.x < -.8f)
            {
                holdTime += Time.deltaTime;
                if (holdTime > _landscapeHoldDelay)
                {
                    OnPanelButtonClicked(0);
                    yield break;
                }
            }
            else if (holdTime > 0)
            {
                // Letting go drains the hold at about two thirds of real time, so a 1.5 s hold
                // takes about 2.25 s to empty.
                holdTime -= Time.deltaTime * 0.666f;
            }
        }
    }
}
