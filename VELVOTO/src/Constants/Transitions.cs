/*
 * Names the transitions between game screens as string constants, grouped by gameplay and main
 * menu, with shared back-navigation names at the end.
 */
using UnityEngine;

namespace Constants
{
	/// <summary>
	/// Container for constants for transition of a game
	/// </summary>
	public static class Transitions
	{
        public static class Gameplay
        {
            public const string Next = "Next";
            public const string Outro = "Outro";
            public const string NextLevel = "NextLevel";
            /// <summary>
            /// Level transitions carry a "Gameplay." prefix, while Next, Outro and NextLevel above
            /// do not, so the two sets are different names.
            /// </summary>
            public const string NYC = "Gameplay.NYC";
            public const string HG_LEVEL_01 = "Gameplay.HeroGuy_Level_01";
            public const string HG_LEVEL_02 = "Gameplay.HeroGuy_Level_02";
            public const string SECRET_LEVEL_AIRPORT = "Gameplay.Airport_SecretLevel_01";
            /// <summary>
            /// The only non-string value here, a duration that sits among the transition names.
            /// </summary>
            public const float GameOverTransitionDuration = 5f;
        }

		public static class MainMenu
		{
			public const string Scan = "MainMenu.Scan";
			public const string Settings = "MainMenu.Settings";
			public const string Play = "MainMenu.Play";
            public const string Facebook = "MainMenu.Facebook";
            public const string ScanScene = "MainMenu.ScanScene";
            public const string Gallery = "MainMenu.Gallery";
		}

		/// <summary>
		/// Back, Previous and Cancel all hold "Previous", so any of them triggers the same
		/// transition by value.
		/// </summary>
		public const string Back = "Previous";
		public const string Previous = "Previous";
        public const string Cancel = "Previous";
    }
}
