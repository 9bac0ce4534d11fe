/*
 * Moves its object along a ballistic arc from where it stands to targetPosition, one physics step
 * at a time, started by the space key or the context menu. The coroutine reference doubles as a
 * busy flag, so TakeOffGround refuses to start while it is set.
 */
using UnityEngine;
using System.Collections;

public class BalisticObject : MonoBehaviour {
		private float _prepForLandingDistance=0.5f;
	public Transform targetPosition;
	Coroutine _jumpRoutine;
	[ContextMenu("TakeOff")]
	public void TakeOffGround()
	{
		if (_jumpRoutine == null)
		{
			_jumpRoutine = StartCoroutine(JumpRoutine());
		}else
		{
			Debug.LogError("Jump routine reference wasn't freed. May still be running.");
		}
	}
	
	IEnumerator JumpRoutine()
	{
		Vector3 deltaPos = targetPosition.position - this.transform.position;
		Vector3 deltaPosNoHeight = deltaPos;
		deltaPosNoHeight.y = 0;

		float y = deltaPos.y;
		float xz = deltaPosNoHeight.magnitude;
		
		// Flight time is a tenth of the straight-line distance, so a 10-unit jump takes 1 second.
		// vZy solves y = v*t - 4.905*t*t for v, so with y = 0 and xz = 10 the launch is 4.905 up
		// and 10 across.
		float t = (Vector3.Distance(targetPosition.position,transform.position)/10);
		Debug.Log("resulted t "+t);
		float vZy = y/t + 4.905f*t;
		float vZxz = xz/t;
		
		Vector3 result = deltaPosNoHeight.normalized;
		result = result * vZxz;
		result.y = vZy;
		
		Vector3 _ballisticVel = result;
		
		while (true)
		{
			Vector3 transformed = (_ballisticVel * Time.fixedDeltaTime);
			this.transform.position = this.transform.position + (transformed);
			
			//gravity force
			_ballisticVel.y = (_ballisticVel.y - Constants.Gameplay.GravityY * Time.fixedDeltaTime);
			
			yield return new WaitForFixedUpdate();	
			// Inside _prepForLandingDistance the flag is cleared early, so a new jump may start
			// before this one stops. The loop itself ends only once the object is descending below
			// the target's height.
			if(_prepForLandingDistance > Vector3.Distance(this.transform.position,targetPosition.position))
			{
				_jumpRoutine = null;
			}
			if (transformed.y<0)
			{
				if (this.transform.position.y < targetPosition.position.y)
				{
					break;	
				}
			}
		}
		
		_jumpRoutine = null;
		yield break;
	}

    public void Update()
    {
        if (Input.GetKeyDown (KeyCode.Space))
            TakeOffGround();
    }
}
