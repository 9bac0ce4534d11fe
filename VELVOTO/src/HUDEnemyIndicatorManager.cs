/*
 * Shows a HUD arrow for each enemy inside a trigger sphere around this object, turned toward the
 * enemy relative to where the VR head faces. Entering the trigger creates an arrow on the HUD
 * canvas and records it with its enemy in _trackedEnemies. Leaving the trigger, OnDisable and the
 * periodic update coroutine destroy arrows and drop their entries. Start must run before any
 * trigger events arrive, since it creates both the list and the collider.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using TorbeDor;

/// <summary>
/// Pairs an arrow with its enemy. Equality compares only the enemy, so a probe with no arrow can
/// still locate an entry.
/// </summary>
public class HUDIndicator : System.IEquatable<HUDIndicator>
{
    public GameObject indicator;
    public EnemyBase enemy;

    public HUDIndicator(GameObject indicatorObject, EnemyBase targetEnemy)
    {
        indicator = indicatorObject;
        enemy = targetEnemy;
    }

    public bool Equals(HUDIndicator obj)
    {
        // A probe with a null enemy never matches.
        if(obj != null && obj.enemy != null && obj.enemy == enemy)
            return true;
        return false;
    }
}

public class HUDEnemyIndicatorManager : BaseBehaviour 
{
    #region POOLING IMPLEMENTATION
    
    public GameObject arrowPrefab;

    #endregion
    
    /// <summary>
    /// Seconds between arrow rotation updates.
    /// </summary>
    public float tickDeltaTime;

    SphereCollider _sphereCollider;
    List<HUDIndicator> _trackedEnemies;
    
    Canvas _canvasHUD;

    public virtual void Start () 
    {
        _canvasHUD = BaseBehaviourSingleton<InGameUIManager>.Instance.HUDCanvas;
        _trackedEnemies = new List<HUDIndicator>();
        _sphereCollider = gameObject.AddComponent<SphereCollider>();
        _sphereCollider.isTrigger = true;
        // The trigger sphere is added to this object's own GameObject; enemies within 5.75 units
        // get arrows.
        _sphereCollider.radius = 5.75f;
        
        StartCoroutine(UpdateIndicatorPositions());
    }
    
    void OnTriggerEnter(Collider other)
    {
        EnemyBase enemy = other.gameObject.GetComponentInChildren<EnemyBase>();
        if(enemy != null)
        {
            GameObject arrow = Instantiate(arrowPrefab) as GameObject;
            
            arrow.transform.SetParent(_canvasHUD.transform);
            // Reset after parenting so the arrow sits at the canvas origin with unit scale.
            arrow.transform.localPosition = Vector3.zero;
            arrow.transform.localRotation = Quaternion.identity;
            arrow.transform.localScale = Vector3.one;

            HUDIndicator indicator = new HUDIndicator(arrow, enemy);
            _trackedEnemies.Add(indicator);
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        // Looks for EnemyBase in the collider's children too, as OnTriggerEnter does.
        EnemyBase enemy = other.gameObject.GetComponentInChildren<EnemyBase>();
        if(enemy != null)
        {
            // List.IndexOf uses the IEquatable Equals, so the match is made by enemy only.
            int index = _trackedEnemies.IndexOf(new HUDIndicator(null, enemy));
            if(index >= 0)
            {
                Destroy(_trackedEnemies[index].indicator);
                _trackedEnemies.RemoveAt(index);
            }
        }
    }
    
    public override void OnDisable()
    {
        for(int i = 0; i < _trackedEnemies.Count; i++)
        {
            Destroy(_trackedEnemies[i].indicator);
        }
        _trackedEnemies.Clear();
    }
    
    IEnumerator UpdateIndicatorPositions() 
    {
        while(true)
        {
            for(int i = 0; i < _trackedEnemies.Count; i++)
            {
                if(_trackedEnemies[i].enemy != null && _trackedEnemies[i].enemy.GetHealthPoints > 0)
                {
                    // Both positions are flattened onto the XZ plane, so the angle is a horizontal
                    // bearing that ignores height.
                    Vector3 dCameraToTracked = new Vector3(_trackedEnemies[i].enemy.transform.position.x, 0, _trackedEnemies[i].enemy.transform.position.z) - new Vector3(Singleton<PersistentCameraManager>.Instance.VRCameraHelper.headTransform.position.x, 0, Singleton<PersistentCameraManager>.Instance.VRCameraHelper.headTransform.position.z);
                    Vector3 dIgnoreYForward = new Vector3(Singleton<PersistentCameraManager>.Instance.VRCameraHelper.headTransform.forward.x, 0, Singleton<PersistentCameraManager>.Instance.VRCameraHelper.headTransform.forward.z);
                    
                    float angle = DalvarenMath.SignedAngle(dCameraToTracked.normalized, dIgnoreYForward.normalized);
                    
                    // Reset first so that each tick sets the rotation from scratch instead of
                    // adding to the previous one.
                    _trackedEnemies[i].indicator.transform.localRotation = Quaternion.identity;
                    _trackedEnemies[i].indicator.transform.Rotate(_trackedEnemies[i].indicator.transform.forward, angle, Space.World);
                }
                else
                {
                    // Enemies that are destroyed or have no health left lose their arrow and their
                    // entry.
                    Destroy(_trackedEnemies[i].indicator.gameObject);
                    _trackedEnemies.RemoveAt(i);
                }
            }
            yield return new WaitForSeconds(tickDeltaTime);
        }
    }
}
