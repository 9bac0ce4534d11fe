/*
 * Adds nothing to BasePanel, and its lifecycle methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class IntroMainPanel : BasePanel
	{
		private void Awake()
		{
			
		}
		
		private void OnEnable()
		{
			
		}
		private void OnDisable()
		{
			
		}
	}
}
