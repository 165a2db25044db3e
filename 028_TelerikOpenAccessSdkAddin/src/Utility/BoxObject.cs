/*
 * Wraps a code element or a plain type name for display. ToString returns the element's short or
 * full name depending on the display mode, or the type name when there is no element. GetFullName
 * always returns the full name, with the same fallback.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Addin.Utility
{
    /// <summary>
    /// Box class is used to provide additional data to an object stored in a list.
    /// </summary>
    internal class BoxObject
    {
        private EnvDTE.CodeElement codeElement;
        private String typeName;

        private BoxObjectNameDisplayMode displayMode;

        public BoxObject(EnvDTE.CodeElement _codeElement, String _typeName, BoxObjectNameDisplayMode _displayMode)
        {
            this.codeElement = _codeElement;
            this.typeName = _typeName;
            this.displayMode = _displayMode;
        }

        public override string ToString()
        {
            if (codeElement != null)
            {
                if (displayMode == BoxObjectNameDisplayMode.ShortName)
                    return codeElement.Name;
                else
                    return codeElement.FullName;
            }
            else
                return typeName;
        }

        /// <summary>
        /// Ignores displayMode, so callers get the full name even for items displayed with short
        /// names.
        /// </summary>
        public string GetFullName()
        {
            if (codeElement != null)
                return codeElement.FullName;
            else
                return typeName;
        }
    }
}
