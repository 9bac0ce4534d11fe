/*
 * UI hint panel that shows header and body text with an animated image, and plays Show and Hide
 * animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHint : MonoBehaviour {
	

	[SerializeField]
	private Animator _animator;

	[SerializeField]
	private Text _header;

	[SerializeField]
	private Text _body;

	[SerializeField]
	private ImageAnimated _animatedImage;

	public void Initialize(string header, string body, Sprite[] sprites) {
		_header.text = header;
		_body.text = body;

		// With an empty array the image keeps its existing sprites; otherwise the first sprite is
		// displayed immediately.
		if (sprites.Length > 0) {
			_animatedImage._sprites = sprites;
			_animatedImage.sprite = sprites [0];
		}

	}

	public void Show() {
		_animator.SetTrigger ("Show");
	}

	public void Hide() {
		_animator.SetTrigger ("Hide");
	}

	public void HideFinished_internal() {
		gameObject.SetActive (false);
	}
}
