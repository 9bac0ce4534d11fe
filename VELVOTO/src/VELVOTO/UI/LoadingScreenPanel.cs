/*
 * Adds no members to BasePanel and only gives the loading screen a panel type of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class LoadingScreenPanel : BasePanel
	{
		
	}
}
