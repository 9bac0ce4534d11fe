/*
 * Picks and runs to ranged attack positions for the space man boss, using positions taken from the
 * navigation helper on the assigned waypoint set. Selection keeps the nearest position, or picks
 * one of the two nearest at random when their distances are within about 20% of each other.
 * Running uses a path routine when a waypoint set exists and a direct run otherwise.
 */
using UnityEngine;
using SimpleBehaviourTrees;
using System.Collections.Generic;
using Navigation.Waypoints;

public class SpacemanMovementBehaviours : BossMovementBehaviours
{
    [HideInInspector]
    public Transform selectedRangePosition;
    [HideInInspector]
    public Transform[] _rangedPositions;

    public override WaypointSet waypointSet
    {
        set
        {
            _waypointSet = value;
            // The helper must sit on the waypoint set's object; assigning the set refreshes the
            // ranged positions, the jump-back positions and the retreat point together.
            var navHelper = _waypointSet.gameObject.GetComponent<SpaceManHeroGuyBossNavigationHelper>();
            _rangedPositions = navHelper.rangedPositions;
            _jumpBackPositions = navHelper.jumpBackPositions;
            retreatPosition = navHelper.retreatPosition;
        }
    }

    public ExecutionResult IsInRangedPosition(BehaviourTreeInstance instance)
    {
        if (selectedRangePosition == null)
        {
            return new ExecutionResult(false);
        }

        // Distance is measured from this component's transform against the agent's stopping
        // distance; with no selection the check returns false.
        if (Vector3.Distance(transform.position, selectedRangePosition.position) < _navMeshAgent.stoppingDistance)
        {
            return new ExecutionResult(true);
        }
        else
        {
            return new ExecutionResult(false);
        }
    }

    public ExecutionResult GetRandomAvailibleRangedPosition(BehaviourTreeInstance instance)
    {
        // Replaces any previous selection and fails only when there are no ranged positions.
        selectedRangePosition = SelectRandomRangePosition(_rangedPositions);

        if (selectedRangePosition != null)
        {
            return new ExecutionResult(true);
        }

        return new ExecutionResult(false);
    }

    public ExecutionResult HasRangePositionSelected(BehaviourTreeInstance instance)
    {
        if (selectedRangePosition != null) return new ExecutionResult(true);
        else return new ExecutionResult(false);
    }

    public ExecutionResult RunToSelectRangePosition(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            if (waypointSet != null)
            {
                // Both routines are expected to complete the action themselves; this method
                // reports success on every tick.
                instance.WaitUntil(() => StartCoroutine(OnPathRunningRoutine(instance, selectedRangePosition.position, false)));
            }
            else
            {
                instance.WaitUntil(() => StartCoroutine(RunningRoutine(instance, selectedRangePosition.position)));
            }
        }
        else if (instance.HasToComplete())
        {
            Debug.Log("Finished Running");
            return new ExecutionResult(true);
        }
        return new ExecutionResult(true);
    }

    private Transform SelectRandomRangePosition(Transform[] transformArray)
    {
        // Every position is copied into a list, so sorting leaves the helper's array unchanged.
        var validPositions = new List<Transform>();

        for (int i = 0; i < transformArray.Length; i++)
        {
            validPositions.Add(transformArray[i]);
        }

        if (validPositions.Count == 0)
        {
            return null;
        }
        else if (validPositions.Count > 1)
        {
            // Sorted nearest first by distance from the controlled body.
            validPositions.Sort(CompareByDistance);

            float firstDistance = Vector3.Distance(validPositions[0].transform.position, _enemyBase.controlledBody.transform.position);
            float secondDistance = Vector3.Distance(validPositions[1].transform.position, _enemyBase.controlledBody.transform.position);

            // True when the second distance is below 1.2 times the first. For example, 10 and 11
            // give 9 < 10, so Random.Range(0, 2) picks index 0 or 1. With 10 and 13 the left side
            // is 11, so the nearest is kept.
            if (secondDistance - (firstDistance / 5f) < firstDistance)
            {
                return validPositions[Random.Range(0, 2)];
            }
        }

        return validPositions[0];
    }

    private int CompareByDistance<T>(T x, T y) where T : Transform
    {
        // Null entries sort before any transform, and two nulls compare equal.
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (y == null)
            {
                return 1;
            }

            float xDistance = Vector3.Distance(x.position, _enemyBase.controlledBody.transform.position);
            float yDistance = Vector3.Distance(y.position, _enemyBase.controlledBody.transform.position);

            if (xDistance == yDistance)
            {
                return 0;
            }
            else if (xDistance > yDistance)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }
}
