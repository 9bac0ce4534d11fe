namespace Facebook.Unity {
    /// <summary>
    /// Supported Facebook API http methods.
    /// </summary>
    public enum HttpMethod {
        /// <summary>
        /// Only these three methods exist; other HTTP verbs can't be expressed.
        /// </summary>
        GET,
        POST,
        DELETE
    }
}
