/*
 * Opens or closes a character's bio panel when its "BIO." unlock value is 1. For a locked bio it
 * fades a canvas tween in and out instead, and the lock icon shows.
 */
using UnityEngine;

public class CharacterBIOController : MonoBehaviour
{
    [SerializeField]
    private ECharacterBios _characterBio;

    [SerializeField]
    private GameObject _bioPanel;

    [SerializeField]
    private GameObject _lockedBioIcon;

    [SerializeField]
    private GameObject _lockedBioText;

    [SerializeField]
    private CanvasGroupTween _canvasTween;
    private bool _isUnlocked;
    private bool _bIsInTransition = false;

    public void Start()
    {
        // Unlock state is read only here, so an unlock later in the same scene takes effect only
        // when Start runs again.
        _isUnlocked = LockedContentManager.IsUnlocked("BIO." + _characterBio.ToString()) == 1;

        _lockedBioIcon.SetActive(!_isUnlocked);
    }

    public void ShowBIO()
    {
        if (_isUnlocked)
            _bioPanel.SetActive(true);
        else
        {
            _canvasTween.StartTween(1.0f);
        }
    }

    public void HideBIO()
    {
        if (_isUnlocked)
            _bioPanel.SetActive(false);
        else
        {
            _canvasTween.ReverseTween(0.5f);
        }
    }
}
