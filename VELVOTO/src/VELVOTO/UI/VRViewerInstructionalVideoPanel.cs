/*
 * Ends an instruction screen in one of two ways: after a fixed time, or once the device is held
 * tilted long enough, with a progress bar filling meanwhile. OpenRequest starts both coroutines
 * side by side and hides the LegalLineHelper if the scene has one, and each coroutine raises
 * OnInstructionFinished on its own condition.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using TorbeDor;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class VRViewerInstructionalVideoPanel : BasePanel
    {
        public event Action OnInstructionFinished;

        [SerializeField]
        private Image _progressBarFill;

        [SerializeField]
        private float _showVideoFor = 15f;

        [SerializeField]
        private float _landscapeHoldDelay = 3f;

        public override void OpenRequest()
        {
            base.OpenRequest();
            StartCoroutine(ShowVideo());
            StartCoroutine(DetectLandscape());

            var lhh = Constants.Scene.GetHelperInContent<LegalLineHelper>();
            if (lhh != null)
            {
                lhh.Hide();
            }
        }

        private IEnumerator ShowVideo()
        {
            yield return new WaitForSeconds(_showVideoFor);

            if (OnInstructionFinished != null)
            {
                OnInstructionFinished();
            }  
        }

        private IEnumerator DetectLandscape()
        {
            float holdTime = 0;
            bool bRun = true;
            while(bRun)
            {
                yield return null;

                var acceleration = Input.acceleration;

                // Set from holdTime before this frame's update, so the bar trails by one frame.
                _progressBarFill.fillAmount = holdTime / _landscapeHoldDelay;

                // Time builds only while the x component of Input.acceleration is below -0.8;
                // otherwise it drains at about two thirds of real time, so a 2 s hold then 1.5 s
                // away leaves about 1 s.
                if (acceleration.x < -0.8f)
                {
                    holdTime += Time.deltaTime;
                    if (holdTime > _landscapeHoldDelay)
                    {
                        if (OnInstructionFinished != null)
                        {
                            OnInstructionFinished();
                        }

                        bRun = false;
                        yield break;
                    }
                }
                else if(holdTime > 0f)
                {
                    holdTime -= Time.deltaTime * 0.666f;
                }
            }
        }
    }
}
