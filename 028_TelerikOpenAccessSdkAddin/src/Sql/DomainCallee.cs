/*
 * Runs schema creation, schema update or database creation for a compiled project assembly in a
 * separate AppDomain, and passes the result dictionary back through a data slot of the domain
 * given to the constructor. A caller builds an instance, calls one Get...Delegate method to store
 * that task's properties and get a CrossAppDomainDelegate, runs it with AppDomain.DoCallBack, and
 * then calls GetResults. Each task hands its work to the Genie backend's schema adapter and wraps
 * failures in SQLUserException.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Sdk.Addin.Sql
{
	/// <summary>
	/// Serializable so the delegate's target instance, fields included, can be carried into the
	/// domain that runs the callback.
	/// </summary>
	[Serializable]
	internal class DomainCallee 
	{		
		/// <summary>
		/// Its data slot under resultId carries the results; DomainCaller passes the same domain
		/// that also runs the callback.
		/// </summary>
		private AppDomain parentDomain;
		/// <summary>
		/// A new GUID per instance keys the slot, so callees sharing one domain keep separate
		/// results.
		/// </summary>
		private readonly string resultId;
		

		private readonly string assemblyFileName;
		private readonly SchemaProperties schemaProperties;
		/// <summary>
		/// Of these three property sets, a task reads only the one its Get...Delegate method
		/// stored.
		/// </summary>
		private SchemaUpdateProperties schemaUpdateProperties;
		private SchemaCreateProperties schemaCreateProperties;
		private DatabaseCreationProperties databaseCreationProperties;
		
		
		private readonly List<string> referencedAssemblies;
		private Dictionary<string, object> results;
		
		public DomainCallee(AppDomain parentDom, 
			string _assemblyFileName, 
			SchemaProperties _schemaProperties, 
			List<string> _referencedAssemblies
			)
		{
			parentDomain = parentDom;
			

			assemblyFileName = _assemblyFileName;
			schemaProperties = _schemaProperties;

			referencedAssemblies = _referencedAssemblies;

			schemaUpdateProperties = null;
			schemaCreateProperties = null;

			resultId = Guid.NewGuid().ToString();
		}

		private Assembly LoadAssembly()
		{
			Assembly assembly = Assembly.LoadFrom(assemblyFileName);
			return assembly;
		}
		
		#region JDBC Schema Creation

		public void CreateJdbcSchemaTask()
		{
			try
			{
				Assembly assembly = LoadAssembly();

				ISchemaAdapter adapter = Backends.GetGenieBackend().GetSchemaAdapter();
				results = adapter.Create(assembly, referencedAssemblies, schemaProperties, schemaCreateProperties, null);
			}
			catch (Exception e)
			{
				throw new SQLUserException("Telerik.OpenAccess: Creating SQL schema failed. " + e.Message, e);
			}
			finally
			{
				// Runs on success and failure alike; after an adapter exception, results may still
				// be null.
				parentDomain.SetData(resultId, results);
			}
		}

		public CrossAppDomainDelegate GetCreateJdbcSchemaDelegate(SchemaCreateProperties _schemaCreateProperties)
		{
			// Must be stored before DoCallBack, because the callback runs on a copy of this
			// instance taken with its fields as they are at that moment.
			schemaCreateProperties = _schemaCreateProperties;

			return new CrossAppDomainDelegate(CreateJdbcSchemaTask);
		}

		public void UpdateJdbcSchemaTask()
		{
			try
			{
				Assembly assembly = LoadAssembly();

				ISchemaAdapter adapter = Backends.GetGenieBackend().GetSchemaAdapter();
				results = adapter.Update(assembly, referencedAssemblies, schemaProperties, schemaUpdateProperties, null);
			}
			catch (Exception e)
			{
				SQLUserException sqlUserException = new SQLUserException("Telerik.OpenAccess: Updating SQL schema failed. " + e.Message, e);
				throw sqlUserException;
			}
			finally
			{
				parentDomain.SetData(resultId, results);
			}
		}

		public CrossAppDomainDelegate GetUpdateJdbcSchemaDelegate(SchemaUpdateProperties _schemaUpdateProperties)
		{
			schemaUpdateProperties = _schemaUpdateProperties;

			return new CrossAppDomainDelegate(UpdateJdbcSchemaTask);
		}

		#endregion

		public void CreateDatabaseTask()
		{
			try
			{
				ISchemaAdapter adapter = Backends.GetGenieBackend().GetSchemaAdapter();
				Assembly assembly = LoadAssembly();

				results = adapter.CreateDatabase(assembly, referencedAssemblies, schemaProperties, databaseCreationProperties, null);
			}
			catch(FileNotFoundException e)
			{
				databaseCreationProperties.DatabaseExisted = false;

				string msg = "Creating database failed. Please compile the assembly first. ";

				SQLUserException suException = null;
			    if(databaseCreationProperties.CheckOnly)
			    {
			        suException = new SQLUserException("Telerik.OpenAccess: Checking existence of database failed. " + e.Message, e);
			    }
			    else
			    {
			        suException = new SQLUserException("Telerik.OpenAccess: " + msg + " " + e.Message, e);
			    }
				throw suException;
			}
			catch (System.ApplicationException e)
			{
				// A message of exactly "DatabaseExisted" passes through unchanged;
				// createDatabaseWithDomain treats it as an existing database, not as an error.
				if ("DatabaseExisted".Equals(e.Message))
				{
					throw;
				}
				throw new SQLUserException("Telerik.OpenAccess: Creating database failed. " + e.Message, e);
			}
			catch (Exception e)
			{

                // Other failures mark the database as absent; in check-only mode the exception is
                // swallowed, so the check just yields that flag.
                databaseCreationProperties.DatabaseExisted = false;

				if (!databaseCreationProperties.CheckOnly)
                {
                    throw new SQLUserException("Telerik.OpenAccess: Creating database failed. " + e.Message, e);
                }

			}
			finally 
			{
				parentDomain.SetData(resultId, results);
			}
		}
		
		public CrossAppDomainDelegate GetCreateDatabaseDelegate(DatabaseCreationProperties _properties)
		{
			databaseCreationProperties = _properties;

			return new CrossAppDomainDelegate(CreateDatabaseTask);
		}

		public Dictionary<string, object> GetResults()
		{
			// Reads and then clears the slot, so a second call returns null.
			Dictionary<string, object> res = parentDomain.GetData(resultId) as Dictionary<string, object>;
			parentDomain.SetData(resultId, null);
			return res;
		}
	}
}
