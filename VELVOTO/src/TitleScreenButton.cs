/*
 * Inspector-wired button hook that sets the title screen manager's state to NewState through the
 * state setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenButton : MonoBehaviour
{
    public TitleScreenManager.ScreenStates NewState;

    public void GoTo()
    {
        TitleScreenManager.Instance.CurrentState = NewState;
    }
}
