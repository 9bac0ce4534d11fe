namespace Facebook.Unity {

    /// <summary>
    /// Dialog modes.  Determines a division of two interactions separated
    /// by the type of UI.
    /// <remarks>
    /// Refer to <see href="https://developers.facebook.com/docs/sharing/dialog">Facebook Developers: 
    /// Dialogs for Sharing and Requests</see> for more information on what methods are supported by the different
    /// dialog modes.
    /// </remarks>
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// Let the SDK automatically decide which dialog to use.
        /// </summary>
        AUTOMATIC,

        /// <summary>
        /// Use the native Facebook dialog if it's available.
        /// </summary>
        NATIVE,

        /// <summary>
        /// Use the web Facebook dialog.
        /// </summary>
        WEB,

        /// <summary>
        /// Use the web Facebook dialog only display friend selector.
        /// </summary>
        FEED
    }
}
