namespace Constants
{
	/// <summary>
	/// Содержит constants of all levels
	/// </summary>
	public static class Levels
	{
		/// <summary>
		/// Values must match scene names exactly for scenes to load by name.
		/// </summary>
		public const string MainMenuLevel			= "MainMenu";
		public const string WarRoomLevel			= "WarRoom";
		public const string LoadingLevel            = "LoadingScene";
		public const string NYCLevel				= "NYCBlockBuild_01_DevCopy";
	}
}
