/*
 * Shows a notice with an OK button and a countdown clock. Initialize stores the remaining time;
 * each enable starts a coroutine that counts down from that stored value, rewriting the text once
 * a second. Disabling stops it, and the next enable restarts from the stored value.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class ScanLimitReachedPanel : BasePanel
    {
        [SerializeField]
        private Button _oKButton;

        [SerializeField]
        private Text _timerText;

        public event Action OnScanLimtReachedConfirmed;

        private TimeSpan _remainingTime;

        /// <summary>
        /// Call before the panel is enabled, because OnEnable reads _remainingTime when it starts
        /// the countdown.
        /// </summary>
        public void Initialize(TimeSpan remaining)
        {
            _remainingTime = remaining;
        }

        private IEnumerator UpdateTimer(TimeSpan remaining)
        {
            while (true)
            {
                var sb = new StringBuilder();

                // Only hours, minutes and seconds are shown, so days drop out: 1 day 2:03:04
                // displays as 02:03:04.
                sb.Append(remaining.Hours.ToString("00"));
                sb.Append(":");
                sb.Append(remaining.Minutes.ToString("00"));
                sb.Append(":");
                sb.Append(remaining.Seconds.ToString("00"));

                _timerText.text = sb.ToString();

                yield return new WaitForSeconds(1);

                remaining = remaining.Subtract(new TimeSpan(0, 0, 1));
                // Hides after the tick that goes below zero, so a 2-second start shows 00:00:02,
                // 00:00:01, 00:00:00 and then hides.
                if (remaining.TotalSeconds < 0)
                {
                    Hide();
                    yield break;
                }
            }
        }

        private void OKButtonClicked()
        {
            if (OnScanLimtReachedConfirmed != null)
            {
                OnScanLimtReachedConfirmed();
            }
        }

        private void Awake()
        {
            if (_oKButton != null)
            {
                _oKButton.onClick.AddListener(OKButtonClicked);
            }
        }

        private void OnEnable()
        {
            StartCoroutine(UpdateTimer(_remainingTime));
        }

        private void OnDisable()
        {
            StopAllCoroutines();  
        }
    }
}
