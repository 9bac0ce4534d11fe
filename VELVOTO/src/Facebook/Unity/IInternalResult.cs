namespace Facebook.Unity {
    /// <summary>
    /// Internal result which knows the original callback for it.
    /// Internal use only, end developsers should not access this directly.
    /// </summary>
    internal interface IInternalResult : IResult {
        /// <summary>
        /// Gets the callback identifier.
        /// </summary>
        /// <value>The callback identifier.</value>
        string CallbackId { get; }
    }
}
