/*
 * Keeps three lists of EnemyInteractable objects for targeting: candidates with enabled colliders,
 * those currently targetable, and those switched off. PreparePower must run first because it
 * builds the lists. It gathers every interactable, re-enables colliders of living large henchmen,
 * drops the rest that lack colliders, shows their look-at markers and seeds the targetable list
 * before a first UpdateRaycast. UpdateRaycast then hides, and moves to the Default layer, anything
 * blocked from the given origin, and restores anything visible from both the origin and the main
 * camera. Clear and ClearLargeHenchmenDisableColliders undo the layer, marker and collider
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorbeDor;
using UnityEngine;
using UnityEngine.Assertions.Must;


public class InteractableTracker 
{
    public List<EnemyInteractable> availibleInteractables;

    public List<EnemyInteractable> disabledInteractables;

    public List<EnemyInteractable> targetableInteractables;

    List<LargeHenchmenEnemy> largeHenchmenWithDisabledColliders;
    #region Properties
    /// <summary>
    /// True if any candidate's look-at marker is active; false for a null or empty list.
    /// </summary>
    public bool areTargetsAvailible
    {
        get
        {
            if (availibleInteractables != null)
            {
                for (int i = 0; i < availibleInteractables.Count; i++)
                {
                    if (availibleInteractables[i].enemyBase.UILookAt.gameObject.activeSelf)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    #endregion

    public void PreparePower()
    {
        if (disabledInteractables == null)
        {
            disabledInteractables = new List<EnemyInteractable>();
        }

        availibleInteractables = new List<EnemyInteractable>(GameObject.FindObjectsOfType<EnemyInteractable>());
        for (int i=0; i < availibleInteractables.Count; i++)
        {
            // Living large henchmen with disabled colliders get them turned on for the power. They
            // are remembered so ClearLargeHenchmenDisableColliders can turn them off again.
            if (!availibleInteractables[i].enemyBase.Collider.enabled && availibleInteractables[i].enemyBase is LargeHenchmenEnemy && !availibleInteractables[i].enemyBase.IsDead)
            {
                availibleInteractables[i].enemyBase.Collider.enabled = true;
                if (largeHenchmenWithDisabledColliders == null)
                {
                    largeHenchmenWithDisabledColliders = new List<LargeHenchmenEnemy>();
                }
                largeHenchmenWithDisabledColliders.Add(availibleInteractables[i].enemyBase as LargeHenchmenEnemy);
            }
        }
        for (int i = 0; i < availibleInteractables.Count; i++)
        {
            if (!availibleInteractables[i].enemyBase.Collider.enabled)
            {

                // Stepping i back after Remove stops the next element, which shifts into slot i,
                // from being skipped. For example, [A off, B on] removes A and then checks B at
                // index 0.
                availibleInteractables.Remove(availibleInteractables[i]);
                i--;
            }
            else
            {
                availibleInteractables[i].enemyBase.UILookAt.gameObject.SetActive(true);
                availibleInteractables[i].enemyBase.UILookAt.target = PersistentCameraManager.Instance.MainCamera.transform;
            }

            
        }

       
        

        // Starts as a copy of every candidate, and the raycast pass below prunes the blocked ones.
        targetableInteractables = new List<EnemyInteractable>(availibleInteractables.ToArray());
        UpdateRaycast(PersistentCameraManager.Instance.MainCamera.transform.position);
       
    }

    public void Clear()
    {
        // Restores the Interactables layer on every object that was switched to Default. This
        // needs PreparePower to have created the lists.
        for (int i = 0; i < disabledInteractables.Count; i++)
        {
            disabledInteractables[i].gameObject.layer = LayerMask.NameToLayer("Interactables");
        }

        for (int i=0; i < targetableInteractables.Count; i++) //Safety net
        {
            targetableInteractables[i].enemyBase.UILookAt.gameObject.SetActive(false);
        }

        disabledInteractables.Clear();
        availibleInteractables.Clear();
        targetableInteractables.Clear();
    }

    public void ClearLargeHenchmenDisableColliders()
    {
        if (largeHenchmenWithDisabledColliders != null)
        {
            for (int i = 0; i < largeHenchmenWithDisabledColliders.Count; i++)
            {
                if (largeHenchmenWithDisabledColliders[i] != null)
                {
                    largeHenchmenWithDisabledColliders[i].Collider.enabled = false;
                }
            }
            largeHenchmenWithDisabledColliders.Clear();
        }
    }
    public void UpdateRaycast(Vector3 origin)
    {
        RaycastHit hitInfo;
        // Rays hit only the Interactables and Default layers. Blocked interactables are moved to
        // Default, so they still stop rays.
        int layerMask = 1 << LayerMask.NameToLayer("Interactables") | 1 << LayerMask.NameToLayer("Default"); ;

        for (int i = 0; i < availibleInteractables.Count; i++)
        {
            if (availibleInteractables[i] != null)
            {
                Ray ray = new Ray(origin, availibleInteractables[i].ShootingTargetPosition - origin);


                // If the ray hits nothing, that entry is left unchanged.
                if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, layerMask))
                {
                    EnemyInteractable enemyInt = hitInfo.transform.gameObject.GetComponent<EnemyInteractable>();
                    // Anything other than this interactable counts as blocking, including an
                    // object without the component.
                    if (enemyInt != availibleInteractables[i]) //Detected something else, switch it off
                    {
                        if (!disabledInteractables.Contains(availibleInteractables[i]))
                        {
                            disabledInteractables.Add(availibleInteractables[i]);
                        }

                        availibleInteractables[i].enemyBase.UILookAt.gameObject.SetActive(false);
                        availibleInteractables[i].gameObject.layer = LayerMask.NameToLayer("Default");
                        if (targetableInteractables.Contains(availibleInteractables[i]))
                        {
                            targetableInteractables.Remove(availibleInteractables[i]);
                        }
                    }
                    else
                    {
                        Vector3 eyesRay = PersistentCameraManager.Instance.MainCamera.transform.position;
                        // A second check from the main camera: an entry is re-added only if the
                        // camera's ray also reaches it first, which matters when origin is not the
                        // camera.
                        Ray rayOrig = new Ray(eyesRay, availibleInteractables[i].ShootingTargetPosition - eyesRay);
                        EnemyInteractable orig = null;
                        if (Physics.Raycast(rayOrig, out hitInfo, Mathf.Infinity, layerMask))
                        {
                            orig = hitInfo.transform.gameObject.GetComponent<EnemyInteractable>();
                        }
                        if (!targetableInteractables.Contains(availibleInteractables[i]) && availibleInteractables[i] == orig)
                        {
                            targetableInteractables.Add(availibleInteractables[i]);
                            availibleInteractables[i].enemyBase.UILookAt.gameObject.SetActive(true);
                            availibleInteractables[i].gameObject.layer = LayerMask.NameToLayer("Interactables");
                            availibleInteractables[i].enemyBase.UILookAt.target = PersistentCameraManager.Instance.MainCamera.transform;
                        }
                    }
                }
            }
        }
    }

    public void RemoveFromAvailiblePool(EnemyInteractable enemyInteractable)
    {
        if (availibleInteractables.Contains(enemyInteractable))
        {
            enemyInteractable.enemyBase.UILookAt.gameObject.SetActive(false);
            enemyInteractable.gameObject.layer = LayerMask.NameToLayer("Default");
            availibleInteractables.Remove(enemyInteractable);
        }
        // The entry is always recorded as disabled, even if it was not a candidate, so Clear
        // restores its layer. It is not removed from targetableInteractables, where Clear still
        // hides its marker.
        if (!disabledInteractables.Contains(enemyInteractable))
        {
            disabledInteractables.Add(enemyInteractable);
        }
    }
}
