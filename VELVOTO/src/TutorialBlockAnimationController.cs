/*
 * Raises or lowers a tutorial block by toggling the animator's IsActive bool.
 */
using UnityEngine;

public class TutorialBlockAnimationController : MonoBehaviour
{
	[SerializeField]
	private Animator _animator;

	public void Raise(){
		_animator.SetBool ("IsActive", true);
	}

	public void Lower(){
		_animator.SetBool ("IsActive", false);
	}
}
