/*
 * Builds the schema settings for creating or updating a project's database. The URL is left empty,
 * and the config file name and connection id come from project properties. A missing value brings
 * up a user error message, and the field is set to null.
 */
using System;
using EnvDTE;
using System.Data.SqlClient;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;

namespace Telerik.OpenAccess.Sdk.Addin.Sql
{
	class SchemaPropertiesHelper
	{
		public SchemaPropertiesHelper()
		{
		}
		
		public static SchemaProperties Get(VAProject project) {
			SchemaProperties schemaProps = new SchemaProperties();
			schemaProps.Url = "";
			schemaProps.Config = GetConfigFileName(project);
			schemaProps.ConnectionId = GetConnectionId(project);
			return schemaProps;
		}

        private static string GetConfigFileName(VAProject project)
        {
			String fullyQualifiedName = project.GetFullyQualifiedConfigFileName();
			// A null path means the project has no config file property. The message is shown, and
			// null is still returned to the caller.
			if (fullyQualifiedName == null) {
				MyMessageBox.UserError("Cannot create/update db because project property: \"ConfigFile\" is not set!");
			}
			return fullyQualifiedName;
		}

		private static string GetConnectionId(VAProject project) {
			string connectionId = project.GetProjectExtenderProperty("ConnectionId");

			// An empty string counts the same as an unset property, and both become null, so
			// callers only have to test for null.
			if (connectionId == null || connectionId == "") {
				MyMessageBox.UserError("Cannot create/update database because project property: \"Connection\" is not set!");
				connectionId = null;
			}
			return connectionId;
		}
	}
}
