namespace Telerik.OpenAccess.Common.UI
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Shell.Interop;
	using Telerik.OpenAccess.Exceptions;
	using Telerik.OpenAccess.Metadata;
	using Telerik.OpenAccess.Metadata.Relational;
	using Telerik.OpenAccess.RT.sql;
	using Telerik.OpenAccess.SPI;
    using Telerik.OpenAccess.Common.MetadataHelper;
    using Telerik.OpenAccess.Migrations.Metadata.Schema;

	/// <summary>
	/// Provides helper methods to the designers when <b>default mapping</b> should be used.
	/// </summary>
	internal static class DefaultMappingHelper
	{
		/// <summary>
		/// Checks if default mapping is needed and if there are elements being default mapped.
		/// Those persistent types and properties are mapped to a the correct values.
		/// </summary>
		/// <param name="container">The <see cref="MetadataContainer"/> which elements should be checked.</param>
		/// <param name="configuration">The <see cref="BackendConfiguration"/> with metadata for the backend and connection which datastore should be used. </param>
		/// <param name="worker">The <see cref="MetadataWorker"/>, should not be <c>null</c>, because the <see cref="MetadataContainer"/> of the worker is used to update tables in the Model Browser</param>
		internal static void ProccessDefaultMapModel(MetadataContainer container, BackendConfiguration configuration, MetadataWorker worker)
		{
			// The empty container is only a placeholder: it is overwritten in the try block, and
			// nothing reads it if no default mapping is needed.
			MetadataContainer defaultMappedContainer = new MetadataContainer();
			// Nothing runs unless some type has UseDefaultMapping with no table, or an explicitly
			// mapped table has a stored procedure mapping flagged for default mapping.
			if (DefaultMapNeeded(container))
			{
				try
				{
					// The settings are built from the prepared clone, so the caller's container
					// is not replaced by this call.
					MetadataContainer preparedContainer = PrepareContainerForDefaultMapping(container);
					DefaultMappingSettings map = DefaultMappingSettings.GetDefaultMappingSettings(preparedContainer, configuration, true);

					defaultMappedContainer = GetDefaultMappedContainer(map);

					// A null result means schema generation failed or options were null; any
					// errors have already been reported, so the loop is skipped.
					if (defaultMappedContainer != null)
					{
						foreach (MetaPersistentType persistentType in container.PersistentTypes)
						{
							MetaTable mappedTable = persistentType.Table;
							// Only types that ask for default mapping and still have no table
							// receive a generated table and columns; types that already have a
							// table are left untouched.
							if (persistentType.UseDefaultMapping && mappedTable == null)
							{
								MetaPersistentType defaultMapType = GetDefaultMappedType(persistentType, defaultMappedContainer);
								if (defaultMapType != null)
								{
									// This also fills derived types that use flat or default
									// inheritance, because they share the base type's table.
									FilLPersistentTypeWithDefaultValues(persistentType, defaultMappedContainer);
									// The defaultMapType null check repeats the one above and has
									// no effect; the table check matters because a type may be
									// default mapped without a table.
									if (worker.Container != null
										&& defaultMapType != null
										&& defaultMapType.Table != null)
									{
										IList<MetaTable> currentTables = worker.Container.Tables;
										// Tables are matched by FullName with case-sensitive
										// ordinal comparison, so names that differ only in case
										// count as different tables.
										MetaTable metaTable = currentTables.FirstOrDefault(x => string.Equals(x.FullName, defaultMapType.Table.FullName));

										// If table for the persistent type does not exist in the current container add it
										if (metaTable == null)
										{
											// The table is added through the worker so that the
											// Model Browser's container shows it; tables that are
											// already present are not added twice.
											worker.AddTable(defaultMapType.Table);
										}
									}
								}
							}
							else if (!persistentType.UseDefaultMapping && mappedTable != null)
							{
								// Explicitly mapped types only take the generated insert, update
								// and delete procedures for their table, looked up by name and
								// schema in the generated model.
								MetaTable defaultMappedTable = MetadataWorker.FindTableByName(defaultMappedContainer, persistentType.Table.Name, persistentType.Table.SchemaName);
								if (defaultMappedTable != null)
								{
									// A mapping is applied only when the generated table has one
									// for that operation; a null mapping is ignored inside
									// SetDefaultMappedProcedure.
									SetDefaultMappedProcedure(persistentType, defaultMappedTable.InsertStoredProcedure, container, CUDOperation.Insert);
									SetDefaultMappedProcedure(persistentType, defaultMappedTable.UpdateStoredProcedure, container, CUDOperation.Update);
									SetDefaultMappedProcedure(persistentType, defaultMappedTable.DeleteStoredProcedure, container, CUDOperation.Delete);
								}
							}
						}
					}
				}
				catch (MetadataException mdex)
				{
					// string.Format with the message used as the format string throws
					// FormatException if the message contains unbalanced braces.
					string message = string.Format(mdex.Message);
					// All three handlers show the message and swallow the exception, so callers
					// cannot tell whether mapping succeeded; exceptions of other types still
					// propagate.
					MessageBox.Show(message, "Metadata exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (SQLException sqlex)
				{
					string message = string.Format(sqlex.Message);
					MessageBox.Show(message, "Exception occurred during read of the schema", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (OpenAccessException oaex)
				{
					string message = string.Format(oaex.Message);
					MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Recalculates the cascade delete property of each type and each column of its default and determines the accurate delete behavior to be taken to the database.
		/// </summary>
		/// <param name="container">The original <see cref="MetadataContainer"/> for which the default mapping is checked.</param>
		/// <param name="configuration">The <see cref="BackendConfiguration"/> with metadata for the backend and connection which datastore should be used.</param>
		/// <param name="worker">The <see cref="MetadataWorker"/> with the potential datastore connection. </param>
		internal static void RecalculateCascadeDelete(MetadataContainer container, BackendConfiguration configuration, MetadataWorker worker)
		{
			MetadataContainer defaultMappedContainer = null;

			try
			{
				// Unlike ProccessDefaultMapModel, this runs with no DefaultMapNeeded check, so a
				// full default mapping is generated on every call.
				DefaultMappingSettings map = DefaultMappingSettings.GetDefaultMappingSettings(container, configuration, true);
				defaultMappedContainer = GetDefaultMappedContainer(map);

				if (defaultMappedContainer != null)
				{
					foreach (MetaPersistentType persistentType in container.PersistentTypes)
					{
						// Types are paired with their generated counterparts by FullName; a type
						// with no counterpart keeps its current cascade setting.
						MetaPersistentType defaultMapType = GetDefaultMappedType(persistentType, defaultMappedContainer);
						if (defaultMapType != null)
						{
							// If the UseCascadeDelete value of the MetaPersistentType is not equal to the one from the default map - set it.
							if (persistentType.UseCascadeDelete != defaultMapType.UseCascadeDelete)
							{
								persistentType.UseCascadeDelete = defaultMapType.UseCascadeDelete;
							}
							// Could be used so the database is affected as well if the mapping is existing.
							if (worker.Container != null
								&& defaultMapType.Table != null)
							{
								MetaTable srcTable = defaultMapType.Table;
								MetaTable destTable = worker.Container.Tables.FirstOrDefault(x => string.Equals(x.FullName, srcTable.FullName));
								if (destTable != null)
								{
									foreach (MetaConstraint srcConstraint in srcTable.Constraints)
									{
										// Constraint names are compared ignoring case here, while
										// table names above are compared with case.
										MetaConstraint destConstraint = destTable.Constraints.FirstOrDefault(c => string.Equals(c.FullName, srcConstraint.FullName, StringComparison.OrdinalIgnoreCase));
										// If the delete action is different on the both sides, set it to be same.
										if (destConstraint != null && destConstraint.DeleteAction != srcConstraint.DeleteAction)
										{
											// Only DeleteAction is copied; the constraint's other
											// properties keep their values.
											destConstraint.DeleteAction = srcConstraint.DeleteAction;
										}
									}
								}
							}
						}
					}
				}
			}
			catch (MetadataException mdex)
			{
				string message = string.Format(mdex.Message);
				MessageBox.Show(message, "Metadata exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (SQLException sqlex)
			{
				string message = string.Format(sqlex.Message);
				MessageBox.Show(message, "Exception occurred during read of the schema", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (OpenAccessException oaex)
			{
				string message = string.Format(oaex.Message);
				MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Gets a <see cref="MetaPersistentType"/> with the same full name as the given one.
		/// </summary>
		/// <param name="type">The <see cref="MetaPersistentType"/> which we are searching for.</param>
		/// <param name="container">The container in which we search for the type with the same full name.</param>
		/// <returns>Found <see cref="MetaPersistentType"/> or null if it does not exist.</returns>
		private static MetaPersistentType GetDefaultMappedType(MetaPersistentType type, MetadataContainer container)
		{
			// Null arguments give null rather than an exception, so callers can pass the result of
			// a failed mapping straight in.
			if (container == null || type == null)
			{
				return null;
			}

			foreach (MetaPersistentType defaultMappedType in container.PersistentTypes)
			{
				// The first type with a matching full name wins; matching is case-sensitive
				// ordinal.
				if (string.Equals(defaultMappedType.FullName, type.FullName))
				{
					return defaultMappedType;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks if there are any persistent types that are default mapped.
		/// </summary>
		/// <param name="container">The <see cref="MetadataContainer"/> which elements should be checked.</param>
		/// <returns><c>true</c> if there are persistent types that ned default mapping, false otherwise.</returns>
		internal static bool DefaultMapNeeded(MetadataContainer container)
		{
			if (container != null)
			{
				foreach (MetaPersistentType persistentType in container.PersistentTypes)
				{
					MetaTable mappedTable = persistentType.Table;
					// This condition is the same one ProccessDefaultMapModel uses to pick types
					// for table generation, and the two must be kept in step.
					if (persistentType.UseDefaultMapping && mappedTable == null)
					{
						return true;
					}
					else if (!persistentType.UseDefaultMapping && mappedTable != null)
					{
						bool isNeeded = IsDefaultMappingForProceduresNeeded(mappedTable);
						if (isNeeded)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the <see cref="MetadataContainer"/> returned from the default mapping, as it has non-empty model.
		/// </summary>
		/// <param name="container">The <see cref="MetadataContainer"/> for which the default mapping is checked.</param>
		/// <param name="backend">Name of the backend for which a profile is to be found.
		/// Example backend name is mssql. </param>
		/// <returns>The <see cref="MetadataContainer"/> returned from the default mapping.</returns>
		internal static MetadataContainer GetDefaultMappedContainer(MetadataContainer container, string backend)
		{
			// Only the backend name is set; all other configuration values are defaults, so
			// connection-dependent settings are absent.
			BackendConfiguration configuration = new BackendConfiguration { Backend = backend };
			DefaultMappingSettings options = DefaultMappingSettings.GetDefaultMappingSettings(container, configuration, true);
			return GetDefaultMappedContainer(options);
		}

		/// <summary>
		/// Gets the <see cref="MetadataContainer"/> returned from the default mapping, as it has non-empty model.
		/// This is an overload of the <see cref="GetDefaultMappedContainer(MetadataContainer, string)"/> method.
		/// </summary>
		/// <param name="options">The <see cref="DefaultMappingSettings"/> for which the default mapping is checked.</param>
		/// <returns>The <see cref="MetadataContainer"/> returned from the default mapping.</returns>
		internal static MetadataContainer GetDefaultMappedContainer(DefaultMappingSettings options)
		{
			IDefaultMappedSchema mappedSchema = GetDefaultMappedSchema(options);

			if (mappedSchema == null)
			{
				return null;
			}

			// DefaultRelationalModel is a separate model; to affect the designer, its tables and
			// columns must be copied or attached to the original types.
			return mappedSchema.DefaultRelationalModel;
		}

		/// <summary>
		/// Gets the <see cref="IDefaultMappedSchema"/> returned from the default mapping, as it has non-empty model.
		/// </summary>
		/// <param name="options">The <see cref="DefaultMappingSettings"/> for which the default mapping is checked.</param>
		/// <returns>The <see cref="IDefaultMappedSchema"/> returned from the default mapping.</returns>
		internal static IDefaultMappedSchema GetDefaultMappedSchema(DefaultMappingSettings options)
		{
			if (options == null)
			{
				return null;
			}

			// options.Container is read without a null check, so options built without a container
			// throw NullReferenceException on the next loop.
			MetadataContainer container = options.Container;
			BackendConfiguration settings = options.Settings;

			IDefaultMappedSchema mappedSchema = null;
			
			// Indexes are cleared on default-mapped tables before generation, so the mapper
			// creates them afresh; this changes the passed container even if generation later
			// fails.
			foreach (MetaTable metaTable in container.Tables)
			{
				if (metaTable.UseDefaultMapping)
				{
					metaTable.Indexes.Clear();
				}
			}

			bool displayErrors = false;
			string errorMessage = null;
			string errorMessageHeader = "Error";

			try
			{
				// Earlier errors are cleared so that the error list only shows the results of this
				// run.
				ErrorHelper.ClearErrors();
				mappedSchema = TeldaTor.Relational.MappingHandler.GetDefaultSchemaMapper(container.BackendType).GetDefaultMappedSchema(container, settings);
				// Mapper errors are not exceptions: the schema is still returned and used by
				// callers, and the errors are only listed for the user.
				if (mappedSchema.Errors.Count != 0)
				{
					displayErrors = true;
					IVsHierarchy ivshierarchy = Utils.GetVsHierarchy();
					ErrorHelper.DisplayErrors(mappedSchema.Errors, defaultDocument: options.Filename, documentHierarchy: ivshierarchy);
				}
			}
			catch (MetadataException metaException)
			{
				errorMessage = string.Format(metaException.Message);
				errorMessageHeader = "Metadata exception";
			}
			catch (SQLException sqlException)
			{
				errorMessage = string.Format(sqlException.Message);
				errorMessageHeader = "Exception occurred during read of the schema";
			}
			catch (OpenAccessException oae)
			{
				errorMessage = string.Format(oae.Message);
			}
			catch (ArgumentNullException e)
			{
				errorMessage = string.Format(e.Message);
			}
			catch (ArgumentException ae)
			{
				errorMessage = string.Format(ae.Message);
			}
			finally
			{
				// Exception messages are shown only when the settings ask for it; otherwise the
				// failure is silent and the method returns null.
				if (!string.IsNullOrEmpty(errorMessage) && options.DisplayErrors)
				{
					displayErrors = true;
					ErrorHelper.DisplayError(errorMessageHeader, errorMessage, defaultDocument: options.Filename);
				}

				if (displayErrors)
				{
					// The error list is brought forward both for mapper errors and for displayed
					// exceptions.
					ErrorHelper.ErrorList.BringToFront();
				}
			}

			return mappedSchema;
		}

		/// <summary>
		/// Creates clone of the type, nullifies the table for the clone and then default maps it.
		/// </summary>
		/// <param name="persistentType">Type for which we will get the corresponding <see cref="MetaPersistentType"/></param>
		/// <param name="container">The <see cref="MetadataContainer"/> which the type is part of.</param>
		/// <param name="settings">Backend settings for the connection.</param>
		/// <returns></returns>
		internal static MetaPersistentType GetPersistentTypeAfterDefaultMap(MetaPersistentType persistentType, MetadataContainer container, BackendConfiguration settings)
		{
			// We need this because we do not know if the table has some constraints and is not able to know if we default map all persistent types.
			MetadataContainer containerClone = MetadataWorker.CloneMetadataContainer(container);
			DefaultMappingSettings options = DefaultMappingSettings.GetDefaultMappingSettings(containerClone, settings, true);
			// The cloned type is unmapped after the settings are built but before mapping, so the
			// generator sees it with no table and creates a fresh one; the caller's type keeps its
			// table and columns.
			UnmapPersistentType(containerClone.PersistentTypes.FirstOrDefault(x => string.Equals(x.FullName, persistentType.FullName)));
			MetadataContainer defaultMappedContainer = GetDefaultMappedContainer(options);

			if (defaultMappedContainer == null)
			{
				return null;
			}

			// The result comes from the generated model, not the caller's container; the passed
			// type keeps its mapping.
			return defaultMappedContainer.PersistentTypes.FirstOrDefault(x => string.Equals(x.FullName, persistentType.FullName));
		}

		/// <summary>
		/// Removes the table from the persistent type and the columns of the members.
		/// </summary>
		/// <param name="type">The <see cref="MetaPersistentType"/> which we will unmap.</param>
		private static void UnmapPersistentType(MetaPersistentType type)
		{
			// A type with no table is treated as already unmapped, and its member columns are not
			// cleared.
			if (type == null || type.Table == null)
			{
				return;
			}

			type.Table = null;

			foreach (MetaMember member in type.Members)
			{
				// Only primitive members hold columns here; navigation and other members are left
				// alone.
				if (member is MetaPrimitiveMember)
				{
					MetaPrimitiveMember propIndex = member as MetaPrimitiveMember;
					propIndex.Column = null;
				}
			}
		}

		/// <summary>
		/// Fills the default mapped values for all the properties of a given <see cref="MetaPersistentType"/>.
		/// </summary>
		/// <param name="originalType">The <see cref="MetaPersistentType"/> that has to be default mapped.</param>
		/// <param name="defaultMappedContainer">The <see cref="MetadataContainer"/>e with default mapped model.</param>
		internal static void FilLPersistentTypeWithDefaultValues(MetaPersistentType originalType, MetadataContainer defaultMappedContainer)
		{
			// If no generated type matches, defaultMappedType is null and the overload below
			// throws NullReferenceException when it reads Table.
			MetaPersistentType defaultMappedType = defaultMappedContainer.PersistentTypes.FirstOrDefault(x => string.Equals(x.FullName, originalType.FullName));

			FilLPersistentTypeWithDefaultValues(originalType, defaultMappedType);

			foreach (MetaPersistentType derivedType in originalType.DerivedTypes)
			{
				// Only flat or default inheritance shares the base table, so only those derived
				// types are filled recursively; vertical or other strategies keep their own
				// mapping.
				if (derivedType.InheritanceStrategy == InheritanceStrategy.Flat || derivedType.InheritanceStrategy == InheritanceStrategy.Default)
				{
					FilLPersistentTypeWithDefaultValues(derivedType, defaultMappedContainer);
				}
			}
		}

		/// <summary>
		/// Fills the default mapped values for all the properties of a given <see cref="MetaPersistentType"/>.
		/// </summary>
		/// <param name="originalType">The <see cref="MetaPersistentType"/> that has to be default mapped.</param>
		/// <param name="defaultMappedType">The default mapped <see cref="MetaPersistentType"/>.</param>
		internal static void FilLPersistentTypeWithDefaultValues(MetaPersistentType originalType, MetaPersistentType defaultMappedType)
		{
			// The table is shared by reference with the generated model, not copied, so later
			// edits affect both.
			originalType.Table = defaultMappedType.Table;
			if (defaultMappedType.Table != null)
			{
				// The table is marked so that later passes, such as the index clearing in
				// GetDefaultMappedSchema, treat it as generated.
				originalType.Table.UseDefaultMapping = true;
			}

			originalType.UseDefaultMapping = true;

			MapMetaMemberToDefaultColumn(defaultMappedType, originalType.Members);
		}

		/// <summary>
		/// Goes through all the members in the list and where possible sets the primitive properties their default column.
		/// </summary>
		/// <param name="defaultMappedType">The default mapped type where the columns should be found.</param>
		/// <param name="membersToBeMapped">The list of properties that has to be mapped.</param>
		internal static void MapMetaMemberToDefaultColumn(MetaPersistentType defaultMappedType, IList<MetaMember> membersToBeMapped)
		{
			foreach (MetaMember member in membersToBeMapped)
			{
				if (member is MetaPrimitiveMember)
				{
					MetaPrimitiveMember origPrimitiveMember = member as MetaPrimitiveMember;
					// Members are matched by name; members with no generated primitive counterpart
					// keep their current column, even if that is null.
					MetaPrimitiveMember defaultMappedPrimitive = MetadataWorker.FindMetaMemberByName(member.Name, defaultMappedType) as MetaPrimitiveMember;
					if (defaultMappedPrimitive != null)
					{
						origPrimitiveMember.Column = defaultMappedPrimitive.Column;
					}
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="MetaColumn"/> from a default mapped <see cref="MetaPrimitiveMember"/>.
		/// </summary>
		/// <param name="type">The <see cref="MetaPersistentType"/> to which the member belongs.</param>
		/// <param name="settings">The <see cref="BackendConfiguration"/> with metadata for the backend and connection which datastore should be used.</param>
		/// <param name="originalPrimitiveMember">The <see cref="MetaPrimitiveMember"/> for which its default mapped <see cref="MetaColumn"/> is desired.</param>
		/// <returns>The default mapped <see cref="MetaColumn"/> for the given <see cref="MetaPrimitiveMember"/>.</returns>
		internal static MetaColumn GetDefaultMappedColumnForMember(MetaPersistentType type, BackendConfiguration settings, MetaPrimitiveMember originalPrimitiveMember)
		{
			// Mapping runs on a clone inside a throwaway container, so the caller's type and
			// container are not used as the generation input.
			MetaPersistentType typeClone = MetadataWorker.CloneMetaPersistentType(type, type.MetaDataContainer);
			MetaPersistentType tempType = PrepareTemporaryPersistentType(typeClone);
			MetadataContainer container = new MetadataContainer();
			container.PersistentTypes.Add(tempType);
			DefaultMappingSettings options = DefaultMappingSettings.GetDefaultMappingSettings(container, settings, true);

			MetadataContainer defaultMappedContainer = GetDefaultMappedContainer(options);

			if (defaultMappedContainer == null)
			{
				return null;
			}

			// The temporary container holds only one type, so the first generated type is that
			// type.
			MetaPersistentType defaultMappedType = defaultMappedContainer.PersistentTypes.FirstOrDefault();

			return GetMetaColumnFromDefaultType(type, originalPrimitiveMember, defaultMappedType);
		}

		/// <summary>
		/// Gets the meta column from the default type value.
		/// </summary>
		/// <param name="type">The <see cref="MetaPersistentType"/> to which the member belongs.</param>
		/// <param name="originalPrimitiveMember">The <see cref="MetaPrimitiveMember"/> to be mapped.</param>
		/// <param name="defaultMappedType">The resultant default type obtain from temporary container and persistent type.</param>
		/// <returns>Resultant META column.</returns>
		private static MetaColumn GetMetaColumnFromDefaultType(MetaPersistentType type, MetaPrimitiveMember originalPrimitiveMember, MetaPersistentType defaultMappedType)
		{
			foreach (MetaMember member in defaultMappedType.Members)
			{
				MetaPrimitiveMember defaultMappedPrimitiveMember = member as MetaPrimitiveMember;
				if (defaultMappedPrimitiveMember != null && string.Equals(defaultMappedPrimitiveMember.Name, originalPrimitiveMember.Name))
				{
					// Only the first member with a matching name is considered, and its column is
					// returned only if the original type has a table.
					MetaColumn defaultMappedColumn = defaultMappedPrimitiveMember.Column;
					if (type.Table != null)
					{
						// The generated column is moved to the original type's table so that it
						// can be placed there; the column itself is not added to that table's
						// Columns.
						defaultMappedColumn.Table = type.Table;
						return defaultMappedColumn;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Prepares the temporary persistent type based on original and adds the primary key property to it.
		/// </summary>
		/// <param name="originalType">The original type.</param>
		/// <returns>A defaul persistent type with the same base values as original one.</returns>
		private static MetaPersistentType PrepareTemporaryPersistentType(MetaPersistentType originalType)
		{
			MetaPersistentType tempType = new MetaPersistentType();
			// The temporary name is fixed; the column chosen depends only on the member name, not
			// on the type name.
			tempType.Name = "tempType";
			tempType.IdentityType = originalType.IdentityType;

			bool containsPKMember = false;

			foreach (MetaMember metaMember in originalType.Members)
			{
				MetaPrimitiveMember propMember = metaMember as MetaPrimitiveMember;
				if (propMember != null)
				{
					// The original member objects are added to the temporary type, not copies, so
					// mapping may change them.
					tempType.Members.Add(propMember);
					if (propMember.IsIdentity)
					{
						containsPKMember = true;
					}
				}
			}

			// The DefaultMappingSettings does not accept that a persistent type does not have primary key
			// therefore, if there is no primary key member, we shoud add it.
			if (!containsPKMember)
			{
				// A surrogate int key is added only so that the generator accepts the type; it is
				// never mapped back because lookup is by the original member's name.
				MetaPrimitiveMember defaultPkMember = new MetaPrimitiveMember();
				MetaPrimitiveType type = new MetaPrimitiveType(typeof(int));
				defaultPkMember.MemberType = type;
				defaultPkMember.Name = "temporaryPrimitiveMemberForKey";
				defaultPkMember.IsIdentity = true;
				tempType.Members.Add(defaultPkMember);
				tempType.IdentityType = IdentityType.Surrogate;
			}
			return tempType;
		}

		/// <summary>
		/// This method is needed because the default mapping tools may change the order of the columns,
		/// however we need to be able to change the names (using the Rename tool) only 
		/// so we need to preserve the order of the Columns.
		/// We can't make the copy inside this method, because the container contains other
		/// elements that are needed for the correct creation of default mapping, as well.
		/// </summary>
		/// <param name="container">The <see cref="MetadataContainer"/> where the content will be prepared.</param>
		/// <returns>A changed <see cref="MetadataContainer"/>, with ordered columns.</returns>
		internal static MetadataContainer PrepareContainerForDefaultMapping(MetadataContainer container)
		{
			IDictionary<string, IList<KeyValuePair<string, int>>> tableList = GetOrderedColumns(container.Tables);
			IDictionary<string, IList<KeyValuePair<string, int>>> viewList = GetOrderedColumns(container.Views);

			// The discriminator clearing and reordering below affect the returned clone and not
			// the passed container.
			MetadataContainer containerClone = MetadataWorker.CloneMetadataContainer(container);

			// If cloning returned null, the RestoreColumnsOrder calls below would throw on
			// containerClone.Tables.
			if (containerClone != null)
			{
				foreach (MetaPersistentType persistentType in containerClone.PersistentTypes)
				{
					// The discriminator value and column are cleared on the clone so the generator
					// chooses them itself.
					persistentType.DiscriminatorValue = null;
					persistentType.DiscriminatorColumn = null;
				}
			}

			// The order captured from the original before cloning is reapplied to the clone's
			// tables and views, matched by FullName.
			RestoreColumnsOrder(containerClone.Tables, tableList);
			RestoreColumnsOrder(containerClone.Views, viewList);

			return containerClone;
		}

		/// <summary>
		/// Gets the ordered columns.
		/// </summary>
		/// <typeparam name="T">The type of the elements in the <typeparamref name="ownerList"/>.</typeparam>
		/// <param name="ownerList">An <see cref="IList{T}"/> containing MetaTable objects.</param>
		/// <returns>The ordered columns list.</returns>
		private static IDictionary<string, IList<KeyValuePair<string, int>>> GetOrderedColumns<T>(IList<T> ownerList) where T : MetaTable
		{
			IDictionary<string, IList<KeyValuePair<string, int>>> dictionary = new Dictionary<string, IList<KeyValuePair<string, int>>>();

			for (int i = 0; i < ownerList.Count; i++)
			{
				IList<MetaColumn> columns = ownerList[i].Columns;
				IList<KeyValuePair<string, int>> values = new List<KeyValuePair<string, int>>();
				// Duplicate table full names overwrite each other; the last table wins.
				dictionary[ownerList[i].FullName] = values;
				for (int j = 0; j < columns.Count; j++)
				{
					// Each column keeps its original zero-based position; for example, columns Id,
					// Name and Price are recorded as 0, 1 and 2.
					values.Add(new KeyValuePair<string, int>(columns[j].Name, j));
				}
			}

			return dictionary;
		}

		/// <summary>
		/// Restores the order of the columns.
		/// </summary>
		/// <typeparam name="T">The type of the elements in the <typeparamref name="ownerList"/>.</typeparam>
		/// <param name="ownerList">The list of owners.</param>
		/// <param name="orderedList">The ordered list of columns.</param>
		private static void RestoreColumnsOrder<T>(IList<T> ownerList, IDictionary<string, IList<KeyValuePair<string, int>>> orderedList) where T : MetaTable
		{
			for (int i = 0; i < ownerList.Count; i++)
			{
				T owner = ownerList[i];
				string fullName = owner.FullName;
				if (orderedList.ContainsKey(fullName))
				{
					IList<KeyValuePair<string, int>> orderedColumns = orderedList[fullName];

					IList<MetaColumn> columns = owner.Columns;

					// This is an inner join on column name: columns that are not in the recorded
					// list are dropped, and a repeated name gives duplicate entries.
					var joinedResult =
					from col in columns
					join ordCol in orderedColumns on col.Name equals ordCol.Key
					select new { Column = col, Order = ordCol };

					IList<MetaColumn> orderedColumnsList =
						(from col in joinedResult
						 orderby col.Order.Value ascending
						 select col.Column).ToList();

					// Clear and re-add replace the contents of the same list instance, so other
					// holders of owner.Columns see the new order.
					owner.Columns.Clear();
					EnumerableHelper.AddRange(owner.Columns, orderedColumnsList);
				}
			}
		}

		/// <summary>
		/// After default mapping of persistent types/procedures,
		/// this method ensures that only needed mapping will be used
		/// for the procedures whose UseDefaultMapping is set to true.
		/// </summary>
		/// <param name="type">The <see cref="MetaPersistentType"/> which table we search for.</param>
		/// <param name="procedureMapping">The <see cref="MetaStoredProcedureMapping"/> of the table.</param>
		/// <param name="container">The container to add the procedure to it if it is not already added.</param>
		/// <param name="cudOperation">The <see cref="CUDOperation"/> which will be applied over a <see cref="MetaPersistentType"/>.</param>
		internal static void SetDefaultMappedProcedure(MetaPersistentType type, MetaStoredProcedureMapping procedureMapping, MetadataContainer container, CUDOperation cudOperation)
		{
			if (type != null
				&& procedureMapping != null
				&& procedureMapping.Procedure != null)
			{
				// The procedure is set only when the type already has a table; unmapped types are
				// skipped without notice.
				if (type.Table != null)
				{
					procedureMapping.UseDefaultMapping = true;
					procedureMapping.Procedure.UseDefaultMapping = true;
					MetadataWorker.SetMetaStoredProcedureMappingForClass(type, procedureMapping, cudOperation);
					// Procedures are matched by case-sensitive FullName, so the insert, update and
					// delete procedures for one table are each added once.
					if (!IsProcedureAlreadyAddedToContainer(container, procedureMapping.Procedure))
					{
						MetadataWorker.AddStoredProcedureToContainer(procedureMapping.Procedure, container);
					}
				}
			}
		}

		/// <summary>
		/// This method checks if the <see cref="MetaStoredProcedure"/> is already added to the given container.
		/// </summary>
		/// <param name="container">The <see cref="MetadataContainer"/> where we search for the procedure.</param>
		/// <param name="procedure">The <see cref="MetaStoredProcedure"/> which we search for.</param>
		/// <returns><c>True</c> if the procedure has already been added to the <paramref name="container"/>;
		/// otherwise <c>False</c>.</returns>
		internal static bool IsProcedureAlreadyAddedToContainer(MetadataContainer container, MetaStoredProcedure procedure)
		{
			if (container == null || procedure == null)
			{
				return false;
			}

			foreach (MetaStoredProcedure storedProcedure in container.StoredProcedures)
			{
				if (string.Equals(storedProcedure.FullName, procedure.FullName))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Checks if any of the procedures is using default mapping.
		/// </summary>
		/// <param name="table">The <see cref="MetaTable"/> which procedures need to be checked.</param>
		/// <returns><c>True</c> if there is any procedure which uses default mapping; 
		/// otherwise, <c>False</c>.</returns>
		internal static bool IsDefaultMappingForProceduresNeeded(MetaTable table)
		{
			if (table == null)
			{
				return false;
			}

			MetaStoredProcedureMapping insertProcedure = table.InsertStoredProcedure;
			if (insertProcedure != null && insertProcedure.UseDefaultMapping)
			{
				return true;
			}

			MetaStoredProcedureMapping updateProcedure = table.UpdateStoredProcedure;
			if (updateProcedure != null && updateProcedure.UseDefaultMapping)
			{
				return true;
			}

			MetaStoredProcedureMapping deleteProcedure = table.DeleteStoredProcedure;
			if (deleteProcedure != null && deleteProcedure.UseDefaultMapping)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Default maps the persistent type if it is not mapped for example If PersistentType is added before the table from database schema is added.
		/// </summary>
		/// <param name="container">The <see cref="MetadataContainer"/> on which the test should be performed. </param>
		/// <param name="backendConfiguration">The <see cref="BackendConfiguration"/> used for creating difference between currently mapped and desired schema.</param>
		internal static void DefaultMapPersistentTypes(MetadataContainer container, BackendConfiguration backendConfiguration)
		{
			// Types with no table get a full generated mapping; types that already have a table
			// only get columns for their unmapped primitive members.
			IList<MetaPersistentType> unMatchedTypes = EnumerableHelper.FindAll(container.PersistentTypes, x => x.Table == null);
			IDictionary<MetaPersistentType, IList<MetaMember>> typesWithUnmappedColumns = GetTypesWithUnmappedColumns(container.PersistentTypes, unMatchedTypes);

			// Both lists are built before this check and are never null, so the null checks never
			// fail; generation runs only when there is something to map.
			if ((unMatchedTypes != null && unMatchedTypes.Count > 0) || (typesWithUnmappedColumns != null && typesWithUnmappedColumns.Count > 0))
			{
				var defaultMappingSettings = DefaultMappingSettings.GetDefaultMappingSettings(container, backendConfiguration, true, string.Empty);
				MetadataContainer defaultMappedContainer = GetDefaultMappedContainer(defaultMappingSettings);

				if (defaultMappedContainer != null)
				{
					foreach (MetaPersistentType persistentType in unMatchedTypes)
					{
						string typeFullName = persistentType.FullName;
						MetaPersistentType defaultMappedType = EnumerableHelper.FirstOrDefault(defaultMappedContainer.PersistentTypes, x => string.Equals(x.FullName, typeFullName));

						if (defaultMappedType != null && defaultMappedType.Table != null)
						{
							MetaTable defaultMappedTable = defaultMappedType.Table;
							defaultMappedTable.UseDefaultMapping = true;

							// The generated table is added to the caller's container before the
							// type is pointed at it, so the container owns the table the type
							// refers to.
							MetadataWorker.AddTableToContainer(defaultMappedTable, container);
							//Fill the persistent type with values
							FilLPersistentTypeWithDefaultValues(persistentType, defaultMappedContainer);
						}
					}

					foreach (var typeEntry in typesWithUnmappedColumns)
					{
						if (typeEntry.Key != null)
						{
							MetaTable metaTable = typeEntry.Key.Table;

							string typeFullName = typeEntry.Key.FullName;
							// A type missing from the generated model gives a null
							// defaultMappedType, and MapMetaMemberToDefaultColumn then throws when
							// it looks up members.
							MetaPersistentType defaultMappedType = EnumerableHelper.FirstOrDefault(defaultMappedContainer.PersistentTypes, x => string.Equals(x.FullName, typeFullName));

							MapMetaMemberToDefaultColumn(defaultMappedType, typeEntry.Value);

							foreach (MetaMember member in typeEntry.Value)
							{
								MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;
								// Columns are added without a duplicate check, and members that
								// still have no generated column are skipped.
								if (metaTable != null && primitiveMember != null && primitiveMember.Column != null)
								{
									metaTable.Columns.Add(primitiveMember.Column);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// From the list of all types, gets only those that have some unmapped member(column), but are not in the list of those that miss their table.
		/// </summary>
		/// <param name="allTypes">The list of all persistent types.</param>
		/// <param name="unmappedTypes">The list of all those that has no table.</param>
		/// <returns> The new list of persistent types with their list of unmapped members.</returns>
		private static IDictionary<MetaPersistentType, IList<MetaMember>> GetTypesWithUnmappedColumns(IList<MetaPersistentType> allTypes, IList<MetaPersistentType> unmappedTypes)
		{
			IDictionary<MetaPersistentType, IList<MetaMember>> result = new Dictionary<MetaPersistentType, IList<MetaMember>>();

			foreach (MetaPersistentType persistentType in allTypes)
			{
				IList<MetaMember> unmappedMembers = GetUnmappedMembers(persistentType);

				// Types without a table are excluded because the first loop already maps all their
				// members; this keeps them from being handled twice.
				if (unmappedMembers.Count > 0 && !unmappedTypes.Contains(persistentType))
				{
					result[persistentType] = unmappedMembers;
				}
			}

			return result;
		}

		/// <summary>
		/// From the list of all persistent type's members gets the list of all those with the Column value missing.
		/// </summary>
		/// <param name="persistentType">The persistent type which members will be tested.</param>
		/// <returns>The list with all unmapped members for the given type.</returns>
		private static IList<MetaMember> GetUnmappedMembers(MetaPersistentType persistentType)
		{
			IList<MetaMember> unmappedMembers = new List<MetaMember>();
			if (persistentType == null)
			{
				return unmappedMembers;
			}

			foreach (MetaMember member in persistentType.Members)
			{
				MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;
				if (primitiveMember != null && primitiveMember.Column == null)
				{
					unmappedMembers.Add(member);
				}
			}

			return unmappedMembers;
		}
	}
}
