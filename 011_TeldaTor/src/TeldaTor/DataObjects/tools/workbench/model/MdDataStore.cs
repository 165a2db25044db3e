/*
 * Holds the editable settings of one data store in a workbench project and converts them to
 * property keys and back. Those settings cover connection and pool options, mapping extensions,
 * key and name generators, and per-database type mappings. Most options are kept as raw text that
 * may carry @KEY@ tokens: the plain getters resolve those tokens through the project, while the
 * ...T getters and the MdValue editors work on the raw text. Setters mark the store dirty, which
 * raises a project change event. Changing the URL, database or selected database re-derives the
 * store type and, for type 1, rebuilds the SQL driver and its sorted mapping lists. load and save
 * move the settings through PropertySet and PropertySaver, and loadMappings and saveMappings do
 * the same for mappings keyed by type and database.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
    using TeldaTor.logging;
    using TeldaTor.metadata;
    using TeldaTor.metadata.parser;
    using TeldaTor.Relational;
    using TeldaTor.Relational.metadata;
    using TeldaTor.Relational.sql;
    using TeldaTor.Relational.sql.diff;
    using TeldaTor.util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Xml;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.Config.Sql;
    using Telerik.OpenAccess.Reflect;
    using Telerik.OpenAccess.RT;
    using Telerik.OpenAccess.RT.Adonet2Generic.Impl;
    using Telerik.OpenAccess.RT.sql;
    using Telerik.OpenAccess.Runtime.KeyGenerator;
    using Telerik.OpenAccess.SPI;
    using Telerik.OpenAccess.Sdk.CodeModelWrapper;

    /// <summary>
    /// Listens to the project's metadata changes and also raises data-store-type change
    /// notifications. nuke undoes both directions: it removes this store's handler from the project
    /// and the project's handlers from this store.
    /// </summary>
    public class MdDataStore : MdBase, MdChangeListener, MdEventListener
    {
        /// <summary>
        /// Store kinds compared against type; isJDBC tests for 1 and isVds for 4, and the three
        /// values are distinct bits.
        /// </summary>
        public const int TYPE_JDBC = 1;
        public const int TYPE_MEM = 2;
        public const int TYPE_VDS = 4;
        /// <summary>
        /// classes is the sorted snapshot of the project's classes, refilled by
        /// syncClassesAndFields. fields is the flattened field list of those classes, rebuilt by
        /// syncFields. getClasses and getFields hand out these same list objects, so callers see
        /// later refills.
        /// </summary>
        private readonly ArrayList classes = new ArrayList();
        private readonly ArrayList fields = new ArrayList();
        /// <summary>
        /// javaTypeMappings and typeMappings are the sorted display lists that updateSqlDriver
        /// rebuilds. javaTypeMappingMap and typeMappingMap hold every mapping object by its (type,
        /// database) key, and these maps are what the load and save methods read and write.
        /// </summary>
        private readonly ArrayList javaTypeMappings = new ArrayList();
        private readonly ArrayList typeMappings = new ArrayList();
        /// <summary>
        /// scoMappings pairs SCO class names with factory names; scoMappingsMap caches the resolved
        /// factory per class name and is filled by getDefaultSCOFactory.
        /// </summary>
        private readonly ArrayList scoMappings = new ArrayList();
        private readonly Hashtable scoMappingsMap = new Hashtable();
        private string blockWhenFullT;
        private string cacheStrategy;
        private string checkSchemaOnStartupT = MDStatics.DOM_FALSE;
        private string conTimeoutT;
        private bool dirty;
        /// <summary>
        /// Driver-supplied mappings filled by updateSqlDriver: CLR type key (in getKey form) to
        /// mapping, and JDBC type code to mapping. During a rebuild driverJavaTypeMappings is set
        /// to null, and the lookup methods then report no mapping.
        /// </summary>
        private Dictionary<string, RelationalJavaTypeMapping> driverJavaTypeMappings = new Dictionary<string, RelationalJavaTypeMapping>();
        private Dictionary<int, RelationalTypeMapping> driverTypeMappings;
        private string driverT = "";
        private string createOIDAtMakePersistent;
        private string dbT;
        private string initSQLT = "";
        private Hashtable javaTypeMappingMap = new Hashtable();
        private string jdbcClassId;
        private string jdbcDisablePsPool;
        private string jdbcDoNotCreateTable;
        private string jdbcInheritance;
        private string jdbcStatementBatchingEnabled;
        private string jdbcKeyGenerator;
        /// <summary>
        /// Property sets the workbench edits for the key generator, name generator and migration
        /// control. The create methods bind each set to a bean, save writes each set's values with
        /// its defaults, and getClassAndProps reads them back.
        /// </summary>
        private MdPropertySet jdbcKeyGeneratorProps;
        private MdPropertySet jdbcMigrationControlProps;
        /// <summary>
        /// Created once by createJdbcMigrationControlGenerator as the bean behind
        /// jdbcMigrationControlProps; checkSchema passes this same object to checkDDL.
        /// </summary>
        private ControlParams jdbcMigrationControl;
        private string jdbcNameGenerator;
        private MdPropertySet jdbcNameGeneratorProps;
        private string jdbcOptimisticLocking;
        /// <summary>
        /// Pool defaults as text: 10 active, 10 idle, 2 minimum idle, 1 reserved, 30 retries, 1000
        /// ms between retries. save uses the same numbers as its defaults, and load falls back to
        /// the first four.
        /// </summary>
        private string maxActiveT = 10.ToString();
        private string maxConAgeT;
        private string maxIdleT = 10.ToString();
        private string minIdleT = 2.ToString();
        private string name;
        private string passwordT = "";
        private string propertiesT = "";
        private string psCacheMaxT = "";
        private string readOnly;
        private string refsInDefaultFetchGroup;
        private string managedOneToMany;
        private string managedManyToMany;
        private string reservedT = 1.ToString();
        private string retryCountT = 30.ToString();
        private string retryIntervalMsT = "1000";
        /// <summary>
        /// When set, selectedDB overrides getDb as the DBMS that updateSqlDriver picks. It is also
        /// the database part of the mapping keys used for the display lists and for column defaults
        /// when a column names no database.
        /// </summary>
        private string selectedDB;
        private string isolationLevel;
        private MdProject project;
        /// <summary>
        /// Built by updateSqlDriver from the URL. It is null before the first rebuild, after a
        /// failed one, and after updateForMiscChanges clears it to force a rebuild.
        /// </summary>
        private SqlDriver sqlDriver;
        private Hashtable typeMappingMap = new Hashtable();
        private string testIntervalT;
        private string testOnAllocT = MDStatics.DOM_FALSE;
        private string testOnExceptionT = MDStatics.DOM_TRUE;
        private string testOnReleaseT = MDStatics.DOM_FALSE;
        /// <summary>
        /// Starts at 0 until setType runs; the first checkDBType call moves it to 1.
        /// </summary>
        private int type;
        private string urlT = "";
        private string userT = "";
        private string validateSQLT = "";
        private string testWhenIdleT;
        private string waitForConOnStartupT = MDStatics.DOM_FALSE;
        /// <summary>
        /// Backing field of the MdDsTypeChangedListenerDelegateVar event; OnMdDsTypeChanged invokes
        /// it before fireDataStoreTypeChanged walks the listener list.
        /// </summary>
        private MdDsTypeChangedListenerDelegate dsTypeChangedDelegate;

        /// <summary>
        /// The three property sets must exist before the create helpers run, because each helper
        /// binds its bean to one of them. At this point jdbcKeyGenerator, jdbcNameGenerator and
        /// sqlDriver are all null. So the key generator props get the HighLow factory's argument
        /// bean, and the name generator props get a DefaultRelationalNameGenerator. The project
        /// subscription made at the end is removed again by nuke.
        /// </summary>
        public MdDataStore(MdProject project, string name)
        {
            jdbcKeyGeneratorProps = new MdPropertySet(project, false);
            jdbcNameGeneratorProps = new MdPropertySet(project, false);
            jdbcMigrationControlProps = new MdPropertySet(project, false);
            this.project = project;
            this.name = name;
            createJdbcKeyGenerator();
            createJdbcNameGenerator();
            createJdbcMigrationControlGenerator();
            project.MdChangeListenerDelegateVar += metaDataChanged;
        }

        /// <summary>
        /// Subscribing and unsubscribing use a compare-and-swap loop rather than a lock, so two
        /// threads changing subscriptions at once do not overwrite each other's change.
        /// </summary>
        public event MdDsTypeChangedListenerDelegate MdDsTypeChangedListenerDelegateVar
        {
            add
            {
                MdDsTypeChangedListenerDelegate expected;
                MdDsTypeChangedListenerDelegate current = dsTypeChangedDelegate;
                do
                {
                    expected = current;
                    MdDsTypeChangedListenerDelegate updated = (MdDsTypeChangedListenerDelegate)Delegate.Combine(expected, value);
                    // CompareExchange stores the new delegate only if the field still holds the
                    // one read before; it returns what the field held, and a mismatch means
                    // another thread changed it, so the loop retries from that fresh value.
                    current = Interlocked.CompareExchange<MdDsTypeChangedListenerDelegate>(ref dsTypeChangedDelegate, updated, expected);
                }
                while ((object)current != (object)expected);
            }
            remove
            {
                MdDsTypeChangedListenerDelegate expected;
                MdDsTypeChangedListenerDelegate current = dsTypeChangedDelegate;
                do
                {
                    expected = current;
                    MdDsTypeChangedListenerDelegate updated = (MdDsTypeChangedListenerDelegate)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<MdDsTypeChangedListenerDelegate>(ref dsTypeChangedDelegate, updated, expected);
                }
                while ((object)current != (object)expected);
            }
        }

        public virtual MdProject getProject()
        {
            return this.project;
        }

        /// <summary>
        /// Adds the mapping to the display list, re-sorts the list, and indexes the mapping by its
        /// key. An existing map entry with the same key is replaced, so later saves use this
        /// object.
        /// </summary>
        public virtual void addJavaTypeMapping(MdRelationalDotnetTypeMapping tm)
        {
            javaTypeMappings.Add(tm);
            javaTypeMappings.Sort();
            javaTypeMappingMap[tm.getKey()] = tm;
        }

        /// <summary>
        /// Listeners added here run in fireDataStoreTypeChanged after the delegate subscribers.
        /// </summary>
        public virtual void addMdDsTypeChangedListener(MdDsTypeChangedListener listener)
        {
            listenerList.addListener(listener);
        }

        /// <summary>
        /// Delegate subscribers run first. The listener list is then walked in order until it ends
        /// or the event is marked consumed, so a consuming listener hides the change from those
        /// after it. A delegate subscriber that consumes the event stops the walk before any
        /// listener runs, because the consumed check comes before the first listener.
        /// </summary>
        public virtual void fireDataStoreTypeChanged(int oldType, int newType)
        {
            MdDsTypeChangedEvent eventParam = new MdDsTypeChangedEvent(this, this.getProject(), this, oldType, newType, 0);
            this.OnMdDsTypeChanged(eventParam);
            IEnumerator listeners = listenerList.getListeners(typeof(MdDsTypeChangedListener));
            while (listeners.MoveNext() && !eventParam.isConsumed())
            {
                MdDsTypeChangedListener listener = (MdDsTypeChangedListener)listeners.Current;
                listener.dataStoreTypeChanged(this, eventParam);
            }
        }

        /// <summary>
        /// Compiles the project metadata, then has the driver compare the live schema with the
        /// mapped tables. Errors go to perror and fixes to pfix; ordinary messages go to an
        /// in-memory writer that is disposed without being read. checkDDL's result is returned from
        /// inside the try, and the finally block returns the connection and flushes pfix even when
        /// checkDDL throws.
        /// </summary>
        public virtual bool checkSchema(StreamWriter perror, StreamWriter pfix)
        {
            getProject().compileMetaData(false, false);
            RelationalStorageManagerFactory jdbcStorageManagerFactory = getProject().getJdbcStorageManagerFactory();

            DDLAction action;
            Connection conn = null;
            using (StreamWriter writer = new StreamWriter(new MemoryStream()))
            {
                try
                {
                    conn = getProject().getJdbcConnection(false, false);
                    action = new DDLAction();
                    action.Errors = perror;
                    action.Messages = writer;
                    action.Fixes = pfix;
                    return jdbcStorageManagerFactory.getSqlDriver().checkDDL(jdbcStorageManagerFactory.getJdbcMetaData().getTables(), conn, this.jdbcMigrationControl, action);
                }
                finally
                {
                    getProject().returnJdbcConnection(conn);
                    pfix.Flush();
                }
            }
        }

        /// <summary>
        /// Uses the configured driver name after token resolution; when that is null or blank, it
        /// falls back to the name SqlDriver derives from the URL. The class is then loaded by name
        /// and instantiated as a DBDriver.
        /// </summary>
        public virtual DBDriver loadDriver(object cl)
        {
            string driverName = this.getDriver();
            if (driverName == null || driverName.Trim().Length == 0)
            {
                driverName = SqlDriver.getDriverFromURL(this.getUrl());
            }
            Class driverClass = ClassHelper.forName(driverName);
            DBDriver dBDriver = (DBDriver)driverClass.newInstance();
            return dBDriver;
        }

        /// <summary>
        /// Builds the connection properties in order: user and password first, each only when
        /// non-null, then the ';'-separated extra properties are parsed into the same set. The
        /// resolved URL becomes the connection string.
        /// </summary>
        public virtual Connection connect(object cl)
        {

            DBDriver dBDriver = this.loadDriver(cl);
            PropertySet properties = new PropertySet();
            string user = this.getUser();
            if (user != null)
            {
                properties["user"] = user;
            }
            // The user variable is reused here to hold the password.
            user = this.getPassword();
            if (user != null)
            {
                properties["password"] = user;
            }
            MdUtils.parseProperties(this.getPropertiesEncoded(), properties);
            return dBDriver.connect(new ConnectionString(this.getUrl()), properties, default(ConnectionPoolType), null);
        }

        /// <summary>
        /// Maps a key generator name to its factory by exact, case-sensitive comparison. A null
        /// name selects the HighLow factory, the same as HIGHLOW, and any name not listed throws
        /// NotSupportedException carrying that name.
        /// </summary>
        public virtual RelationalKeyGeneratorFactory createJdbcKeyGeneratorFactory(string name)
        {
            if (name != null)
            {
                if (name.Equals("HIGHLOW"))
                {
                    return new HighLowRelationalKeyGenerator.Factory();
                }
                if (name.Equals("AUTOINC"))
                {
                    return new AutoIncRelationalKeyGenerator.Factory();
                }
                if (name.Equals("VERIFY"))
                {
                    return new VerifyRelationalKeyGenerator.Factory();
                }
                if (name.Equals("GUID"))
                {
                    return new HighLowRelationalKeyGenerator.Factory();
                }
                throw new NotSupportedException(name);
            }
            RelationalKeyGeneratorFactory factory = new HighLowRelationalKeyGenerator.Factory();
            return factory;
        }

        /// <summary>
        /// Rebinds jdbcKeyGeneratorProps to a fresh argument bean from the factory for the current
        /// name, so the editable properties follow the chosen generator. An unlisted name throws
        /// from the factory lookup before the bean is changed.
        /// </summary>
        private void createJdbcKeyGenerator()
        {
            RelationalKeyGeneratorFactory factory = this.createJdbcKeyGeneratorFactory(this.jdbcKeyGenerator);

            this.jdbcKeyGeneratorProps.setBean(factory == null ? null : factory.createArgsBean());
        }

        /// <summary>
        /// The body runs only while jdbcMigrationControl is null. The first call creates the
        /// object, and later calls from updateSqlDriver keep that object and its settings. A
        /// failure while binding the bean is logged, not thrown.
        /// </summary>
        private void createJdbcMigrationControlGenerator()
        {
            if (jdbcMigrationControl == null)
            {
                jdbcMigrationControl = new ControlParams();

                try
                {
                    jdbcMigrationControlProps.setBean(jdbcMigrationControl);
                }
                catch (Exception exception)
                {
                    project.getLogger().error(exception);
                }
            }
        }

        /// <summary>
        /// A non-null jdbcNameGenerator makes this throw NotSupportedException with that name.
        /// Otherwise the bean is the SQL driver's own generator once a driver exists, or
        /// DefaultRelationalNameGenerator before one is built. Binding errors are logged, not
        /// thrown.
        /// </summary>
        private void createJdbcNameGenerator()
        {
            if (jdbcNameGenerator != null)
            {
                throw new NotSupportedException(jdbcNameGenerator);
            }
            RelationalNameGenerator generator = sqlDriver == null ? new DefaultRelationalNameGenerator() : sqlDriver.createJdbcNameGenerator();
            try
            {
                jdbcNameGeneratorProps.setBean(generator);
            }
            catch (Exception exception)
            {
                project.getLogger().error(exception);
            }
        }

        private MdValue createBoolMdValue(string text, string def)
        {
            MdValue v = new MdValue(text);
            v.setDefText(def);
            v.setPickList(PickLists.BOOLEAN);
            v.setOnlyFromPickList(false);
            return v;
        }

        /// <summary>
        /// Rebuilds the flattened field list from the current class list without re-reading the
        /// project's classes.
        /// </summary>
        public virtual void classAnalyzed( MdClass c)
        {
            syncFields();
        }

        public override string ToString()
        {
            return getName();
        }

        public virtual void fillWithAntTokens( string prefix, PropertySaver p)
        {
            string key = prefix + "DB";
            if (p != null)
            {
                p.add(key, dbT);
            }
            // The value is recorded before the field is overwritten, so p keeps the original value
            // and the field keeps only the token.
            this.dbT = "@" + key + "@";
            key = prefix + "URL";
            if (p != null)
            {
                p.add(key, urlT);
            }
            this.urlT = "@" + key + "@";
            key = prefix + "DRIVER";
            if (p != null)
            {
                p.add(key, driverT);
            }
            this.driverT = "@" + key + "@";
            key = prefix + "USER";
            if (p != null)
            {
                p.add(key, userT);
            }
            this.userT = "@" + key + "@";
            key = prefix + "PASSWORD";
            if (p != null)
            {
                p.add(key, passwordT);
            }
            this.passwordT = "@" + key + "@";
            key = prefix + "PROPERTIES";
            if (p != null)
            {
                p.add(key, propertiesT);
            }
            this.propertiesT = "@" + key + "@";
            key = prefix + "MAX.ACTIVE";
            if (p != null)
            {
                p.add(key, maxActiveT);
            }
            this.maxActiveT = "@" + key + "@";
            key = prefix + "MAX.IDLE";
            if (p != null)
            {
                p.add(key, maxIdleT);
            }
            this.maxIdleT = "@" + key + "@";
            key = prefix + "MIN.IDLE";
            if (p != null)
            {
                p.add(key, minIdleT);
            }
            this.minIdleT = "@" + key + "@";
            key = prefix + "RESERVED";
            if (p != null)
            {
                p.add(key, reservedT);
            }
            this.reservedT = "@" + key + "@";
            // From here on, each option is converted only when non-null, so options that were
            // never set stay null and fall back to save's defaults.
            if (initSQLT != null)
            {
                key = prefix + "INIT.SQL";
                if (p != null)
                {
                    p.add(key, initSQLT);
                }
                this.initSQLT = "@" + key + "@";
            }
            if (validateSQLT != null)
            {
                key = prefix + "VALIDATE.SQL";
                if (p != null)
                {
                    p.add(key, validateSQLT);
                }
                this.validateSQLT = "@" + key + "@";
            }
            if (waitForConOnStartupT != null)
            {
                key = prefix + "WAIT.FOR.CON.ON.STARTUP";
                if (p != null)
                {
                    p.add(key, waitForConOnStartupT);
                }
                this.waitForConOnStartupT = "@" + key + "@";
            }
            if (testOnAllocT != null)
            {
                key = prefix + "TEST.ON.ALLOC";
                if (p != null)
                {
                    p.add(key, testOnAllocT);
                }
                this.testOnAllocT = "@" + key + "@";
            }
            if (testOnReleaseT != null)
            {
                key = prefix + "TEST.ON.RELEASE";
                if (p != null)
                {
                    p.add(key, testOnReleaseT);
                }
                this.testOnReleaseT = "@" + key + "@";
            }
            if (testOnExceptionT != null)
            {
                key = prefix + "TEST.ON.EXCEPTION";
                if (p != null)
                {
                    p.add(key, testOnExceptionT);
                }
                this.testOnExceptionT = "@" + key + "@";
            }
            if (testWhenIdleT != null)
            {
                key = prefix + "TEST.WHEN.IDLE";
                if (p != null)
                {
                    p.add(key, testWhenIdleT);
                }
                this.testWhenIdleT = "@" + key + "@";
            }
            if (checkSchemaOnStartupT != null)
            {
                key = prefix + "CHECK.SCHEMA.ON.STARTUP";
                if (p != null)
                {
                    p.add(key, checkSchemaOnStartupT);
                }
                this.checkSchemaOnStartupT = "@" + key + "@";
            }
            if (retryIntervalMsT != null)
            {
                key = prefix + "RETRY.INTERVAL";
                if (p != null)
                {
                    p.add(key, retryIntervalMsT);
                }
                this.retryIntervalMsT = "@" + key + "@";
            }
            if (retryCountT != null)
            {
                key = prefix + "RETRY.COUNT";
                if (p != null)
                {
                    p.add(key, retryCountT);
                }
                this.retryCountT = "@" + key + "@";
            }
            if (psCacheMaxT != null)
            {
                key = prefix + "PS.CACHE.MAX";
                if (p != null)
                {
                    p.add(key, psCacheMaxT);
                }
                this.psCacheMaxT = "@" + key + "@";
            }
            if (testIntervalT != null)
            {
                key = prefix + "TEST.INTERVAL";
                if (p != null)
                {
                    p.add(key, testIntervalT);
                }
                this.testIntervalT = "@" + key + "@";
            }
            if (this.conTimeoutT != null)
            {
                key = prefix + "CON.TIMEOUT";
                if (p != null)
                {
                    p.add(key, this.conTimeoutT);
                }
                this.conTimeoutT = "@" + key + "@";
            }
            if (this.maxConAgeT != null)
            {
                key = prefix + "CON.LIFESPAN";
                if (p != null)
                {
                    p.add(key, this.maxConAgeT);
                }
                this.maxConAgeT = "@" + key + "@";
            }
            // A single setDirty at the end raises at most one project change event.
            setDirty(true);
        }

        public virtual ControlParams getMigrations()
        {
            return jdbcMigrationControl;
        }

        public virtual IList getClasses()
        {
            return classes;
        }

        /// <summary>
        /// True only for the "{no}" sentinel. load also sets that sentinel from the separate
        /// jdbc-inheritance-no-classid key when the class-id extension is absent.
        /// </summary>
        public virtual bool getInheritanceNoClassIdBool()
        {
            return "{no}".Equals(jdbcClassId);
        }

        public virtual IList getFields()
        {
            return fields;
        }

        public virtual string getName()
        {
            return name;
        }

        public virtual MdValue getJdbcClassId()
        {
            MdValue v = new MdValue(jdbcClassId);
            v.setPickList(PickLists.JDBC_CLASS_ID);
            v.setDefText("{hash}");

            return v;
        }

        /// <summary>
        /// Turns a driver-supplied class into the key used by driverJavaTypeMappings: the class
        /// name, or for an array the component type's name followed by "[]". DesigntimeClass is
        /// checked first; any other object is cast to CMWClass.
        /// </summary>
        private static string getKey( object o)
        {
            if (o is DesigntimeClass)
            {
                DesigntimeClass designtimeClass = (DesigntimeClass)o;
                return designtimeClass.getName();
            }
            if (o is CMWClass)
            {
                CMWClass cmwClass = (CMWClass)o;
                if (cmwClass.isArray())
                {
                    return cmwClass.getComponentType().getName() + "[]";
                }
                return cmwClass.getName();
            }
            CMWClass other = (CMWClass)o;
            if (other.isArray())
            {
                return other.getComponentType().getName() + "[]";
            }
            return other.getName();
        }

        public virtual MdValue getJdbcDisablePsPool()
        {
            MdValue v = new MdValue(this.jdbcDisablePsPool);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);

            return v;
        }

        public virtual string getMaxActive()
        {
            return resolveToken(maxActiveT);
        }

        public virtual string getMaxIdle()
        {
            return resolveToken(maxIdleT);
        }


        public virtual string getMaxConAge()
        {
            return resolveToken(this.maxConAgeT);
        }

        public virtual string getMinIdle()
        {
            return resolveToken(minIdleT);
        }

        /// <summary>
        /// Returns the driver's mapping for a type key in getKey form, or null when the key is
        /// absent or no driver mappings are loaded.
        /// </summary>
        public virtual TeldaTor.Relational.metadata.RelationalJavaTypeMapping lookupDriverJavaTypeMapping( string javaType)
        {
            if (driverJavaTypeMappings == null)
            {
                return null;
            }
            RelationalJavaTypeMapping mapping;
            if (driverJavaTypeMappings.TryGetValue(javaType, out mapping))
            {
                return mapping;
            }
            return null;
        }

        /// <summary>
        /// Same lookup by JDBC type code; driverTypeMappings stays null until a driver has been
        /// built.
        /// </summary>
        public virtual RelationalTypeMapping lookupDriverTypeMapping( int jdbcType)
        {
            if (driverTypeMappings == null)
            {
                return null;
            }
            RelationalTypeMapping mapping;
            if (driverTypeMappings.TryGetValue(jdbcType, out mapping))
            {
                return mapping;
            }
            return null;
        }

        /// <summary>
        /// Re-reads the project's classes only for change events that have flag 4 set; other events
        /// are ignored here.
        /// </summary>
        public virtual void metaDataChanged( object event_sender, MdChangeEvent e)
        {
            if (e.hasFlagSet(4))
            {
                syncClassesAndFields();
            }
        }

        /// <summary>
        /// Removes this store's handler from the project's change event, and the project's handlers
        /// from this store's change and type-changed events. Delegate removal matches target and
        /// method, so the new delegate instances built here remove the ones added earlier.
        /// </summary>
        public virtual void nuke()
        {
            project.MdChangeListenerDelegateVar -= new MdChangeListenerDelegate(metaDataChanged);
            MdChangeListenerDelegateVar -= new MdChangeListenerDelegate(project.metaDataChanged);
            MdDsTypeChangedListenerDelegateVar -= new MdDsTypeChangedListenerDelegate(project.dataStoreTypeChanged);
        }

        /// <summary>
        /// Only mappings marked custom may be removed; updateSqlDriver marks as custom those the
        /// driver does not know. Any other mapping raises ArgumentException. Removing it from both
        /// the map and the display list keeps it from showing or being saved.
        /// </summary>
        public virtual void removeJavaTypeMapping( MdRelationalDotnetTypeMapping tm)
        {
            if (!tm.isCustom())
            {
                throw new ArgumentException("Not a custom mapping: " + tm);
            }
            javaTypeMappingMap.Remove(tm.getKey());
            javaTypeMappings.Remove(tm);
        }

        public virtual void removeMdDsTypeChangedListener( MdDsTypeChangedListener listener)
        {
            listenerList.removeListener(listener);
        }

        /// <summary>
        /// Writes the store's settings to p. With forWorkbench true, resolved values are written
        /// and the two startup options are forced to false. Otherwise the raw token text is
        /// written, and the store is marked clean afterwards. The third argument of each add is
        /// that key's default; for the database name it is the name derived from the URL, or
        /// "valvirel" for a VDS store.
        /// </summary>
        public virtual void save(PropertySaver p, bool forWorkbench, bool verbose)
        {
            string url = this.getUrl();
            string nameFromURL = null;
            string driverFromURL = null;
            if (url != null)
            {
                nameFromURL = SqlDriver.getNameFromURL(url);
                driverFromURL = SqlDriver.getDriverFromURL(url);
            }
            // A VDS store writes none of the driver, SQL, batching, prepared-statement-pool,
            // name-generator or migration keys.
            bool vds = this.isVds();
            if (!vds)
            {
                p.add("Telerik.OpenAccess.RT.option.ConnectionDriverName", forWorkbench ? this.getDriver() : this.getDriverT(), driverFromURL);
                p.add("valvirel.initSql", forWorkbench ? this.getInitSQL() : this.getInitSQLT());
                p.add("valvirel.validateSql", forWorkbench ? this.getValidateSQL() : this.getValidateSQLT());
                p.add("valvirel.StatementBatchingEnabled", jdbcStatementBatchingEnabled, true);
                p.add("valvirel.jdbcDisablePsCache", jdbcDisablePsPool, false);
                p.add("valvirel.jdbcNamegen", jdbcNameGenerator, jdbcNameGeneratorProps.getValues(), jdbcNameGeneratorProps.getDefaultValues());
                p.add("valvirel.jdbcMigration", null, jdbcMigrationControlProps.getValues(), jdbcMigrationControlProps.getDefaultValues());
            }
            p.add("Telerik.OpenAccess.RT.option.ConnectionUserName", forWorkbench ? this.getUser() : this.getUserT());
            p.add("Telerik.OpenAccess.RT.option.ConnectionPassword", forWorkbench ? this.getPassword() : this.getPasswordT());
            p.add("Telerik.OpenAccess.RT.option.ConnectionURL", forWorkbench ? url : this.getUrlT());
            p.add("valvirel.properties", forWorkbench ? this.getPropertiesEncoded() : this.getPropertiesTEncoded());
            p.add("valvirel.db", forWorkbench ? this.getDb() : this.getDbT(), vds ? "valvirel" : nameFromURL);
            p.add("valvirel.maxActive", forWorkbench ? this.getMaxActive() : this.getMaxActiveT(), 10);
            p.add("valvirel.maxIdle", forWorkbench ? this.getMaxIdle() : this.getMaxIdleT(), 10);
            p.add("valvirel.minIdle", forWorkbench ? this.getMinIdle() : this.getMinIdleT(), 2);
            p.add("valvirel.reserved", forWorkbench ? this.getReserved() : this.getReservedT(), 1);
            // In workbench mode, waiting for a connection at startup and validating the mapping at
            // startup are written as false whatever the stored values are.
            p.add("valvirel.waitForConOnStartup", forWorkbench ? MDStatics.DOM_FALSE : this.waitForConOnStartupT, this.getBooleanString(false));
            p.add("valvirel.testOnAlloc", forWorkbench ? this.getTestOnAlloc() : this.testOnAllocT, this.getBooleanString(false));
            p.add("valvirel.testOnRelease", forWorkbench ? this.getTestOnRelease() : this.testOnReleaseT, this.getBooleanString(false));
            p.add("valvirel.testOnException", forWorkbench ? this.getTestOnException() : this.testOnExceptionT, this.getBooleanString(true));
            p.add("valvirel.testWhenIdle", forWorkbench ? this.getTestWhenIdle() : this.testWhenIdleT, true);
            // The default for mapping validation depends on the store kind: true for a VDS store,
            // false otherwise.
            p.add("valvirel.validateMappingOnStartup", forWorkbench ? MDStatics.DOM_FALSE : this.checkSchemaOnStartupT, this.getBooleanString(vds));
            p.add("valvirel.retryIntervalMs", forWorkbench ? this.getRetryIntervalMs() : this.retryIntervalMsT, 1000);
            p.add("valvirel.retryCount", forWorkbench ? this.getRetryCount() : this.retryCountT, 30);
            p.add("valvirel.psCacheMax", forWorkbench ? this.getPsCacheMax() : this.psCacheMaxT, 0);
            p.add("valvirel.testInterval", forWorkbench ? this.getTestInterval() : this.testIntervalT, 120);
            p.add("valvirel.conTimeout", forWorkbench ? this.getConTimeout() : this.conTimeoutT, 120);
            p.add("valvirel.maxConAge", forWorkbench ? this.getMaxConAge() : this.maxConAgeT, 1000);
            // Isolation level, the extensions and the managed-collection flags come from their raw
            // fields in both modes, without token resolution.
            p.add("valvirel.isolationLevel", this.isolationLevel, "READ_COMMITTED");
            p.add("valvirel.blockWhenFull", forWorkbench ? this.getBlockWhenFull() : this.blockWhenFullT, true);
            // Each extension key is this prefix plus the extension's key string; the private save
            // overloads build that key. The defaults match what the ...Str getters return for a
            // null field.
            string prefix = "valvirel.ext.";
            this.save(p, prefix, MDStatics.OPTIMISTIC_LOCKING_EXT, this.jdbcOptimisticLocking, MDStatics.DOM_VERSION);
            this.save(p, prefix, 3, this.readOnly, MDStatics.DOM_FALSE);
            this.save(p, prefix, MDStatics.CACHE_STRATEGY_EXT, this.cacheStrategy, "yes");
            this.save(p, prefix, MDStatics.JDBC_INH_EXT, this.jdbcInheritance, "flat");
            this.save(p, prefix, MDStatics.JDBC_CLASS_ID_EXT, this.jdbcClassId, "{hash}");

            this.save(p, prefix, MDStatics.KEY_GENERATOR_EXT, this.jdbcKeyGenerator, this.jdbcKeyGeneratorProps.getValues(), this.jdbcKeyGeneratorProps.getDefaultValues());
            this.save(p, prefix, MDStatics.JDBC_CREATE_TABLE_EXT, this.jdbcDoNotCreateTable, MDStatics.DOM_FALSE);
            this.save(p, prefix, MDStatics.REFS_IN_DEFAULT_FETCH_GROUP_EXT, this.refsInDefaultFetchGroup, MDStatics.DOM_TRUE);
            this.save(p, prefix, 14, this.createOIDAtMakePersistent, null);
            p.add("valvirel.managedOneToMany", this.managedOneToMany, false);
            p.add("valvirel.managedManyToMany", this.managedManyToMany, false);
            // Only a non-workbench save clears the dirty flag; a workbench save leaves it
            // unchanged.
            if (!forWorkbench)
            {
                setDirty(false);
            }
        }

        /// <summary>
        /// Builds the extension key from the prefix and the code. The second overload also writes a
        /// class name together with its property values and defaults.
        /// </summary>
        private void save(PropertySaver p, string prefix, int ext, string value, string def)
        {
            p.add(prefix + DataObjectsExtension.toKeyString(ext), value, def);
        }

        private void save(PropertySaver p, string prefix, int ext, string cname, Hashtable props, IDictionary defaults)
        {
            p.add(prefix + DataObjectsExtension.toKeyString(ext), cname, props, defaults);
        }

        /// <summary>
        /// Reads the settings back from p. A missing value becomes null, with these exceptions: the
        /// driver falls back to the URL-derived name, and the four pool sizes fall back to 10, 10,
        /// 2 and 1. The setters used for the first fields mark the store dirty and re-derive its
        /// type, so the final setDirty(false) leaves the freshly loaded store clean.
        /// </summary>
        public virtual void load(PropertySet p)
        {
            string url = getProperty(p, "Telerik.OpenAccess.RT.option.ConnectionURL");
            this.setUrlT(url);
            // The URL has to be read first, because the driver fallback is derived from it.
            string driverFromURL = SqlDriver.getDriverFromURL(url);
            this.setDriverT(getProperty(p, "Telerik.OpenAccess.RT.option.ConnectionDriverName", driverFromURL));
            this.setUserT(getProperty(p, "Telerik.OpenAccess.RT.option.ConnectionUserName"));
            this.setPasswordT(getProperty(p, "Telerik.OpenAccess.RT.option.ConnectionPassword"));
            this.setPropertiesT(getProperty(p, "valvirel.properties"));
            this.setMaxActiveT(getProperty(p, "valvirel.maxActive", 10.ToString()));
            this.setMaxIdleT(getProperty(p, "valvirel.maxIdle", 10.ToString()));
            this.setMinIdleT(getProperty(p, "valvirel.minIdle", 2.ToString()));
            this.setReservedT(getProperty(p, "valvirel.reserved", 1.ToString()));
            this.initSQLT = getProperty(p, "valvirel.initSql");
            this.waitForConOnStartupT = getProperty(p, "valvirel.waitForConOnStartup");
            this.validateSQLT = getProperty(p, "valvirel.validateSql");
            this.testOnAllocT = getProperty(p, "valvirel.testOnAlloc");
            this.testOnReleaseT = getProperty(p, "valvirel.testOnRelease");
            this.testOnExceptionT = getProperty(p, "valvirel.testOnException");
            this.testWhenIdleT = getProperty(p, "valvirel.testWhenIdle");
            this.checkSchemaOnStartupT = getProperty(p, "valvirel.validateMappingOnStartup");
            this.retryIntervalMsT = getProperty(p, "valvirel.retryIntervalMs");
            this.retryCountT = getProperty(p, "valvirel.retryCount");
            this.psCacheMaxT = getProperty(p, "valvirel.psCacheMax");
            this.testIntervalT = getProperty(p, "valvirel.testInterval");
            this.conTimeoutT = getProperty(p, "valvirel.conTimeout");
            this.maxConAgeT = getProperty(p, "valvirel.maxConAge");
            this.blockWhenFullT = getProperty(p, "valvirel.blockWhenFull");
            this.isolationLevel = getProperty(p, "valvirel.isolationLevel");
            this.jdbcStatementBatchingEnabled = getProperty(p, "valvirel.StatementBatchingEnabled");
            this.jdbcDisablePsPool = getProperty(p, "valvirel.jdbcDisablePsCache");
            string prefix = "valvirel.ext.";
            this.jdbcOptimisticLocking = this.getPrefix(p, prefix, MDStatics.OPTIMISTIC_LOCKING_EXT);
            this.readOnly = this.getPrefix(p, prefix, 3);
            this.cacheStrategy = this.getPrefix(p, prefix, MDStatics.CACHE_STRATEGY_EXT);
            this.jdbcInheritance = this.getPrefix(p, prefix, MDStatics.JDBC_INH_EXT);
            this.jdbcClassId = this.getPrefix(p, prefix, MDStatics.JDBC_CLASS_ID_EXT);
            // When the class-id extension is absent, the jdbc-inheritance-no-classid key is
            // checked instead. If it is true the "{no}" sentinel is stored; otherwise the field
            // stays null and the "{hash}" default applies.
            if (this.jdbcClassId == null)
            {
                string noClassId = getProperty(p, prefix + "jdbc-inheritance-no-classid");
                if (MDStatics.DOM_TRUE.Equals(noClassId))
                {
                    this.jdbcClassId = "{no}";
                }
            }
            this.jdbcDoNotCreateTable = this.getPrefix(p, prefix, MDStatics.JDBC_CREATE_TABLE_EXT);
            this.refsInDefaultFetchGroup = this.getPrefix(p, prefix, MDStatics.REFS_IN_DEFAULT_FETCH_GROUP_EXT);
            this.createOIDAtMakePersistent = this.getPrefix(p, prefix, 14);
            this.managedOneToMany = getProperty(p, "valvirel.managedOneToMany");
            this.managedManyToMany = getProperty(p, "valvirel.managedManyToMany");
            // Generator names are read together with their sub-properties into the property sets.
            // For migration only the property values are kept, since no class name is stored for
            // it.
            this.jdbcKeyGenerator = this.getClassAndProps(p, prefix, MDStatics.KEY_GENERATOR_EXT, this.jdbcKeyGeneratorProps);
            this.jdbcNameGenerator = this.getClassAndProps(p, "valvirel.jdbcNamegen", this.jdbcNameGeneratorProps);
            this.getClassAndProps(p, "valvirel.jdbcMigration", this.jdbcMigrationControlProps);
            this.setDirty(false);
        }

        private string getBooleanString(bool b)
        {
            if (!b)
            {
                return MDStatics.DOM_FALSE;
            }
            return MDStatics.DOM_TRUE;
        }

        private string getClassAndProps( PropertySet p, string prefix, int ext, MdPropertySet props)
        {
            return this.getClassAndProps(p, prefix + DataObjectsExtension.toKeyString(ext), props);
        }

        /// <summary>
        /// Clears props, then for each key in the set's defaults reads property.key from p and
        /// stores it when present, so only known keys are loaded. For example, with property
        /// "valvirel.jdbcNamegen" and a default key k, the value of "valvirel.jdbcNamegen.k" is
        /// copied. The method returns the class name, or null when it is absent or empty.
        /// </summary>
        private string getClassAndProps( PropertySet p, string property, MdPropertySet props)
        {
            props.clear();
            string className = getProperty(p, property);
            Hashtable values = props.getValues();
            IEnumerator enumerator = props.getDefaultValues().Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                object po = enumerator.Current;
                string subValue = getProperty(p, property + "." + po);
                if (subValue != null)
                {
                    values[po] = subValue;
                }
            }
            if (!MdUtils.isStringNotEmpty(className))
            {
                return null;
            }
            return className;
        }

        /// <summary>
        /// Returns def only when the key is absent; a key that is present with a non-string value
        /// yields null through the as cast.
        /// </summary>
        private static string getProperty(PropertySet p, string key, string def)
        {
            if (p.ContainsKey(key))
            {
                return (p[key] as string);
            }
            return def;
        }

        private static string getProperty(PropertySet p, string key)
        {
            return getProperty(p, key, null);
        }

        /// <summary>
        /// Parses a type name into a JDBC type code. It uses 0 for "no usable type" when the text
        /// is null or RelationalTypes.parse rejects it with ArgumentException; the column-default
        /// methods treat 0 that way.
        /// </summary>
        private int toJdbcType( string s)
        {
            if (s == null)
            {
                return 0;
            }
            try
            {
                return RelationalTypes.parse(s);
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        private string getPrefix(PropertySet p, string prefix, int ext)
        {
            return getProperty(p, prefix + DataObjectsExtension.toKeyString(ext));
        }

        /// <summary>
        /// All token resolution is delegated to the project.
        /// </summary>
        private string resolveToken( string s)
        {
            return project.resolveToken(s);
        }

        public virtual void validate()
        {
            if ((this.name == null) || (this.name.Length == 0))
            {
                throw new MdVetoException("You must capture the name of the data store");
            }
        }

        public virtual bool isDirty()
        {
            return this.dirty;
        }

        /// <summary>
        /// Raises a project change event only when the flag actually changes, so further setters on
        /// an already dirty store fire nothing more.
        /// </summary>
        public virtual void setDirty( bool dirty)
        {
            if (this.dirty != dirty)
            {
                this.dirty = dirty;
                this.fireMdChangeEvent(this.project, this);
            }
        }

        public virtual void setName( string name)
        {
            if (this.name.Equals(name) == false)
            {
                this.name = name;
                this.setDirty(true);
            }
        }

        public virtual int getType()
        {
            return this.type;
        }

        /// <summary>
        /// The new type is stored before anyone is notified, so listeners already see it. The store
        /// is marked dirty and the type-changed event fired only when the value really changes.
        /// </summary>
        public virtual void setType( int type)
        {
            int oldType = this.type;
            this.type = type;
            if (oldType != type)
            {
                this.setDirty(true);
                this.fireDataStoreTypeChanged(oldType, type);
            }
        }

        public virtual string getDb()
        {
            return this.resolveToken(this.dbT);
        }

        public virtual string getDbT()
        {
            return this.dbT;
        }

        /// <summary>
        /// After storing the name and re-deriving the type, the SQL driver is rebuilt only when no
        /// database is selected. updateSqlDriver takes selectedDB in preference to getDb, so a
        /// change to the name alone would not alter the chosen DBMS.
        /// </summary>
        public virtual void setDbT( string dbT)
        {
            this.dbT = dbT;
            this.setDirty(true);
            this.checkDBType();
            if (this.selectedDB == null)
            {
                this.updateSqlDriver();
            }
        }

        /// <summary>
        /// Ends by setting the store type to 1 through setType. The first call after construction
        /// therefore moves the type from 0 and raises the type-changed event, and later calls
        /// change nothing.
        /// </summary>
        private void checkDBType()
        {
            string db = this.getDb();
            if (!MdUtils.isStringNotEmpty(db))
            {
                string url = this.getUrl();
                db = SqlDriver.getNameFromURL(url);
            }
            this.setType(1);
        }

        public virtual string getUrl()
        {
            return this.resolveToken(this.urlT);
        }

        public virtual string getUrlT()
        {
            return this.urlT;
        }

        public virtual void setUrlT( string urlT)
        {
            this.urlT = urlT;
            this.setDirty(true);
            this.checkDBType();
        }

        public virtual string getDriver()
        {
            return this.resolveToken(this.driverT);
        }

        public virtual string getDriverT()
        {
            return this.driverT;
        }

        public virtual void setDriverT( string driverT)
        {
            this.driverT = driverT;
            this.setDirty(true);
        }

        public virtual string getUser()
        {
            return this.resolveToken(this.userT);
        }


        public virtual string getUserT()
        {
            return this.userT;
        }

        public virtual void setUserT( string userT)
        {
            this.userT = userT;
            this.setDirty(true);
        }

        public virtual string getPassword()
        {
            return this.resolveToken(this.passwordT);
        }

        public virtual string getPasswordT()
        {
            return this.passwordT;
        }

        public virtual void setPasswordT( string passwordT)
        {
            this.passwordT = passwordT;
            this.setDirty(true);
        }

        /// <summary>
        /// The raw text stores properties separated by ';'; this getter resolves tokens and puts
        /// one property per line, so "a=1;b=2" becomes "a=1" and "b=2" on separate lines.
        /// getPropertiesT does the same without resolving, and returns "" for null.
        /// </summary>
        public virtual string getProperties()
        {
            if (this.propertiesT == null)
            {
                return null;
            }
            return this.resolveToken(this.propertiesT).Replace(';', '\n');
        }

        public virtual string getPropertiesT()
        {
            if (this.propertiesT != null)
            {
                return this.propertiesT.Replace(';', '\n');
            }
            return "";
        }

        public virtual void setPropertiesT( string propertiesT)
        {
            if (propertiesT == null)
            {
                this.propertiesT = null;
            }
            else
            {
                this.propertiesT = propertiesT.Replace('\n', ';');
            }
        }

        public virtual string getPropertiesEncoded()
        {
            return this.resolveToken(this.propertiesT);
        }

        public virtual string getPropertiesTEncoded()
        {
            return this.propertiesT;
        }

        /// <summary>
        /// Takes the stored ';' form unchanged, but turns null into an empty string, unlike
        /// setPropertiesT, which keeps null.
        /// </summary>
        public virtual void setPropertiesTEncoded( string propertiesT)
        {
            if (propertiesT == null)
            {
                propertiesT = "";
            }
            this.propertiesT = propertiesT;
        }

        public virtual string getMaxActiveT()
        {
            return this.maxActiveT;
        }

        public virtual void setMaxActiveT( string maxActiveT)
        {
            this.maxActiveT = maxActiveT;
            this.setDirty(true);
        }

        public virtual string getMaxIdleT()
        {
            return this.maxIdleT;
        }

        public virtual void setMaxIdleT( string maxIdleT)
        {
            this.maxIdleT = maxIdleT;
            this.setDirty(true);
        }


        /// <summary>
        /// Options edited through MdValue come back as a fresh wrapper holding the raw text and its
        /// default text. The matching setter copies the wrapper's text back into the field and
        /// marks the store dirty.
        /// </summary>
        public virtual MdValue getMaxConAgeT()
        {
            MdValue v = new MdValue(this.maxConAgeT);
            v.setDefText(1000.ToString());

            return v;
        }

        public virtual void setMaxConAgeT( MdValue v)
        {
            this.maxConAgeT = v.getText();
            this.setDirty(true);
        }

        public virtual string getMinIdleT()
        {
            return this.minIdleT;
        }

        public virtual void setMinIdleT( string minIdleT)
        {
            this.minIdleT = minIdleT;
            this.setDirty(true);
        }

        public virtual string getReserved()
        {
            return this.resolveToken(this.reservedT);
        }

        public virtual string getReservedT()
        {
            return this.reservedT;
        }

        public virtual void setReservedT( string reservedT)
        {
            this.reservedT = reservedT;
            this.setDirty(true);
        }

        public virtual string getInitSQL()
        {
            return this.resolveToken(this.initSQLT);
        }

        public virtual string getInitSQLT()
        {
            return this.initSQLT;
        }

        public virtual void setInitSQLT( string initSQLT)
        {
            this.initSQLT = initSQLT;
            this.setDirty(true);
        }

        public virtual string getValidateSQL()
        {
            return this.resolveToken(this.validateSQLT);
        }

        public virtual string getValidateSQLT()
        {
            return this.validateSQLT;
        }

        public virtual void setValidateSQLT( string validateSQLT)
        {
            this.validateSQLT = validateSQLT;
            this.setDirty(true);
        }

        public virtual string getWaitForConOnStartup()
        {
            return this.resolveToken(this.waitForConOnStartupT);
        }

        /// <summary>
        /// For the boolean checks, the string getter resolves tokens, and the T getter wraps the
        /// raw text with its default. The default is false for waiting on startup, testing on
        /// allocation, testing on release and the schema check, and true for testing on exception,
        /// testing when idle and blocking when full.
        /// </summary>
        public virtual MdValue getWaitForConOnStartupT()
        {
            return this.createBoolMdValue(this.waitForConOnStartupT, MDStatics.DOM_FALSE);
        }

        public virtual void setWaitForConOnStartupT( MdValue v)
        {
            this.waitForConOnStartupT = v.getText();
            this.setDirty(true);
        }

        public virtual string getTestOnAlloc()
        {
            return this.resolveToken(this.testOnAllocT);
        }

        public virtual MdValue getTestOnAllocT()
        {
            return this.createBoolMdValue(this.testOnAllocT, MDStatics.DOM_FALSE);
        }

        public virtual void setTestOnAllocT( MdValue v)
        {
            this.testOnAllocT = v.getText();
            this.setDirty(true);
        }

        public virtual string getTestOnRelease()
        {
            return this.resolveToken(this.testOnReleaseT);
        }

        public virtual MdValue getTestOnReleaseT()
        {
            return this.createBoolMdValue(this.testOnReleaseT, MDStatics.DOM_FALSE);
        }

        public virtual string getCheckSchemaOnStartup()
        {
            return this.resolveToken(this.checkSchemaOnStartupT);
        }

        public virtual MdValue getCheckSchemaOnStartupT()
        {
            return this.createBoolMdValue(this.checkSchemaOnStartupT, MDStatics.DOM_FALSE);
        }

        public virtual void setTestOnReleaseT( MdValue v)
        {
            this.testOnReleaseT = v.getText();
            this.setDirty(true);
        }
	
        public virtual void setCheckSchemaOnStartupT( MdValue v)
        {
            this.checkSchemaOnStartupT = v.getText();
            this.setDirty(true);
        }

        public virtual string getTestOnException()
        {
            return this.resolveToken(this.testOnExceptionT);
        }

        public virtual MdValue getTestOnExceptionT()
        {
            return this.createBoolMdValue(this.testOnExceptionT, MDStatics.DOM_TRUE);
        }

        public virtual void setTestOnExceptionT( MdValue v)
        {
            this.testOnExceptionT = v.getText();
            this.setDirty(true);
        }

        public virtual string getTestWhenIdle()
        {
            return this.resolveToken(testWhenIdleT);
        }

        public virtual MdValue getTestWhenIdleT()
        {
            return this.createBoolMdValue(testWhenIdleT, MDStatics.DOM_TRUE);
        }

        public virtual void setTestWhenIdleT( MdValue v)
        {
            testWhenIdleT = v.getText();
            setDirty(true);
        }

        public virtual string getBlockWhenFull()
        {
            return this.resolveToken(blockWhenFullT);            
        }

        public virtual MdValue getBlockWhenFullT()
        {
            return this.createBoolMdValue(this.blockWhenFullT, MDStatics.DOM_TRUE);
        }

        public virtual void setBlockWhenFullT( MdValue v)
        {
            this.blockWhenFullT = v.getText();
            this.setDirty(true);
        }

        public virtual string getRetryIntervalMs()
        {
            return this.resolveToken(this.retryIntervalMsT);
        }

        public virtual MdValue getRetryIntervalMsT()
        {
            MdValue v = new MdValue(this.retryIntervalMsT);
            v.setDefText("1000");
            return v;
        }

        public virtual void setRetryIntervalMsT( MdValue v)
        {
            this.retryIntervalMsT = v.getText();
            this.setDirty(true);
        }

        public virtual string getRetryCount()
        {
            return this.resolveToken(this.retryCountT);
        }

        public virtual MdValue getRetryCountT()
        {
            MdValue v = new MdValue(this.retryCountT);
            v.setDefText("10");
            return v;
        }

        public virtual void setRetryCountT( MdValue v)
        {
            this.retryCountT = v.getText();
            this.setDirty(true);
        }

        public virtual string getPsCacheMax()
        {
            return this.resolveToken(this.psCacheMaxT);
        }

        public virtual string getPsCacheMaxT()
        {
            return this.psCacheMaxT;
        }

        public virtual void setPsCacheMaxT( string psCacheMaxT)
        {
            this.psCacheMaxT = psCacheMaxT;
            this.setDirty(true);
        }

        public virtual string getTestInterval()
        {
            return this.resolveToken(this.testIntervalT);
        }

        public virtual MdValue getTestIntervalT()
        {
            MdValue v = new MdValue(this.testIntervalT);
            v.setDefText("120");
            return v;
        }

        public virtual void setTestIntervalT( MdValue v)
        {
            this.testIntervalT = v.getText();
            this.setDirty(true);
        }

        public virtual string getConTimeout()
        {
            return this.resolveToken(this.conTimeoutT);
        }

        public virtual MdValue getConTimeoutT()
        {
            MdValue v = new MdValue(this.conTimeoutT);
            v.setDefText("120");
            return v;
        }

        public virtual void setConTimeoutT( MdValue v)
        {
            this.conTimeoutT = v.getText();
            this.setDirty(true);
        }

        /// <summary>
        /// The Str getters return the stored text, or for null the same default the editor shows
        /// and save passes. The defaults are DOM_VERSION for locking, false for read-only, "yes"
        /// for cache strategy and "flat" for inheritance.
        /// </summary>
        public virtual string getJdbcOptimisticLockingStr()
        {
            if (this.jdbcOptimisticLocking == null)
            {
                return MDStatics.DOM_VERSION;
            }
            return this.jdbcOptimisticLocking;
        }

        public virtual MdValue getJdbcOptimisticLocking()
        {
            MdValue v = new MdValue(this.jdbcOptimisticLocking);
            v.setPickList(PickLists.JDBC_OPTIMISTIC_LOCKING);
            v.setDefText(MDStatics.DOM_VERSION);

            return v;
        }

        public virtual void setJdbcOptimisticLocking( MdValue v)
        {
            this.jdbcOptimisticLocking = v.getText();
        }

        public virtual MdValue getIsolationLevel()
        {
            MdValue v = new MdValue(isolationLevel);
            v.setPickList(PickLists.ISOLATION_LEVEL);
            v.setDefText("READ_COMMITTED");

            return v;
        }

        public virtual void setIsolationLevel( MdValue v)
        {
            this.isolationLevel = v.getText();
        }


        public virtual string getReadOnlyStr()
        {
            if (this.readOnly == null)
            {
                return MDStatics.DOM_FALSE;
            }
            return this.readOnly;
        }

        public virtual MdValue getReadOnly()
        {
            MdValue v = new MdValue(this.readOnly);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);

            return v;
        }

        public virtual void setReadOnly( MdValue v)
        {
            this.readOnly = v.getText();
        }

        public virtual string getCacheStrategyStr()
        {
            if (this.cacheStrategy == null)
            {
                return "yes";
            }
            return this.cacheStrategy;
        }

        public virtual MdValue getCacheStrategy()
        {
            MdValue v = new MdValue(this.cacheStrategy);
            v.setPickList(PickLists.CACHE_STRATEGY);
            v.setDefText("yes");

            return v;
        }

        public virtual void setCacheStrategy( MdValue v)
        {
            this.cacheStrategy = v.getText();
        }

        public virtual string getJdbcInheritanceStr()
        {
            if (this.jdbcInheritance == null)
            {
                return "flat";
            }
            return this.jdbcInheritance;
        }

        public virtual MdValue getJdbcInheritance()
        {
            MdValue v = new MdValue(this.jdbcInheritance);
            v.setPickList(PickLists.JDBC_INHERITANCE);
            v.setDefText("flat");

            return v;
        }

        public virtual void setJdbcInheritance( MdValue v)
        {
            this.jdbcInheritance = v.getText();
        }

        public virtual void setJdbcClassId( MdValue v)
        {
            this.jdbcClassId = v.getText();
        }

        /// <summary>
        /// Null falls back to HIGHLOW, matching the factory createJdbcKeyGeneratorFactory picks for
        /// a null name.
        /// </summary>
        public virtual string getJdbcKeyGeneratorStr()
        {
            if (this.jdbcKeyGenerator == null)
            {
                return "HIGHLOW";
            }
            return this.jdbcKeyGenerator;
        }

        public virtual MdValue getJdbcKeyGenerator()
        {
            MdValue v = new MdValue(this.jdbcKeyGenerator);
            v.setPickList(PickLists.JDBC_KEY_GENERATOR);
            v.setDefText("HIGHLOW");
            v.setOnlyFromPickList(false);
            return v;
        }

        /// <summary>
        /// The property set is rebound right away. An unlisted name leaves the field changed but
        /// throws NotSupportedException from the factory lookup.
        /// </summary>
        public virtual void setJdbcKeyGenerator( MdValue v)
        {
            this.jdbcKeyGenerator = v.getText();
            this.createJdbcKeyGenerator();
        }

        /// <summary>
        /// The value is flagged invalid whenever no name generator bean is bound to the property
        /// set.
        /// </summary>
        public virtual MdValue getJdbcNameGenerator()
        {
            MdClassNameValue v = new MdClassNameValue(this.jdbcNameGenerator);
            v.setOnlyFromPickList(false);
            v.setDefText(typeof(DefaultRelationalNameGenerator).FullName);
            v.setInvalid(this.jdbcNameGeneratorProps.getBean() == null);
            return v;
        }

        public virtual void setJdbcNameGenerator( MdValue v)
        {
            this.jdbcNameGenerator = v.getText();
            this.createJdbcNameGenerator();
        }

        public virtual string getJdbcDoNotCreateTableStr()
        {
            if (this.jdbcDoNotCreateTable == null)
            {
                return MDStatics.DOM_FALSE;
            }
            return this.jdbcDoNotCreateTable;
        }

        public virtual MdValue getJdbcDoNotCreateTable()
        {
            MdValue v = new MdValue(this.jdbcDoNotCreateTable);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);

            return v;
        }

        public virtual void setJdbcDoNotCreateTable( MdValue v)
        {
            this.jdbcDoNotCreateTable = v.getText();
        }

        public virtual string getRefsInDefaultFetchGroupStr()
        {
            if (this.refsInDefaultFetchGroup == null)
            {
                return MDStatics.DOM_TRUE;
            }
            return this.refsInDefaultFetchGroup;
        }

        /// <summary>
        /// Null counts as true; otherwise only text equal to DOM_TRUE is true.
        /// </summary>
        public virtual bool getRefsInDefaultFetchGroupBoolean()
        {
            if (this.refsInDefaultFetchGroup == null)
            {
                return true;
            }
            return this.refsInDefaultFetchGroup.Equals(MDStatics.DOM_TRUE);
        }

        public virtual MdValue getRefsInDefaultFetchGroup()
        {
            MdValue v = new MdValue(this.refsInDefaultFetchGroup);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_TRUE);

            return v;
        }

        public virtual void setRefsInDefaultFetchGroup( MdValue v)
        {
            this.refsInDefaultFetchGroup = v.getText();
        }

        /// <summary>
        /// False for null or any text other than DOM_TRUE.
        /// </summary>
        public virtual bool getManagedOneToManyBool()
        {
            return ((this.managedOneToMany != null) && MDStatics.DOM_TRUE.Equals(this.managedOneToMany));
        }

        public virtual MdValue getManagedOneToMany()
        {
            MdValue v = new MdValue(this.managedOneToMany);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_TRUE);

            return v;
        }

        public virtual void setManagedOneToMany( MdValue v)
        {
            this.managedOneToMany = v.getText();
        }

        public virtual bool getManagedManyToManyBool()
        {
            return MDStatics.DOM_TRUE.Equals(this.managedManyToMany);
        }

        public virtual MdValue getManagedManyToMany()
        {
            MdValue v = new MdValue(this.managedManyToMany);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);

            return v;
        }

        public virtual void setManagedManyToMany( MdValue v)
        {
            this.managedManyToMany = v.getText();
        }

        public virtual MdValue getJdbcDisableStatementBatching()
        {
            MdValue v = new MdValue(this.jdbcStatementBatchingEnabled);
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);

            return v;
        }

        public virtual void setJdbcDisableStatementBatching( MdValue v)
        {
            this.jdbcStatementBatchingEnabled = v.getText();
        }

        public virtual void setJdbcDisablePsPool( MdValue v)
        {
            this.jdbcDisablePsPool = v.getText();
        }

        public virtual string getSelectedDBImp()
        {
            return this.selectedDB;
        }

        public virtual MdValue getSelectedDB()
        {
            MdValue v = new MdValue(this.selectedDB);
            v.setPickList(PickLists.DB);
            v.setDefText("all");

            return v;
        }

        /// <summary>
        /// An unchanged value returns at once: both null, or equal text. Otherwise the type is
        /// re-derived and the SQL driver rebuilt for the new database, which may be null.
        /// </summary>
        public virtual void setSelectedDB( MdValue v)
        {
            string text = v.getText();
            if ((text == null) && this.selectedDB == null)
            {
                return;
            }
            if (((text != null) && (this.selectedDB != null)) && text.Equals(this.selectedDB))
            {
                return;
            }
            this.selectedDB = text;
            this.checkDBType();
            this.updateSqlDriver();
            // Walks the classes from the end and tells each one the new selected database.
            for (int i = this.classes.Count - 1; i >= 0; i--)
            {
                MdClass mdClass = (MdClass)this.classes[i];
                mdClass.selectedDBChanged(this.selectedDB);
            }
        }

        /// <summary>
        /// Appends each class's field list in class order, so fields reflects the classes as last
        /// set by syncClassesAndFields.
        /// </summary>
        public virtual void syncFields()
        {
            this.fields.Clear();
            int classCount = this.classes.Count;
            for (int i = 0; i < classCount; i++)
            {
                MdClass mdClass = (MdClass)this.classes[i];
                ICollection list = mdClass.getFieldList();
                this.fields.AddRange(list);
            }
        }

        public virtual void tokenPropsChanged()
        {
            this.checkDBType();
            if (this.selectedDB == null)
            {
                this.updateSqlDriver();
            }
        }

        /// <summary>
        /// Replaces the class list with every class in the project, points each class at this store
        /// and sorts the list. It then rebuilds fields so the two lists stay consistent.
        /// </summary>
        private void syncClassesAndFields()
        {
            IList allClasses = this.project.getAllClasses();
            this.classes.Clear();
            int classCount = allClasses.Count;
            for (int i = 0; i < classCount; i++)
            {
                MdClass item = (MdClass)allClasses[i];
                item.setMdDataStore(this);
                this.classes.Add(item);
            }
            this.classes.Sort();
            this.syncFields();
        }

        /// <summary>
        /// Registers as a store type each mapped type whose class loads, whose mapping is enabled
        /// and which is not already persistent; other types are skipped. It works from the current
        /// display list.
        /// </summary>
        public virtual void registerExtendedTypes(MetaDataUtils mdutils)
        {
            int count = this.javaTypeMappings.Count;
            for (int i = 0; i < count; i++)
            {
                MdRelationalDotnetTypeMapping mapping = (MdRelationalDotnetTypeMapping)this.javaTypeMappings[i];
                string javaType = mapping.getJavaType();
                CMWClass cls = this.project.loadClass(javaType);
                if ((cls != null) && mapping.getEnabledBool() && !mdutils.isPersistentType(cls, new Hashtable()))
                {
                    mdutils.registerStoreType(cls);
                }
            }
        }

        /// <summary>
        /// Sets column defaults from the mappings for the column's database, or for the selected
        /// database when the column names none. An explicit, parsable column type wins: that type
        /// code's mapping supplies SQL type, length, scale, nulls and converter, and only the JDBC
        /// type text comes from the CLR mapping. Without an explicit type, the CLR mapping supplies
        /// everything. A missing mapping clears the defaults; for example, a column with no type
        /// and no CLR mapping for (javaType, db) gets setDef(null).
        /// </summary>
        public virtual void updateColDefs( string javaType, MdColumn col)
        {
            string db = col.getDb();
            if (db == null)
            {
                db = this.selectedDB;
            }
            MdRelationalDotnetTypeMapping.Key key = new MdRelationalDotnetTypeMapping.Key(javaType, db);
            // Plain map lookups, unlike getJavaTypeMapping and getTypeMapping, create no entries,
            // so a missing key simply gives null.
            MdRelationalDotnetTypeMapping mapping = (MdRelationalDotnetTypeMapping)this.javaTypeMappingMap[key];
            int jdbcType = this.toJdbcType(col.getTypeStr());
            if (jdbcType != 0)
            {
                MdRelationalTypeMapping.Key typeKey = new MdRelationalTypeMapping.Key(jdbcType, db);
                MdRelationalTypeMapping typeMapping = (MdRelationalTypeMapping)this.typeMappingMap[typeKey];
                if (typeMapping != null)
                {
                    col.setDef(new MdColumn.SimpleDefaults(mapping == null ? null : mapping.getJdbcTypeStr(), typeMapping.getSqlTypeStr(), typeMapping.getLengthStr(), typeMapping.getScaleStr(), typeMapping.getNullsStr(), typeMapping.getConverterStr()));
                }
                else
                {
                    col.setDef(null);
                }
            }
            else if (mapping != null)
            {
                col.setDef(new MdColumn.SimpleDefaults(mapping.getJdbcTypeStr(), mapping.getSqlTypeStr(), mapping.getLengthStr(), mapping.getScaleStr(), mapping.getNullsStr(), mapping.getConverterStr()));
            }
            else
            {
                col.setDef(null);
            }
        }

        /// <summary>
        /// Works like updateColDefs, but the JDBC type text is the given defJdbcType and only the
        /// type-code mapping is consulted. A column type that is missing or unparsable, or has no
        /// mapping, clears the defaults.
        /// </summary>
        public virtual void updateColDefsJdbc( MdColumn col, string defJdbcType)
        {
            string db = col.getDb();
            if (db == null)
            {
                db = this.selectedDB;
            }
            int jdbcType = this.toJdbcType(col.getTypeStr());
            if (jdbcType != 0)
            {
                MdRelationalTypeMapping.Key key = new MdRelationalTypeMapping.Key(jdbcType, db);
                MdRelationalTypeMapping mapping = (MdRelationalTypeMapping)this.typeMappingMap[key];
                if (mapping != null)
                {
                    col.setDef(new MdColumn.SimpleDefaults(defJdbcType, mapping.getSqlTypeStr(), mapping.getLengthStr(), mapping.getScaleStr(), mapping.getNullsStr(), mapping.getConverterStr()));
                }
                else
                {
                    col.setDef(null);
                }
            }
            else
            {
                col.setDef(null);
            }
        }

        /// <summary>
        /// Clearing sqlDriver makes the check in updateSqlDriver pass, forcing a full rebuild even
        /// when the DBMS name is unchanged. The classes are then told of the selected database, and
        /// the key generator bean is recreated, with any failure logged.
        /// </summary>
        public virtual void updateForMiscChanges()
        {
            this.sqlDriver = null;
            this.checkDBType();
            this.updateSqlDriver();
            for (int i = this.classes.Count - 1; i >= 0; i--)
            {
                MdClass mdClass = (MdClass)this.classes[i];
                mdClass.selectedDBChanged(this.selectedDB);
            }
            try
            {
                this.createJdbcKeyGenerator();
            }
            catch (Exception exception)
            {
                this.project.getLogger().error(exception);
            }
        }

        /// <summary>
        /// Runs only for type 1, and rebuilds only when no driver exists or its name differs from
        /// the chosen DBMS (the selected database if set, otherwise getDb). The rebuild initialises
        /// a driver from the resolved URL and refills the sorted JDBC and CLR display lists. Any
        /// failure sets sqlDriver to null and is logged. The name generator and migration control
        /// are refreshed afterwards in either case.
        /// </summary>
        private void updateSqlDriver()
        {
            if (this.type == 1)
            {
                string dbms = (this.selectedDB == null) ? this.getDb() : this.selectedDB;
                if ((this.sqlDriver == null) || (this.sqlDriver.Name.Equals(dbms) == false))
                {
                    this.driverJavaTypeMappings = null;
                    this.typeMappings.Clear();
                    try
                    {
                        if (this.isVds())
                        {
                            return;
                        }
                        DBDriver dbDriver;
                        Connection connection;
                        this.sqlDriver = TeldaTor.Relational.sql.SqlDriver.InitializeFor(this.getUrl(), true, new PropertySet(), out dbDriver, out connection, default(ConnectionPoolType));
                        this.driverTypeMappings = sqlDriver.CreateOpenAccessTypeMapping();
                        try
                        {
                            foreach (RelationalTypeMapping mapping in this.driverTypeMappings.Values)
                            {
                                // getTypeMapping creates and stores an entry when none exists, so
                                // every driver type gains a map entry keyed by the selected
                                // database. The save methods skip such entries while they are
                                // empty.
                                MdRelationalTypeMapping item = this.getTypeMapping(mapping.JdbcType, this.selectedDB);
                                this.typeMappings.Add(item);
                            }
                        }
                        catch (Exception exception)
                        {
                            this.project.getLogger().error(exception);
                        }
                        this.typeMappings.Sort();
                        Dictionary<Class, RelationalJavaTypeMapping> dictionary = sqlDriver.CreateClrTypeMapping();
                        // The driver's CLR mappings are re-keyed by getKey strings so they can be
                        // looked up by type name; the new map is sized to twice the count plus
                        // one.
                        driverJavaTypeMappings = new Dictionary<string, RelationalJavaTypeMapping>(dictionary.Count * 2 + 1);
                        foreach (KeyValuePair<Class, RelationalJavaTypeMapping> keyValuePair in dictionary)
                            driverJavaTypeMappings[getKey(keyValuePair.Key)] = keyValuePair.Value;
                        this.javaTypeMappings.Clear();
                        try
                        {
                            foreach (string name in this.driverJavaTypeMappings.Keys)
                            {
                                this.javaTypeMappings.Add(this.getJavaTypeMapping(name, this.selectedDB));
                            }
                        }
                        catch (Exception exception)
                        {
                            this.project.getLogger().error(exception);
                        }
                        // Entries in javaTypeMappingMap for types the driver does not know are
                        // flagged custom and added to the display list. Only entries with no
                        // database, or with this DBMS, are added. The loop walks a copy of the key
                        // set.
                        foreach (MdRelationalDotnetTypeMapping.Key key in new SupportClass.HashSetSupport(this.javaTypeMappingMap.Keys))
                        {
                            if (!driverJavaTypeMappings.ContainsKey(key.getJavaType()))
                            {
                                string database = key.getDatabase();
                                if ((database == null) || database.Equals(dbms))
                                {
                                    MdRelationalDotnetTypeMapping item = (MdRelationalDotnetTypeMapping)this.javaTypeMappingMap[key];
                                    item.setCustom(true);
                                    this.javaTypeMappings.Add(item);
                                }
                            }
                        }
                        this.javaTypeMappings.Sort();
                    }
                    catch (Exception exception)
                    {
                        this.sqlDriver = null;
                        this.project.getLogger().error(exception);
                    }
                    // Runs after a failed rebuild as well; with sqlDriver then null,
                    // DefaultRelationalNameGenerator is bound again.
                    this.createJdbcNameGenerator();
                    this.createJdbcMigrationControlGenerator();
                }
            }
        }

        public virtual bool isVds()
        {
            return (this.type == 4);
        }

        public virtual bool isJDBC()
        {
            return (this.type == 1);
        }

        /// <summary>
        /// Opens a new connection through connect, has the current SQL driver prepare and run the
        /// plan query, and returns the plan text. It needs sqlDriver, which exists only after a
        /// successful updateSqlDriver.
        /// </summary>
        public virtual string getQueryPlan( object cl, string sql)
        {
            Connection conn = this.connect(cl);
            string javaString = null;
            try
            {
                string queryStatement = this.sqlDriver.prepareForGetQueryPlan(conn, sql);
                PreparedStatement st = conn.prepareStatement(queryStatement);
                javaString = this.sqlDriver.getQueryPlan(conn, st);
            }
            finally
            {
                // The nested finally closes the connection even when cleanupForGetQueryPlan
                // throws.
                try
                {
                    this.sqlDriver.cleanupForGetQueryPlan(conn);
                }
                finally
                {
                    conn.close(false);
                }
            }
            return javaString;
        }

        public virtual string getSqlDriverName()
        {
            if (this.sqlDriver != null)
            {
                return this.sqlDriver.Name;
            }
            return null;
        }

        public virtual IList getTypeMappings()
        {
            return this.typeMappings;
        }

        public virtual IList getJavaTypeMappings()
        {
            return this.javaTypeMappings;
        }

        public virtual IList getJdbcNameGeneratorPropsList()
        {
            return this.jdbcNameGeneratorProps.getPropertyList();
        }

        public virtual IList getJdbcKeyGeneratorPropsList()
        {
            return this.jdbcKeyGeneratorProps.getPropertyList();
        }

        public virtual IList getJdbcMigrationControlParamsPropsList()
        {
            return this.jdbcMigrationControlProps.getPropertyList();
        }

        /// <summary>
        /// With no driver built, a new empty list is returned in place of the known SQL types.
        /// </summary>
        public virtual IList getSQLTypeList()
        {
            if (this.sqlDriver != null)
            {
                return this.sqlDriver.GetKnownSQLTypes();
            }
            return new ArrayList();
        }

        public virtual IList getValidSCOFactoryList( CMWClass type)
        {
            if (type == null)
            {
                return null;
            }
            return OpenAccessSCOFactoryRegistry.getValidSCOFactoryList(type);
        }

        public virtual IList getScoMappings()
        {
            return this.scoMappings;
        }

        /// <summary>
        /// Looks up the factory name for a field type by the type's name, returning null for an
        /// unknown type or a null argument. A mapping with no explicit factory gets the registry's
        /// default for its class, which is loaded through the project.
        /// </summary>
        public virtual string getDefaultSCOFactory( CMWClass fieldType)
        {
            if (fieldType == null)
            {
                return null;
            }
            // The cache is filled only while it is empty, walking scoMappings from the end. After
            // that it is reused as is, so later edits to scoMappings are not reflected while it
            // holds entries.
            if (this.scoMappingsMap.Count == 0)
            {
                for (int i = this.scoMappings.Count - 1; i >= 0; i--)
                {
                    MdSCOMapping mapping = (MdSCOMapping)this.scoMappings[i];
                    string factoryClassNameStr = mapping.getFactoryClassNameStr();
                    if (factoryClassNameStr == null)
                    {
                        factoryClassNameStr = this.getOriginalDefaultSCOFactory(this.getProject().loadClass(mapping.getScoClassName()));
                    }
                    this.scoMappingsMap[mapping.getScoClassName()] = factoryClassNameStr;
                }
            }
            return (string)this.scoMappingsMap[fieldType.getName()];
        }

        public virtual string getOriginalDefaultSCOFactory( CMWClass type)
        {
            if (type == null)
            {
                return null;
            }
            return OpenAccessSCOFactoryRegistry.getDefaultMapping(type);
        }

        /// <summary>
        /// Replaces javaTypeMappingMap with entries read from valvirel.jdbcJavaType.0 through .99,
        /// skipping gaps; an entry with the same key as an earlier one replaces it. The display
        /// list is untouched, and updateSqlDriver builds it from this map.
        /// </summary>
        private void loadJavaTypeMappings( PropertySet p)
        {
            this.javaTypeMappingMap = new Hashtable();
            string attrs = null;
            int maxEntries = 100;
            for (int i = 0; i < maxEntries; i++)
            {
                attrs = getProperty(p, "valvirel.jdbcJavaType." + i);
                if (attrs != null)
                {
                    // Each entry is split on '|' when it contains one, otherwise on ','.
                    StringListParser parser = attrs.IndexOf('|') >= 0 ? new StringListParser(attrs, '|') : new StringListParser(attrs, ',');
                    MdRelationalDotnetTypeMapping mapping = new MdRelationalDotnetTypeMapping(this);
                    mapping.read(parser);
                    this.javaTypeMappingMap[mapping.getKey()] = mapping;
                }
            }
        }

        /// <summary>
        /// Uses the same scheme for type-code mappings under valvirel.jdbcType.0 through .99,
        /// replacing typeMappingMap.
        /// </summary>
        private void loadTypeMappings( PropertySet p)
        {
            this.typeMappingMap = new Hashtable();
            int maxEntries = 100;
            string attrs = null;
            for (int i = 0; i < maxEntries; i++)
            {
                attrs = getProperty(p, "valvirel.jdbcType." + i);
                if (attrs != null)
                {
                    StringListParser parser = attrs.IndexOf('|') >= 0 ? new StringListParser(attrs, '|') : new StringListParser(attrs, ',');
                    MdRelationalTypeMapping mapping = new MdRelationalTypeMapping(this);
                    mapping.read(parser);
                    this.typeMappingMap[mapping.getKey()] = mapping;
                }
            }
        }

        /// <summary>
        /// Type-code mappings are read before CLR mappings, and both maps are replaced wholesale.
        /// </summary>
        public virtual void loadMappings( PropertySet p)
        {
            this.loadTypeMappings(p);
            this.loadJavaTypeMappings(p);
        }

        /// <summary>
        /// Writes type-code, CLR and SCO mappings; the first two use the numbered line format that
        /// loadMappings reads.
        /// </summary>
        public virtual void saveMappings(PropertySaver p)
        {
            this.saveTypeMappings(p);
            this.saveJavaTypeMappings(p);
            this.saveSCOMappings(p);
        }

        /// <summary>
        /// Writes only non-empty mappings, sorted, numbered 0, 1, 2… without gaps whatever the map
        /// order; loadJavaTypeMappings reads back indices 0 to 99 only. One StringList is reset and
        /// reused for each line.
        /// </summary>
        private void saveJavaTypeMappings( PropertySaver p)
        {
            ArrayList list = new ArrayList();
            IEnumerator enumerator = this.javaTypeMappingMap.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MdRelationalDotnetTypeMapping current = (MdRelationalDotnetTypeMapping)enumerator.Current;
                if (!current.isEmpty())
                {
                    list.Add(current);
                }
            }
            list.Sort();
            int count = list.Count;
            if (count != 0)
            {
                StringList line = new StringList();
                for (int i = 0; i < count; i++)
                {
                    MdRelationalDotnetTypeMapping mapping = (MdRelationalDotnetTypeMapping)list[i];
                    line.reset();
                    mapping.write(line);
                    p.add("valvirel.jdbcJavaType." + i, line.ToString());
                }
            }
        }

        /// <summary>
        /// Writes only SCO mappings that have an explicit factory, as class name then factory name.
        /// The index advances only on a write, so skipped mappings leave no gap.
        /// </summary>
        private void saveSCOMappings( PropertySaver p)
        {
            int count = this.scoMappings.Count;
            int index = 0;
            for (int i = 0; i < count; i++)
            {
                MdSCOMapping mapping = (MdSCOMapping)this.scoMappings[i];
                if (mapping.getFactoryClassNameStr() != null)
                {
                    StringList list = new StringList();
                    list.append(mapping.getScoClassName());
                    list.append(mapping.getFactoryClassNameStr());
                    p.add("valvirel.scoFactoryMapping." + index, list.ToString());
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes both kinds of non-empty mapping into a single typeMap element under parentNode,
        /// in the parent's namespace: sorted type-code mappings first, then sorted CLR mappings.
        /// The element is created only when at least one mapping exists.
        /// </summary>
        public virtual void saveMappings( XmlNode parentNode)
        {
            ArrayList list = new ArrayList();
            IEnumerator enumerator = this.typeMappingMap.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MdRelationalTypeMapping current = (MdRelationalTypeMapping)enumerator.Current;
                if (!current.isEmpty())
                {
                    list.Add(current);
                }
            }
            list.Sort();
            int count = list.Count;
            XmlNode newChild = null;
            string namespaceURI = parentNode.NamespaceURI;
            if (count > 0)
            {
                newChild = parentNode.OwnerDocument.CreateElement("typeMap", namespaceURI);
                parentNode.AppendChild(newChild);
            }
            for (int i = 0; i < count; i++)
            {
                MdRelationalTypeMapping typeMapping = (MdRelationalTypeMapping)list[i];
                typeMapping.write(newChild);
            }
            list.Clear();
            IEnumerator javaEnumerator = this.javaTypeMappingMap.Values.GetEnumerator();
            while (javaEnumerator.MoveNext())
            {
                MdRelationalDotnetTypeMapping javaCurrent = (MdRelationalDotnetTypeMapping)javaEnumerator.Current;
                if (!javaCurrent.isEmpty())
                {
                    list.Add(javaCurrent);
                }
            }
            list.Sort();
            count = list.Count;
            if (count != 0)
            {
                if (newChild == null)
                {
                    newChild = parentNode.OwnerDocument.CreateElement("typeMap", namespaceURI);
                    parentNode.AppendChild(newChild);
                }
                for (int j = 0; j < count; j++)
                {
                    MdRelationalDotnetTypeMapping javaMapping = (MdRelationalDotnetTypeMapping)list[j];
                    javaMapping.write(newChild);
                }
            }
        }

        private void saveTypeMappings( PropertySaver p)
        {
            ArrayList list = new ArrayList();
            IEnumerator enumerator = this.typeMappingMap.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                MdRelationalTypeMapping current = (MdRelationalTypeMapping)enumerator.Current;
                if (!current.isEmpty())
                {
                    list.Add(current);
                }
            }
            list.Sort();
            int count = list.Count;
            if (count != 0)
            {
                StringList line = new StringList();
                for (int i = 0; i < count; i++)
                {
                    MdRelationalTypeMapping mapping = (MdRelationalTypeMapping)list[i];
                    line.reset();
                    mapping.write(line);
                    p.add("valvirel.jdbcType." + i, line.ToString());
                }
            }
        }

        /// <summary>
        /// Get-or-create: a (type, database) pair with no entry gets a new mapping holding those
        /// values. It is stored in the map before being returned, so repeated calls return the same
        /// object.
        /// </summary>
        public virtual MdRelationalDotnetTypeMapping getJavaTypeMapping( string javaType, string database)
        {
            MdRelationalDotnetTypeMapping.Key key = new MdRelationalDotnetTypeMapping.Key(javaType, database);
            MdRelationalDotnetTypeMapping mapping = (MdRelationalDotnetTypeMapping)this.javaTypeMappingMap[key];
            if (mapping == null)
            {
                mapping = new MdRelationalDotnetTypeMapping(this);
                mapping.setJavaType(javaType);
                mapping.setDatabase(database);
                this.javaTypeMappingMap[key] = mapping;
            }
            return mapping;
        }

        /// <summary>
        /// The same get-or-create for a type code; a null database forms its own key, separate from
        /// any named database.
        /// </summary>
        public virtual MdRelationalTypeMapping getTypeMapping( int jdbcType, string database)
        {
            MdRelationalTypeMapping.Key key = new MdRelationalTypeMapping.Key(jdbcType, database);
            MdRelationalTypeMapping mapping = (MdRelationalTypeMapping)this.typeMappingMap[key];
            if (mapping == null)
            {
                mapping = new MdRelationalTypeMapping(this);
                mapping.setJdbcType(jdbcType);
                mapping.setDatabase(database);
                this.typeMappingMap[key] = mapping;
            }
            return mapping;
        }

        /// <summary>
        /// Calls the delegate subscribers; fireDataStoreTypeChanged calls this before walking the
        /// listener list.
        /// </summary>
        protected virtual void OnMdDsTypeChanged( MdDsTypeChangedEvent eventParam)
        {
            if (dsTypeChangedDelegate != null)
            {
                dsTypeChangedDelegate(this, eventParam);
            }
        }

        /// <summary>
        /// Compiles the project metadata, then has the driver write the create script for all
        /// mapped tables to pout through the action's Fixes writer. No connection is passed.
        /// </summary>
        public virtual void generateCreateScript(StreamWriter pout, bool comments)
        {
            this.getProject().compileMetaData(false, false);
            RelationalStorageManagerFactory jdbcStorageManagerFactory = this.getProject().getJdbcStorageManagerFactory();
            DDLAction action = new DDLAction();
            action.Fixes = pout;
            DDLAction outputAction = action;
            jdbcStorageManagerFactory.getSqlDriver().generateDDL(jdbcStorageManagerFactory.getJdbcMetaData().getTables(), null, outputAction, comments);
        }

        /// <summary>
        /// Returns the mapped tables from the project's storage manager factory by calling
        /// getTables(false); unlike checkSchema, it does not compile metadata first.
        /// </summary>
        public virtual List<RelationalTable> getCurrentJdbcMetaData()
        {
            return this.getProject().getJdbcStorageManagerFactory().getJdbcMetaData().getTables(false);
        }
    }
}
