/*
 * Settings panel for choosing between blink and slide movement. A movement toggle shows or hides
 * the panel, and the blink and slide toggles are kept opposite by each handler setting the other.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Warroom
{
    public class MovementPanel : MonoBehaviour
    {
        [SerializeField]
        private GameObject _explanation = null;

        [SerializeField]
        private Toggle _movementButton = null;

        [SerializeField]
        private Toggle _slideButton = null;

        [SerializeField]
        private Toggle _blinkButton = null;

        [SerializeField]
        private Text _explanationText = null;

		/// <summary>
		/// SetVisibility runs first and turns blink on; the toggles are cleared afterwards, so all
		/// three end off.
		/// </summary>
		public void Hide()
        {
            SetVisibility(false);

            _slideButton.isOn = false;
            _blinkButton.isOn = false;
            _movementButton.isOn = false;
        }

        /// <summary>
        /// Applies visibility to the panel and its children and always turns blink on, making it
        /// the default each time this runs, whether showing or hiding.
        /// </summary>
        public void SetVisibility(bool bVisible) 
        {
            gameObject.SetActive(bVisible);
            _explanation.SetActive(bVisible);
            _slideButton.gameObject.SetActive(bVisible);
            _blinkButton.gameObject.SetActive(bVisible);

            _blinkButton.isOn = true;
        }

        /// <summary>
        /// Mirrors the movement toggle's current state.
        /// </summary>
        public void ProcessMovementButton() 
        {
            SetVisibility(_movementButton.isOn);
        }

        /// <summary>
        /// Keeps the pair exclusive: blink on turns slide off, and blink off turns slide on.
        /// </summary>
        public void OnBlinkMovement()
        {
            _slideButton.isOn = !_blinkButton.isOn;
        }

        public void OnSlideMovement()
        {
            _blinkButton.isOn = !_slideButton.isOn;
        }


    }
}
