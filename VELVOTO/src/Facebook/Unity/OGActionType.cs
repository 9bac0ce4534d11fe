namespace Facebook.Unity {

    /// <summary>
    /// Og action type.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// An action in the form "x sent y".
        /// </summary>
        SEND,

        /// <summary>
        /// An action in the form "x asked x for y".
        /// </summary>
        ASKFOR,

        /// <summary>
        /// An action in the form "x has made y".
        /// </summary>
        TURN,
    }
}
