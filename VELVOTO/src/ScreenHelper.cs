using UnityEngine;


public class ScreenHelper : MonoBehaviour
{
    /// <summary>
    /// Load panel group from StateGroup game object.
    /// </summary>
    /// <param name="stateContainer"></param>
    /// <param name="stateGroupName"></param>
    /// <param name="bCreateIfNone"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public GameObject GetStateGroupByName(GameObject stateContainer, string stateGroupName, bool bCreateIfNone = false, GameObject prefab = null)
    {
        // Find with a plain name searches direct children only.
        Transform panelGroupTransform = stateContainer.transform.Find(stateGroupName);

        return GetPanelGroupByName_Internal(stateContainer.transform, panelGroupTransform, stateGroupName, bCreateIfNone, prefab);
    }



    /// <summary>
    /// Load particular panel from PanelGroup game object.
    /// </summary>
    /// <param name="stateContainer"></param>
    /// <param name="panelGroupName"></param>
    /// <param name="order">The order of the panel according to its view depth</param>
    /// <param name="bCreateIfNone">If true - instantiate a prefab if all panel groups with the panel is missing.</param>
    /// <param name="prefab">Prefab of the panel to be used for instantiation.</param>
    /// <returns></returns>
    public GameObject GetPanelGroupByName(GameObject stateContainer, string panelGroupName, PanelOrder order, bool bCreateIfNone = false, GameObject prefab = null)
    {
        // The order name must exist as a child, or the next Find throws on null.
        Transform panelOrderTransform = stateContainer.transform.Find(order.ToString());

        Transform panelGroupTransform = panelOrderTransform.transform.Find(panelGroupName);

        return GetPanelGroupByName_Internal(panelOrderTransform, panelGroupTransform, panelGroupName, bCreateIfNone, prefab);
    }

    /// <summary>
    /// Inner implementation of searching particular panel from PanelGroup game object.
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="tr"></param>
    /// <param name="groupName"></param>
    /// <param name="bCreateIfNone">If true - instantiate a prefab if all panel groups with the panel is missing.</param>
    /// <param name="prefab">Prefab of the panel to be used for instantiation.</param>
    /// <returns></returns>
    private GameObject GetPanelGroupByName_Internal(Transform parent, Transform tr, string groupName, bool bCreateIfNone, GameObject prefab)
    {
        // Returns null when the group is missing and no prefab is given or creation is off.
        GameObject go = null;
        if (tr != null)
        {
            go = tr.gameObject;
        }
        else if (bCreateIfNone && prefab != null)
        {
            go = Instantiate(prefab);
            go.name = prefab.name;
            // Passing false keeps the prefab's local layout under the new parent.
            go.transform.SetParent(parent, false);
        }

        return go;

    }


		
    /// <summary>
    /// Helper method that finds and returns a particular panel group name and type from the given game object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="stateContainer">The state container object to search in.</param>
    /// <param name="panelGroupName">The name of the PanelGroup object to search in.</param>
    /// <returns></returns>
    public T GetPanelByName<T>(GameObject stateContainer, string panelGroupName ) where T : Component
    {
        GameObject go = null;
        Transform panelGroupTransform = null;
        // Search order is Background, then Normal, then Foreground; the first match wins.
        panelGroupTransform = stateContainer.transform.Find(PanelOrder.Background.ToString() + "/" + panelGroupName);

        if (panelGroupTransform == null)
        {
            panelGroupTransform = stateContainer.transform.Find(PanelOrder.Normal.ToString() + "/" + panelGroupName);
        }

        if (panelGroupTransform == null)
        {
            panelGroupTransform = stateContainer.transform.Find(PanelOrder.Foreground.ToString() + "/" + panelGroupName);
        }

        if (panelGroupTransform != null)
        {
            go = panelGroupTransform.gameObject;
        }


        if (go == null)
        {
            return null;
        }

        return GetPanel_Internal<T>(go);
    } 

    /// <summary>
    /// Helper method that returns a panel with a particular type from the given game object,
    /// but will search for that object in that object's children and return the first instance found.
    /// </summary>
    /// <typeparam name="T">Type of the panel to search for.</typeparam>
    /// <param name="go">The game object to search the panel in.</param>
    /// <returns></returns>
    public static T GetPanel_Internal<T>(GameObject go) where T : Component
    {
        // Includes inactive children. When several match, the first in hierarchy order is returned
        // and a warning is logged.
        T[] panels = go.GetComponentsInChildren<T>(true);

        if (panels.Length == 0)
        {
            return null;
        }
        else if (panels.Length > 1)
        {
            Debug.LogWarning("An extra panel of type " + typeof(T).FullName);
        }

        return panels[0];
    }
}
