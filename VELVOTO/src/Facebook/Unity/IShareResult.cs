namespace Facebook.Unity {

    /// <summary>
    /// Result of a share call.
    /// </summary>
    public interface IShareResult : IResult {
        /// <summary>
        /// Gets the post identifier if there is one.
        /// </summary>
        /// <value>The post identifier.</value>
        string PostId { get; }
    }
}
