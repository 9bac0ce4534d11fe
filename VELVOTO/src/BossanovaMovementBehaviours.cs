using System.Collections.Generic;
using UnityEngine;
using SimpleBehaviourTrees;
using Navigation.Waypoints;

// Bossanova's ranged stage: he goes to a group of barrels and throws them from there
public class BossanovaMovementBehaviours : BossMovementBehaviours
{
    /// <summary>
    /// The barrel group of the current ranged stage; null until one is picked.
    /// </summary>
    [HideInInspector]
    public ObjectSpawner selectedBarrelGroup;
    private ObjectSpawner[] _barrelSpawners;

    /// <summary>
    /// Assigning a set pulls the barrel groups, jump-back and retreat points from its helper,
    /// which must be on the same object.
    /// </summary>
    public override WaypointSet waypointSet
    {
        set
        {
            _waypointSet = value;
            var navHelper = _waypointSet.gameObject.GetComponent<BossFightNavigationHelper>();
            _barrelSpawners = navHelper.barrelSpawners;
            _jumpBackPositions = navHelper.jumpBackPositions;
            retreatPosition = navHelper.retreatPosition;
        }
    }

    public ExecutionResult IsInFrontOfBarrels(BehaviourTreeInstance instance)
    {
        if (selectedBarrelGroup != null
            && Vector3.Distance(transform.position, selectedBarrelGroup.transform.position) < _navMeshAgent.stoppingDistance)
        {
            return new ExecutionResult(true);
        }
        return new ExecutionResult(false);
    }

    public ExecutionResult HasBarrelGroupSelected(BehaviourTreeInstance instance)
    {
        return new ExecutionResult(selectedBarrelGroup != null);
    }

    /// <summary>
    /// Picks at random among the groups still holding a barrel. The group is marked in use, so
    /// the barrels thrown from it are not respawned during the stage.
    /// </summary>
    public ExecutionResult GetRandomAvailibleBarrelGroup(BehaviourTreeInstance instance)
    {
        var groups = new List<ObjectSpawner>();
        for (int i = 0; i < _barrelSpawners.Length; i++)
        {
            if (FirstAvailibleBarrel(_barrelSpawners[i]) != null)
            {
                groups.Add(_barrelSpawners[i]);
            }
        }

        if (groups.Count == 0)
        {
            return new ExecutionResult(false);
        }

        selectedBarrelGroup = groups[Random.Range(0, groups.Count)];
        selectedBarrelGroup.isInUse = true;
        return new ExecutionResult(true);
    }

    public ExecutionResult RunToSelectBarrelGroup(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            if (waypointSet != null)
            {
                instance.WaitUntil(() => StartCoroutine(OnPathRunningRoutine(instance, selectedBarrelGroup.transform.position, false)));
            }
            else
            {
                instance.WaitUntil(() => StartCoroutine(RunningRoutine(instance, selectedBarrelGroup.transform.position)));
            }
        }
        return new ExecutionResult(true);
    }

    /// <summary>
    /// The first slot of the group whose barrel is still there, or null.
    /// </summary>
    public static ObjectData FirstAvailibleBarrel(ObjectSpawner group)
    {
        for (int i = 0; i < group.objects.Length; i++)
        {
            if (group.objects[i].objectInstance != null)
            {
                return group.objects[i];
            }
        }
        return null;
    }
}
