/*
 * Interactable that hands hover start, hover end and interaction to UnityEvents assigned in the
 * inspector. It can also play a named sound while hovered. The sound object returned at hover
 * start is kept in a field so hover end can stop it.
 */
using UnityEngine;
using UnityEngine.Events;
using TorbeDor;

public class CallbackInteractable : InteractableObject
{
    #region FIELDS
    public string HoveringAudioItem = string.Empty;
    public UnityEvent InteractionCallback;
    public UnityEvent HoverOnCallback;
    public UnityEvent HoverOffCallback;
    private AudioObject _hoverAudioInstance;
    #endregion

    public override void OnBeginHover()
    {
        HoverOnCallback.Invoke();
        base.OnBeginHover();

        // An empty name means no hover sound is requested, and the stored instance is left as it
        // was.
        if(HoveringAudioItem != string.Empty)
        {
            _hoverAudioInstance = ATManager.Instance.PlayCustomSound(HoveringAudioItem);
        }
    }

    public override void OnEndHover()
    {
        HoverOffCallback.Invoke();
        // Hides the progress indicator so a partly filled indicator is not left on screen when the
        // gaze moves away.
        InGameUIManager.Instance.HideTargetProgressIndicator();

        base.OnEndHover();

        // Stops the sound started on hover, passing 0.25 seconds to Stop.
        if(_hoverAudioInstance != null)
            _hoverAudioInstance.Stop(0.25f);
    }

    public override void InteractionBehaviour()
    {
        InteractionCallback.Invoke();
    }
}
