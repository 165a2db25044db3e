using System;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Marks a property of a mapping attribute whose value is passed to the attribute's
    /// constructor; generated code writes it as a positional argument, not a named one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ConstructorArgumentAttribute : Attribute
    {
    }
}
