/*
 * Keeps a static reference to the live instance and, while the component is enabled, issues native
 * plugin event 7 once per frame; enabling and disabling start and stop that loop by its string
 * name.
 */
using UnityEngine;
using System.Collections;

namespace MMT
{
    /// <summary>
    /// Mobile movie manager.
    /// 
    /// Put it on main camera.
    /// </summary>
    public class MobileMovieManager : MonoBehaviour 
    {
        public static MobileMovieManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        private void OnEnable()
        {
            StartCoroutine("DecodeCoroutine");
        }

        private void OnDisable()
        {
            StopCoroutine("DecodeCoroutine");
        }

        IEnumerator DecodeCoroutine()
        {
            while (true)
            {
                // Waiting for end of frame puts the plugin call after the frame has rendered.
                yield return new WaitForEndOfFrame();
                GL.IssuePluginEvent(7);
            }
        }
    }
}
