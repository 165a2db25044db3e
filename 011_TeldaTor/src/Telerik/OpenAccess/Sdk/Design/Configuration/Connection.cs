/*
 * Holds a reference to the designer's project wrapper, passed to its constructor; no other state
 * or behavior is defined.
 */
using EnvDTE;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Shell.Interop;
using System.Configuration;
using System.Windows.Forms;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Core;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Sdk.Design.Configuration;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using System.Data.Common;
using System.Data.SqlClient;

namespace Telerik.OpenAccess.Sdk.Design.Configuration
{
    /// <summary>
    /// Description of Connection.
    /// </summary>
    internal class Connection
    {
        /// <summary>
        /// Assigned only in the constructor, which stores the given reference without checks.
        /// </summary>
        Telerik.OpenAccess.Sdk.Design.VisualStudio.Project project;
        
        public Connection(Telerik.OpenAccess.Sdk.Design.VisualStudio.Project project)
        {
            this.project = project;
        }
    }
}
