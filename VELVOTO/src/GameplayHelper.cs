/*
 * Holds the scene's ordered action-area travel points and looks them up by index.
 * GetTravelPointByID does no range check, whereas SetTravelPointVisibility ignores out-of-range
 * indexes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameplayHelper : MonoBehaviour
{    
    public List<ActionAreaNavPoint> ActionAreas = new List<ActionAreaNavPoint>();

    public ActionAreaNavPoint GetTravelPointByID(int idx)
    {
        return ActionAreas[idx];
    }

    public void SetTravelPointVisibility(int idx, bool visible)
    {
        if (idx < 0 || idx >= ActionAreas.Count) return;

        ActionAreas[idx].gameObject.SetActive(visible);
    }

    public void HideAllTravelPoints()
    {
        foreach (ActionAreaNavPoint travelPoint in ActionAreas)
            travelPoint.Hide();
    }
}
