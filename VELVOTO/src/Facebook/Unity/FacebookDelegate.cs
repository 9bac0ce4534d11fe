namespace Facebook.Unity {
    /// <summary>
    /// A generic delegate for Facebook callbacks.
    /// </summary>
    /// <param name="result">Result.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public delegate void FacebookDelegate<T>(T result) where T: IResult;
}
