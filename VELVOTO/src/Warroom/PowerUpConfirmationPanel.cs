/*
 * Shows or hides the power-up confirmation panel; all three methods only switch its GameObject on
 * or off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Warroom
{
    public class PowerUpConfirmationPanel : MonoBehaviour 
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetVisibility(bool bVisible)
        {
            gameObject.SetActive(bVisible);
        }
    }
}
