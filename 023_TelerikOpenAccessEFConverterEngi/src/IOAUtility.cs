using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.EFConverter.Engine
{
    public interface IOAUtility
    {
        /// <summary>
        /// Converts an Ef ObjectModel <see cref="System.Data.Metadata.Edm.AccessModifier"/> string to a Oa ObjectModel
        /// <see cref="Telerik.OpenAccess.Metadata.TypeAccessModifier"/> value.
        /// </summary>
        /// <param name="accessModifier">The accessModifier as string.</param>
        TypeAccessModifier ConvertToTypeAccessModifier(string accessModifier);

        /// <summary>
        /// Builds the backing field name for a property name. OAUtility prefixes an underscore.
        /// </summary>
        string GetOAFieldName(string propertyName);
    }
}
