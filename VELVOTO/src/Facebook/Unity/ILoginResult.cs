namespace Facebook.Unity {

    /// <summary>
    /// Result of a facebook login call.
    /// </summary>
    public interface ILoginResult : IResult {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
