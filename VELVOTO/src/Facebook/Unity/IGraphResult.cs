namespace Facebook.Unity {
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Wrapper for Graph results. This is capable of returning a Texture 
    /// directly to convenience methods present in this SDK.
    /// </summary>
    public interface IGraphResult : IResult {

        /// <summary>
        /// Aggregated results from the graph call.
        /// </summary>
        IList<object> ResultList { get; }

        /// <summary>
        /// Texture of resulting graph call, we are currently only supporting
        /// this for profile images.
        /// </summary>
        Texture2D Texture { get; }
    }
}
