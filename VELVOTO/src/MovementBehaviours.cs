/*
 * Navigation actions and conditions for enemies, built on a NavMeshAgent that Awake configures and
 * disables. The running coroutines switch it back on. When a run action's instance has to start,
 * it launches OnPathRunningRoutine if a waypointSet is assigned, which follows a waypoint path
 * before a final NavMesh leg. Otherwise it launches RunningRoutine, which heads straight to the
 * destination. Both end by calling CompletedAsync. Melee destinations are fighting slots handed
 * out by the PlayerController; _currentPositionID records the slot this enemy holds, and
 * OnActorDie releases it.
 */
using System;
using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;
using Navigation.Waypoints;
using Navigation.Pathfinding;

// This class describe the movement behaviours an enemy can perform
public class MovementBehaviours : BehavioursBase
{
    #region fields
    /// <summary>
    /// Destination stored with the current fighting slot; returned unchanged while
    /// _currentPositionID is non-negative.
    /// </summary>
    Vector3 _currentDestination;
    /// <summary>
    /// -1 means no fighting slot is held. The PlayerController fills it through a ref argument, and
    /// OnActorDie resets it.
    /// </summary>
    int _currentPositionID = -1;

    protected WaypointSet _waypointSet;

    [HideInInspector]
    public ShootingPosition shootingPosition;

    protected NavMeshAgent _navMeshAgent;
    protected RangedCombatBehaviours _rangedCombatBehaviours;

    #endregion // Fields

    #region properties
    public virtual WaypointSet waypointSet { get { return _waypointSet; } set { _waypointSet = value; } }
    #endregion // Properties

    #region API

    /// <summary>
    /// Uses the RunningRoutine overload without a behaviour tree instance; OnDestinationReached
    /// runs once the agent stops near the position.
    /// </summary>
    public void RunToASetPosition(Vector3 position, Action OnDestinationReached)
    {
        StartCoroutine(RunningRoutine(position, OnDestinationReached));
    }

    public ExecutionResult RunToShootingPosition(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            if (waypointSet != null)
            {
                instance.WaitUntil(() =>
                {
                    // The shooting position is sampled inside the lambda, so it is picked when the
                    // WaitUntil callback runs.
                    StartCoroutine(OnPathRunningRoutine(instance, CalculateShootingPosition(shootingPosition), false));
                });
            }
            else
            {
                instance.WaitUntil(() =>
                {
                    StartCoroutine(RunningRoutine(instance, CalculateShootingPosition(shootingPosition)));
                });
            }
        }
        else if (instance.HasToComplete())
        {
            // This branch returns the same true result as the fallthrough and only adds a log.
            Debug.Log("Finished Running");
            return new ExecutionResult(true);
        }

