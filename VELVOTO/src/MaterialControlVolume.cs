using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class MaterialControlVolume : MonoBehaviour
{
    public Shader[] shaderFilters;
    public Vector3 size = Vector3.one;
    public List<Renderer> renderersInVolume;
    public List<Material> sharedMaterials;
    public List<SkinnedMeshRenderer> dynamicMeshRenderers; // dynamic (skinned) meshes ONLY

    public static List<SkinnedMeshRenderer> unassignedMeshRenderers; // dynamic meshes not assigned to a control volume yet - will be checked in every control box 

    private Bounds volumeBounds;
    private MaterialPropertyBlock properties;
    private Renderer ownRenderer;
    private List<int> clearingDuringUpdateList; // list to append IDs that require clearing when unassigned skinned meshes are destroyed

    /// <summary>
    /// Shared across every volume so that each volume can claim skinned meshes that enter its
    /// bounds.
    /// </summary>
    public static void AddUnassignedRenderer(SkinnedMeshRenderer renderer) { // to be able to add unassigned mesh renderers from different classes in scene
        if(unassignedMeshRenderers == null){
            unassignedMeshRenderers = new List<SkinnedMeshRenderer>();
        }
        if(!unassignedMeshRenderers.Contains(renderer))
            unassignedMeshRenderers.Add(renderer);
    }

    // for skinned mesh renderers
    private void AddDynamicRenderer(SkinnedMeshRenderer renderer){
        if(dynamicMeshRenderers == null){
            dynamicMeshRenderers = new List<SkinnedMeshRenderer>();
        }
        if(!dynamicMeshRenderers.Contains(renderer)) 
            dynamicMeshRenderers.Add(renderer);
    }
        
    // to be executed in editor to define which renderers will reside in this volume upon application start
    public void ConstructSelection()
    {
        renderersInVolume = new List<Renderer>();
        sharedMaterials = new List<Material>();

        // Bounds are centred on the volume and are not rotated or scaled with the transform.
        volumeBounds = new Bounds(transform.position, size);

        Renderer[] renderers = (Renderer[])FindObjectsOfType(typeof(Renderer));

        for (int i = 0; i < renderers.Length; i++)
        {
            // Only the renderer's pivot position is tested, not its full extent.
            if (renderers[i].gameObject.activeInHierarchy && volumeBounds.Contains(renderers[i].gameObject.transform.position))
            {
				if (shaderFilters.Length > 0) {
					for (int fi = 0; fi < shaderFilters.Length; fi++) {
						for (int fMI = 0; fMI < renderers [i].sharedMaterials.Length; fMI++) {
							// Shaders are matched by name, and a renderer is added again for each
							// filter it matches.
							if (renderers [i].sharedMaterials [fMI].shader.name == shaderFilters [fi].name) {
								renderersInVolume.Add (renderers [i]);
								break;
							}

						}
					}
				} else {
					renderersInVolume.Add(renderers[i]);
				}
            }
        }


        // remove own renderer
        renderersInVolume.Remove(this.ownRenderer);

        for (int i = 0; i < renderersInVolume.Count; i++)
        {
            for (int j = 0; j < renderersInVolume[i].sharedMaterials.Length; j++)
            {
                if (!sharedMaterials.Contains(renderersInVolume[i].sharedMaterials[j]))
                {
                    Debug.Log(renderersInVolume[i].sharedMaterials[j].name);
                    sharedMaterials.Add(renderersInVolume[i].sharedMaterials[j]);
                }
            }

        }

        // Stores the gathered materials on the hidden renderer so its property block can drive
        // them all.
        ownRenderer.sharedMaterials = sharedMaterials.ToArray(); // Assign material to own renderer
    }

    // Use this for initialization
    void Start()
    {
        // create bounds from middle of the object
        ownRenderer = GetComponent<Renderer>();
        // The renderer only holds properties and is never drawn.
        ownRenderer.enabled = false; // make ownRenderer invisible
        volumeBounds = new Bounds(transform.position, size);
    }

    // Update is called once per frame
    void Update()
    {
		properties = new MaterialPropertyBlock ();
		// The block is read from the volume's renderer and then copied to every renderer inside.
		ownRenderer.GetPropertyBlock (properties); // Get current in-world properties set by each child element
		// Update First - Apply changes to the scene
		if (renderersInVolume != null) {
			for (int i = 0; i < renderersInVolume.Count; i++) {
				if (renderersInVolume [i] != null) {
					renderersInVolume [i].SetPropertyBlock (properties);
				} else {
					// Destroyed renderers are dropped, and the index steps back so the next entry
					// is not skipped.
					renderersInVolume.RemoveAt (i);
					i--;
				}
			}
		}

		// Apply changes to dynamic objects
		// SkinnedMeshRenderer
		if (dynamicMeshRenderers != null) {
			for (int i = 0; i < dynamicMeshRenderers.Count; i++) {
				if (dynamicMeshRenderers [i] != null) {
					dynamicMeshRenderers [i].SetPropertyBlock (properties);
				} else {
					dynamicMeshRenderers.RemoveAt (i);
					i--;
				}
			}

		}
    }

    void FixedUpdate()
    {
        
        // Dynamic renderers UPDATE - REMOVE
        if(unassignedMeshRenderers != null){
            for (int i = 0; i < unassignedMeshRenderers.Count; i++)
            {
                if (unassignedMeshRenderers[i] == null)
                {
                    if (clearingDuringUpdateList == null)
                    {
                        clearingDuringUpdateList = new List<int>();
                    }
                    // Indices are collected and removed afterwards, from the highest down, so
                    // earlier removals do not shift them.
                    clearingDuringUpdateList.Add(i);
                }
                else if (unassignedMeshRenderers[i].gameObject.activeInHierarchy && volumeBounds.Contains(unassignedMeshRenderers[i].gameObject.transform.position))
                {
                        AddDynamicRenderer(unassignedMeshRenderers[i]);
                        // Removing inside the forward loop shifts the next entry into this index,
                        // and that entry is skipped until the next tick.
                        unassignedMeshRenderers.Remove(unassignedMeshRenderers[i]);
                }
            }
        }

        if(clearingDuringUpdateList != null && clearingDuringUpdateList.Count > 0){
            for (int i = clearingDuringUpdateList.Count - 1; i >= 0; i--)
            {
                unassignedMeshRenderers.RemoveAt(clearingDuringUpdateList[i]);
            }
            clearingDuringUpdateList.Clear();
        }


        // Update INSIDE - METHOD 2 - for skinned mesh renderers
        if(dynamicMeshRenderers != null){
            for (int i = 0; i < dynamicMeshRenderers.Count; i++)
            {
                // Meshes that leave the bounds go back to the shared pool so another volume can
                // claim them.
                if (dynamicMeshRenderers[i] != null && !volumeBounds.Contains(dynamicMeshRenderers[i].gameObject.transform.position))
                {
                    AddUnassignedRenderer(dynamicMeshRenderers[i]);
                    dynamicMeshRenderers.Remove(dynamicMeshRenderers[i]);
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, size);
    }
}
