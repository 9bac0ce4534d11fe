/*
 * Empty component that StateHelper.GetOrCreateStateWithHashName returns from its state objects.
 */
using UnityEngine;

public class RoutineRunner : MonoBehaviour {
}
