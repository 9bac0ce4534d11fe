/*
 * Base for gameplay screens. Screen enter and exit are sealed and forward to OnGameplayEnter and
 * OnGameplayExit, which each subclass implements.
 */
using TorbeDor;
using UnityEngine;

namespace Screens
{
	public abstract class BaseGameplayScreen : BaseScreen
	{
		protected ScreenHelper _screenHelper;

		public sealed override void OnScreenEnter()
		{
			OnGameplayEnter();
		}

		public sealed override void OnScreenExit()
		{
			OnGameplayExit();
		}
	
		protected abstract void OnGameplayEnter();

		protected abstract void OnGameplayExit();
    
	}
}
