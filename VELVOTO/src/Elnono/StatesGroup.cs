/*
 * Hides this object and all its active descendants on Awake through the virtual HidelAllPanels, so
 * a subclass can override which objects get hidden.
 */
using UnityEngine;

namespace Elnono
{
    public class StatesGroup : MonoBehaviour
    {
        void Awake()
        {
            HidelAllPanels();
        }

        virtual protected void HidelAllPanels()
        {
            Transform[] list = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform tr in list)
            {
                tr.gameObject.SetActive(false);
            }
        }
    }
}
