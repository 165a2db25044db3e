/*
 * Merges the settings of an XML backend configuration node into the model's BackendConfiguration
 * object. Update first searches every project in the solution, recursing into container projects,
 * for an app.config or web.config whose openaccess references name the updated project's assembly,
 * and keeps the first backendconfiguration node of each such file. Child elements of those nodes
 * that backendNode lacks are cloned into backendNode. Update then fills a map from element names
 * to setters and runs each setter whose element now exists under backendNode. The map is filled
 * with Dictionary.Add inside Update, so Update may run only once per instance; a second call
 * throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EnvDTE;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    internal class BackendConfigItem : UpdateItem
    {
        /// <summary>
        /// backendconfiguration nodes taken from other projects' config files; each still belongs
        /// to its own loaded XmlDocument.
        /// </summary>
        private List<XmlNode> configFielsContainingBackendConfiguration;
        /// <summary>
        /// Target node: it is both what merged elements are appended to and where every setting
        /// value is read from.
        /// </summary>
        private XmlNode backendNode;
        /// <summary>
        /// Keyed by element local name; each setter re-reads its own element's text when invoked,
        /// so it sees merged elements too.
        /// </summary>
        private Dictionary<string, Action<BackendConfiguration>> backendProps = new Dictionary<string, Action<BackendConfiguration>>();

        public BackendConfigItem(UpdateContext context, XmlNode backendNode)
            : base(context)
        {
            this.configFielsContainingBackendConfiguration = new List<XmlNode>();
            this.backendNode = backendNode;
        }

        public override void Update()
        {
            // Collection and merge must come before the setter loop, so that settings defined only
            // in a referenced project's config are also applied.
            FindBackendConfigurationFromReferenceProjects();

            MergeBackendConfigurationFromReferencedProjects();

            InitPropertiesDictionary();

            foreach (string backProp in backendProps.Keys)
            {
                bool isPartOfConfiguration = IsNodePartOfBackendConfiguration(backProp);

                if (isPartOfConfiguration)
                {
                    //we have to update it 
                    backendProps[backProp](UpdateContext.ModelSettings.BackendConfigurationSettings.BackendConfiguration);

                }
            }
        }

        /// <summary>
        /// Because backendNode grows during the loop, an element name present in two referenced
        /// configs is taken from the first file processed; the later copy is then found by the
        /// check and skipped.
        /// </summary>
        private void MergeBackendConfigurationFromReferencedProjects()
        {
            foreach (XmlNode configFile in configFielsContainingBackendConfiguration)
            {
                foreach (XmlNode node in configFile.ChildNodes)
                {
                    if (!IsNodePartOfBackendConfiguration(node.Name))
                    {
                        // The source node belongs to another XmlDocument, and AppendChild rejects
                        // nodes from a different document, so it is cloned into backendNode's
                        // document first.
                        XmlNode clonedBackendNode = Utils.CloneXmlNode(node, backendNode.OwnerDocument);
                        backendNode.AppendChild(clonedBackendNode);
                    }
                }
            }
        }

        /// <summary>
        /// Every top-level project in the solution is examined, including the updated project
        /// itself.
        /// </summary>
        private void FindBackendConfigurationFromReferenceProjects()
        {
            Project project = UpdateContext.UpdatedProject.Project;
            Solution solution = project.DTE.Solution;

            foreach (Project p in solution.Projects)
            {
                AnalyzeProjectConfigurationFile(p);
            }
        }

        private void AnalyzeProjectConfigurationFile(Project project)
        {
            // Projects of this kind are treated as containers: only the SubProject of each of
            // their items is analyzed, recursively, and they have no config file of their own.
            if (project.Kind == "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}")
            {
                foreach (EnvDTE.ProjectItem p in project.ProjectItems)
                {
                    if (p.SubProject != null)
                    {
                        AnalyzeProjectConfigurationFile(p.SubProject);
                    }
                }
            }
            else
            {
                switch (project.Kind)
                {
                    // Only these three project kinds are searched for a config file; every other
                    // kind is skipped.
                    case "{E24C65DC-7377-472b-9ABA-BC803B73C61A}":
                    case "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}":
                    case "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}":
                        string configFile = GetConfigurationFileFromProject(project);

                        // A project counts only if its config file both exists and references the
                        // updated project's assembly; the file is then loaded a second time to
                        // pull out the backend node.
                        if (!string.IsNullOrEmpty(configFile) && IsReferencingThisProject(configFile))
                        {
                            XmlNode configNode = GetBackendConfigurationNode(configFile);
                            if (configNode != null)
                            {
                                this.configFielsContainingBackendConfiguration.Add(configNode);
                            }
                        }
                        break;
                }
            }
        }

        private XmlNode GetBackendConfigurationNode(string configurationFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(configurationFile);

            // Returns only the first backendconfiguration in document order, or null when the file
            // has none, in which case the project contributes nothing.
            return document.DocumentElement.SelectSingleNode("//oa:openaccess/oa:backendconfigurations/oa:backendconfiguration", this.UpdateContext.ConfigFileManager);

        }

        private bool IsReferencingThisProject(string configurationFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(configurationFile);

            const string xpath = "//oa:openaccess/oa:references/oa:reference";

            XmlNodeList references = document.DocumentElement.SelectNodes(xpath, this.UpdateContext.ConfigFileManager);
            // Returns true on the first reference whose assemblyname attribute equals the updated
            // project's assembly name exactly, case included; references without that attribute
            // are ignored.
            foreach (XmlNode reference in references)
            {
                XmlAttribute assemblyNameAttribute = reference.Attributes["assemblyname"];
                if (assemblyNameAttribute != null)
                {
                    string value = assemblyNameAttribute.Value;
                    string assemblyname = Utils.GetAssemblyName(UpdateContext.UpdatedProject.Project);
                    if (value == assemblyname)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private string GetConfigurationFileFromProject(Project project)
        {
            // Only top-level project items are checked, with a case-insensitive name match; the
            // first app.config or web.config found wins, and null means none exists.
            foreach (EnvDTE.ProjectItem item in project.ProjectItems)
            {
                if (item.Name.ToLower() == "app.config" || item.Name.ToLower() == "web.config")
                {
                    // get_FileNames(0) gives the item's full path on disk, which XmlDocument.Load
                    // needs.
                    return item.get_FileNames(0);
                }
            }

            return null;
        }

        private void InitPropertiesDictionary()
        {
            backendProps.Add("conTimeout", b => b.ConnectionPool.ActiveConnectionTimeout = GetBackendItemValue<int>("conTimeout"));
            backendProps.Add("blockWhenFull", b => b.ConnectionPool.BlockWhenFull = GetBackendItemValue<bool>("blockWhenFull"));
            backendProps.Add("l2QueryCacheEnabled", b => b.SecondLevelCache.CacheQueryResults = GetBackendItemValue<bool>("l2QueryCacheEnabled"));
            backendProps.Add("pmCacheRefType", b => b.Runtime.CacheReferenceType = GetBackendItemValue<CacheReferenceType>("pmCacheRefType"));
            backendProps.Add("retryCount", b => b.ConnectionPool.Integrated.ConnectRetryCount = GetBackendItemValue<int>("retryCount"));
            backendProps.Add("retryIntervalMs", b => b.ConnectionPool.Integrated.ConnectRetryIntervalMSec = GetBackendItemValue<int>("retryIntervalMs"));
            // Split keeps every segment untrimmed, so "a, b" adds "a" and " b", "a,,b" adds an
            // empty entry, and an empty element adds one empty string.
            backendProps.Add("initSql", b =>
            {
                // Each comma-separated statement is appended to InitSQL.
                foreach (string sql in GetBackendItemValue<string>("initSql").Split(new char[] { ',' }))
                {
                    b.ConnectionPool.InitSQL.Add(sql);
                }
            }
                );
            backendProps.Add("lockSqlSuffix", b => b.Runtime.LockSqlSuffix = GetBackendItemValue<string>("lockSqlSuffix"));
            backendProps.Add("lockTimeout", b => b.Runtime.LockTimeoutMSec = GetBackendItemValue<int>("lockTimeout"));
            backendProps.Add("logDownloader.eventText", b => b.Logging.Downloader.EventText = GetBackendItemValue<bool>("logDownloader.eventText"));
            backendProps.Add("logDownloader.filename", b => b.Logging.Downloader.Filename = GetBackendItemValue<string>("logDownloader.filename"));
            backendProps.Add("logging.logEvents", b => b.Logging.LogEvents = GetBackendItemValue<LoggingLevel>("logging.logEvents"));
            backendProps.Add("logging.logEventsToSysOut", b => b.Logging.LogEventsToSysOut = GetBackendItemValue<bool>("logging.logEventsToSysOut"));
            backendProps.Add("logging.logEventsToTrace", b => b.Logging.LogEventsToTrace = GetBackendItemValue<bool>("logging.logEventsToTrace"));
            backendProps.Add("maxActive", b => b.ConnectionPool.MaxActive = GetBackendItemValue<int>("maxActive"));
            backendProps.Add("maxConAge", b => b.ConnectionPool.Integrated.MaxConnectionAge = GetBackendItemValue<int>("maxConAge"));
            backendProps.Add("maxIdle", b => b.ConnectionPool.Integrated.MaxIdle = GetBackendItemValue<int>("maxIdle"));
            backendProps.Add("l2CacheMaxObjects", b => b.SecondLevelCache.NumberOfObjects = GetBackendItemValue<int>("l2CacheMaxObjects"));
            backendProps.Add("psCacheMax", b => b.ConnectionPool.Integrated.PreparedStatementCacheMax = GetBackendItemValue<int>("psCacheMax"));
            backendProps.Add("l2QueryCacheMaxQueries", b => b.SecondLevelCache.NumberOfQueryResults = GetBackendItemValue<int>("l2QueryCacheMaxQueries"));
            backendProps.Add("mediumTrust", b => b.Runtime.MediumTrust = GetBackendItemValue<bool>("mediumTrust"));
            backendProps.Add("minIdle", b =>
            {
                b.ConnectionPool.Integrated.MinIdle = GetBackendItemValue<int>("minIdle");
            });
            backendProps.Add("option.Multithreaded", b => b.Runtime.SupportConcurrentThreadsInScope = GetBackendItemValue<bool>("option.Multithreaded"));
            backendProps.Add("nullsFirst", b =>
            {
                b.Runtime.NullsFirst = GetBackendItemValue<bool>("nullsFirst");
            });
            backendProps.Add("reserved", b => b.ConnectionPool.Reserved = GetBackendItemValue<int>("reserved"));
            backendProps.Add("l2CacheEnabled", b => b.SecondLevelCache.Enabled = GetBackendItemValue<bool>("l2CacheEnabled"));
            backendProps.Add("testInterval", b => b.ConnectionPool.Integrated.TestInterval = GetBackendItemValue<int>("testInterval"));
            backendProps.Add("testOnAlloc", b => b.ConnectionPool.Integrated.TestOnAlloc = GetBackendItemValue<bool>("testOnAlloc"));
            backendProps.Add("testOnException", b => b.ConnectionPool.Integrated.TestOnException = GetBackendItemValue<bool>("testOnException"));
            backendProps.Add("testOnRelease", b => b.ConnectionPool.Integrated.TestOnRelease = GetBackendItemValue<bool>("testOnRelease"));
            backendProps.Add("useUTCForAutoSets", b => b.Runtime.UseUTCForAutoSetValues = GetBackendItemValue<bool>("useUTCForAutoSets"));
        }

        /// <summary>
        /// The descendant axis matches an element at any depth below backendNode, not only direct
        /// children.
        /// </summary>
        private bool IsNodePartOfBackendConfiguration(string xmlNodeName)
        {
            // The search covers the descendants of backendNode only.
            string xpath = string.Format("descendant::oa:{0}", xmlNodeName);
            XmlNode node = backendNode.SelectSingleNode(xpath, this.UpdateContext.ConfigFileManager);
            return node != null;
        }

        private T GetBackendItemValue<T>(string nodeName)
        {
            // The first matching descendant in document order supplies the value; a missing
            // element yields default(T).
            string xpath = string.Format("descendant::oa:{0}", nodeName);

            XmlNode node = backendNode.SelectSingleNode(xpath, this.UpdateContext.ConfigFileManager);
            return GetBackendItemValue<T>(node);
        }

        private string GetBackendItemValue(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }
            // InnerText joins the text of all nested nodes, so an element with child elements
            // returns their combined text.
            return node.InnerText;
        }

        /// <summary>
        /// Converts by case: enums use case-insensitive Enum.Parse, and empty text gives default;
        /// other types use their static Parse(string) through reflection, so "30" becomes 30 for
        /// int; string has no such Parse and is returned as is. Any failure, such as "abc" for int,
        /// which surfaces as an exception from Invoke, is caught and yields default(T). As a
        /// result, an unparsable value sets the target setting to 0, false or null.
        /// </summary>
        private T GetBackendItemValue<T>(XmlNode node)
        {
            object value = GetBackendItemValue(node);
            if (value != null)
            {
                try
                {
                    Type type = typeof(T);
                    if (type.IsEnum)
                    {
                        string enumValue = value as string;
                        if (string.IsNullOrEmpty(enumValue))
                        {
                            return default(T);
                        }
                        return (T)Enum.Parse(type, enumValue, true);
                    }
                    var mi = type.GetMethod("Parse", new Type[] { typeof(string) });
                    if (mi != null)
                    {
                        return (T)mi.Invoke(null, new object[] { value });
                    }
                    if (value is string)
                    {
                        return (T)value;
                    }
                }
                catch
                {
                    return default(T);
                }
            }
            return default(T);
        }
    }
}
