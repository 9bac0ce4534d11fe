namespace Facebook.Unity {
    /// <summary>
    /// Result in response to refreshing an access token.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
