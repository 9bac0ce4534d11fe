/*
 * Makes this object follow Parent like a child without changing the hierarchy. Attach stores the
 * offset and rotation in Parent's local frame, and UpdatePosition reapplies them in the loop
 * UpdateType selects. OnEnable re-attaches, so each enable captures a fresh offset.
 */
using UnityEngine;

//Cache and update a target's position and rotation to follow a source

public class SimpleTransformParenting : MonoBehaviour
{
	public Transform Parent;

	public EUpdateType UpdateType;

	Vector3 _offset;
	Quaternion _rotation;

	public enum EUpdateType
	{
		OnUpdate,
		OnFixedUpdate,
		OnLateUpdate
	}

	public void Attach()
	{
		Attach(Parent);
	}

	public void Attach(Transform newParent)
	{
		if (newParent == null)
		{
			return;
		}

		Parent = newParent;

		enabled = true;
		_offset = transform.position - Parent.position;
		// For example, with Parent at the origin turned 90° about Y and this object at (1,0,0),
		// the stored offset is (0,0,1), and Parent.rotation maps it back to (1,0,0).
		_offset = Quaternion.Inverse(Parent.rotation) * _offset;
		_rotation = Quaternion.Inverse(Parent.rotation) * transform.rotation;
	}

	void UpdatePosition()
	{
		// A destroyed or cleared Parent switches the component off until Attach succeeds again.
		if (Parent == null)
		{
			enabled = false;
			return;
		}

		transform.position = Parent.position + (Parent.rotation * _offset);
		transform.rotation = Parent.rotation * _rotation;

	}

	void OnEnable()
	{
		Attach();
	}

	// Update is called once per frame
	void Update()
	{
		if (UpdateType == EUpdateType.OnUpdate) UpdatePosition();
	}

	void FixedUpdate()
	{
		if (UpdateType == EUpdateType.OnFixedUpdate) UpdatePosition();
	}

	void LateUpdate()
	{
		if (UpdateType == EUpdateType.OnLateUpdate) UpdatePosition();
	}
}
