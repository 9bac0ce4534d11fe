namespace TorbeDor.UISystem
{
    /// <summary>
    /// Состояния экрана
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// Numbers follow the screen lifecycle: Intro, then Active, then Outro, then Inactive.
        /// </summary>
        Intro = 0,
        Active = 1,
        Outro = 2,
        Inactive = 3
    }
}
