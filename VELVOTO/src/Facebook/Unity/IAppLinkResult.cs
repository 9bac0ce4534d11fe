namespace Facebook.Unity {
    using System.Collections.Generic;
    /// <summary>
    /// Result to an app link request.
    /// </summary>
    public interface IAppLinkResult : IResult {
        /// <summary>
        /// Gets the Url that the user's app was opened with.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Gets the target Url for the link.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the ref data.
        /// </summary>
        string Ref { get; }

        /// <summary>
        /// Gets any additional information accompanied with the link callback.
        /// </summary>
        /// <remarks>
        /// This is only used for advanced apps lauched via App Link and returning
        /// through an app_link_redirect_url. This dictionary will be null for
        /// apps with basic App Linking.
        /// </remarks>
        IDictionary<string, object> Extras { get; }
    }
}
