namespace Facebook.Unity {
    /// <summary>
    /// Facebook initialize delegate.
    /// </summary>
    public delegate void InitDelegate();
}
