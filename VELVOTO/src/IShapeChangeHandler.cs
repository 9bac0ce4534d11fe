/// <summary>
/// Receives notifications when a shape changes
/// </summary>
public interface IShapeChangeHandler
{
    /// <summary>
    /// The changed shape is passed in, so one handler can serve several shapes.
    /// </summary>
    void OnShapeChanged(Shape shape);
}