        return new ExecutionResult(true);
    }

    public ExecutionResult RunToFreeMeleePosition(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            // With waypoints, the player's position at start is the path target. Passing true
            // makes the final leg go to a fighting slot chosen after the path.
            Vector3 destination = BaseBehaviourSingleton<PlayerController>.Instance.transform.position;

            if (waypointSet != null)
            {
                instance.WaitUntil(() =>
                {
                    StartCoroutine(OnPathRunningRoutine(instance, destination, true));
                });
            }
            else
            {
                // With no path to follow, a fighting slot is reserved at once and run to.
                instance.WaitUntil(() =>
                {
                    StartCoroutine(RunningRoutine(instance, GetFreeFightingPosition()));
                });
            }
        }
        else if (instance.HasToComplete())
        {
            Debug.Log("Finished Running");
            return new ExecutionResult(true);
        }

        return new ExecutionResult(true);
    }

    public ExecutionResult RunToArbitraryMeleePosition(BehaviourTreeInstance instance)
    {
        if (_enemyBase is BossEnemy)
        {
            // A boss's collider is disabled on every call, before and apart from the start check.
            _enemyBase.Collider.enabled = false;
        }

        if (instance.HasToStart())
        {
            Debug.Log("Start Running");
            // A point 1.65 units, plus or minus NavAgentDestinationPositionVariation, from the
            // player on the line toward this enemy.
            Vector3 destination = CalculateDestination(1.6500001f, Constants.Gameplay.NavAgentDestinationPositionVariation);

            if (waypointSet != null)
            {
                instance.WaitUntil(() =>
                {
                    StartCoroutine(OnPathRunningRoutine(instance, destination, false));
                });
            }
            else
            {
                instance.WaitUntil(() =>
                {
                    StartCoroutine(RunningRoutine(instance, destination));
                });
            }
        }
        else if (instance.HasToComplete())
        {
            Debug.Log("Finished Running");
            return new ExecutionResult(true);
        }

        return new ExecutionResult(true);
    }

    public ExecutionResult IsInShootingPosition(BehaviourTreeInstance instance)
    {
        // Tests only whether the position lies inside the ShootingPosition's AreaBounds box.
        if (shootingPosition.AreaBounds.Contains(transform.position))
        {
            return new ExecutionResult(true);
        }
        return new ExecutionResult(false);
    }

    public ExecutionResult IsInMeleeAttackPosition(BehaviourTreeInstance instance)
    {
        // Within melee range plus the agent's stopping distance, it switches the animator to melee
        // mode if needed. If a slot is held, it also tells the PlayerController that this enemy
        // reached it.
        if ((transform.position - BaseBehaviourSingleton<PlayerController>.Instance.transform.position).magnitude
            <= Constants.Gameplay.MeleeCombatDistance + _navMeshAgent.stoppingDistance)
        {
            if (!_animationController.IsInMeleeMode)
            {
                _animationController.SetMeleeMode(true);
            }
            if (_currentPositionID >= 0)
            {
                BaseBehaviourSingleton<PlayerController>.Instance.EnemyReachedFightingPosition(_currentPositionID, true);
            }

            return new ExecutionResult(true);
        }

        return new ExecutionResult(false);
    }
    #endregion // API

    #region Coroutines
    /// <summary>
    /// Waits three frames before enabling a disabled agent, then sets the destination. It waits out
    /// pathPending because remainingDistance has no meaning until the path exists. Arrival means
    /// remainingDistance is under stoppingDistance and either no path or zero velocity, polled
    /// every _enemyBase.deltaTime scaled seconds. One frame after arrival it completes the
    /// instance, then runs the callback.
    /// </summary>
    protected IEnumerator RunningRoutine(BehaviourTreeInstance behaviourTreeInstanceState, Vector3 position, Action callback = null)
    {
        Debug.LogWarning("Start moving");
        if (_navMeshAgent.enabled == false)
        {
            yield return null;
            yield return null;
            yield return null;
            _navMeshAgent.enabled = true;
        }

        _animationController.Move();

        _navMeshAgent.updateRotation = true;
        _navMeshAgent.SetDestination(position);
        while (_navMeshAgent.pathPending)
        {
            yield return null;
        }
        while (true)
        {
            if (_navMeshAgent.remainingDistance < _navMeshAgent.stoppingDistance)
            {
                if (!_navMeshAgent.hasPath || _navMeshAgent.velocity.sqrMagnitude == 0f)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(_enemyBase.deltaTime);
        }
        _navMeshAgent.updateRotation = false;

        yield return null;
        behaviourTreeInstanceState.CompletedAsync();

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Same movement as the overload above without an instance; the callback runs before the final
    /// frame yield.
    /// </summary>
    protected IEnumerator RunningRoutine(Vector3 position, Action callback = null)
    {
        if (_navMeshAgent.enabled == false)
        {
            yield return null;
            yield return null;
            yield return null;
            _navMeshAgent.enabled = true;
        }

        _animationController.Move();

        _navMeshAgent.updateRotation = true;
        _navMeshAgent.SetDestination(position);
        while (_navMeshAgent.pathPending)
        {
            yield return null;
        }
        while (true)
        {
            if (_navMeshAgent.remainingDistance < _navMeshAgent.stoppingDistance)
            {
                if (!_navMeshAgent.hasPath || _navMeshAgent.velocity.sqrMagnitude == 0f)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(_enemyBase.deltaTime);
        }
        _navMeshAgent.updateRotation = false;

        if (callback != null)
        {
            callback();
        }

        yield return null;
    }

    protected IEnumerator OnPathRunningRoutine(BehaviourTreeInstance behaviourTreeInstanceState, Vector3 position, bool positionRecalculation, Action callback = null)
    {
        if (_navMeshAgent.enabled == false)
        {
            yield return null;
            yield return null;
            yield return null;
            _navMeshAgent.enabled = true;
        }

        _animationController.Move();

        _navMeshAgent.updateRotation = true;
        int targetWaypointIndex = 0;

        Path path;
        // The path is computed in the waypointSet's local space, and each waypoint is turned back
        // into world space before it becomes the agent's destination.
        waypointSet.ComputePath(waypointSet.transform.InverseTransformPoint(_navMeshAgent.transform.position),
            waypointSet.transform.InverseTransformPoint(position), out path);
        while (targetWaypointIndex < path.WaypointCount)
        {
            Vector3 targetWaypointPosition = waypointSet.transform.TransformPoint(path.GetWaypointPosition(targetWaypointIndex));
            _navMeshAgent.SetDestination(targetWaypointPosition);

            while (_navMeshAgent.pathPending)
            {
                yield return null;
            }
            // pathEndPosition is where the NavMesh path really ends, which can differ from the
            // waypoint. This waits in real time until the enemy is within WaypointReachDistance of
            // it, and also while the agent is disabled.
            while (_navMeshAgent.enabled == false || Vector3.Distance(transform.position, _navMeshAgent.pathEndPosition) > Constants.Gameplay.WaypointReachDistance)
            {
                yield return new WaitForSecondsRealtime(_enemyBase.deltaTime);
            }

            // The path stops at the first waypoint whose graph node has more than two incoming
            // edges. Example: five waypoints with such a node at index 2 visit 0, 1 and 2, then go
            // to the final position.
            if (path.GetGraphNodeOfWaypoint(targetWaypointIndex)._edgesIn.Count > 2)
            {
                break;
            }

            targetWaypointIndex++;
        }

        if (positionRecalculation)
        {
            // With recalculation on, the final target is the closest free fighting slot instead of
            // the position passed in.
            position = GetFreeClosestFightingPosition();
        }
        _navMeshAgent.SetDestination(position);
        while (_navMeshAgent.pathPending)
        {
            yield return null;
        }
        // The final leg ends only when velocity is exactly zero, checked every
        // _enemyBase.deltaTime real seconds.
        while (_navMeshAgent.velocity != Vector3.zero)
        {
            yield return new WaitForSecondsRealtime(_enemyBase.deltaTime);
        }
        _navMeshAgent.updateRotation = false;
        yield return null;
        behaviourTreeInstanceState.CompletedAsync();

        if (callback != null)
        {
            callback();
        }
    }
    #endregion // Coroutines

    #region Private Methods

    protected override void Awake()
    {
        base.Awake();
        // The agent is taken from controlledBody, not from this object, and it stays disabled
        // until a running coroutine enables it.
        _navMeshAgent = _enemyBase.controlledBody.GetComponent<NavMeshAgent>();
        _rangedCombatBehaviours = _enemyBase.controlledBody.GetComponent<RangedCombatBehaviours>();
        _navMeshAgent.stoppingDistance = Constants.Gameplay.NavAgentStoppingDistance;
        _navMeshAgent.speed = Constants.Gameplay.RegularNavAgentSpeed;
        _navMeshAgent.acceleration = Constants.Gameplay.NavAgentAcceleration;
        _navMeshAgent.angularSpeed = Constants.Gameplay.NavAgentAngularSpeed;
        _navMeshAgent.enabled = false;

    }

    Vector3 GetFreeFightingPosition()
    {
        // Asks the PlayerController for a slot only while none is held; once one is, the stored
        // destination comes back without a new request.
        if (_currentPositionID < 0)
        {
            Vector3 destination = BaseBehaviourSingleton<PlayerController>.Instance.GetFightingPosition(ref _currentPositionID,
                transform.position,
                gameObject);

            // With every slot taken, the enemy heads for the player until a later call gets one.
            _currentDestination = _currentPositionID < 0 ? BaseBehaviourSingleton<PlayerController>.Instance.transform.position : destination;
            return _currentDestination;
        }
        return _currentDestination;
    }

    /// <summary>
    /// Same as GetFreeFightingPosition, but requests the slot closest to this enemy's position.
    /// </summary>
    Vector3 GetFreeClosestFightingPosition()
    {
        if (_currentPositionID < 0)
        {
            Vector3 destination = BaseBehaviourSingleton<PlayerController>.Instance.GetClosestFightingPosition(ref _currentPositionID,
                transform.position,
                gameObject);

            // With every slot taken, the enemy heads for the player until a later call gets one.
            _currentDestination = _currentPositionID < 0 ? BaseBehaviourSingleton<PlayerController>.Instance.transform.position : destination;
            return _currentDestination;
        }
        return _currentDestination;
    }

    /// <summary>
    /// Puts a point on the ray from the player through this enemy at a randomized distance.
    /// Example: enemy at (4,0,0), player at the origin, distance 1.65 and variation 0.2: direction
    /// (1,0,0) scaled by 1.45 to 1.85 gives about (1.65,0,0). If the two positions coincide,
    /// Normalize gives zero and the result is the player's position.
    /// </summary>
    Vector3 CalculateDestination(float distanceFromTarget, float randomVariation)
    {
        distanceFromTarget += UnityEngine.Random.Range(-randomVariation, randomVariation);
        Vector3 destination = transform.position - BaseBehaviourSingleton<PlayerController>.Instance.transform.position;
        destination.Normalize();
        destination.Scale(new Vector3(distanceFromTarget, distanceFromTarget, distanceFromTarget));
        destination += BaseBehaviourSingleton<PlayerController>.Instance.transform.position;
        return destination;
    }

    /// <summary>
    /// Draws random points in the area's bounds until one has a NavMesh point within 0.5 units. It
    /// returns that random point itself; navMeshPosition serves only as the test.
    /// </summary>
    Vector3 CalculateShootingPosition(ShootingPosition shootingArea)
    {
        NavMeshHit navMeshPosition;
        Vector3 randomPosition = Vector3.zero;
        do
        {
            randomPosition = new Vector3(
                UnityEngine.Random.Range(shootingArea.AreaBounds.min.x, shootingArea.AreaBounds.max.x),
                UnityEngine.Random.Range(shootingArea.AreaBounds.min.y, shootingArea.AreaBounds.max.y),
                UnityEngine.Random.Range(shootingArea.AreaBounds.min.z, shootingArea.AreaBounds.max.z)
                );
        } while (!NavMesh.SamplePosition(randomPosition, out navMeshPosition, 0.5f, NavMesh.AllAreas));
        return randomPosition;

    }
    #endregion // Private Methods

    public override void OnActorDie()
    {

        // Stops and disables the agent if it is enabled. It frees the held slot only when the
        // index fits the OccupiedFightingPositions array, and clears _currentPositionID in every
        // case.
        if (_navMeshAgent.enabled)
        {
            _navMeshAgent.Stop();
            _navMeshAgent.enabled = false;
        }

        int fightingPositionArrayLength = BaseBehaviourSingleton<PlayerController>.Instance.OccupiedFightingPositions.Length;
        if (_currentPositionID != -1 && _currentPositionID < fightingPositionArrayLength)
        {
            BaseBehaviourSingleton<PlayerController>.Instance.ResetOccupiedPositionData(_currentPositionID);
        }
        _currentPositionID = -1;
    }
}
