/*
 * Holds two Inspector-assigned eye Transforms, leftEye and rightEye, and has no behaviour.
 */
using UnityEngine;

public class OculusFacingDirectionHelper : MonoBehaviour
{
    public Transform leftEye;
    public Transform rightEye;

}
