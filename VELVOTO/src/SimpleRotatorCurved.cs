using UnityEngine;

[AddComponentMenu("SuperAnimators/SimpleRotatorCurved")]
public class SimpleRotatorCurved : MonoBehaviour
{
    //this is the curve that specifies the rotation amount over time
    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 0);

    //Speed modifies the whole rotation evaluation by a factor of n.
    public float speed = 1;
    //The matching between the animator and the Vuforia target, which has the hackish
    //matching between the Vuforia timer and Unity's time -- does not work on the hmd, use level time
    public bool startFromEnable; 
    /// <summary>
    /// Stays zero unless startFromEnable is set, so the curve is otherwise sampled from level load.
    /// </summary>
    float start = 0;

    void OnEnable()
    {
        if (startFromEnable)
        {
            start = Time.timeSinceLevelLoad;
            //start at the zeroth position of the curve, to stay in sync with the animator.
            transform.localRotation = Quaternion.Euler(curve.Evaluate(0), 0, 0);
        }
    }

    void Update()
    {
        // Times past the last key follow the curve's wrap mode; for example, speed 2 at 3 s after
        // start samples t=6.
        var time = ((Time.timeSinceLevelLoad) - start) * speed;
        // The curve value is degrees about local X; Y and Z are reset to zero every frame.
        transform.localRotation = Quaternion.Euler(curve.Evaluate(time), 0, 0);
    }
}
