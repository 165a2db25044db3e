using System;
using System.Collections;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
    /// <summary>
    /// What a reverse engineering run works with: the database connection, the project's language
    /// and default namespace, the class templates, and the reversemapping.config file that is read
    /// (In, null when the project has none yet) and written (Out).
    /// </summary>
    internal class ReverseProperties
    {
        public string Url;
        public string User;
        public string Password;
        public string Props = "";
        public string Backend = "";
        public string Base;
        public string Namespace;
        public string Lang = "cs";
        public string TemplateDir;
        public string In;
        public string Out;
        public bool Gui = true;

        /// <summary>
        /// The table-to-class actions of the mapping as it was read or last generated; the next
        /// generation compares against them to find removed and renamed classes.
        /// </summary>
        public ArrayList InitialClasses;

        /// <summary>
        /// True when a connection is known, so the schema can be read from the database.
        /// </summary>
        public bool IsSpecified
        {
            get { return !String.IsNullOrEmpty(Url); }
        }

        public string GetUrl()
        {
            return Url;
        }
    }
}
