/*
 * Maps an OpenAccess BackendConfiguration object to and from an XML fragment rooted at a
 * BackendConfiguration element, and plugs into XmlSerializer through IXmlSerializable. To read,
 * the class loads XML into the document field and works through four sections: Runtime,
 * ConnectionPool, SecondLevelCache and Logging. For each section it builds a table from element
 * name to setter lambda and runs only the setters whose element is present, so missing elements
 * leave the configuration's current values alone. To write, it compares each property with a
 * freshly constructed BackendConfiguration, emits an element only where the value differs, and
 * drops any section that ends up empty. Element names for both directions come from the nested
 * BackendConstants class, so renaming a constant changes the XML format for reading and writing at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Helpers;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// The XML shape handled here is a BackendConfiguration element with optional Driver, Backend
    /// and ProviderName text children plus optional Runtime, ConnectionPool, Logging and
    /// SecondLevelCache section elements. Each section holds one leaf element per setting, and
    /// ConnectionPool may also hold an InitSQL list of SqlQuery elements.
    /// </summary>
    public class BackendConfigurationSettings : IXmlSerializable
    {
        /// <summary>
        /// The configuration that the Read methods fill in and the Create methods serialize;
        /// exposed through the BackendConfiguration property.
        /// </summary>
        Telerik.OpenAccess.BackendConfiguration backendConfiguration;

        /// <summary>
        /// Baseline made with the parameterless BackendConfiguration constructor. Writing compares
        /// each current value with the matching value here and omits equal ones, so a setting left
        /// at its constructor value produces no XML element. Nothing in this class assigns to it
        /// after construction.
        /// </summary>
        Telerik.OpenAccess.BackendConfiguration defaultConfiguration;

        /// <summary>
        /// Serves two roles: it is the source the Read methods query with XPath, and the factory
        /// for every element the Create methods build. ReadXml(XmlDocument) replaces it with the
        /// caller's document, after which new elements are created from that document.
        /// </summary>
        XmlDocument document;

        /// <summary>
        /// Starts from a configuration built by its parameterless constructor, so a later read
        /// overrides only the settings present in the XML.
        /// </summary>
        public BackendConfigurationSettings() : this(new Telerik.OpenAccess.BackendConfiguration())
        {
        }

        /// <summary>
        /// The given configuration becomes the target for reads and the source for writes. The
        /// comparison baseline and the empty working document are created fresh here whatever the
        /// argument is.
        /// </summary>
        public BackendConfigurationSettings(BackendConfiguration configuration)
        {
            this.backendConfiguration = configuration;
            defaultConfiguration = new Telerik.OpenAccess.BackendConfiguration();
            document = new XmlDocument();
        }

        /// <summary>
        /// DefaultValue(null) declares null as this property's default for component-model
        /// consumers such as designers and property grids. The setter is internal, so code outside
        /// the assembly supplies the configuration through the constructor.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Telerik.OpenAccess.BackendConfiguration BackendConfiguration
        {
            get { return backendConfiguration; }
            internal set { backendConfiguration = value; }
        }

        /// <summary>
        /// IXmlSerializable requires this member; returning null supplies no schema, the usual
        /// choice for a type that handles its own XML.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// ReadNode consumes the node the reader is positioned on, including its whole subtree, and
        /// the node is then appended to the working document so the XPath lookups in
        /// ReadBackendConfiguration can find it. An XmlDocument holds a single root element, so the
        /// append fails if the working document already has one, for example after an earlier
        /// ReadXml on this instance.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlNode node = document.ReadNode(reader);
            document.AppendChild(node);

            ReadBackendConfiguration();
        }

        /// <summary>
        /// Replaces the working document instead of copying from it, so later writes also create
        /// their elements through this document. The BackendConfiguration element may sit at any
        /// depth, because GetBackendConfigurationSubNode searches with a leading // XPath.
        /// </summary>
        public void ReadXml(XmlDocument document)
        {
            this.document = document;
            ReadBackendConfiguration();
        }

        /// <summary>
        /// Setting XmlResolver to null before Load stops the document from resolving any external
        /// DTD or entity the file refers to. Load throws on a missing file or malformed XML;
        /// nothing here catches it, and in that case the configuration has not been touched yet.
        /// </summary>
        public void ReadXml(string xmlDocumentPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlDocumentPath);
            ReadXml(doc);
        }

        /// <summary>
        /// Applies the three top-level text settings first, then each section. Every lookup goes
        /// through GetBackendConfigurationSubNode, which takes the first match in document order.
        /// In a document with several BackendConfiguration elements, each setting therefore comes
        /// from the first one that contains it.
        /// </summary>
        internal void ReadBackendConfiguration()
        {
            XmlNode driverNode  = GetBackendConfigurationSubNode(BackendConstants.Driver);
            // An absent element keeps the current value. A present but empty element sets the
            // property to an empty string, since InnerText is then empty.
            if (driverNode != null)
            {
                this.backendConfiguration.Driver = driverNode.InnerText;
            }

            XmlNode backendNode = GetBackendConfigurationSubNode(BackendConstants.Backend);
            if (backendNode != null)
            {
                backendConfiguration.Backend = backendNode.InnerText;
            }

            XmlNode provider = GetBackendConfigurationSubNode(BackendConstants.ProviderName);
            if (provider != null)
            {
                backendConfiguration.ProviderName = provider.InnerText;
            }

            // The order of these calls does not change the result, because each section reads only
            // its own element and assigns properties of a different sub-object of the
            // configuration.
            ReadRuntimeConfiguration();
            ReadConnectionPoolConfiguration();
            ReadCacheConfiguration();
            ReadLoggingPoolConfiguration();
        }

        /// <summary>
        /// Follows the same pattern as the other three section readers. When the Logging element is
        /// absent, the factory returns an empty dictionary, so IsSubNode is never called with a
        /// null parent and no logging setting changes.
        /// </summary>
        void ReadLoggingPoolConfiguration()
        {
            XmlNode loggingNode = GetBackendConfigurationSubNode(BackendConstants.Logging);
            Dictionary<string, Action<BackendConfiguration>> dictionary = GetLoggingPropertiesDictionary(loggingNode);

            foreach (var loggingProperty in dictionary.Keys)
            {
                // The presence check limits updates to settings the XML actually mentions. The
                // lambda then finds the element again through GetSubNode and parses its text.
                // Because the search covers all descendants, an element with a matching name
                // nested deeper inside Logging also counts.
                bool isSubNode = IsSubNode(loggingProperty, loggingNode);
                if (isSubNode)
                {
                    dictionary[loggingProperty](backendConfiguration);
                }
            }
        }

        /// <summary>
        /// Example:
        /// &lt;SecondLevelCache&gt;&lt;Enabled&gt;true&lt;/Enabled&gt;&lt;/SecondLevelCache&gt;
        /// runs only the Enabled setter, which parses "true" with Boolean.Parse and sets
        /// SecondLevelCache.Enabled to true. NumberOfObjects and the other cache settings keep
        /// their previous values.
        /// </summary>
        void ReadCacheConfiguration()
        {
            XmlNode cacheNode = GetBackendConfigurationSubNode(BackendConstants.SecondLevelCache);
            Dictionary<string, Action<BackendConfiguration>> dictionary = GetCachePropertiesDictionary(cacheNode);

            foreach (var runtimeProperty in dictionary.Keys)
            {
                bool isSubNode = IsSubNode(runtimeProperty, cacheNode);
                if (isSubNode)
                {
                    dictionary[runtimeProperty](backendConfiguration);
                }
            }
        }

        /// <summary>
        /// Example: &lt;Runtime&gt;&lt;LockTimeout&gt;500&lt;/LockTimeout&gt;&lt;/Runtime&gt; sets
        /// Runtime.LockTimeoutMSec to 500 through Int32.Parse. Element names often differ from
        /// property names. The mapping exists only in GetRuntimePropertiesDictionary and
        /// CreateRuntimeNode, so both must change together.
        /// </summary>
        void ReadRuntimeConfiguration()
        {
            XmlNode runtimeNode = GetBackendConfigurationSubNode(BackendConstants.Runtime);
            Dictionary<string, Action<BackendConfiguration>> dictionary = GetRuntimePropertiesDictionary(runtimeNode);

            foreach (var runtimeProperty in dictionary.Keys)
            {
                bool isSubNode = IsSubNode(runtimeProperty, runtimeNode);
                if (isSubNode)
                {
                    dictionary[runtimeProperty](backendConfiguration);
                }
            }
        }

        /// <summary>
        /// Same pattern again, with one difference: the InitSQL entry appends a list of queries
        /// instead of assigning a single parsed value.
        /// </summary>
        void ReadConnectionPoolConfiguration()
        {
            XmlNode connectionPoolNode = GetBackendConfigurationSubNode(BackendConstants.ConnectionPool);
            Dictionary<string, Action<BackendConfiguration>> dictionary = GetConnectionPoolPropertiesDictionary(connectionPoolNode);

            foreach (var runtimeProperty in dictionary.Keys)
            {
                bool isSubNode = IsSubNode(runtimeProperty, connectionPoolNode);
                if (isSubNode)
                {
                    dictionary[runtimeProperty](backendConfiguration);
                }
            }
        }

        /// <summary>
        /// Each entry pairs an element name with a lambda that reads that element below runtimeNode
        /// and assigns the converted value to one Runtime property. The lambdas capture
        /// runtimeNode, so the table only applies to the node it was built from. Dictionary.Add
        /// throws ArgumentException on a repeated key, so every constant used in one table must
        /// have a distinct string value. A null node gives an empty table.
        /// </summary>
        Dictionary<string, Action<BackendConfiguration>> GetRuntimePropertiesDictionary(XmlNode runtimeNode)
        {
            Dictionary<string, Action<BackendConfiguration>> dictionary = new Dictionary<string, Action<BackendConfiguration>>();

            if (runtimeNode != null)
            {
                // Enum-typed settings like this one are converted through EnumerationHelper inside
                // GetBackendItemValue; Int32 and Boolean settings go through the type's static
                // Parse(string).
                dictionary.Add(BackendConstants.CacheReferencesType, b => b.Runtime.CacheReferenceType = GetBackendItemValue<CacheReferenceType>(BackendConstants.CacheReferencesType, runtimeNode));
                dictionary.Add(BackendConstants.ClassBehavior, b => b.Runtime.ClassBehavior = GetBackendItemValue<DataAccessKind>(BackendConstants.ClassBehavior, runtimeNode));
                dictionary.Add(BackendConstants.CompiledQueryCache, b => b.Runtime.CompiledQueryCacheSize = GetBackendItemValue<Int32>(BackendConstants.CompiledQueryCache, runtimeNode));
                dictionary.Add(BackendConstants.Concurrency, b => b.Runtime.Concurrency = GetBackendItemValue<TransactionMode>(BackendConstants.Concurrency, runtimeNode));
                dictionary.Add(BackendConstants.DefaultStreamBufferSize, b => b.Runtime.DefaultStreamBufferSize = GetBackendItemValue<Int32>(BackendConstants.DefaultStreamBufferSize, runtimeNode));
                dictionary.Add(BackendConstants.PrepareCommands, b => b.Runtime.PrepareCommands = GetBackendItemValue<Boolean>(BackendConstants.PrepareCommands, runtimeNode));
                // String has no Parse(string) method, so LockSqlSuffix receives the element's text
                // unchanged.
                dictionary.Add(BackendConstants.LockSqlSuffix, b => b.Runtime.LockSqlSuffix = GetBackendItemValue<String>(BackendConstants.LockSqlSuffix, runtimeNode));
                dictionary.Add(BackendConstants.LockTimeout, b => b.Runtime.LockTimeoutMSec = GetBackendItemValue<Int32>(BackendConstants.LockTimeout, runtimeNode));
                dictionary.Add(BackendConstants.MediumTrust, b => b.Runtime.MediumTrust = GetBackendItemValue<Boolean>(BackendConstants.MediumTrust, runtimeNode));
                dictionary.Add(BackendConstants.MultithreadedContext, b => b.Runtime.SupportConcurrentThreadsInScope = GetBackendItemValue<Boolean>(BackendConstants.MultithreadedContext, runtimeNode));
                dictionary.Add(BackendConstants.NullsFirstSort, b => b.Runtime.NullsFirst = GetBackendItemValue<Boolean>(BackendConstants.NullsFirstSort, runtimeNode));
                dictionary.Add(BackendConstants.NullOnRowNotFound, b => b.Runtime.ReturnNullForRowNotFound = GetBackendItemValue<Boolean>(BackendConstants.NullOnRowNotFound, runtimeNode));
                dictionary.Add(BackendConstants.UseUTCForDateTime, b => b.Runtime.UseUTCForAutoSetValues = GetBackendItemValue<Boolean>(BackendConstants.UseUTCForDateTime, runtimeNode));
                dictionary.Add(BackendConstants.UseUTCForDateTimeRead, b => b.Runtime.UseUTCForReadValues = GetBackendItemValue<Boolean>(BackendConstants.UseUTCForDateTimeRead, runtimeNode));
                dictionary.Add(BackendConstants.RuntimeUseCascadeDelete, b => b.Runtime.AllowCascadeDelete = GetBackendItemValue<Boolean>(BackendConstants.RuntimeUseCascadeDelete, runtimeNode));
                dictionary.Add(BackendConstants.RuntimeStatementBatchingEnabled, b => b.Runtime.StatementBatchingEnabled = GetBackendItemValue<Boolean>(BackendConstants.RuntimeStatementBatchingEnabled, runtimeNode));
                // The constants used for the batching settings have the values BatchingThreshold
                // and BatchingSize, so those are the element names in the XML, not the constant
                // names.
                dictionary.Add(BackendConstants.RuntimeStatementBatchingThreshold, b => b.Runtime.StatementBatchingThreshold = GetBackendItemValue<Int32>(BackendConstants.RuntimeStatementBatchingThreshold, runtimeNode));
                dictionary.Add(BackendConstants.RuntimeStatementBatchingSize, b => b.Runtime.StatementBatchingSize = GetBackendItemValue<Int32>(BackendConstants.RuntimeStatementBatchingSize, runtimeNode));
                dictionary.Add(BackendConstants.RuntimeCommandTimeout, b => b.Runtime.CommandTimeout = GetBackendItemValue<Int32>(BackendConstants.RuntimeCommandTimeout, runtimeNode));
            }

            return dictionary;
        }

        /// <summary>
        /// The XML keeps every pool setting as a direct child name of ConnectionPool, while the
        /// properties are split between ConnectionPool itself and ConnectionPool.Integrated. The
        /// table is where that flat-to-nested mapping happens.
        /// </summary>
        Dictionary<string, Action<BackendConfiguration>> GetConnectionPoolPropertiesDictionary(XmlNode connectionPoolNode)
        {
            Dictionary<string, Action<BackendConfiguration>> dictionary = new Dictionary<string, Action<BackendConfiguration>>();

            if (connectionPoolNode != null)
            {
                dictionary.Add(BackendConstants.ConnectionTimeout, b => b.ConnectionPool.ActiveConnectionTimeout = GetBackendItemValue<Int32>(BackendConstants.ConnectionTimeout, connectionPoolNode));
                dictionary.Add(BackendConstants.BlockWhenFull, b => b.ConnectionPool.BlockWhenFull = GetBackendItemValue<Boolean>(BackendConstants.BlockWhenFull, connectionPoolNode));
                dictionary.Add(BackendConstants.ConnectRetryCount, b => b.ConnectionPool.Integrated.ConnectRetryCount = GetBackendItemValue<Int32>(BackendConstants.ConnectRetryCount, connectionPoolNode));
                dictionary.Add(BackendConstants.ConnectRetryInterval, b => b.ConnectionPool.Integrated.ConnectRetryIntervalMSec = GetBackendItemValue<Int32>(BackendConstants.ConnectRetryInterval, connectionPoolNode));
                dictionary.Add(BackendConstants.MaxActiveConnections, b => b.ConnectionPool.MaxActive = GetBackendItemValue<Int32>(BackendConstants.MaxActiveConnections, connectionPoolNode));
                dictionary.Add(BackendConstants.MaxConnectionAge, b => b.ConnectionPool.Integrated.MaxConnectionAge = GetBackendItemValue<Int32>(BackendConstants.MaxConnectionAge, connectionPoolNode));
                dictionary.Add(BackendConstants.MaxIdleConnections, b => b.ConnectionPool.Integrated.MaxIdle = GetBackendItemValue<Int32>(BackendConstants.MaxIdleConnections, connectionPoolNode));
                dictionary.Add(BackendConstants.MinIdleConnections, b => b.ConnectionPool.Integrated.MinIdle = GetBackendItemValue<Int32>(BackendConstants.MinIdleConnections, connectionPoolNode));
                dictionary.Add(BackendConstants.ReservedConnections, b => b.ConnectionPool.Reserved = GetBackendItemValue<Int32>(BackendConstants.ReservedConnections, connectionPoolNode));
                dictionary.Add(BackendConstants.TestInterval, b => b.ConnectionPool.Integrated.TestInterval = GetBackendItemValue<Int32>(BackendConstants.TestInterval, connectionPoolNode));
                dictionary.Add(BackendConstants.TestOnAlloc, b => b.ConnectionPool.Integrated.TestOnAlloc = GetBackendItemValue<Boolean>(BackendConstants.TestOnAlloc, connectionPoolNode));
                dictionary.Add(BackendConstants.TestOnException, b => b.ConnectionPool.Integrated.TestOnException = GetBackendItemValue<Boolean>(BackendConstants.TestOnException, connectionPoolNode));
                dictionary.Add(BackendConstants.TestOnRelease, b => b.ConnectionPool.Integrated.TestOnRelease = GetBackendItemValue<Boolean>(BackendConstants.TestOnRelease, connectionPoolNode));
                dictionary.Add(BackendConstants.TestWhenIdle, b => b.ConnectionPool.Integrated.TestWhenIdle = GetBackendItemValue<Boolean>(BackendConstants.TestWhenIdle, connectionPoolNode));
                // Unlike every other entry, this one converts through GetIsolationLevelValue
                // instead of the generic GetBackendItemValue.
                dictionary.Add(BackendConstants.IsolationLevel, b => b.ConnectionPool.IsolationLevel = GetIsolationLevelValue(BackendConstants.IsolationLevel, connectionPoolNode));
                dictionary.Add(BackendConstants.PreparedStatementCache, b => b.ConnectionPool.Integrated.PreparedStatementCacheEnabled = GetBackendItemValue<Boolean>(BackendConstants.PreparedStatementCache, connectionPoolNode));
                dictionary.Add(BackendConstants.MaxPreparedStatements, b => b.ConnectionPool.Integrated.PreparedStatementCacheMax = GetBackendItemValue<Int32>(BackendConstants.MaxPreparedStatements, connectionPoolNode));                
                dictionary.Add(BackendConstants.Pool, b => b.ConnectionPool.Pool = GetBackendItemValue<ConnectionPoolType>(BackendConstants.Pool, connectionPoolNode));
                // Runs only when an InitSQL element exists below ConnectionPool. ReadInitSql
                // gathers the text of its SqlQuery children, and AddRangeToInitSQLList appends
                // them to the configuration's list.
                dictionary.Add(BackendConstants.InitSQL, b => AddRangeToInitSQLList(b.ConnectionPool, ReadInitSql(connectionPoolNode)));
            }

            return dictionary;
        }

        /// <summary>
        /// Adds the queries one at a time in their document order and keeps entries already in the
        /// list. Reading the same XML twice into one configuration therefore lists each query
        /// twice. An empty input list changes nothing.
        /// </summary>
        void AddRangeToInitSQLList( BackendConfiguration.ConnectionPoolConfiguration connectionPoolConfiguration, IList<String> initSql)
        {
            foreach (var sql in initSql)
            {
                connectionPoolConfiguration.InitSQL.Add(sql);
            }
        }

        /// <summary>
        /// Four cache settings, all on SecondLevelCache; a null node gives an empty table and the
        /// cache settings stay untouched.
        /// </summary>
        Dictionary<string, Action<BackendConfiguration>> GetCachePropertiesDictionary(XmlNode cacheNode)
        {
            Dictionary<string, Action<BackendConfiguration>> dictionary = new Dictionary<string, Action<BackendConfiguration>>();

            if (cacheNode != null)
            {
                dictionary.Add(BackendConstants.Enabled, b => b.SecondLevelCache.Enabled = GetBackendItemValue<Boolean>(BackendConstants.Enabled, cacheNode));
                dictionary.Add(BackendConstants.MaxQueriesInCache, b => b.SecondLevelCache.NumberOfQueryResults = GetBackendItemValue<Int32>(BackendConstants.MaxQueriesInCache, cacheNode));
                dictionary.Add(BackendConstants.MaxObjectsInCache, b => b.SecondLevelCache.NumberOfObjects = GetBackendItemValue<Int32>(BackendConstants.MaxObjectsInCache, cacheNode));
                dictionary.Add(BackendConstants.CacheQueryResults, b => b.SecondLevelCache.CacheQueryResults = GetBackendItemValue<Boolean>(BackendConstants.CacheQueryResults, cacheNode));
            }

            return dictionary;
        }

        /// <summary>
        /// Logging settings are split between Logging and Logging.Downloader, while the XML places
        /// them all as direct children of the Logging element.
        /// </summary>
        Dictionary<string, Action<BackendConfiguration>> GetLoggingPropertiesDictionary(XmlNode loggingNode)
        {
            Dictionary<string, Action<BackendConfiguration>> dictionary = new Dictionary<string, Action<BackendConfiguration>>();

            if (loggingNode != null)
            {
                dictionary.Add(BackendConstants.LogLevel, b => b.Logging.LogEvents = GetBackendItemValue<LoggingLevel>(BackendConstants.LogLevel, loggingNode));
                dictionary.Add(BackendConstants.LogFileName, b => b.Logging.Downloader.Filename = GetBackendItemValue<String>(BackendConstants.LogFileName, loggingNode));
                dictionary.Add(BackendConstants.MaxFileSize, b => b.Logging.Downloader.MaxFileSizeKB = GetBackendItemValue<Int32>(BackendConstants.MaxFileSize, loggingNode));
                dictionary.Add(BackendConstants.MaxNumberOfBackups, b => b.Logging.Downloader.NumberOfBackups = GetBackendItemValue<Int32>(BackendConstants.MaxNumberOfBackups, loggingNode));
                dictionary.Add(BackendConstants.LogToConsole, b => b.Logging.LogEventsToSysOut = GetBackendItemValue<Boolean>(BackendConstants.LogToConsole, loggingNode));
                dictionary.Add(BackendConstants.LogToTrace, b => b.Logging.LogEventsToTrace = GetBackendItemValue<Boolean>(BackendConstants.LogToTrace, loggingNode));
                dictionary.Add(BackendConstants.LogErrorsToWindowsEventLog, b => b.Logging.LogErrorsToWindowsEventLog = GetBackendItemValue<Boolean>(BackendConstants.LogErrorsToWindowsEventLog, loggingNode));
                dictionary.Add(BackendConstants.EventText, b => b.Logging.Downloader.EventText = GetBackendItemValue<Boolean>(BackendConstants.EventText, loggingNode));
                dictionary.Add(BackendConstants.ShowStackTrace, b => b.Logging.StackTrace = GetBackendItemValue<Boolean>(BackendConstants.ShowStackTrace, loggingNode));
                dictionary.Add(BackendConstants.EventStoreCapacity, b => b.Logging.EventStoreCapacity = GetBackendItemValue<Int32>(BackendConstants.EventStoreCapacity, loggingNode));
                dictionary.Add(BackendConstants.MetricStoreCapacity, b => b.Logging.MetricStoreCapacity = GetBackendItemValue<Int32>(BackendConstants.MetricStoreCapacity, loggingNode));
                dictionary.Add(BackendConstants.MetricStoreSnapshotInterval, b => b.Logging.MetricStoreSnapshotInterval = GetBackendItemValue<Int32>(BackendConstants.MetricStoreSnapshotInterval, loggingNode));
                dictionary.Add(BackendConstants.EventPollSeconds, b => b.Logging.Downloader.EventPollSeconds = GetBackendItemValue<Int32>(BackendConstants.EventPollSeconds, loggingNode));
                dictionary.Add(BackendConstants.MetricPollSeconds, b => b.Logging.Downloader.MetricPollSeconds = GetBackendItemValue<Int32>(BackendConstants.MetricPollSeconds, loggingNode));
                dictionary.Add(BackendConstants.EventBinary, b => b.Logging.Downloader.EventBinary = GetBackendItemValue<Boolean>(BackendConstants.EventBinary, loggingNode));
                dictionary.Add(BackendConstants.MetricBinary, b => b.Logging.Downloader.MetricBinary = GetBackendItemValue<Boolean>(BackendConstants.MetricBinary, loggingNode));
                dictionary.Add(BackendConstants.Append, b => b.Logging.Downloader.Append = GetBackendItemValue<Boolean>(BackendConstants.Append, loggingNode));
            }

            return dictionary;
        }

        IList<string> ReadInitSql(XmlNode connectionPoolNode)
        {
            List<string> sqlQueries = new List<String>(0);
            // The XPath is evaluated from connectionPoolNode. The first InitSQL element below it is
            // the one used.
            string xPathInitSqlNode = string.Format("descendant::{0}", BackendConstants.InitSQL);
            XmlNode initSqlNode = connectionPoolNode.SelectSingleNode(xPathInitSqlNode);

            if (initSqlNode != null)
            {
                // Evaluated from initSqlNode, so this selects only its SqlQuery children.
                string xPathSqlQueryNode = string.Format("child::{0}", BackendConstants.SqlQuery);
                XmlNodeList sqlQueryNodes = initSqlNode.SelectNodes(xPathSqlQueryNode);
                // Collects the text of each SqlQuery in document order. An empty SqlQuery adds an
                // empty string, and a SqlQuery nested deeper than a direct child of InitSQL is not
                // picked up.
                foreach (XmlNode sqlQueryNode in sqlQueryNodes)
                {
                    sqlQueries.Add(sqlQueryNode.InnerText);
                }
            }

            // Returns an empty list rather than null when no InitSQL element exists, so the append
            // loop in AddRangeToInitSQLList simply does nothing.
            return sqlQueries;
        }

        /// <summary>
        /// True when an element with this name exists below parent. The search is limited to
        /// parent.
        /// </summary>
        bool IsSubNode(string nodeName, XmlNode parent)
        {
            // For nodeName "LockTimeout" this builds "descendant::LockTimeout", evaluated relative
            // to parent. The name goes into the XPath as-is, so it must be a plain XML name; every
            // BackendConstants value is letters only.
            string xpath = string.Format("descendant::{0}", nodeName);
            XmlNode node = parent.SelectSingleNode(xpath);

            return node != null;
        }

        XmlNode GetBackendConfigurationSubNode(string subNodeName)
        {
            // Builds, for example, "//BackendConfiguration/Runtime". The leading // searches the
            // whole document, but only direct children of a BackendConfiguration element match.
            // Returns null when nothing matches, and the callers read null as "section absent".
            string xpath = string.Format("//{0}/{1}", BackendConstants.BackendConfiguration, subNodeName);
            XmlNode subNode = document.SelectSingleNode(xpath);

            return subNode;
        }

        IsolationLevel GetIsolationLevelValue(string nodeName, XmlNode parent)
        {
            // GetBackendItemValue(node) yields the element's text, or null when the element is
            // missing.
            XmlNode node = GetSubNode(nodeName, parent);
            object isolationLevelValue = GetBackendItemValue(node);
            // Unlike the generic path, this call gives EnumerationHelper ReadCommitted rather than
            // default(T), passes an extra true argument, and has no surrounding try/catch.
            IsolationLevel isolationLevel = EnumerationHelper.GetEnumValue<IsolationLevel>(isolationLevelValue, IsolationLevel.ReadCommitted, true);

            return isolationLevel;
        }

        /// <summary>
        /// Same parent-based lookup as IsSubNode. It returns the element itself, or null when no
        /// element has this name.
        /// </summary>
        XmlNode GetSubNode(string nodeName, XmlNode parent)
        {
            string xpath = string.Format("descendant::{0}", nodeName);
            XmlNode node = parent.SelectSingleNode(xpath);

            return node;
        }

        /// <summary>
        /// Finds the element by name below parent, then converts its text. A missing element yields
        /// default(T), although the readers only call this after IsSubNode has confirmed the
        /// element is there.
        /// </summary>
        T GetBackendItemValue<T>(string nodeName, XmlNode parent)
        {
            XmlNode node = GetSubNode(nodeName, parent);
            return GetBackendItemValue<T>(node);
        }
        
        /// <summary>
        /// InnerText concatenates all text below the element. Returning null for a missing node is
        /// how the typed overload tells "absent" apart from "present but empty".
        /// </summary>
        string GetBackendItemValue(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            return node.InnerText;
        }

        /// <summary>
        /// Converts an element's text to T, preferring an enum conversion, then a static
        /// Parse(string), then a direct cast. Every failure ends in default(T), and the setter that
        /// called it still assigns that result. Example:
        /// &lt;MaxActiveConnections&gt;x&lt;/MaxActiveConnections&gt; sets ConnectionPool.MaxActive
        /// to 0, overwriting whatever value it had.
        /// </summary>
        T GetBackendItemValue<T>(XmlNode node)
        {
            object value = GetBackendItemValue(node);
            // Null only when the element is missing; an empty string continues into the conversion
            // and, for Int32, fails to parse.
            if (value != null)
            {
                try
                {
                    Type type = typeof(T);
                    if (type.IsEnum)
                    {
                        // Uses default(T) as the fallback argument, which for an enum is its zero
                        // value; any exception thrown here is also caught below.
                        T enumValue = EnumerationHelper.GetEnumValue<T>(value, default(T));
                        return enumValue;
                    }
                    else
                    {
                        // GetMethod with a single String parameter type finds Int32.Parse and
                        // Boolean.Parse. Example: "250" becomes 250 for an Int32 setting, and
                        // "true" or "True" becomes true for a Boolean one.
                        MethodInfo methodInfo = type.GetMethod("Parse", new Type[] { typeof(String) });
                        if (methodInfo != null)
                        {
                            // Invoke wraps any exception thrown by Parse in a
                            // TargetInvocationException, which the catch below absorbs. So "12a"
                            // for an Int32 setting yields 0.
                            T typeValue = (T)methodInfo.Invoke(null, new object[] { value });
                            return typeValue;
                        }
                        // The value is always a string at this point. For T equal to String the
                        // cast succeeds; for any other T without Parse(string) it throws
                        // InvalidCastException, which is caught, and default(T) is returned.
                        if (value is String)
                        {
                            return (T)value;
                        }
                    }
                }
                catch
                {
                    // Any failure gives default(T): 0 for numbers, false for flags, null for
                    // strings.
                    return default(T);
                }
            }

            return default(T);
        }

        public void WriteXml(XmlWriter writer)
        {
            // When XmlSerializer calls this, it has already written the start tag for this object.
            // The BackendConfiguration element built here therefore ends up nested inside it, and
            // the // lookup used on reading still finds it at that depth.
            XmlNode backendNode = CreateBackendXmlNode();

            // Serializing the node to text and reading it back through XmlTextReader lets
            // WriteNode copy the element with its whole subtree into the target writer. The false
            // argument tells WriteNode not to copy default attributes from the reader.
            System.IO.StringReader stringReader = new System.IO.StringReader(backendNode.OuterXml);

            XmlReader reader = new XmlTextReader(stringReader);
            try
            {
                writer.WriteNode(reader, false);
            }
            finally
            {
                // Closing in finally releases both readers even when WriteNode throws.
                stringReader.Close();
                reader.Close();
            }
        }

        internal XmlNode CreateBackendXmlNode()
        {
            // The element is created through the working document but never appended to it, so
            // building the tree leaves that document unchanged and can be repeated.
            XmlNode backendParent = document.CreateElement(BackendConstants.BackendConfiguration);
            TryCreateLeafNode(BackendConstants.Driver, backendConfiguration.Driver, defaultConfiguration.Driver, backendParent);
            TryCreateLeafNode(BackendConstants.Backend, backendConfiguration.Backend, defaultConfiguration.Backend, backendParent);
            TryCreateLeafNode(BackendConstants.ProviderName, backendConfiguration.ProviderName, defaultConfiguration.ProviderName, backendParent);
            XmlNode runtimeNode = CreateRuntimeNode();
            XmlNode connectionPoolNode = CreateConnectionPoolNode();
            XmlNode loggingNode = CreateLoggingNode();
            XmlNode cacheNode = CreateSecondLevelCacheNode();

            // The sections are written in the order Runtime, ConnectionPool, Logging,
            // SecondLevelCache, which differs from the read order. The reader looks each section
            // up by name, so order in the XML does not matter.
            List<XmlNode> xmlNodes = new List<XmlNode>() { runtimeNode, connectionPoolNode, loggingNode, cacheNode };
            foreach (XmlNode gc in xmlNodes)
            {
                // A section whose settings all equal the baseline comes back null and is skipped.
                // With no differing values and no InitSQL queries, the output is an empty
                // BackendConfiguration element.
                if (gc != null)
                {
                    backendParent.AppendChild(gc);
                }
            }

            return backendParent;
        }

        internal XmlNode CreateSecondLevelCacheNode()
        {
            // Each TryCreateLeafNode call adds a child only when the current value differs from
            // the baseline, so the element may end up with no children.
            XmlNode secondLevelCacheNode = document.CreateElement(BackendConstants.SecondLevelCache);
            BackendConfiguration.SecondLevelCacheConfiguration currentSecondLevelCache = backendConfiguration.SecondLevelCache;
            BackendConfiguration.SecondLevelCacheConfiguration defaultSecondLevelCache = defaultConfiguration.SecondLevelCache;
            TryCreateLeafNode(BackendConstants.Enabled, currentSecondLevelCache.Enabled, defaultSecondLevelCache.Enabled, secondLevelCacheNode);
            TryCreateLeafNode(BackendConstants.CacheQueryResults, currentSecondLevelCache.CacheQueryResults, defaultSecondLevelCache.CacheQueryResults, secondLevelCacheNode);
            TryCreateLeafNode(BackendConstants.MaxObjectsInCache, currentSecondLevelCache.NumberOfObjects, defaultSecondLevelCache.NumberOfObjects, secondLevelCacheNode);
            TryCreateLeafNode(BackendConstants.MaxQueriesInCache, currentSecondLevelCache.NumberOfQueryResults, defaultSecondLevelCache.NumberOfQueryResults, secondLevelCacheNode);


            // An empty section is dropped rather than written empty. Round trip: since defaults
            // are omitted and reading sets only present elements, reading into a fresh
            // configuration reproduces the written values. Reading into a configuration that
            // already holds non-default values keeps them wherever the written configuration was
            // at its defaults.
            if (!secondLevelCacheNode.HasChildNodes)
            {
                return null;
            }
            return secondLevelCacheNode;
        }

        internal XmlNode CreateLoggingNode()
        {
            // Settings come from both Logging and Logging.Downloader, but all of them are written
            // as direct children of the Logging element, which is the flat layout
            // GetLoggingPropertiesDictionary reads back.
            XmlNode loggingNode = document.CreateElement(BackendConstants.Logging);
            BackendConfiguration.LoggingConfiguration currentLoggignConfiguration = backendConfiguration.Logging;
            BackendConfiguration.LoggingConfiguration defaultLoggignConfiguration = defaultConfiguration.Logging;
            TryCreateLeafNode(BackendConstants.LogLevel, currentLoggignConfiguration.LogEvents, defaultLoggignConfiguration.LogEvents, loggingNode);
            TryCreateLeafNode(BackendConstants.LogFileName, currentLoggignConfiguration.Downloader.Filename, defaultLoggignConfiguration.Downloader.Filename, loggingNode);
            TryCreateLeafNode(BackendConstants.MaxFileSize, currentLoggignConfiguration.Downloader.MaxFileSizeKB, defaultLoggignConfiguration.Downloader.MaxFileSizeKB, loggingNode);
            TryCreateLeafNode(BackendConstants.MaxNumberOfBackups, currentLoggignConfiguration.Downloader.NumberOfBackups, defaultLoggignConfiguration.Downloader.NumberOfBackups, loggingNode);
            TryCreateLeafNode(BackendConstants.LogToConsole, currentLoggignConfiguration.LogEventsToSysOut, defaultLoggignConfiguration.LogEventsToSysOut, loggingNode);
            TryCreateLeafNode(BackendConstants.LogToTrace, currentLoggignConfiguration.LogEventsToTrace, defaultLoggignConfiguration.LogEventsToTrace, loggingNode);
            TryCreateLeafNode(BackendConstants.LogErrorsToWindowsEventLog, currentLoggignConfiguration.LogErrorsToWindowsEventLog, defaultLoggignConfiguration.LogErrorsToWindowsEventLog, loggingNode);
            TryCreateLeafNode(BackendConstants.ShowStackTrace, currentLoggignConfiguration.StackTrace, defaultLoggignConfiguration.StackTrace, loggingNode);
            TryCreateLeafNode(BackendConstants.EventText, currentLoggignConfiguration.Downloader.EventText, defaultLoggignConfiguration.Downloader.EventText, loggingNode);
            TryCreateLeafNode(BackendConstants.EventStoreCapacity, currentLoggignConfiguration.EventStoreCapacity, defaultLoggignConfiguration.EventStoreCapacity, loggingNode);
            TryCreateLeafNode(BackendConstants.MetricStoreCapacity, currentLoggignConfiguration.MetricStoreCapacity, defaultLoggignConfiguration.MetricStoreCapacity, loggingNode);
            TryCreateLeafNode(BackendConstants.MetricStoreSnapshotInterval, currentLoggignConfiguration.MetricStoreSnapshotInterval, defaultLoggignConfiguration.MetricStoreSnapshotInterval, loggingNode);
            TryCreateLeafNode(BackendConstants.EventPollSeconds, currentLoggignConfiguration.Downloader.EventPollSeconds, defaultLoggignConfiguration.Downloader.EventPollSeconds, loggingNode);
            TryCreateLeafNode(BackendConstants.MetricPollSeconds, currentLoggignConfiguration.Downloader.MetricPollSeconds, defaultLoggignConfiguration.Downloader.MetricPollSeconds, loggingNode);
            TryCreateLeafNode(BackendConstants.EventBinary, currentLoggignConfiguration.Downloader.EventBinary, defaultLoggignConfiguration.Downloader.EventBinary, loggingNode);
            TryCreateLeafNode(BackendConstants.MetricBinary, currentLoggignConfiguration.Downloader.MetricBinary, defaultLoggignConfiguration.Downloader.MetricBinary, loggingNode);
            TryCreateLeafNode(BackendConstants.Append, currentLoggignConfiguration.Downloader.Append, defaultLoggignConfiguration.Downloader.Append, loggingNode);

            if (!loggingNode.HasChildNodes)
            {
                return null;
            }

            return loggingNode;
        }

        internal XmlNode CreateConnectionPoolNode()
        {
            XmlNode connectionPoolNode = document.CreateElement(BackendConstants.ConnectionPool);
            BackendConfiguration.ConnectionPoolConfiguration currentConnectionPoolConfiguration = backendConfiguration.ConnectionPool;
            BackendConfiguration.ConnectionPoolConfiguration defaultConnectionPoolConfiguration = defaultConfiguration.ConnectionPool;
            // Pool settings from ConnectionPool and ConnectionPool.Integrated are written side by
            // side under one element, in a different order from the reader's table; reading finds
            // each element by name.
            TryCreateLeafNode(BackendConstants.ConnectionTimeout, currentConnectionPoolConfiguration.ActiveConnectionTimeout, defaultConnectionPoolConfiguration.ActiveConnectionTimeout, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.MaxActiveConnections, currentConnectionPoolConfiguration.MaxActive, defaultConnectionPoolConfiguration.MaxActive, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.MaxConnectionAge, currentConnectionPoolConfiguration.Integrated.MaxConnectionAge, defaultConnectionPoolConfiguration.Integrated.MaxConnectionAge, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.MaxIdleConnections, currentConnectionPoolConfiguration.Integrated.MaxIdle, defaultConnectionPoolConfiguration.Integrated.MaxIdle, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.MinIdleConnections, currentConnectionPoolConfiguration.Integrated.MinIdle, defaultConnectionPoolConfiguration.Integrated.MinIdle, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.ReservedConnections, currentConnectionPoolConfiguration.Reserved, defaultConnectionPoolConfiguration.Reserved, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.ConnectRetryCount, currentConnectionPoolConfiguration.Integrated.ConnectRetryCount, defaultConnectionPoolConfiguration.Integrated.ConnectRetryCount, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.ConnectRetryInterval, currentConnectionPoolConfiguration.Integrated.ConnectRetryIntervalMSec, defaultConnectionPoolConfiguration.Integrated.ConnectRetryIntervalMSec, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.TestInterval, currentConnectionPoolConfiguration.Integrated.TestInterval, defaultConnectionPoolConfiguration.Integrated.TestInterval, connectionPoolNode);
            // The enum's ToString writes the member name, for example "Serializable", which the
            // reader turns back into a value through EnumerationHelper.
            TryCreateLeafNode(BackendConstants.IsolationLevel, currentConnectionPoolConfiguration.IsolationLevel, defaultConnectionPoolConfiguration.IsolationLevel, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.PreparedStatementCache, currentConnectionPoolConfiguration.Integrated.PreparedStatementCacheEnabled, defaultConnectionPoolConfiguration.Integrated.PreparedStatementCacheEnabled, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.MaxPreparedStatements, currentConnectionPoolConfiguration.Integrated.PreparedStatementCacheMax, defaultConnectionPoolConfiguration.Integrated.PreparedStatementCacheMax, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.BlockWhenFull, currentConnectionPoolConfiguration.BlockWhenFull, defaultConnectionPoolConfiguration.BlockWhenFull, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.TestOnAlloc, currentConnectionPoolConfiguration.Integrated.TestOnAlloc, defaultConnectionPoolConfiguration.Integrated.TestOnAlloc, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.TestOnRelease, currentConnectionPoolConfiguration.Integrated.TestOnRelease, defaultConnectionPoolConfiguration.Integrated.TestOnRelease, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.TestWhenIdle, currentConnectionPoolConfiguration.Integrated.TestWhenIdle, defaultConnectionPoolConfiguration.Integrated.TestWhenIdle, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.TestOnException, currentConnectionPoolConfiguration.Integrated.TestOnException, defaultConnectionPoolConfiguration.Integrated.TestOnException, connectionPoolNode);
            TryCreateLeafNode(BackendConstants.Pool, currentConnectionPoolConfiguration.Pool, defaultConnectionPoolConfiguration.Pool, connectionPoolNode);
            // InitSQL is added after the leaf settings and is written whenever the list has
            // entries, with no comparison to the baseline. A pool section can therefore consist of
            // InitSQL alone.
            XmlNode initSqlNode  = CreateInitSqlNode();
            if (initSqlNode != null)
            {
                connectionPoolNode.AppendChild(initSqlNode);
            }

            if (!connectionPoolNode.HasChildNodes)
            {
                return null;
            }

            return connectionPoolNode;
        }

        internal XmlNode CreateRuntimeNode()
        {
            // Every TryCreateLeafNode call below has a matching entry in
            // GetRuntimePropertiesDictionary with the same constant, so each element written here
            // is one the reader recognises.
            XmlNode runtimeNode = document.CreateElement(BackendConstants.Runtime);
            BackendConfiguration.RuntimeConfiguration currentRuntimeConfiguration = backendConfiguration.Runtime;
            BackendConfiguration.RuntimeConfiguration defaultRuntimeConfiguration = defaultConfiguration.Runtime;
            TryCreateLeafNode(BackendConstants.CacheReferencesType, currentRuntimeConfiguration.CacheReferenceType, defaultRuntimeConfiguration.CacheReferenceType, runtimeNode);
            TryCreateLeafNode(BackendConstants.ClassBehavior, currentRuntimeConfiguration.ClassBehavior, defaultRuntimeConfiguration.ClassBehavior, runtimeNode);
            TryCreateLeafNode(BackendConstants.CompiledQueryCache, currentRuntimeConfiguration.CompiledQueryCacheSize, defaultRuntimeConfiguration.CompiledQueryCacheSize, runtimeNode);
            TryCreateLeafNode(BackendConstants.Concurrency, currentRuntimeConfiguration.Concurrency, defaultRuntimeConfiguration.Concurrency, runtimeNode);
            TryCreateLeafNode(BackendConstants.DefaultStreamBufferSize, currentRuntimeConfiguration.DefaultStreamBufferSize, defaultRuntimeConfiguration.DefaultStreamBufferSize, runtimeNode);
            TryCreateLeafNode(BackendConstants.PrepareCommands, currentRuntimeConfiguration.PrepareCommands, defaultRuntimeConfiguration.PrepareCommands, runtimeNode);
            TryCreateLeafNode(BackendConstants.LockSqlSuffix, currentRuntimeConfiguration.LockSqlSuffix, defaultRuntimeConfiguration.LockSqlSuffix, runtimeNode);
            TryCreateLeafNode(BackendConstants.LockTimeout, currentRuntimeConfiguration.LockTimeoutMSec, defaultRuntimeConfiguration.LockTimeoutMSec, runtimeNode);
            TryCreateLeafNode(BackendConstants.MediumTrust, currentRuntimeConfiguration.MediumTrust, defaultRuntimeConfiguration.MediumTrust, runtimeNode);
            TryCreateLeafNode(BackendConstants.MultithreadedContext, currentRuntimeConfiguration.SupportConcurrentThreadsInScope, defaultRuntimeConfiguration.SupportConcurrentThreadsInScope, runtimeNode);
            TryCreateLeafNode(BackendConstants.UseUTCForDateTime, currentRuntimeConfiguration.UseUTCForAutoSetValues, defaultRuntimeConfiguration.UseUTCForAutoSetValues, runtimeNode);
            TryCreateLeafNode(BackendConstants.UseUTCForDateTimeRead, currentRuntimeConfiguration.UseUTCForReadValues, defaultRuntimeConfiguration.UseUTCForReadValues, runtimeNode);
            TryCreateLeafNode(BackendConstants.NullsFirstSort, currentRuntimeConfiguration.NullsFirst, defaultRuntimeConfiguration.NullsFirst, runtimeNode);
            TryCreateLeafNode(BackendConstants.NullOnRowNotFound, currentRuntimeConfiguration.ReturnNullForRowNotFound, defaultRuntimeConfiguration.ReturnNullForRowNotFound, runtimeNode);
            TryCreateLeafNode(BackendConstants.RuntimeUseCascadeDelete, currentRuntimeConfiguration.AllowCascadeDelete, defaultRuntimeConfiguration.AllowCascadeDelete, runtimeNode);
            TryCreateLeafNode(BackendConstants.RuntimeStatementBatchingEnabled, currentRuntimeConfiguration.StatementBatchingEnabled, defaultRuntimeConfiguration.StatementBatchingEnabled, runtimeNode);
            TryCreateLeafNode(BackendConstants.RuntimeStatementBatchingSize, currentRuntimeConfiguration.StatementBatchingSize, defaultRuntimeConfiguration.StatementBatchingSize, runtimeNode);
            TryCreateLeafNode(BackendConstants.RuntimeStatementBatchingThreshold, currentRuntimeConfiguration.StatementBatchingThreshold, defaultRuntimeConfiguration.StatementBatchingThreshold, runtimeNode);
            TryCreateLeafNode(BackendConstants.RuntimeCommandTimeout, currentRuntimeConfiguration.CommandTimeout, defaultRuntimeConfiguration.CommandTimeout, runtimeNode);

            if (!runtimeNode.HasChildNodes)
            {
                return null;
            }
            return runtimeNode;
        }

        /// <summary>
        /// Both values arrive boxed, and object.Equals compares boxed ints, bools, enums and
        /// strings by value. Example: if MaxActive is 50 and the baseline value differs,
        /// &lt;MaxActiveConnections&gt;50&lt;/MaxActiveConnections&gt; is written; if they are
        /// equal, nothing is written.
        /// </summary>
        void TryCreateLeafNode(string name, object currentValue, object defaultValue, XmlNode parent)
        {
            if (!object.Equals(currentValue, defaultValue))
            {
                CreateLeafNode(name, currentValue, parent);
            }
        }

        void CreateLeafNode(string name, object value, XmlNode parent)
        {
            // A null value writes nothing, so a null Driver or a null entry in the InitSQL list
            // produces no element.
            if (value == null || parent == null)
            {
                return;
            }

            XmlNode leafNode = document.CreateElement(name);
            // ToString writes booleans as "True" or "False" and enums by member name;
            // Boolean.Parse accepts "True", so written flags read back correctly.
            leafNode.InnerText = value.ToString();
            parent.AppendChild(leafNode);
        }

        internal XmlNode CreateInitSqlNode()
        {
            IList<string> initSqlQueries = backendConfiguration.ConnectionPool.InitSQL;

            // A null or empty list gives null, so CreateConnectionPoolNode adds no InitSQL
            // element.
            if (initSqlQueries == null || initSqlQueries.Count == 0)
            {
                return null;
            }

            XmlNode initSqlNode = document.CreateElement(BackendConstants.InitSQL);

            // Each query becomes one SqlQuery child in list order, which is the same structure and
            // order that ReadInitSql collects on the way back.
            foreach (string query in initSqlQueries)
            {
                CreateLeafNode(BackendConstants.SqlQuery, query, initSqlNode);
            }

            return initSqlNode;
        }

        /// <summary>
        /// Element names shared by the reader and the writer. Changing a value changes the XML
        /// format, and documents that use the previous name will no longer be read for that
        /// setting.
        /// </summary>
        internal class BackendConstants
        {
            public const string CacheReferencesType = "CacheReferencesType";
            public const string ClassBehavior = "ClassBehavior";
            public const string CompiledQueryCache = "CompiledQueryCache";
            public const string Concurrency = "Concurrency";
            public const string LockSqlSuffix = "LockSqlSuffix";
            public const string LockTimeout = "LockTimeout";
            public const string MediumTrust = "MediumTrust";
            public const string MultithreadedContext = "MultithreadedContext";
            public const string UseUTCForDateTime = "UseUTCForDateTime";
            public const string UseUTCForDateTimeRead = "UseUTCForDateTimeRead";
            public const string NullsFirstSort = "NullsFirstSort";
            public const string NullOnRowNotFound = "NullOnRowNotFound";
            //SecondLevelCache
            public const string Enabled = "Enabled";
            public const string CacheQueryResults = "CacheQueryResults";
            public const string L2CacheStrategy = "L2CacheStrategy";
            public const string MaxObjectsInCache = "MaxObjectsInCache";
            public const string MaxQueriesInCache = "MaxQueriesInCache";
            //Logging
            public const string LogLevel = "LogLevel";
            public const string LogFileName = "LogFileName";
            public const string MaxFileSize = "MaxFileSize";
            public const string MaxNumberOfBackups = "MaxNumberOfBackups";
            public const string LogToConsole = "LogToConsole";
            public const string LogToTrace = "LogToTrace";
            public const string LogErrorsToWindowsEventLog = "LogErrorsToWindowsEventLog";
            public const string ShowStackTrace = "ShowStackTrace";
            public const string EventStoreCapacity = "EventStoreCapacity";
            public const string MetricStoreCapacity = "MetricStoreCapacity";
            public const string MetricStoreSnapshotInterval = "MetricStoreSnapshotInterval";
            public const string EventPollSeconds = "EventPollSeconds";
            public const string MetricPollSeconds = "MetricPollSeconds";
            public const string EventBinary = "EventBinary";
            public const string MetricBinary = "MetricBinary";
            public const string Append = "Append";
            public const string EventText = "EventText";

            //ConnectionPool
            public const string ConnectionTimeout = "ConnectionTimeout";
            public const string MaxActiveConnections = "MaxActiveConnections";
            public const string MaxConnectionAge = "MaxConnectionAge";
            public const string MaxIdleConnections = "MaxIdleConnections";
            public const string MinIdleConnections = "MinIdleConnections";
            public const string ReservedConnections = "ReservedConnections";
            public const string ConnectRetryCount = "ConnectRetryCount";
            public const string ConnectRetryInterval = "ConnectRetryInterval";
            public const string TestInterval = "TestInterval";
            public const string InitSQL = "InitSQL";
            public const string SqlQuery = "SqlQuery";
            public const string IsolationLevel = "IsolationLevel";

            public const string PreparedStatementCache = "PreparedStatementCache";
            public const string MaxPreparedStatements = "MaxPreparedStatements";

            public const string BlockWhenFull = "BlockWhenFull";
            public const string TestOnAlloc = "TestOnAlloc";
            public const string TestOnRelease = "TestOnRelease";
            public const string TestWhenIdle = "TestWhenIdle";
            public const string TestOnException = "TestOnException";
            public const string Runtime = "Runtime";
            public const string Logging = "Logging";
            public const string SecondLevelCache = "SecondLevelCache";
            public const string ConnectionPool = "ConnectionPool";
            public const string BackendConfiguration = "BackendConfiguration";
            public const string Backend = "Backend";
            public const string Driver = "Driver";
            public const string ProviderName = "ProviderName";
            /// <summary>
            /// The L2Cache, Logging, ConnectionPool and Runtime prefixes belong only to the
            /// constant names; the element names are the bare values, such as AdministrationQueue.
            /// </summary>
            public const string L2CacheAdministrationQueue = "AdministrationQueue";
            public const string L2CacheApp = "App";
            public const string L2CacheSynchronizationEnabled = "SynchronizationEnabled";
            public const string L2CacheExpirationMSec = "ExpirationMSec";
            public const string L2CacheLocalpath = "Localpath";
            public const string L2CacheMulticastAddress = "MulticastAddress";
            public const string L2CacheStatusDurationMSec = "StatusDurationMSec";
            public const string L2CacheTracing = "Tracing";
            /// <summary>
            /// These share their values with MetricBinary, MetricPollSeconds and
            /// MetricStoreCapacity above. Putting both constants of such a pair into one property
            /// table would make Dictionary.Add throw on the repeated key.
            /// </summary>
            public const string LoggingMetricBinary = "MetricBinary";
            public const string LoggingMetricPollSeconds = "MetricPollSeconds";
            public const string LoggingMetricSnapshotIntervalMSec = "MetricSnapshotIntervalMSec";
            public const string LoggingMetricStoreCapacity = "MetricStoreCapacity";
            public const string LoggingNumberOfBackups = "NumberOfBackups";
            public const string LoggingQuiet = "Quiet";
            public const string LoggingDownloaderEnabled = "DownloaderEnabled";
            public const string LoggingMaxEvents = "MaxEvents";
            public const string ConnectionPoolValidateSQL = "ValidateSQL";
            public const string RuntimeCheckObjectConsistencyOnCommit = "CheckObjectConsistencyOnCommit";
            public const string RuntimeCheckSchemaConsistencyOnStartup = "CheckSchemaConsistencyOnStartup";
            public const string RuntimeCloseDatabaseWithActiveTransactions = "CloseDatabaseWithActiveTransactions";
            public const string RuntimeCloseScopesWithActiveTransaction = "CloseScopesWithActiveTransaction";
            public const string RuntimeHyperdrive = "Hyperdrive";
            public const string RuntimeInterceptDefaultFetchGroupFieldAccess = "InterceptDefaultFetchGroupFieldAccess";
            public const string RuntimeLikeWithEscape = "LikeWithEscape";
            public const string RuntimeOnlyMetadata = "OnlyMetadata";
            public const string RuntimeOptimistic = "Optimistic";
            public const string RuntimeParallelFetchingEnabled = "ParallelFetchingEnabled";
            public const string RuntimePerformanceCounter = "PerformanceCounter";
            public const string RuntimeReadOnly = "ReadOnly";
            public const string RuntimeRequirePersistentClasses = "RequirePersistentClasses";
            public const string RuntimeRetainConnectionInOptimisticTransaction = "RetainConnectionInOptimisticTransaction";
            public const string RuntimeScopeImplementationPoolEnabled = "ScopeImplementationPoolEnabled";
            public const string RuntimeScopeImplementationPoolMaxIdle = "ScopeImplementationPoolMaxIdle";
            public const string RuntimeStatementBatchingEnabled = "StatementBatchingEnabled";
            public const string RuntimeSupportConcurrentThreadsInScope = "SupportConcurrentThreadsInScope";
            public const string RuntimeUseCascadeDelete = "UseCascadeDelete";
            /// <summary>
            /// The constant name and its value differ here and on the next line: the element in the
            /// XML is BatchingSize, not StatementBatchingSize.
            /// </summary>
            public const string RuntimeStatementBatchingSize = "BatchingSize";
            public const string RuntimeStatementBatchingThreshold = "BatchingThreshold";
            public const string RuntimeTesting = "Testing";
            public const string RuntimeCommandTimeout = "CommandTimeout";
            public const string Pool = "Pool";
            public const string DefaultStreamBufferSize = "DefaultStreamBufferSize";
            public const string PrepareCommands = "PrepareCommands";
        }
    }
}
