namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for when the dialog hides or shows Unity.
    /// </summary>
    /// <param name="isUnityShown">If set to <c>true</c>, the Unity game is taking focus.</param>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
