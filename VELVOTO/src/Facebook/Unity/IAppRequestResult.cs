namespace Facebook.Unity {
    using System.Collections.Generic;

    /// <summary>
    /// Result of an app request dialog.
    /// </summary>
    public interface IAppRequestResult : IResult {

        /// <summary>
        /// Gets the request identifier.
        /// </summary>
        /// <value>The request identifier.</value>
        string RequestID { get; }

        /// <summary>
        /// Gets the people the request was sent to.
        /// </summary>
        /// <value>The to.</value>
        IEnumerable<string> To { get; }
    }
}
