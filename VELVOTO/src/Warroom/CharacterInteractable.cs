/*
 * Turns a hover into an interaction: beginning a hover starts a 2.5-second coroutine that calls
 * the inherited InteractionBehaviour_internal once the time passes, and ending the hover first
 * stops it.
 */
using UnityEngine;
using System.Collections;

namespace Warroom
{
    public class CharacterInteractable : BaseInteractableObject
    {
        public override void OnBeginHover()
        {
            // Starting the coroutine by its string name is what lets OnEndHover stop it with the
            // same name.
            StartCoroutine("WaitForConfirmation");
        }
        public override void OnEndHover()
        {
            StopCoroutine("WaitForConfirmation");
        }
        public override void InteractionBehaviour()
        {
            
        }

        public void Close()
        {
            
        }

        #region Coroutine
        /// <summary>
        /// Hovering for 2.5 seconds runs the interaction; ending the hover stops the coroutine by
        /// name and cancels it.
        /// </summary>
        private IEnumerator WaitForConfirmation()
        {  
            var progress = 0f;
            // The deadline is fixed when the coroutine starts, and the loop checks it once per
            // frame.
            var targTime = Time.time + 2.5f;

            while (Time.time < targTime)
            {
                // Progress rises from 0 to 1, e.g. 1 second in gives 1 - 1.5/2.5 = 0.4.
                progress = Mathf.Clamp01(1f - ((targTime - Time.time) / 2.5f));
                
                yield return null;
            }
            
            // Reached only if the hover lasted the full 2.5 seconds.
            InteractionBehaviour_internal();
            
        }

        private IEnumerator FillOut()
        {
            var progress = 0f;
            var targTime = Time.time + 0.3f;
            while (Time.time < targTime)
            {
                // This progress runs down from 1 to 0 over 0.3 seconds, e.g. 0.1 second in gives
                // 0.2/0.3, about 0.67.
                progress = Mathf.Clamp01((targTime - Time.time) / 0.3f);
                
                yield return null;
            }

            
        }
        #endregion 
    }
}
