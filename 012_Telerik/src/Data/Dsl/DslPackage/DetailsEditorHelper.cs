/*
 * Formats a column or a member as "name : type" text for display. A null argument gives an empty
 * string, and "Unknown type" stands in when the SQL type is empty or the member type is null.
 */
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Atlas;

namespace Telerik.Data.Dsl.DslPackage
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    internal class DetailsEditorHelper
    {
        public static string PrepareColumnNameForUI(MetaColumn column)
        {
            if (column == null)
            {
                return string.Empty;
            }

            // For example, a column named Id with SqlType int gives "Id : int", and the same
            // column with an empty SqlType gives "Id : Unknown type".
            string type = !string.IsNullOrEmpty(column.SqlType) ? column.SqlType : "Unknown type";
            return column.Name + " : " + type;
        }

        public static string PreparePropertyNameForUI(MetaMember member)
        {
            if (member == null)
            {
                return string.Empty;
            }

            string type = member.MemberType != null ? member.MemberType.Name : "Unknown type";
            return member.PropertyName + " : " + type;
        }
    }
}
