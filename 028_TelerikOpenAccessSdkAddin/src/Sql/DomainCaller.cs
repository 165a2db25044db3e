/*
 * Coordinates database creation and schema creation or update for a project, running the
 * OpenAccess work inside a freshly created AppDomain that is unloaded afterwards.
 * createOrUpdateSchemaWithDomain first checks through CreateDBCommands whether the configured
 * database exists, and creates it through CreateDBIfNotExists when it is missing. It then builds a
 * DomainCallee, picks the create or update delegate, runs it in the given domain and returns the
 * warnings list from the results. Database creation follows the same pattern in its own domain.
 * The static projectSpecificVerbose holds the output-window verbosity and is read here and in
 * CreateDBCommands.
 */
using Telerik.OpenAccess.Sdk.Addin;
using Telerik.OpenAccess.Sdk.Addin.Config;

using System;
using System.Collections;
using System.Security.Policy;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Config.Util;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.VersionInfo;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Sdk.Addin.Sql
{
	internal class DomainCaller
	{
		/// <summary>
		/// PostBuildEvent writes progress to the output window, forces the schema mode from whether
		/// a database was just created, and turns database-creation errors into output messages;
		/// MenuCommands keeps the requested mode and lets errors propagate.
		/// </summary>
		internal enum CreateOrUpdateCaller { PostBuildEvent, MenuCommands };

		/// <summary>
		/// Verbosity level for the current project
		/// </summary>
		public static int projectSpecificVerbose;
		static DomainCaller()
		{
			// Default verbosity of 1 until setProjectVerbose reads a project setting.
			DomainCaller.projectSpecificVerbose = 1;
		}
		
		public DomainCaller()
		{
		}
		public static void createOrUpdateSchema(VAProject project,  bool create)
		{
			AppDomain isolatedEnvironment = null;

			try
			{
				AppDomainSetup appDomainSetup = new AppDomainSetup();
				appDomainSetup.LoaderOptimization = LoaderOptimization.SingleDomain;
				// clone the appdomain configuration file:
				appDomainSetup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

				// the add-in may be installed elsewhere, so provide its path as app base:
				appDomainSetup.ApplicationBase = VersionInfoManager.GetAddinPath();
				Evidence noEvidence = null;
				
				// The domain is unloaded in finally whether or not the work succeeds, which
				// releases the assemblies loaded into it.
				isolatedEnvironment = AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.DomainCallee", noEvidence, appDomainSetup);
				createOrUpdateSchemaWithDomain(isolatedEnvironment, create, project, DomainCaller.CreateOrUpdateCaller.MenuCommands);
				
				
			}
			finally 
			{				
				if( isolatedEnvironment != null)
				{
					AppDomain.Unload( isolatedEnvironment );					
					isolatedEnvironment = null;
				}
			}
		}

		public static IList createOrUpdateSchemaWithDomain(AppDomain domain, bool createSchema, VAProject project, CreateOrUpdateCaller createOrUpdateCaller)
		{
			bool newDBCreated = false;
			// Existence is checked in the current domain before anything runs in the isolated one.
			bool dbExists = CreateDBCommands.CheckForCreateOrUpdateDB(project);

			if (!dbExists)
			{
				newDBCreated = CreateDBIfNotExists(project, createOrUpdateCaller);
			}

			// this is done if the db exists already or has just been created
			if (dbExists || newDBCreated)
			{
				if (createOrUpdateCaller == CreateOrUpdateCaller.PostBuildEvent)
				{
					string topC="Updating";
					if(createSchema)
						topC="Creating";
					setProjectVerbose(project);
					string verboseMessage1 = "Telerik.OpenAccess: " + topC + " SQL schema ...";
					OpenAccessAddin80.Output.WriteOutputWindow(verboseMessage1, DomainCaller.projectSpecificVerbose);
				}

				// If the database is created we want to always create the schema.
				CheckCreateOrUpdate(ref createSchema, createOrUpdateCaller, newDBCreated);

				SchemaProperties sp = SchemaPropertiesHelper.Get(project);
				sp.OutputDir = project.GetOutputDir();
				sp.Direct = true;

				List<string> deps = BuildEventHandlerBase.GetReferencedAssemblies(project, true);
				DomainCallee domainCallee = 
					new DomainCallee(domain, project.GetFinalAssemblyName(), sp, deps);
				
				CrossAppDomainDelegate callback = null;

				if (createSchema)
				{
					SchemaCreateProperties scp = new SchemaCreateProperties();
					callback = domainCallee.GetCreateJdbcSchemaDelegate(scp);
				}
				else
				{
					SchemaUpdateProperties sup = new SchemaUpdateProperties();
					callback = domainCallee.GetUpdateJdbcSchemaDelegate(sup);
				}


				// The VistaDB design-time licence flag is stored in the target domain, because the
				// schema work runs there rather than here.
				if ((ConfigHelper.GetBackend(project).Equals("vistadb")))
				{
					domain.SetData("VistaDBUseDesignTimeLicense", true);
				}
				domain.DoCallBack(callback);

				Dictionary<string,object> res = domainCallee.GetResults();

				// Only the WARNINGS entry of the callee's result dictionary is returned.
				return res["WARNINGS"] as IList;
			}
			return null;			
		}

		/// <summary>
		/// Example: a post-build run after a new database was created sets createSchema to true; a
		/// post-build run against an existing database sets it to false, so the schema is updated.
		/// Menu commands leave the value as passed.
		/// </summary>
		private static void CheckCreateOrUpdate(ref bool createSchema, CreateOrUpdateCaller createOrUpdateCaller, bool dbCreated)
		{
			if(createOrUpdateCaller == CreateOrUpdateCaller.PostBuildEvent)
			{

				if (dbCreated)
				{
					createSchema = true;
				}
				else
				{
					createSchema = false;
				}
			}
		}
        
		public static bool CreateDBIfNotExists( VAProject project, CreateOrUpdateCaller createOrUpdateCaller)
		{
			Telerik.OpenAccess.Config.Connection.ConnectionData cd =	ConfigHelper.GetConnectionData(project);

			string dbName = cd.DatabaseName;
			// A database name is required only when the connection data is not a full connection
			// string.
			if (!(cd.ConnectionString) && String.IsNullOrEmpty(dbName))
			{
				MyMessageBox.UserError("Database name is not set in ConfigFile.");
				return false;
			}

			bool isPostBuildEvent = (createOrUpdateCaller == CreateOrUpdateCaller.PostBuildEvent);
			if(isPostBuildEvent)
			{
				DomainCaller.setProjectVerbose(project);
			}

			try
			{
				// checkOnly is false, so this call attempts creation and returns true only when a
				// new database was made.
				return CreateDatabase(project, false, dbName);
			}
			catch (SQLUserException exception)
			{
				// Menu commands rethrow so their handlers can show message boxes; post-build runs
				// report to the output window and task list and carry on with false.
				if (!isPostBuildEvent)
				{
					throw exception;
				}

				OpenAccessAddin80.Output.WriteOutputWindowAndTaskList(exception.Message);
				return false;
			}

		}
		
		private static bool CreateDatabase( VAProject project, bool checkOnly, string dbName)
		{
			AppDomain isolatedEnvironment = null;

			try
			{
				AppDomainSetup appDomainSetup = new AppDomainSetup();
				appDomainSetup.LoaderOptimization = LoaderOptimization.SingleDomain;
				// clone the parent application  configuration file:
				appDomainSetup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
				
				// the add-in may be installed elsewhere, so provide its path as app base:
				appDomainSetup.ApplicationBase = VersionInfoManager.GetAddinPath();
				Evidence noEvidence = null;
				
				// Its own isolated domain, created and unloaded for this creation alone.
				isolatedEnvironment = AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.DomainCallee", noEvidence, appDomainSetup);
				return createDatabaseWithDomain(isolatedEnvironment, project, checkOnly, dbName);
				
			}
			finally 
			{				
				if( isolatedEnvironment != null)
				{
					AppDomain.Unload( isolatedEnvironment );					
					isolatedEnvironment = null;
				}
			}
		}
		
		public static bool createDatabaseWithDomain(AppDomain domain, VAProject project, bool checkOnly, string dbName)
		{
			SchemaProperties sp = SchemaPropertiesHelper.Get(project);
			sp.OutputDir = project.GetOutputDir();
			sp.Direct = true;

			List<string> deps = BuildEventHandlerBase.GetReferencedAssemblies(project, true);
			DomainCallee domainCallee = new DomainCallee(domain, project.GetFinalAssemblyName(), sp, deps);
			
			

			// dcp.DatabaseName and the Advantage error text below both use the configured database
			// name read here.
			dbName = ConfigHelper.GetDatabaseName(project);

			DatabaseCreationProperties dcp = new DatabaseCreationProperties();
			dcp.CheckOnly = checkOnly;
			dcp.DatabaseName = dbName;
			dcp.Server = ConfigHelper.GetServerName(project);
			dcp.Backend = ConfigHelper.GetBackend(project);
			dcp.Driver = ConfigHelper.GetDriver(project);
			dcp.Params = ConfigHelper.GetConnectionParams(project);
			dcp.IntegratedSecurity = ConfigHelper.GetIntegratedSecurity(project);
			dcp.Pass = ConfigHelper.GetPassword(project);
			dcp.User = ConfigHelper.GetUser(project);

			CrossAppDomainDelegate del = domainCallee.GetCreateDatabaseDelegate(dcp);

			try
			{
                if (dcp.Backend == "vistadb")
                {
                    domain.SetData("VistaDBUseDesignTimeLicense", true);
                }
				domain.DoCallBack(del);
			}
			catch (System.ApplicationException e)
			{
				// The callee signals an existing database with an ApplicationException whose
				// message is exactly "DatabaseExisted"; that case is recorded rather than
				// rethrown, and any other ApplicationException propagates.
				if ("DatabaseExisted".Equals(e.Message))
				{
					dcp.DatabaseExisted = true;
				}
				else
				{
					throw;
				}
			}
			catch (SQLUserException e)
			{
				string errorMsg = null;
				// Known error markers in the message are turned into clearer text: "#28000" or
				// "#42000" becomes an access-denied hint, "ORA-12514" a listener and instance
				// hint, and Advantage error 7040 a file path hint; anything else keeps the
				// original message.
				if (e.Message.IndexOf("#28000") > 0 || e.Message.IndexOf("#42000") > 0)
				{
					errorMsg = "Access denied to UserID '" + dcp.User + "' on the server '" + dcp.Server + "'. \nCheck for the user password / privileges.";
				}
				else if (e.Message.IndexOf("ORA-12514") > 0)
				{
					errorMsg = "TNS:listener does not currently know of service requested in connect descriptor. \n";
					errorMsg += "To resolve, check if the instance with the name '" + dcp.DatabaseName + "' exists on server '" + dcp.Server + "'";
				}
				else if(e.Message.IndexOf("[Advantage SQL][ASA] Error 7040") > 0)
				{
					errorMsg = "File creation error. Verify the specified file and path name and make sure the UNC path exists for '" + dbName + "'.";
				}
				else
				{
					errorMsg = e.Message;
				}

				throw new SQLUserException("Creating database '" + dcp.DatabaseName + "' on  server '" + dcp.Server + "' as user '" + dcp.User + "' failed.\nError Message: " + errorMsg, e);
			}
			// True means a database was created now; false means it was already there.
			return !(dcp.DatabaseExisted);
		}

		internal static void setProjectVerbose(VAProject project)
		{
			// The EnhancementOutputLevel project property, when set, must parse as an integer; an
			// empty or missing value falls back to 1.
			string verbose = project.GetProjectExtenderProperty("EnhancementOutputLevel");
			if ((verbose != null) && (verbose != ""))
			{
				DomainCaller.projectSpecificVerbose = Int32.Parse(verbose);
			}
			else
			{
				DomainCaller.projectSpecificVerbose = 1;
			}
		}
    }
}
