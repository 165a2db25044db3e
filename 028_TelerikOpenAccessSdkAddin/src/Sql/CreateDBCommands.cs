using System;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Config.Connection;
using Microsoft.VisualStudio.Data;
using Telerik.OpenAccess.Sdk.Addin;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Config.Util;
using Telerik.OpenAccess.Sdk.Addin.VersionInfo;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Sql
{
	/// <summary>
	/// Checks whether the project's configured database can be reached before schema work starts.
	/// </summary>
	internal class CreateDBCommands
	{
		internal const string ERR_UNABLE_TO_REACH = "Unable to reach database server";

		/// <summary>
		/// Checks whether the database configured for the project exists.
		/// </summary>
		internal static bool CheckForCreateOrUpdateDB(VAProject project)
		{
			// Reads the verbosity first so that the "Checking..." message below uses this
			// project's level.
			DomainCaller.setProjectVerbose(project);

			string backend		="";
			string dbName		="";
			string serverName	="";
			string userID		="";
			string password		="";
			bool integratedSecurity	= false;
			string driver		="";
			string connectionParams="";
			bool conStringInConParams = false;
			return SetDBParameter( ref dbName, ref serverName, ref userID, ref password,
					ref integratedSecurity, ref driver, ref backend, ref connectionParams,
					project, out conStringInConParams) &&
				DoesSQLServerDBExists(dbName, serverName, userID, password, integratedSecurity,
									   driver, backend, connectionParams, conStringInConParams,
										DomainCaller.CreateOrUpdateCaller.PostBuildEvent);
		}

		private static bool SetDBParameter(ref string dbName, ref string serverName, ref string userID,
										   ref string password, ref bool integratedSecurity, ref string driver,
										   ref string backend, ref string connectionParams,
											VAProject project,
											out bool conStringInConParams)
		{
			// Driver and backend come from the project configuration; the overload below fills in
			// the rest.
			driver = ConfigHelper.GetDriver(project);
			backend = ConfigHelper.GetBackend(project);
			return SetDBParameter(ref dbName, ref serverName, ref userID, ref password, ref integratedSecurity,
									ref connectionParams, project, out conStringInConParams);
		}
		private static bool SetDBParameter(ref string dbName, ref string serverName, ref string userID,
										   ref string password, ref bool integratedSecurity,
										   ref string connectionParams,
											VAProject project,
											out bool conStringInConParams)
		{
			// The name is read from the configuration only when the caller passes none. The caller
			// above always passes an empty string.
			if (String.IsNullOrEmpty(dbName))
			{
				dbName = ConfigHelper.GetDatabaseName(project);
			}

			ConnectionData cd = ConfigHelper.GetConnectionData(project);
			
			serverName = cd.ServerName;
			serverName = FixServerName(serverName);
			userID = cd.User;
			password = cd.Password;
			integratedSecurity = cd.IntegratedSecurity;
			connectionParams = cd.ConnectionParams;
			conStringInConParams = cd.ConnectionString;
			return true;
		}

		/// <summary>
		/// Opens a ConnectOnly connection and queries a fixed probe table. Returns true once the
		/// query runs, or fails only with an error naming that table or ora-00942. Returns false on
		/// DatabaseNotFoundException. Throws AddinException when the server cannot be reached, and
		/// SQLUserException for other store errors.
		/// </summary>
		private static bool DoesSQLServerDBExists(string databaseName, string serverName, string userId, string password, bool integratedSecurity, string driver,string backend,string connectionParams, bool conStringInConParams, DomainCaller.CreateOrUpdateCaller createOrUpdateCaller)
		{
			Database db = null;
			IObjectScope scope = null;
			string connectionString = "";
			bool dbExists = false;
			
			if (createOrUpdateCaller == DomainCaller.CreateOrUpdateCaller.PostBuildEvent)
			{
				if (conStringInConParams)
				{
					OpenAccessAddin80.Output.WriteOutputWindow("Telerik.OpenAccess: Checking if database " + connectionParams + " exists...", DomainCaller.projectSpecificVerbose);						
				}
				else
				{
					OpenAccessAddin80.Output.WriteOutputWindow("Telerik.OpenAccess: Checking if database " + databaseName + " exists...", DomainCaller.projectSpecificVerbose);						
				}
			}
			// Idempotent: after one pass no colon is left, unless the name starts with tcp: or
			// lpc:, which are never rewritten.
			serverName = FixServerName(serverName);
			try
			{
				if (!conStringInConParams)
				{
					// Integrated Security is written as "True" or "False", and connectionParams is
					// appended as is after the last semicolon.
					connectionString = String.Format("Backend={0};Server={1};Database={2};Driver={3};Integrated Security={4};{5}", backend , serverName, databaseName, driver, integratedSecurity.ToString(), connectionParams);
					if (!integratedSecurity)
					{
						if ((userId == null) || (password == null))
							throw new SQLUserException("Check for existence of database " + databaseName + " failed. User name or password must be set when not using integrated security.", null);

						connectionString += ";USER=" + userId + ";PASSWORD=" + password + ";";
					}
				}
				else
				{
					// Here connectionParams holds a complete connection string, so server,
					// database, driver and credentials are not used.
					connectionString = String.Format("Backend={0};ConnectionString={1}", backend, connectionParams);
				}
				if (backend.Equals("vistadb"))
				{
					// Set before Database.Get so that the connection opened below sees the flag.
					AppDomain.CurrentDomain.SetData("VistaDBUseDesignTimeLicense", true);
				}
				db = Database.Get(connectionString + ";ConnectOnly=true;");
				db.Properties.ConnectionTimeout = 0;
				scope = db.GetObjectScope();
				IQuery q = scope.GetSqlQuery("select * from testtable12345678", null, "");
				try
				{
					// Rows are read only to make the query execute; their values are discarded.
					using (IMovableEnumerator ienum = q.Execute().GetEnumerator()) 
					{
						while (ienum.MoveNext())
						{
							object current = ienum.Current;
						}
					}
				}
				catch (OpenAccess.Exceptions.DataStoreException ex)
				{
					string errorMessage = ex.Message.ToLowerInvariant();
					// Getting this far means the database answered, so an error about the probe
					// table is accepted. Any other store error goes to the outer handler.
					if( errorMessage.IndexOf("ora-00942") > -1 || errorMessage.IndexOf("testtable12345678") > -1)
					{
						//this is allowed
					}
					else
					{
						throw;
					}
				}
				
				dbExists = true;
			}
			catch (OpenAccess.Exceptions.DatabaseNotFoundException)
			{
				
			}
			catch (OpenAccess.Exceptions.DataStoreException ex)
			{
				// Matches on message text, so this depends on the server error containing exactly
				// ERR_UNABLE_TO_REACH.
				if (ex.Message.IndexOf(ERR_UNABLE_TO_REACH) >= 0)
				{
					AddinException ae = new AddinException(ex);
					ae.AddWithDesc(AddinException.ErrorCode.ErrorHostNotFound, ex.Message);
					throw ae;
				}
				else
				{
					if (ex.BackendError != null && ex.BackendError.Description != null && 
						ex.BackendError.Description.IndexOf("#42000") > -1 && backend=="mysql")
					{
						// the db exists, but there is no content, that is not relevant here.
					}
					else
					{
						if (conStringInConParams)
						{
							throw new SQLUserException("Check for existence of database failed. " + ex.Message, ex);
						}
						else
						{
							throw new SQLUserException("Check for existence of database " + databaseName + " failed. Server name: " + serverName + ". User id: " + userId + ". " + ex.Message, ex);
						}
					}
				}
			}
			finally
			{
				// Runs on every path, including the rethrows above.
				if (scope != null)
				{
					scope.Dispose();
					scope = null;
				}
			}
			return dbExists;
		}

		/// <summary>
		/// Rewrites a server name given as host:port into the
		/// host,port form; names starting with tcp: or lpc: are
		/// left untouched.
		/// </summary>
		/// <param name="serverName">The original server name.</param>
		/// <returns>The modified server name.</returns>
		private static string FixServerName(string serverName)
		{
			if (string.IsNullOrEmpty(serverName))
				return serverName;

			// MS SQL Server names have three usual options - 
			// - server//instance/somename where servername and instance are optional.
			// - tcp:server,someport
			// - lpc:server
			// The later two provide full support to define a port - however, it is something
			// done in SNI (some net layer) only - and the provider/engine will choke from it
			// while doing binding, since SNI cannot re-point the request to a different server
			// name. Changing it to server , someport was causing problems with SNI / SQL server,
			// which thinks it is a full ODBC connection string and it "thinks" '-' indicates an option
			// is to be provided - which breaks.
			// So, we simply validate name - if a name starts with either TCP or LPC, we skip the validation.
			if (serverName.StartsWith("tcp:") || serverName.StartsWith("lpc:"))
				return serverName;

			// Example: "host:1433" becomes "host,1433". A colon at index 0 is left alone. Every
			// colon is replaced, not only the first.
			if (serverName.IndexOf(':') > 0)
			{
				serverName = serverName.Replace(':', ',');
			}

			return serverName;
		}
	}
}
