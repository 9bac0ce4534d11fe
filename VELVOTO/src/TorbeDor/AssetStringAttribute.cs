using System;

namespace TorbeDor
{
    /// <summary>
    /// Marks a string field whose value is asset text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AssetStringAttribute : Attribute
    {
    }
}
