using UnityEngine;

namespace Elnono
{
    /// <summary>
    /// Group of panels that can be switched one to another. It represents the actual Warroom "room". 
    /// Shows/Hides all childrens panels in order to set a panel in to the SetPanelVisible.
    /// </summary>
    public class PanelsGroup : StatesGroup
    {
        /// <summary>
        /// Deactivates only direct children, not deeper descendants.
        /// </summary>
        protected override void HidelAllPanels()
        {
            foreach (Transform tr in transform)
            {
                tr.gameObject.SetActive(false);
            }
        }
    }
}
