using UnityEngine;
using System;

/// <summary>
/// Panel whose buttons report an int choice through OnButtonPressed and then lock until unlocked
/// again.
/// </summary>
public class DefaultPanel : PanelBase
{
    protected bool _bIsUILocked;

    public event Action<int> OnButtonPressed;

    public override void Show()
    {
        UnlockButtons();
        base.Show();
    }

    [ContextMenu("Lock Buttons")]
    public void LockButtons()
    {
        _bIsUILocked = true;
    }

    [ContextMenu("Unlock Buttons")]
    public void UnlockButtons()
    {
        _bIsUILocked = false;
    }

    /// <summary>
    /// Only the first click is reported; the panel stays locked after it, so repeated taps during a
    /// transition are dropped until UnlockButtons or Show.
    /// </summary>
    public void OnPanelButtonClicked(int choise)
    {
        if (_bIsUILocked)
        {
            return;
        }

        if (OnButtonPressed != null)
        {
            OnButtonPressed(choise);
        }
        _bIsUILocked = true;
    }



    /// <summary>
    /// Registered as entry point after intro to the state animation has finished.
    /// Note: As it's controlled by animator's clip, it doesn't mean that there were no transition initited by user.
    /// </summary>
    public void OnIntroAnimationFinished()
    {
        OnIntroFinished();
    }

    /// <summary>
    /// Registered as entry point after Show animation has finished.
    /// Note: As it's controlled by animator's clip, it doesn't mean that there were no transition initited by user.
    /// </summary>
    public void OnShowAnimationFinished()
    {
        OnShowFinished();
    }

    /// <summary>
    /// Registered as entry point after Hide animation has finished.
    /// Note: As it's controlled by animator's clip, it doesn't mean that there were no transition initited by user.
    /// </summary>
    public void OnHideAnimationFinished()
    {
        OnHideFinished();
    }

    public virtual void OnIntroFinished()
    {
    }

    public virtual void OnShowFinished()
    {
    }


    public virtual void OnHideFinished()
    {
    }
}
