/*
 * Builds and maintains the class-generation tree for a database. It reads tables, views,
 * procedures and user-defined types in one of two ways: live through a schema reader
 * (buildMetadata), or from the classGenerator element of a saved XML document (loadSettings).
 * saveSettings writes them back. Each table gets a GenClass kept in tableClass and a level-2 node
 * under one shared root, so table lookups and tree walks see the same objects. mapClasses and
 * PerformDefaultMapping then assign actions in passes: plain classes, link and dictionary tables
 * recognised from their constraint shape, and reference fields for the remaining constraints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.RT;
using Telerik.OpenAccess.RT.Adonet2Generic.Impl;
using Telerik.OpenAccess.RT.sql;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Dom.output;
using Telerik.OpenAccess.Sdk.Tree;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Upgrade;

using TeldaTor.Relational.metadata;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree
{
	public class TreeGenModel : DefaultTreeModel 
	{
		/// <summary>
		/// Attribute name read from each column element by getColumnArray; a case-insensitive TRUE
		/// value marks the column as a backend version column.
		/// </summary>
		internal const string IS_BACKEND_VERSION = "isBackendVersion";
		internal const string GENERATE_FIELD = "generateField";

		internal const string LANG_VB = "vb";
		internal const string LANG_CS = "cs";
		
		/// <summary>
		/// Connection URL given to the constructor; the backend, the lazily built driver, every
		/// later connection and getCopy all derive from it, and an empty url leaves SqlDriver null.
		/// </summary>
		readonly string url;
        readonly Backend backend;
		/// <summary>
		/// sqlDriver and dbDriver are filled by whichever runs first, the SqlDriver getter or
		/// getConnection; once dbDriver is set, getConnection opens connections from it instead of
		/// initializing again.
		/// </summary>
		TeldaTor.Relational.sql.SqlDriver sqlDriver;
        DBDriver dbDriver;

        readonly TreeLevel1 tableRootNode;
        readonly ProcedureRootNode procedureRootNode;
		/// <summary>
		/// Maps each RelationalTable object to its GenClass; this same instance is handed to the
		/// root node, so clearLevel1 empties it with Clear and it is never replaced.
		/// </summary>
		Hashtable tableClass = new Hashtable();
		/// <summary>
		/// Handed to the root node in the constructor; this class only clears it together with
		/// tableClass.
		/// </summary>
		Hashtable colFields = new Hashtable();
        /// <summary>
        /// User-defined types by name, replaced by buildMetadata from the schema reader and
        /// refilled by LoadUDTs; GetBackingUDT looks columns up here by their sqlType, and SaveUDTs
        /// writes every entry.
        /// </summary>
        Dictionary<string, RelationalUDT> userDefinedTypes = new Dictionary<string, RelationalUDT>();
		String language = "";
		String templateRoot = "";
		
		/// <summary>
		/// modelValidated and modelUptoDate together let validate skip work: nodeChanged clears
		/// modelUptoDate, and a completed run sets it and records whether any table node still
		/// reports errors.
		/// </summary>
		private bool modelValidated = false;
		private bool modelUptoDate = false;

		internal Settings settings = new Settings();
        GenTypeValueEditor typeEditor;
        private Telerik.OpenAccess.SPI.PropertySet props = new PropertySet();

        /// <summary>
        /// props is an optional property string parsed into this.props, and a null or empty string
        /// leaves the set empty. Both root nodes are wired to this model before any table or
        /// procedure is added.
        /// </summary>
        public TreeGenModel(String url, String props)
		{
			this.url = url;
			if (!String.IsNullOrEmpty(props))
			TeldaTor.DataObjects.tools.workbench.model.MdUtils.parseProperties(props, this.props);
            
            // The backend is read once from the URL here; GetSchemaReader passes it to the schema
            // reader, while getSchemata parses the URL again on its own.
            backend = new Telerik.OpenAccess.Config.Sql.ConnectionString(url).Backend;
			
			tableRootNode = new TreeLevel1();
			tableRootNode.setTableClasses(tableClass);
			tableRootNode.setColFields(colFields);
			tableRootNode.setModel(this);
            procedureRootNode = new ProcedureRootNode();
            procedureRootNode.Model = this;
		}

        public ProcedureRootNode ProcedureRootNode
        {
            get { return procedureRootNode; }
        }

        /// <summary>
        /// Lazily creates the driver on the first read when url is set; with an empty url it stays
        /// null, so addTableNodes and loadSettings then assign or pass a null driver.
        /// </summary>
        public TeldaTor.Relational.sql.SqlDriver SqlDriver
        {
            get
            {
                if (sqlDriver == null && !string.IsNullOrEmpty(url))
                {
                    Connection connection;
                    // The connection opened by initialization is only needed to set up the driver
                    // and is closed at once, so reading this property does not keep a connection
                    // open.
                    sqlDriver = TeldaTor.Relational.sql.SqlDriver.InitializeFor(url, true, this.props, out dbDriver, out connection, default(ConnectionPoolType));
                    if (connection != null)
                    {
                        connection.close(false);
                    }

                    // A mapping resolver is initialized against the new driver and this.props
                    // right after the driver is created, once per driver.
                    RelationalMappingResolver typeResolver = new RelationalMappingResolver();
                    typeResolver.init(sqlDriver, this.props);
                }
                return sqlDriver;
            }
        }
				
		/// <summary>
		/// Forgets every table class and column field and empties the table tree; procedures and
		/// user-defined types are left as they are.
		/// </summary>
		private void clearLevel1()
		{
			tableClass.Clear();
			colFields.Clear();
			tableRootNode.clearAll();
		}
		
		public virtual TreeLevel1 getTableRootNode()
		{
			return tableRootNode;
		}
		
		/// <summary>
		/// Looks up the GenClass created for a table object. It returns null for a null table or an
		/// unregistered one, which callers use to skip constraints whose destination has no class.
		/// </summary>
		private GenClass Table2Class(RelationalTable x)
		{
			GenClass res = null;
			if (x != null)
			{
				res = (GenClass) tableClass[x];
			}
			return res;
		}
		
		/// <summary>
		/// Rebuilds the table tree from the live schema. Connecting comes first, so a failing login
		/// throws before clearLevel1 runs and the old tree survives; the connection is closed in
		/// finally whether or not reading succeeds.
		/// </summary>
		public virtual void  buildMetadata(String user, String password, String props)
		{
			Connection connection = null;
			try
			{
                connection = getConnection(user, password, props);
				clearLevel1();
                Telerik.OpenAccess.Runtime.Schema.DbSchemaReader reader = GetSchemaReader(connection);
				reader.Execute();
                // The reader's types are copied into a new dictionary rather than shared;
                // TypeResolver, once created, keeps the list it was first built with.
                userDefinedTypes = new Dictionary<string, RelationalUDT>(reader.RelationalUDTs);
				addTableNodes(reader.RelationalTables.Values);
                addProcedureNodes(reader.RelationalProcedures);
				// Sorting happens once, after all tables are added; addTableNodes appends them in
				// the reader's order.
				tableRootNode.sortNodes();
			}
			finally
			{
				if (connection != null && connection.isClosed() == false)
				{
					connection.close(false);
				}
			}
		}

        /// <summary>
        /// Returns every schema name except the reader's default one; for example, names dbo and
        /// sales with default dbo give just sales, and Remove does nothing if the default is
        /// absent.
        /// </summary>
        public virtual List<string> getSchemata(String user, String password, String props)
        {
            Telerik.OpenAccess.Config.Sql.ConnectionString cs = new Telerik.OpenAccess.Config.Sql.ConnectionString(url);
            // For the VISTADB backend, a design-time license flag is put into the application
            // domain before any connection is opened.
            if (cs.Backend == Telerik.OpenAccess.Metadata.Backend.VISTADB)
            {
                AppDomain.CurrentDomain.SetData("VistaDBUseDesignTimeLicense", true);
            }

            Connection connection = null;
            try
            {
                connection = getConnection(user, password, props);
                Telerik.OpenAccess.Runtime.Schema.DbSchemaReader reader = GetSchemaReader(connection);
                List<string> list = reader.GetAllSchemaNames();
                list.Remove(reader.GetDefaultSchema());
                return list;
            }
            finally
            {
                if (connection != null && connection.isClosed() == false)
                {
                    connection.close(false);
                }
            }
        }

        /// <summary>
        /// Lists the databases the reader can see over a fresh connection, which is closed in
        /// finally even when the reader throws.
        /// </summary>
        public virtual List<string> getDatabases(String user, String password, String props)
        {
            Connection connection = null;
            try
            {
                connection = getConnection(user, password, props);
                Telerik.OpenAccess.Runtime.Schema.DbSchemaReader reader = GetSchemaReader(connection);
                return reader.GetDatabases();
            }
            finally
            {
                if (connection != null && connection.isClosed() == false)
                {
                    connection.close(false);
                }
            }
        }
		
		/// <summary>
		/// The model is marked dirty before the base notification, so a listener that calls
		/// validate(false) in response runs a full validation instead of returning early.
		/// </summary>
		public override void  nodeChanged(TreeNode node)
		{
			makeDirty();
			base.nodeChanged(node);
		}
		
		private bool isValidated()
		{
			return modelValidated;
		}
		
		private bool isModelUptoDate()
		{
			return modelUptoDate;
		}
		
		/// <summary>
		/// Returns true as soon as one level-2 child reports errors; an empty tree has none.
		/// </summary>
		private bool hasErrors()
		{
			foreach (TreeLevel2 node in tableRootNode.children())
			{
				if (node.HasErrors()) return true;
			}
			return false;
		}
		
		private void  makeDirty()
		{
			modelUptoDate = false;
		}
		
		/// <summary>
		/// Validates every table node, unless force is false and the model is both validated and
		/// unchanged since the last run.
		/// </summary>
		public virtual void  validate(bool force)
		{
			if (!force && isValidated() && isModelUptoDate())
			return ;
			
			try 
			{
				foreach (TreeLevel2 node in tableRootNode.children())
				{
					node.Validate();
				}
				modelUptoDate = true;
				// modelUptoDate is set before hasErrors, so a model with errors is up to date but
				// not validated, and the next non-forced call runs again.
				modelValidated = !hasErrors();
			}
			catch (System.Exception)
			{
				// An exception from any node leaves the model not validated, so the next call
				// repeats the whole run.
				modelValidated = false;
			}
		}

        /// <summary>
        /// Procedures without a driver get this model's driver, which may be created lazily here,
        /// before they are added under the procedure root.
        /// </summary>
        private void addProcedureNodes(List<RelationalProcedure> procedures)
        {
            foreach (RelationalProcedure procedure in procedures)
            {
                if (procedure.sqlDriver == null)
                {
                    procedure.sqlDriver = this.SqlDriver;
                }
                procedureRootNode.addTreeNode(procedure);
            }
        }

        /// <summary>
        /// Adds one level-2 node and one GenClass per table, filling in the driver first when the
        /// table has none.
        /// </summary>
        private void addTableNodes(IEnumerable tables)
        {
            IEnumerator tablesEnum = tables.GetEnumerator();

            while (tablesEnum.MoveNext())
            {
                RelationalTable aTable = (RelationalTable)tablesEnum.Current;
                if (aTable.sqlDriver == null)
                {
                    aTable.sqlDriver = this.SqlDriver;
                }
                // We do not touch default types
                if (!aTable.getPlainName().Equals("jdo_keygen", StringComparison.InvariantCultureIgnoreCase) &&
                    !aTable.getPlainName().Equals("voa_keygen", StringComparison.InvariantCultureIgnoreCase))
                {
                    // A table already registered in tableClass is skipped, so a table that appears
                    // twice in the sequence yields one class and one node.
                    if (Table2Class(aTable) == null)
                    {
                        GenClass genClass = new GenClass(aTable, this);
                        tableClass[aTable] = genClass;
                        tableRootNode.addTreeNode(new TableNode(tableRootNode, aTable), genClass);
                    }
                }
            }
        }

        /// <summary>
        /// user and password overwrite the stored properties only when not null, and they stay in
        /// this.props for later connections and for getCopy.
        /// </summary>
        private Connection getConnection(String user, String password, string props)
        {
            if (user != null)
                this.props["user"] = user;
            if (password != null)
                this.props["password"] = password;

            // The first call initializes both drivers and returns the connection that
            // initialization opened; later calls each open a new connection from dbDriver with a
            // freshly parsed connection string.
            if (dbDriver == null)
            {
                Connection connection;
                sqlDriver = TeldaTor.Relational.sql.SqlDriver.InitializeFor(url, false, this.props, out dbDriver,
                                                                               out connection, default(ConnectionPoolType));
                return connection;
            }
            Telerik.OpenAccess.Config.Sql.ConnectionString cs = new Telerik.OpenAccess.Config.Sql.ConnectionString(url);

            return dbDriver.connect(cs, this.props, default(ConnectionPoolType), null);
        }

        /// <summary>
        /// Creates a schema reader for the connection and registers the schema filters listed in
        /// settings.usedSchemata, each on the main reader or on a reader for an extra database.
        /// </summary>
        private Telerik.OpenAccess.Runtime.Schema.DbSchemaReader GetSchemaReader(Telerik.OpenAccess.RT.sql.Connection connection)
        {
            Telerik.OpenAccess.Runtime.Schema.DbSchemaReader reader = null;
            try
            {
                // Creating the reader with the backend is tried first; if that throws, a reader is
                // created from the connection alone.
                reader = Telerik.OpenAccess.Runtime.Schema.DbSchemaReader.Create(connection.RealConnection, this.Backend);
            }
            catch(Exception)
            {
                reader = Telerik.OpenAccess.Runtime.Schema.DbSchemaReader.Create(connection.RealConnection);
            }

            if (settings.usedSchemata != null)
            {
                for (int i = 0; i < settings.usedSchemata.Length; i++)
                {
                    // A colon marks an entry with no database part; such filters go to the main
                    // reader, and all others go to an additional database reader.
                    string database = ":";
                    string schemaFilter = settings.usedSchemata[i];
                    // An entry is split at the inner quote-dot-quote. For 'sales'.'dbo', p is 6,
                    // the database is Substring(1, 5) = sales and the schema is Substring(9, 3) =
                    // dbo; an entry without that separator is used whole.
                    int p = schemaFilter.IndexOf("'.'");
                    if (p > -1)
                    {
                        database = schemaFilter.Substring(1, p - 1);
                        schemaFilter = schemaFilter.Substring(p + 3, schemaFilter.Length - 1 - (p + 3));
                    }

                    // The placeholder (default) is replaced by a plus sign before it is added as a
                    // filter, whether or not a database part was given.
                    if (schemaFilter.Equals("(default)"))
                    {
                        schemaFilter = "+";
                    }

                    if (!":".Equals(database))
                    {
                        // ReadAdditionalDatabase is called for each entry that has a database
                        // part, and the filter goes into the reader it returns.
                        reader.ReadAdditionalDatabase(database).SchemaFilter.Add(schemaFilter);
                    }
                    else
                    {
                        reader.SchemaFilter.Add(schemaFilter);
                    }
                }
            }
            return reader;
        }

		/// <summary>
		/// Sums the constraint counts of all table nodes; a table with a null constraint array adds
		/// nothing.
		/// </summary>
		public virtual int getConstraintCount()
		{
			int count = 0;
			foreach (TreeLevel2 treeNode in tableRootNode.children())
			{
				var tab = treeNode.TableNode.Table;
				if (tab.constraints != null)
				{
					count += tab.constraints.Length;
				}
			}
			return count;
		}

        public virtual int getTableCount()
        {
            return tableRootNode.getChildCount();
        }

		/// <summary>
		/// Maps the tables and views allowed by settings in three passes. Pass one sets MAP_CLASS
		/// on unlocked nodes and detaches fields without a column. Pass two finds link tables (two
		/// constraints, at most one other column) and dictionary tables (three constraints, no
		/// other column) and turns them into list or map fields on the referenced classes. Pass
		/// three adds reference fields for the remaining MAP_CLASS tables, and each pass relies on
		/// the actions set before it.
		/// </summary>
		public virtual void  mapClasses()
		{
			foreach (TreeNode node in tableRootNode.children())
			{
				// Children that are not level-2 nodes are skipped; settings.mapViews and
				// settings.mapTables decide which kinds are mapped at all.
				var tableNode = node as TreeLevel2;
				if (tableNode == null)
					continue;
				if (tableNode.IsView && !settings.mapViews)
					continue;
				if (!tableNode.IsView && !settings.mapTables)
					continue;
				try
				{
					if (!tableNode.isLocked())
					{
						tableNode.setAction(TreeLevel2.MAP_CLASS);
						var genClass = tableNode.getGenClass();
						// Fields are gathered first and detached in a second loop, which keeps
						// setGenClass(null) out of the enumeration of getFields.
						var cols = new ArrayList();

						foreach (GenField genFld in genClass.getFields())
						{
							if (genFld.Column == null)
							{
								cols.Add(genFld);
							}
						}
						foreach (GenField genFld in cols)
						{
							genFld.setGenClass(null);
						}
					}

				}
				catch (Exception s)
				{
					// A failure on one node is written to the console as a stack trace, and the
					// loop moves on to the next node.
					Console.Out.Write(s.StackTrace);
					Console.Out.Flush();
				}
			}

			//in a second run, mark the table classes as 1:1 or link tables
			foreach (TreeNode node in tableRootNode.children())
			{
				var tableNode = node as TreeLevel2;
				// This pass checks only the lock, not mapViews or mapTables, so any unlocked table
				// or view with a suitable constraint shape can become a link or map table here.
				if (tableNode == null || tableNode.isLocked())
					continue;
				var table = tableNode.TableNode.Table;
				// utility table with two foreign keys only - resolve as N:M
				ArrayList cols = new ArrayList(table.cols.Length);
				// cols starts with every column, and removing each constraint's source columns
				// leaves the columns that belong to no constraint; for example, columns a_id, b_id
				// and pos with constraints on a_id and b_id leave only pos.
				for (int z = 0; z < table.cols.Length; ++z)
				{
					RelationalColumn col = table.cols[z];
					cols.Add(col);			// add all columns
				}
				if (table.constraints != null && table.constraints.Length > 0)
				{
					int foreignKeyCount = 0;
					// remove all columns which define foreign keys
					for (int b = 0; b < table.constraints.Length; ++b)
					{
						RelationalConstraint constraint = table.constraints[b];
						// Each entry in the constraint array is counted once, whatever its source
						// columns are.
						foreignKeyCount++;
						for (int c = 0; c < constraint.srcCols.Length; ++c)
						{
							RelationalColumn relColumn = constraint.srcCols[c];
							cols.Remove(relColumn);
						}
					}
					// case: N:M class
					if (cols.Count <= 1 && foreignKeyCount == 2)
					{
						RelationalColumn additionalIndexColumn = null;
						// With one leftover INTEGER column such as pos, that column is mapped as
						// the list's ordering index; with none left over, the list gets no index
						// mapping.
						if (cols.Count == 1)					// count (columns minus FK columns) is 1 -> extra index field for ordering of list is generated
						{
							additionalIndexColumn = (RelationalColumn)cols[0];
							// Only a column whose jdbcType is INTEGER may serve as the list ordering
							// index. Any other leftover column stops this table from being treated
							// as a link table.
							if (additionalIndexColumn.jdbcType != JdbcTypes.INTEGER)		// exit if column is not numeric
								continue;
						}
						// By default, the first constraint's destination is the owner that
						// receives the list field, and the second constraint's destination is the
						// element type.
						int ownerIndex = 0;
						int valueIndex = 1;

						GenClass ownerClass = Table2Class(table.constraints[ownerIndex].dest);
						if (ownerClass == null)
							continue;
						GenClass valueClass = Table2Class(table.constraints[valueIndex].dest);
						if (valueClass == null)
							continue;

						// The list field must live on an unlocked class. If the owner is locked
						// and the value class is not, the classes and constraint indexes swap
						// together, so each class keeps its own source columns; if both are
						// locked, the table gets NO_ACTION.
						if (ownerClass.isLocked())
						{
							if (valueClass.isLocked())
							{
								tableNode.setAction(TreeLevel2.NO_ACTION);
								continue;
							}
							GenClass tmp = ownerClass;
							ownerClass = valueClass;
							valueClass = tmp;
							ownerIndex = 1;
							valueIndex = 0;
						}

						// mark as N:M collection
						tableNode.setAction(TreeLevel2.MAP_LINK);

						// create a list field
						GenField linkField = tableNode.getLinkField();
						// The field is named from the table's plain name passed through
						// WorkbenchUtils.camel.
						linkField.setName(WorkbenchUtils.camel(table.getPlainName()));
						linkField.setGenClass(ownerClass);
						TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenListType linkColType = new
							TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenListType(linkField, valueClass);
						linkField.setGenType(linkColType);

						// map all backend fields 
						if (additionalIndexColumn != null)
						{
							// The list type itself is mapped to the leftover column, apart from
							// the owner and value key mappings that follow.
							linkField.addMapping(linkColType, additionalIndexColumn);
						}

						// map all owner fields
						linkfieldsCols(table.constraints[ownerIndex].srcCols, ownerClass, linkField, "Owner");

						// and all value fields
						linkfieldsCols(table.constraints[valueIndex].srcCols, valueClass, linkField, "Value");
					}
					// case: dictionary
					if (cols.Count == 0 && foreignKeyCount == 3)
					{

						// Constraint 0 is the owner, 1 the key and 2 the value, unless locking
						// forces a swap.
						int ownerIndex = 0;
						int keyIndex = 1;
						int valueIndex = 2;

						GenClass ownerClass = Table2Class(table.constraints[ownerIndex].dest);
						if (ownerClass == null)
							continue;
						GenClass keyClass = Table2Class(table.constraints[keyIndex].dest);
						if (keyClass == null)
							continue;
						GenClass valueClass = Table2Class(table.constraints[valueIndex].dest);
						if (valueClass == null)
							continue;

						// The map field moves to an unlocked class. With owner and key locked, the
						// value class becomes the owner and constraint 2 supplies the owner's
						// columns; with only the owner locked, the key class becomes the owner. If
						// all three are locked, the table gets NO_ACTION.
						if (ownerClass.isLocked())
						{
							if (keyClass.isLocked())
							{
								if (valueClass.isLocked())
								{
									tableNode.setAction(TreeLevel2.NO_ACTION);
									continue;
								}
								// only value not locked
								GenClass tmp = ownerClass;
								ownerClass = valueClass;
								valueClass = tmp;
								valueIndex = 0;
								ownerIndex = 2;
							}
							else
							{
								// only key is not locked
								GenClass tmp = ownerClass;
								ownerClass = keyClass;
								keyClass = tmp;
								keyIndex = 0;
								ownerIndex = 1;
							}
						}

						// mark as map class
						tableNode.setAction(TreeLevel2.MAP_MAP);

						// create a map field
						GenField mapField = tableNode.getMapField();
						mapField.setName(WorkbenchUtils.camel(table.getPlainName()));
						mapField.setGenClass(ownerClass);

						TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenMapType mapType = new
							TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenMapType(mapField);
						// The key and value types come from the classes chosen after any swap.
						mapType.setKey(keyClass);
						mapType.setValue(valueClass);
						mapField.setGenType(mapType);

						// map all owner fields
						linkfieldsCols(table.constraints[ownerIndex].srcCols, ownerClass, mapField, "Owner");

						// map all key fields
						linkfieldsCols(table.constraints[keyIndex].srcCols, keyClass, mapField, "Key");

						// and all value fields
						linkfieldsCols(table.constraints[valueIndex].srcCols, valueClass, mapField, "Value");
					}
				}
			}

			//in a second run, mark the table classes as 1:1 or link tables
			foreach (TreeNode node in tableRootNode.children())
			{
				var tableNode = node as TreeLevel2;
				if (tableNode == null)
					continue;
				// Only tables that are still plain classes after pass two get reference fields;
				// link and map tables were given another action there.
				if (tableNode.getAction() != TreeLevel2.MAP_CLASS)
					continue;
				if (tableNode.isLocked())
					continue;
				var table = tableNode.TableNode.Table;
				var genClass = Table2Class(table);
				if (table.constraints != null)
				{
					for (int j = 0; j < table.constraints.Length; ++j)
					{
						RelationalConstraint cons = table.constraints[j];
						GenClass destClass = Table2Class(cons.dest);
						if (destClass != null)
						{
							// One reference field is created per constraint whose destination has
							// a class, named by WorkbenchUtils.camel of that class's name and
							// typed with it; two constraints to the same class both produce a
							// field with that same name.
							var field = new GenField(genClass,
								WorkbenchUtils.camel(destClass.getName()), null);
							field.setGenType(destClass);
							field.setAction(GenField.ACTION_REFERENCE_FIELD);
							linkfieldsCols(cons.srcCols, destClass, field, null);
						}
					}
				}
				// The version field is calculated last for each class, after its reference fields
				// were added.
				genClass.CalculateVersionField();
			}
		}

        /// <summary>
        /// Adds reference fields for a single node, as pass three of mapClasses does. It runs only
        /// for a MAP_CLASS node whose class, rather than the node, is unlocked, and it does not
        /// calculate the version field.
        /// </summary>
        internal void GenerateReferenceFieldsFromConstraints(TreeLevel2 treeLevel2)
        {
            if (treeLevel2.getAction() != TreeLevel2.MAP_CLASS)
                return;
            var table = treeLevel2.TableNode.Table;
            var genClass = Table2Class(table);
            if (table.constraints != null && !genClass.isLocked())
            {
                for (int j = 0; j < table.constraints.Length; ++j)
                {
                    RelationalConstraint cons = table.constraints[j];
                    GenClass destClass = Table2Class(cons.dest);
                    if (destClass != null)
                    {
                        var field = new GenField(genClass,
                            WorkbenchUtils.camel(destClass.getName()), null);
                        field.setGenType(destClass);
                        field.setAction(GenField.ACTION_REFERENCE_FIELD);
                        linkfieldsCols(cons.srcCols, destClass, field, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first non-null primary key field of genClass whose column has reference
        /// identifier id, or null when none matches.
        /// </summary>
        internal static GenField findPKFieldByColumnReference(int id, GenClass genClass)
        {
            IList fields = genClass.getPkFields();
            foreach (GenField pkGenField in fields)
            {
                if (pkGenField != null && pkGenField.Column != null && pkGenField.Column.GetReferenceIdentifier() == id)
                    return pkGenField;
            }
            return null;
        }

        /// <summary>
        /// Maps each source column to a primary key field of genClass and records the mapping on
        /// field. The key field is found by reference identifier, then by position, then as the
        /// column's own field, which is made a key; for example, source columns x and y against key
        /// fields p0 and p1 with no identifier match map x to p0 and y to p1.
        /// </summary>
        public virtual void  linkfieldsCols(RelationalColumn[] cols, GenClass genClass, GenField field, String type)
		{
			for (int i = 0; i < cols.Length; i++)
			{
                RelationalColumn col = cols[i];
                GenField pkGenField = findPKFieldByColumnReference(col.GetReferenceIdentifier(), genClass);
				if (pkGenField == null)
				{
                    IList fields = genClass.getPkFields();
					if (fields.Count > i)
						pkGenField = (GenField) fields[i];
					if (pkGenField == null)
					{
                        pkGenField = genClass.getField4ColName(col, false);
						if (pkGenField != null)
							pkGenField.setPk(true);
					}
				}
				if (pkGenField != null)
				{
					// A non-null type wraps the key field with its role label, such as Owner, Key
					// or Value, so the two or three sides of a link or map table stay apart;
					// reference fields pass null.
					if (type != null)
						field.addMapping(new FieldMappingWrapper(pkGenField, type), col);
					else
						field.addMapping(pkGenField, col);
				}
			}
		}
	
		public virtual String getLanguage()
		{
			return language;
		}
		
		public virtual void  setLanguage(String value)
		{
			language = value;
		}
		
		public virtual bool getPartialClasses()
		{
			return settings.getPartial();
		}

		public virtual String getTemplateRoot()
		{
			return templateRoot;
		}
		
		public virtual void  setTemplateRoot(String value)
		{
			templateRoot = value;
		}
		
		/// <summary>
		/// Builds the template directory with a trailing slash: root tpl with language cs gives
		/// tpl/cs/, root tpl with an empty language gives tpl/, and an empty root with language vb
		/// gives vb/.
		/// </summary>
		public virtual String getTemplateDir()
		{
			if (String.IsNullOrEmpty(templateRoot))
			{
				return language != null ? (language + "/") : "";
			}
			else
			{
				return String.IsNullOrEmpty(language) ? templateRoot + "/" : templateRoot + "/" + language + "/";
			}
		}
		
		/// <summary>
		/// Writes the class-generator settings into file and keeps any other content of an existing
		/// document.
		/// </summary>
		public virtual void  saveSettings(FileInfo file)
		{
			Document document;
			Element rootNode;
			
			// A missing or zero-length file gets a fresh document whose root is openaccess.
			if (!file.Exists || file.Length == 0)
			{
				document = new Document();
				rootNode = new Element("openaccess");
				document.setRootElement(rootNode);
			}
			else
			{
				document = GenUtils.getDocument(file);
				rootNode = document.getRootElement();
				// An earlier classGenerator element is removed, so repeated saves replace it
				// rather than adding a second one.
				rootNode.removeChild("classGenerator");
			}
			
			// Tables, procedures and user-defined types are written into the new element in that
			// order, the same order loadSettings reads them back.
			Element tmp = new Element("classGenerator");
			rootNode.addContent(tmp);
            tableRootNode.saveToElement(tmp);
            procedureRootNode.saveToElement(tmp);
			SaveUDTs(tmp);
			XMLOutputter xmlo = new XMLOutputter(TeldaTor.DataObjects.tools.workbench.model.XmlUtils.XML_FORMAT);
			FileStream stream = null;
			try
			{
				// FileMode.Create truncates an existing file, and the stream is closed in finally
				// even if output fails.
				stream = new FileStream(file.FullName, FileMode.Create);
				xmlo.output(document, stream);
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}

        /// <summary>
        /// Writes one udt element per type. The name is always written; every other attribute is
        /// written only when it has a value, and LoadUDTs reads a missing attribute as null or
        /// empty.
        /// </summary>
        private void SaveUDTs(Element parentNode)
        {
            Element udtListNode = new Element("UserDefinedTypes");
            parentNode.addContent(udtListNode);
            foreach (RelationalUDT udt in userDefinedTypes.Values)
            {
                Element udtNode = new Element("udt");
                udtListNode.addContent(udtNode);
                udtNode.setAttribute("name", udt.FullName);
                if (!string.IsNullOrEmpty(udt.BaseSqlType))
                {
                    udtNode.setAttribute("baseSqlType", udt.BaseSqlType);
                }
                // For example, length 50 with no scale produces length="50" and no scale
                // attribute.
                if (udt.Length != null)
                {
                    udtNode.setAttribute("length", Convert.ToString(udt.Length.Value));
                }
                if (udt.Scale != null)
                {
                    udtNode.setAttribute("scale", Convert.ToString(udt.Scale.Value));
                }
                if (!string.IsNullOrEmpty(udt.DefaultValue))
                {
                    udtNode.setAttribute("defaultValue", udt.DefaultValue);
                }
                if (!string.IsNullOrEmpty(udt.AssemblyQualifiedName))
                {
                    udtNode.setAttribute("assemblyQualifiedName", udt.AssemblyQualifiedName);
                }
                if (!string.IsNullOrEmpty(udt.ConverterName.PrintName))
                {
                    udtNode.setAttribute("converterName", udt.ConverterName.PrintName);
                }
            }
        }

        /// <summary>
        /// Rebuilds userDefinedTypes from the UserDefinedTypes element; when that element is
        /// missing, the dictionary is left empty.
        /// </summary>
        private void LoadUDTs(Element classGeneratorNode)
        {
            Element udtListNode = classGeneratorNode.getChild("UserDefinedTypes");
            userDefinedTypes.Clear();
            if (udtListNode != null)
            {
                foreach (Element udtNode in udtListNode.getChildren())
                {
                    string name = udtNode.getAttributeValue("name");
                    string baseSqlType = udtNode.getAttributeValue("baseSqlType");
                    string lengthStr = udtNode.getAttributeValue("length");
                    int? length = null;
                    if (!string.IsNullOrEmpty(lengthStr))
                    {
                        // int.Parse throws on a non-numeric length or scale, which aborts the
                        // load.
                        length = int.Parse(lengthStr);
                    }
                    string scaleStr = udtNode.getAttributeValue("scale");
                    int? scale = null;
                    if (!string.IsNullOrEmpty(scaleStr))
                    {
                        scale = int.Parse(scaleStr);
                    }
                    string defaultValue = udtNode.getAttributeValue("defaultValue");
                    string assemblyQualifiedName = udtNode.getAttributeValue("assemblyQualifiedName");
                    string converterName = udtNode.getAttributeValue("converterName");

                    // Add throws on a duplicate name, so two udt elements with the same name stop
                    // the load; an empty converterName gives a default TypeConverterName.
                    userDefinedTypes.Add(name,
                        new RelationalUDT(name, baseSqlType, length,
                                          scale, defaultValue, assemblyQualifiedName,
                                          !string.IsNullOrEmpty(converterName)
                                              ? new TypeConverterName(converterName)
                                              : new TypeConverterName()));
                }
            }
        }

		/// <summary>
		/// Rebuilds the table and procedure trees from a document whose root either is
		/// classGenerator or contains it. When there is no such element, it returns false with the
		/// table tree already cleared. Tables are built in several passes because constraints and
		/// class references may point at tables that appear later in the file.
		/// </summary>
		private bool loadSettings(Document document)
		{
			clearLevel1();
			
			if (document.hasRootElement())
			{
				Element rootNode = document.getRootElement();
				Element treeNode = null;
				if (rootNode.getName().Equals("classGenerator"))
				{
					treeNode = rootNode;
				}
				else
				{
					treeNode = rootNode.getChild("classGenerator");
				}
				if (treeNode != null)
				{
					// UDTs are loaded before any column is parsed, because GetBackingUDT looks up
					// each column's sqlType in userDefinedTypes.
					LoadUDTs(treeNode);
					tableRootNode.loadFromElement(treeNode);

					// nodeToElement ties each new tree node to its source element for the later
					// passes; nameToClass and nameToTable are keyed by canonical table name.
					Hashtable nodeToElement = new Hashtable();
					Hashtable nameToClass = new Hashtable();
					Hashtable nameToTable = new Hashtable();

					Element tableNode = treeNode.getChild("tables");
					Element viewNode = treeNode.getChild("views");
					Element tablesAndViewNode = new Element();

					if (tableNode != null) 
						tablesAndViewNode.addContent(tableNode.cloneContent());
									
					if (viewNode != null)
						tablesAndViewNode.addContent(viewNode.cloneContent());
									
					// When there are no tables or views children, the classGenerator element's own
					// children are read as the table list; only children named table or view are
					// used.
					if (tableNode == null && viewNode == null)
						tablesAndViewNode.addContent(treeNode.cloneContent());
					
                    
					// Reading the driver here may initialize it from url, and every loaded table
					// is built against it.
					TeldaTor.Relational.sql.SqlDriver generationDriver = this.SqlDriver;
					System.Collections.IEnumerator tableEnum = tablesAndViewNode.getChildren().GetEnumerator();

					while(tableEnum.MoveNext()) 
					{
						Element realNode = (Element)tableEnum.Current;
						string tableName = realNode.name;
						if (tableName.Equals("table") || tableName.Equals("view"))
						{
							bool isView = tableName.Equals("view");
							string table = realNode.getAttributeValue("name");
							// Each element becomes a RelationalView or a RelationalTable whose
							// columns point back to it and whose primary key is the columns
							// flagged isPk, in element order.
							RelationalTable relTable = isView ? new RelationalView(null, generationDriver) : new RelationalTable(null, generationDriver);
							relTable.parseTableAndSchemaAndDatabaseName(table);
							relTable.getCanonicName();
							relTable.cols = getColumnArray(realNode);
							for (int i = 0; i < relTable.cols.Length; ++i) 
							{
								relTable.cols[i].table = relTable;
							}
							relTable.pk = getPkColumnArray(relTable.cols);				

							// get all the indexes
							ArrayList list = new ArrayList();
							foreach (Element indexNode in realNode.getChildren("index"))
							{
								RelationalIndex index = new RelationalIndex(indexNode.getAttributeValue("name"), null);
								string val = indexNode.getAttributeValue("unique");
								// A missing unique or clustered attribute means false, and the
								// index columns are resolved by name against this table's columns.
								index.Unique = val != null ? bool.Parse(val) : false;
								val = indexNode.getAttributeValue("clustered");
								index.Clustered = val != null ? bool.Parse(val) : false;
								index.SetRelationalColumns(getColumnArray(indexNode, relTable.cols));
								list.Add(index);
							}
							relTable.indexes = new RelationalIndex[list.Count];
							list.CopyTo(relTable.indexes,0);

							// The class is registered in tableClass and in both name lookups, and
							// the node is remembered together with its element.
							GenClass genClass = new GenClass(relTable, this);
							tableClass[relTable] = genClass;
							nameToClass[relTable.getCanonicName()] = genClass;
							nameToTable[relTable.getCanonicName()] = relTable;
							TreeLevel2 t2n = tableRootNode.addTreeNode(new TableNode(tableRootNode, relTable), genClass);
							nodeToElement[t2n] = realNode;
						}
					}

					// Constraints are read in this second pass, when nameToTable already holds
					// every table, so a constraint may name a source or destination table that
					// appears later in the document.
					tableEnum = tablesAndViewNode.getChildren().GetEnumerator();
					while(tableEnum.MoveNext()) 
					{
						Element realNode = (Element)tableEnum.Current;
						string tableName = realNode.name;
						if (tableName.Equals("table") || tableName.Equals("view"))
						{
							string table = ConvertToCanonical(realNode.getAttributeValue("name"));
							RelationalTable relTable = (RelationalTable) nameToTable[table];
							// get all the constraints including the foreign keys
							ArrayList list = new ArrayList();
							foreach (Element constraintNode in realNode.getChildren("constraint"))
							{
								RelationalConstraint cons = new RelationalConstraint(constraintNode.getAttributeValue("name"));
								string src = ConvertToCanonical(constraintNode.getAttributeValue("table"));
								cons.src = (RelationalTable) nameToTable[src];
								// Source columns are matched by name against the source table's
								// columns; the element's table name, source and destination are
								// all canonicalized before lookup.
								cons.srcCols = getColumnArray(constraintNode, cons.src.cols);
								string dest = ConvertToCanonical(constraintNode.getAttributeValue("dest"));
								cons.dest = (RelationalTable) nameToTable[dest];
								list.Add(cons);
							}
							relTable.constraints = new RelationalConstraint[list.Count];
							list.CopyTo(relTable.constraints,0);
						}
					}

					// Simple fields of all classes load before any references, so
					// loadRefsFromElement in the next pass finds every class already filled.
					foreach (TreeLevel2 level2 in nodeToElement.Keys)
					{
						Element nodeElement = (Element)nodeToElement[level2];
						Element classNode = nodeElement.getChild(TeldaTor.metadata.MDStatics.DOM_CLASS);
						if (classNode != null)
						{
							level2.setAction(TreeLevel2.MAP_CLASS);
							level2.getGenClass().loadSimpleFromElement(classNode, nameToClass);
						}
					}

					foreach (TreeLevel2 level2 in nodeToElement.Keys)
					{
						Element nodeElement = (Element)nodeToElement[level2];
						Element classNode = nodeElement.getChild(TeldaTor.metadata.MDStatics.DOM_CLASS);
						if (classNode != null)
						{
							GenClass genClass = level2.getGenClass();
							genClass.loadRefsFromElement(classNode, nameToClass);
							genClass.calculateSharedCols();
						}
						else
						{
							// A node without a class element may carry a field element. Its
							// numeric type attribute becomes the node's action, and the owner is
							// looked up first by the name as written and then by its canonical
							// form.
							Element fieldElement = nodeElement.getChild("field");
							if (fieldElement != null)
							{
								int n = int.Parse(nodeElement.getAttributeValue("type"));
								level2.setAction(n);
								GenField genField = level2.getGenField();
								string mapName = fieldElement.getAttributeValue("owner");
								if (mapName != null)
								{
									GenClass mapClass = (GenClass) nameToClass[mapName];
                                    if (mapClass == null)
                                    {
                                        mapClass = (GenClass) nameToClass[ConvertToCanonical(mapName)];
                                    }
									genField.setGenClass(mapClass);
								}
								genField.loadFromElement(fieldElement, nameToClass);
							}
						}
					}

					foreach (TreeLevel2 level2 in nodeToElement.Keys)
					{
						Element nodeElement = (Element)nodeToElement[level2];
						string locked = nodeElement.getAttributeValue("locked");
						// Lock flags are applied after all content is loaded, and a missing
						// attribute means unlocked.
						level2.setLocked(locked != null && bool.Parse(locked));
					}
					
					tableRootNode.sortNodes();

                    // Procedures load after the tables are sorted, and each table node then reads
                    // its procedure mappings from its own element.
                    procedureRootNode.loadFromElement(treeNode);

                    foreach (TreeLevel2 level2 in nodeToElement.Keys)
                    {
                        level2.LoadProcedureMappings(nodeToElement[level2] as Element);
                    }
                    return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Canonicalizes a table name through a throwaway RelationalTable that has no driver; a
		/// null or empty name yields an empty string.
		/// </summary>
		internal static string ConvertToCanonical(string name)
		{
			if (String.IsNullOrEmpty(name))
			{
				return "";
			}
			RelationalTable table = new RelationalTable(null, null);
			table.parseTableAndSchemaAndDatabaseName(name);
			return table.getCanonicName();
		}

		/// <summary>
		/// Parses the file and delegates to the document overload, which clears the tree again
		/// itself.
		/// </summary>
		public virtual bool loadSettings(FileInfo file)
		{
			clearLevel1();
			Document document = GenUtils.getDocument(file);
			return loadSettings(document);
		}
		
		/// <summary>
		/// Picks, in element order, the existing columns named by the column children. Names are
		/// compared case-sensitively, a child without a name is skipped, and a name with no match
		/// is dropped; for example, columns id and name with children name and other give just
		/// name.
		/// </summary>
		private RelationalColumn[] getColumnArray(Element parent, RelationalColumn[] cols)
		{
			ArrayList columns = new ArrayList(cols.Length);
			
			System.Collections.IEnumerator e = parent.getChildren("column").GetEnumerator();
			while (e.MoveNext())
			{
				Element node = (Element) e.Current;
				string name = node.getAttributeValue("name");
				if (name != null)
				{
					for (int i = 0; i < cols.Length ; i++)
					{
						RelationalColumn col = cols[i];
						if (name.Equals(col.name))
						{
							columns.Add(col);
							break;
						}
					}
				}
			}

			RelationalColumn[] colArray = new RelationalColumn[columns.Count];
			columns.CopyTo(colArray, 0);
			
			return colArray;
		}

        /// <summary>
        /// Ordinal case-insensitive comparison, under which null equals only null.
        /// </summary>
        private static bool EqualsIgnoreCase(string a, string b)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(a, b);
        }
		
		/// <summary>
		/// Creates a new column for each column child. A flag attribute is true only for TRUE in
		/// any case, so values like yes or 1 read as false, and absent attributes leave the
		/// column's defaults; numeric attributes go through int.Parse and throw on bad text.
		/// </summary>
		private RelationalColumn[] getColumnArray(Element parent)
		{
			ArrayList columns = new ArrayList();
			
			System.Collections.IEnumerator e = parent.getChildren("column").GetEnumerator();
			while (e.MoveNext())
			{
				Element node = (Element) e.Current;
				RelationalColumn column = new RelationalColumn();
				column.name = node.getAttributeValue("name");
				string pk = node.getAttributeValue("isPk");
				if (pk != null)
				{
					column.pk = EqualsIgnoreCase(pk, "TRUE");
				}
				string autoinc = node.getAttributeValue("isAutoInc");
				if (autoinc != null)
				{
					column.autoinc = EqualsIgnoreCase(autoinc, "TRUE");
				}
				string nullable = node.getAttributeValue("isNull");
				if (nullable != null)
				{
					column.IsNullable = EqualsIgnoreCase(nullable, "TRUE");
				}
				// adoType takes precedence over jdbcType when both are present.
				string jdbc = node.getAttributeValue("adoType");
				if (jdbc != null)
				{
					column.jdbcType = System.Int32.Parse(jdbc);
				}
				else
				{
					jdbc = node.getAttributeValue("jdbcType");
					if (jdbc != null)
					{
						column.jdbcType = System.Int32.Parse(jdbc);
					}
				}	
				column.sqlType = node.getAttributeValue("sqlType");
				string length = node.getAttributeValue("length");
				if (length != null)
				{
					column.length = System.Int32.Parse(length);
				}
				string scale = node.getAttributeValue("scale");
				if (scale != null)
				{
					column.scale = System.Int32.Parse(scale);
				}
				string isBackendVersion = node.getAttributeValue(IS_BACKEND_VERSION);
				if (isBackendVersion != null)
				{
					column.setBackendVersion(EqualsIgnoreCase(isBackendVersion, "TRUE"));
				}
                column.BackingUDT = GetBackingUDT(node, column);
				columns.Add(column);
			}
			
			RelationalColumn[] colArray = new RelationalColumn[columns.Count];
			columns.CopyTo(colArray, 0);
			
			return colArray;
		}

        /// <summary>
        /// Returns the user-defined type named by the column's sqlType, or null when no such type
        /// is loaded; an element with neither baseSqlType nor assemblyQualifiedName gets null
        /// without a lookup.
        /// </summary>
        internal RelationalUDT GetBackingUDT(Element colEle, RelationalColumn column)
        {
            string baseSqlType = colEle.getAttributeValue("baseSqlType");
            string assemblyQualifiedName = string.Empty;
            if (string.IsNullOrEmpty(baseSqlType))
            {
                assemblyQualifiedName = colEle.getAttributeValue("assemblyQualifiedName");
                if (string.IsNullOrEmpty(assemblyQualifiedName))
                {
                    return null;
                }
            }
            RelationalUDT udt = null;
            userDefinedTypes.TryGetValue(column.sqlType, out udt);

            return udt;
        }
		
		/// <summary>
		/// Keeps the columns flagged pk in their original order; if no column is flagged, the
		/// result is an empty array.
		/// </summary>
		internal static RelationalColumn[] getPkColumnArray(RelationalColumn[] cols)
		{
			ArrayList pkColumns = new ArrayList(cols.Length);
			for (int i = 0; i < cols.Length; i++)
			{
				RelationalColumn col = cols[i];
				if (col.pk)
				{
					pkColumns.Add(col);
				}
			}
			
			RelationalColumn[] colArray = new RelationalColumn[pkColumns.Count];
			pkColumns.CopyTo(colArray, 0);
			
			return colArray;
		}

		/// <summary>
		/// Merges the procedure and table trees of newModel into this model, passing along a copy
		/// of this model's state from before the merge, and returns that copy; if taking the copy
		/// throws, nothing is merged and null is returned.
		/// </summary>
		public virtual TreeGenModel merge(TreeGenModel newModel, IList mergeItems)
		{
			TreeGenModel oldModelCopy;
			
			try
			{
				oldModelCopy = getCopy();// taking a copy from this
			}
			catch (System.Exception)
			{
				return null;
			}
			
			// Procedures are merged before tables, and both merges change this model's trees in
			// place.
			procedureRootNode.Merge(oldModelCopy.ProcedureRootNode, newModel.ProcedureRootNode, mergeItems);
			tableRootNode.merge(oldModelCopy.getTableRootNode(), newModel.getTableRootNode(), mergeItems);
			
			return oldModelCopy;
		}

        public virtual Settings Settings
        {
            get { return settings; }
        }

        public Backend Backend
        {
            get { return backend; }
        }

		public virtual void  setSettings(Settings _settings)
		{
			settings = _settings;
		}
		
		/// <summary>
		/// Copies the model by saving both trees into an in-memory document and loading it into a
		/// new model with the same url, properties, language and template root.
		/// </summary>
		internal virtual TreeGenModel getCopy()
		{
			var document = new Document();
			var rootNode = new Element("openaccess");
			var classGenNode = new Element("classGenerator");
			document.setRootElement(rootNode);
			rootNode.addContent(classGenNode);
			tableRootNode.saveToElement(classGenNode);
            procedureRootNode.saveToElement(classGenNode);
			var model = new TreeGenModel(url, props.ToString());
			model.setLanguage(language);
			model.setTemplateRoot(templateRoot);
			// The copy shares this Settings instance rather than a duplicate, so changes made
			// through either model show in both.
			model.setSettings(settings);
			// Loading reads the copy's SqlDriver, so building a copy can initialize a driver from
			// url.
			model.loadSettings(document);
			return model;
		}

        /// <summary>
        /// Asks every table node to update itself; each child is cast to TreeLevel2.
        /// </summary>
        public virtual void UpdateModel()
        {
            foreach (TreeLevel2 t2l in tableRootNode.children())
			{
				t2l.Update();
			}
        }

        /// <summary>
        /// Views live under the same root as tables, so this returns the table root.
        /// </summary>
        public TreeLevel1 getViewRootNode()
        {
            return tableRootNode;
        }

		/// <summary>
		/// Sets a default mapping for views or tables but not both: mapViews true selects only
		/// views, and false selects only tables. switchOn true maps them as classes and runs the
		/// link, dictionary and reference passes; switchOn false sets NO_ACTION on unlocked nodes
		/// and stops after the first pass.
		/// </summary>
		public void PerformDefaultMapping(bool switchOn, bool mapViews)
		{
			int action = switchOn ? TreeLevel2.MAP_CLASS : TreeLevel2.NO_ACTION;
			foreach (TreeNode node in tableRootNode.children())
			{
				var tableNode = node as TreeLevel2;
				if (tableNode == null)
					continue;
				if (tableNode.IsView && !mapViews)
					continue;
				if (!tableNode.IsView && mapViews)
					continue;
				try
				{
					if (!tableNode.isLocked())
					{
						tableNode.setAction(action);
						if (!switchOn)
							continue;
						var genClass = tableNode.getGenClass();
						var cols = new ArrayList();
						var mapCols = new ArrayList();

						foreach (GenField genFld in genClass.getFields())
						{
							if (genFld.Column == null)
							{
								cols.Add(genFld);
								continue;
							}
							var colName = genFld.getName();
							// A field with a column becomes a version field when it may be one and
							// its name contains version in any case, such as RowVersion, or when
							// it is a backend version column.
							if (genFld.canSetVersion() && TeldaTor.DataObjects.tools.workbench.model.MdUtils.isStringNotEmpty(colName) && colName.ToLower().IndexOf("version") >= 0)
							{
								mapCols.Add(genFld);
							}
							else if (genFld.isBackendVersion())
							{
								mapCols.Add(genFld);
							}
						}
						foreach (GenField genFld in cols)
						{
							genFld.setGenClass(null);
						}
						foreach (GenField genFld in mapCols)
						{
							genFld.setVersion(true);
						}
					}

				}
				catch (Exception s)
				{
					Console.Out.Write(s.StackTrace);
					Console.Out.Flush();
				}
			}

			// With switchOn false, no link, map or reference fields are created.
			if (!switchOn)
				return;
			//in a second run, mark the table classes as 1:1 or link tables
			foreach (TreeNode node in tableRootNode.children())
			{
				var tableNode = node as TreeLevel2;
				if (tableNode == null)
					continue;
				if (tableNode.IsView && !mapViews)
					continue;
				if (!tableNode.IsView && mapViews)
					continue;
				if (tableNode.isLocked())
					continue;
				var table = tableNode.TableNode.Table;
				// utility table with two foreign keys only - resolve as N:M
				ArrayList cols = new ArrayList(table.cols.Length);
				for (int i = 0; i < table.cols.Length; ++i)
				{
					RelationalColumn col = table.cols[i];
					cols.Add(col);			// add all columns
				}
				if (table.constraints != null && table.constraints.Length > 0)
				{
					int foreignKeyCount = 0;
					// remove all columns which define foreign keys
					for (int i = 0; i < table.constraints.Length; ++i)
					{
						RelationalConstraint constraint = table.constraints[i];
						foreignKeyCount++;
						for (int j = 0; j < constraint.srcCols.Length; ++j)
						{
							RelationalColumn relColumn = constraint.srcCols[j];
							cols.Remove(relColumn);
						}
					}
					// case: N:M class
					if (cols.Count <= 1 && foreignKeyCount == 2)
					{
						RelationalColumn additionalIndexColumn = null;
						if (cols.Count == 1)					// count (columns minus FK columns) is 1 -> extra index field for ordering of list is generated
						{
							additionalIndexColumn = (RelationalColumn)cols[0];
							if (additionalIndexColumn.jdbcType != JdbcTypes.INTEGER)		// exit if column is not numeric
								continue;
						}
						int ownerIndex = 0;
						int valueIndex = 1;

						GenClass ownerClass = Table2Class(table.constraints[ownerIndex].dest);
						if (ownerClass == null)
							continue;
						GenClass valueClass = Table2Class(table.constraints[valueIndex].dest);
						if (valueClass == null)
							continue;

						// Uses the same role swap as mapClasses: the collection field lands on an
						// unlocked class, and the constraint indexes follow the classes.
						if (ownerClass.isLocked())
						{
							if (valueClass.isLocked())
							{
								tableNode.setAction(TreeLevel2.NO_ACTION);
								continue;
							}
							GenClass tmp = ownerClass;
							ownerClass = valueClass;
							valueClass = tmp;
							ownerIndex = 1;
							valueIndex = 0;
						}

						// mark as N:M collection
						tableNode.setAction(TreeLevel2.MAP_LINK);

						// create a list field
						GenField linkField = tableNode.getLinkField();
						linkField.setName(WorkbenchUtils.camel(table.getPlainName()));
						linkField.setGenClass(ownerClass);
						TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenListType linkColType = new TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenListType(linkField, valueClass);
						linkField.setGenType(linkColType);

						// map all backend fields 
						if (additionalIndexColumn != null)
						{
							linkField.addMapping(linkColType, additionalIndexColumn);
						}
												
						// map all owner fields
                        linkfieldsCols(table.constraints[ownerIndex].srcCols, ownerClass, linkField, "Owner");

						// and all value fields
                        linkfieldsCols(table.constraints[valueIndex].srcCols, valueClass, linkField, "Value");
					}
					// case: dictionary
					if (cols.Count == 0 && foreignKeyCount == 3)
					{
						int ownerIndex = 0;
						int keyIndex = 1;
						int valueIndex = 2;

						GenClass ownerClass = Table2Class(table.constraints[ownerIndex].dest);
						if (ownerClass == null)
							continue;
						GenClass keyClass = Table2Class(table.constraints[keyIndex].dest);
						if (keyClass == null)
							continue;
						GenClass valueClass = Table2Class(table.constraints[valueIndex].dest);
						if (valueClass == null)
							continue;

						if (ownerClass.isLocked())
						{
							if (keyClass.isLocked())
							{
								if (valueClass.isLocked())
								{
									tableNode.setAction(TreeLevel2.NO_ACTION);
									continue;
								}
								// only value not locked
								GenClass tmp = ownerClass;
								ownerClass = valueClass;
								valueClass = tmp;
								valueIndex = 0;
								ownerIndex = 2;
							}
							else
							{
								// only key is not locked
								GenClass tmp = ownerClass;
								ownerClass = keyClass;
								keyClass = tmp;
								keyIndex = 0;
								ownerIndex = 1;
							}
						}

						// mark as map class
						tableNode.setAction(TreeLevel2.MAP_MAP);

						// create a map field
						GenField mapField = tableNode.getMapField();
						mapField.setName(WorkbenchUtils.camel(table.getPlainName()));
						mapField.setGenClass(ownerClass);

						TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenMapType mapType = new TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type.GenMapType(mapField);
						mapType.setKey(keyClass);
						mapType.setValue(valueClass);
						mapField.setGenType(mapType);

						// map all owner fields
						linkfieldsCols(table.constraints[ownerIndex].srcCols, ownerClass, mapField, "Owner");

						// map all key fields
						linkfieldsCols(table.constraints[keyIndex].srcCols, keyClass, mapField, "Key");

						// and all value fields
						linkfieldsCols(table.constraints[valueIndex].srcCols, valueClass, mapField, "Value");
					}
				}
			}

			//in a second run, mark the table classes as 1:1 or link tables
			foreach (TreeNode node in tableRootNode.children())
			{
				var tableNode = node as TreeLevel2;
				if (tableNode == null)
					continue;
				if (tableNode.IsView && !mapViews)
					continue;
				if (!tableNode.IsView && mapViews)
					continue;
				if (tableNode.getAction() != TreeLevel2.MAP_CLASS)
					continue;
				var table = tableNode.TableNode.Table;
				var genClass = Table2Class(table);
				// Here the lock is checked on the class rather than on the node, and no version
				// field is calculated afterwards.
				if (table.constraints != null && !genClass.isLocked())
				{
					for (int j = 0; j < table.constraints.Length; ++j)
					{
						RelationalConstraint cons = table.constraints[j];
						GenClass destClass = Table2Class(cons.dest);
						if (destClass != null)
						{
							var field = new GenField(genClass,
								WorkbenchUtils.camel(destClass.getName()), null);
							field.setGenType(destClass);
							field.setAction(GenField.ACTION_REFERENCE_FIELD);
							linkfieldsCols(cons.srcCols, destClass, field, null);
						}
					}
				}
			}
		}

        /// <summary>
        /// Returns a snapshot of every table that has a class, in hashtable order, as a new list on
        /// each read.
        /// </summary>
        public List<RelationalTable> Tables
        {
            get
            {
                RelationalTable[] tables = new RelationalTable[tableClass.Keys.Count];
                tableClass.Keys.CopyTo(tables, 0);
                return new List<RelationalTable>(tables);
            }
        }

        /// <summary>
        /// Built once, on the first read, from the driver and the user-defined types present at
        /// that moment; later buildMetadata or loadSettings calls do not rebuild it.
        /// </summary>
        public GenTypeValueEditor TypeResolver
        {
            get
            {
                if (typeEditor == null)
                {
                    typeEditor = new GenTypeValueEditor(this.SqlDriver, new List<RelationalUDT>(userDefinedTypes.Values));
                }
                return typeEditor;
            }
        }
    }
}
