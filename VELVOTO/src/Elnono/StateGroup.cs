/*
 * On Awake, deactivates its own GameObject and every active descendant, since
 * GetComponentsInChildren includes the object's own Transform.
 */
using UnityEngine;

namespace Elnono
{
    public class StateGroup : MonoBehaviour
    {
        void Awake()
        {
            Transform[] list = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform tr in list)
            {
                tr.gameObject.SetActive(false);
            }
        }
    }
}
