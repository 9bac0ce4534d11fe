/*
 * Shows one dialog, line by line: Init stores the lines and shows the first, each OnButtonNext
 * raises OnLineEnded with the index being left and shows the next, and the press after the last
 * line raises OnDialogEnded and clears the animator's isEnabled flag. AnimatorOutroPlayed then
 * destroys the whole box. Init needs the animator that Awake caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor;


public class DialogBoxController : MonoBehaviour 
{
    [SerializeField] private Image _avatarImage;
    [SerializeField] private Text _dialogText;
    
    public System.Action OnDialogEnded;
    public System.Action<int> OnLineEnded;
    
    /// <summary>
    /// -1 means nothing is shown yet; with 3 lines it steps 0, 1, 2, then 3, which ends the dialog
    /// and makes later presses return early.
    /// </summary>
    private int _currenLine = -1;
    private Animator _animator;
    
    private DialogContainerSO.DialogInfo _dialogInfo;

    public void Init(DialogContainerSO.DialogInfo info)
    {        
        // A null info leaves _dialogInfo unset, and NextMessage then ends the dialog at once.
        if (info != null)
        {
            _dialogInfo = info;
        }

        Canvas selfCanvas = GetComponent<Canvas>();
        selfCanvas.worldCamera = Camera.main;

        NextMessage();
    }
    
    public void OnButtonNext()
    {
        NextMessage();
    }

    public void AnimatorOutroPlayed()
    {
        Destroy(gameObject);
    }
    
    private void NextMessage()
    {
        // Once the dialog has ended, a press while its outro plays changes nothing.
        if (_currenLine >= (_dialogInfo != null ? _dialogInfo.Replics.Count : 0))
        {
            return;
        }

        if (_currenLine >= 0 && OnLineEnded != null)
        {
            OnLineEnded(_currenLine);
        }

        _currenLine++;

        if (_dialogInfo != null && _currenLine < _dialogInfo.Replics.Count)
        {
            DialogContainerSO.DialogLine line = _dialogInfo.Replics[_currenLine];

            string localizedText = Localization.Instance.GetString(line.Text);
            // An empty lookup result falls back to the raw text, which is then shown exactly as
            // typed in the asset.
            if (string.IsNullOrEmpty(localizedText))
            {
                _dialogText.text = line.Text;
            }
            else
            {
                _dialogText.text = localizedText;
            }
            
            // A line without its own avatar shows the player's hero avatar from the shared
            // container.
            Sprite avatarSprite = line.Avatar != null ? line.Avatar : DialogContainerSO.GetInstance().GetAvatarForPlayer();
            _avatarImage.sprite = avatarSprite;
            _animator.SetTrigger("change");
        }
        else
        {
            Kill();
        }            
    }

    private void Kill()
    {
        if (OnDialogEnded != null)
        {
            OnDialogEnded();
        }

		// call animator function
		_animator.SetBool("isEnabled", false);
		
    }

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}
}
