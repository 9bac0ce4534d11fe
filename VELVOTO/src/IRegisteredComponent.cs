/// <summary>
/// Component that reports the base class type it is registered under
/// </summary>
public interface IRegisteredComponent
{
    /// <summary>
    /// May return a base class of the component rather than its own type.
    /// </summary>
    System.Type GetRegisteredComponentBaseClassType();
}
