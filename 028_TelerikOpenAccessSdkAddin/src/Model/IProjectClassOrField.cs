namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    /// <summary>
    /// Should be implemented by classes that represents compilable code elements (field, class) that are defined in a project a regular class, not a Loader.
    /// ShortName is the display name of the object (eg. the name of the class or the name of the field)
    /// FullName is the fully-specified name of the object (eg. Namespace.Class.FieldType in the case of a field )
    /// </summary>
    internal interface IProjectClassOrField
    {
        /// <summary>
        /// Returns the fully-specified name of the class or field
        /// </summary>
        string FullName { get;}
        /// <summary>
        /// Returns the name of the class or field.
        /// </summary>
        string DisplayName { get;}
    }
}
