namespace Facebook.Unity {

    /// <summary>
    /// Represents the result of a group create dialog call.
    /// </summary>
    public interface IGroupCreateResult : IResult {

        /// <summary>
        /// Gets the identifier for the group that was just created.
        /// </summary>
        /// <value>The group identifier.</value>
        string GroupId { get; }
    }
}
