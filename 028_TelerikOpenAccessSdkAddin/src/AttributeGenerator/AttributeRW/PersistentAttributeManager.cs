using System;
using System.Collections.Generic;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Model;

namespace Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW
{
    /// <summary>
    /// Reads and writes the Persistent attribute of a class or struct: whether it is there,
    /// HasExtent, and the identity and version fields written as its named arguments.
    /// </summary>
    internal class PersistentAttributeManager
    {
        /// <summary>
        /// False when there is no code element to read. HasExtent counts as set unless the
        /// attribute says HasExtent=false.
        /// </summary>
        public static bool GetPersistentAttributes(VSMetadata metadata, ref bool isPersistent, ref bool hasExtent)
        {
            if (metadata == null || metadata.CodeElement == null)
                return false;
            isPersistent = metadata.HasAttribute(AttributeCategory.Persistent);
            string value = metadata.GetAttributeValue(AttributeCategory.Persistent).Replace(" ", "").Replace(":=", "=");
            hasExtent = isPersistent && value.IndexOf(HasExtentStr + "=false", StringComparison.OrdinalIgnoreCase) < 0;
            return true;
        }

        /// <summary>
        /// Not persistent removes the attribute; otherwise it is written with the given
        /// arguments, e.g. [Persistent(IdentityField="id")], in the project's language.
        /// </summary>
        public static bool WritePersistentFlagsToFile(VSMetadata metadata, bool isPersistent, bool noExtent, bool detachable,
            string appIdClass, string identityField, string versionField)
        {
            if (!isPersistent)
                return metadata.UpdateAttribute(AttributeCategory.Persistent, null);
            bool vb = metadata.Project != null && metadata.Project.IsVB();
            string assign = vb ? ":=" : "=";
            List<string> args = new List<string>();
            if (noExtent)
                args.Add(HasExtentStr + assign + (vb ? "False" : "false"));
            if (!String.IsNullOrEmpty(appIdClass))
                args.Add(IdentityStr + assign + (vb ? "GetType(" : "typeof(") + appIdClass + ")");
            if (!String.IsNullOrEmpty(identityField))
                args.Add(IdentityFieldStr + assign + "\"" + identityField + "\"");
            if (!String.IsNullOrEmpty(versionField))
                args.Add(VersionFieldStr + assign + "\"" + versionField + "\"");
            return metadata.UpdateAttribute(AttributeCategory.Persistent, String.Join(", ", args.ToArray()));
        }
    }
}
