using System;
using System.Collections;
using System.Reflection;

using EnvDTE;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Config;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.SPI;

using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;

namespace Telerik.OpenAccess.Sdk.Addin.Config
{
	internal class ConnectionDataManager
	{
		#region Static fields
        //no need to have a hashtable here now
		private static Hashtable connectionDataHashtable = new Hashtable();
		#endregion

		//private to avoid direct instantiation
		private ConnectionDataManager() {}

        /// <summary>
        /// Reads connection data from the config file of the given Project.
        /// </summary>
        /// <exception cref="AddinException">If the given project is not a VOA project.</exception>
		public static ConnectionData GetConnectionData(VAProject project)
		{
            return GetConnectionData(project, /*partial=*/false);
		}

        public static ConnectionData GetConnectionData(VAProject project, bool partial)
        {
            // Both flags are passed as false, so the partial argument has no effect here.
            return GetConnectionData(project, false, false);
        }

        /// <summary>
        /// Checks run in order: project selected, project enabled, ConnectionId set; the first
        /// failure throws an AddinException with its own error code.
        /// </summary>
        public static ConnectionData GetConnectionData(VAProject project, bool partial, bool includeReferences)
		{
			ConnectionData connData = null;
			if (project != null)
			{
                AddinException ae = new AddinException(project, null);
                if (project.IsEnabled() == false)
                {
                    ae.Add(AddinException.ErrorCode.ErrorProjectNotEnabled, "");
                    throw ae;
                }
				// Get connectionId from project extender properties; 
				string connectionId = project.GetProjectExtenderProperty("ConnectionId");
				// An empty ConnectionId is treated the same as a missing one.
				if (String.IsNullOrEmpty(connectionId))
				{
                    ae.Add(AddinException.ErrorCode.ErrorConnectionIdPropertyNotSet, "");
                    throw ae;
				}
				// Get configuration file name from the project
				try
				{
					string configFileName = project.GetFullyQualifiedConfigFileName();
                    // Null assembly and provider mean the configuration comes from the file alone,
                    // filtered to the project's connection id.
                    ConfigManager configMgr = new ConfigManager(configFileName, includeReferences, null, null, connectionId);
                    connData = configMgr.GetConnectionData(null, null, partial);
				}
				catch (OpenAccessException oaex)
				{
                    WrapperAddinException wae = new WrapperAddinException(project, oaex);
                    wae.WrapOAException(oaex);
                    throw wae;
				} // end try-catch
			}
			else
			{
                AddinException ae = new AddinException(project, null);
                ae.Add(AddinException.ErrorCode.ErrorProjectNotSelected, "");
                throw ae;
			} // end if-else
			// May still be null if the config manager returns no data, which is why callers guard
			// against null.
			return connData;
		} // end GetConnectionData
    
	} // end ConnectionDataManager
}
