/*
 * A PanelBase whose continue button raises OnContinueButtonPressed, with no lock check, and does
 * nothing when no handler is attached.
 */
using System;
using UnityEngine;


public class HealthAndSafetyPanel : PanelBase
{
    public event Action OnContinueButtonPressed;

    public void OnContinueButton()
    {
        if(OnContinueButtonPressed != null)
        {
            OnContinueButtonPressed();
        }
    }
}
