/*
 * Loads, caches and saves profiler settings, and maps rule and chart types to display names.
 * Settings come in two layers: defaults deserialized from a section of the executable's .config
 * file, and a per-user profiler.config under the local application data folder. The user file is
 * applied over a deep copy of the defaults. Both layers and the file path are built lazily on
 * first access and kept in static fields, so later file edits are not reread. Rules read their
 * thresholds through this class, and the history methods change the cached custom settings that
 * SaveCustomConfiguration writes back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class ProfilerSettingsManager
    {
        /// <summary>
        /// Relative folder combined with the local application data path to hold the per-user
        /// settings file.
        /// </summary>
        public const string ProfilerLocalFolder = @"Telerik\OpenAccessProfiler";
        public const string CustomConfigFileName = "profiler.config";
        /// <summary>
        /// XPath to the profiler section in the executable's config; the cfg and oa prefixes are
        /// bound in GetDefaultConfiguration.
        /// </summary>
        public const string ProfilerConfigurationSectionPath = "cfg:configuration/oa:ProfilerConfiguration";

        private static string configFilePath;
        private static ProfilerConfiguration defaultConfiguration;
        private static ProfilerConfiguration customConfiguration;
        private static OnlineSourceConfiguration defaultOnlineSourceConfiguration;

        /// <summary>
        /// Unit labels for threshold values; a rule type absent from this map gets "Value" from
        /// GetThresholdValueTypeForRuleType.
        /// </summary>
        private static Dictionary<Type, string> ruleTypeToThresholdTypeMap =
            new Dictionary<Type, string>()
            {
                { typeof(LongRunningQueryRule), "Milliseconds" },
                { typeof(NPlusOneProblemRule), "Queries" },
                { typeof(MultipleCUDStatements), "Statements" },
                { typeof(TooManyRecordsFetchedRule), "Records" }                
            };

        /// <summary>
        /// Keyed by type name rather than Type, so callers look up with a plain string; an unknown
        /// name yields an empty string.
        /// </summary>
        private static Dictionary<string, string> ruleTypeToRuleNameMap =
            new Dictionary<string, string>()
            {
                { typeof(LongRunningQueryRule).Name, "Long Running Query" },
                { typeof(NPlusOneProblemRule).Name, "N+1 Problem" },
                { typeof(MultipleCUDStatements).Name, "Multiple CUD Statements" },
                { typeof(TooManyRecordsFetchedRule).Name, "Too Many Records Fetched" },
                { typeof(RuntimeExceptionRule).Name, "Runtime Exception" },
                { typeof(ClientSideQueryRule).Name, "Client-side LINQ Query" }
            };

        private static Dictionary<Type, string> chartTypeToChartNameMap =
            new Dictionary<Type, string>()
            {
                { typeof(SqlTransactionsMetricData), "SQL Transactions" },
                { typeof(SqlErrorsMetricData), "SQL Errors" },
                { typeof(ConnectionPoolMetricData), "Connection Pool" },
                { typeof(ContextMetricData), "Context Pool" },
                { typeof(SecondLevelCacheMetricData), "Second Level Cache" },
                { typeof(SecondLevelCacheLoadMetricData), "Second Level Cache Load (%)" },
                { typeof(CacheClusterMetricData), "Cache Cluster" }
            };

        /// <summary>
        /// The path is resolved once. The directory is created on first access if missing, and a
        /// failure to create it is wrapped in ProfilerConfigurationException. This does not create
        /// the file itself.
        /// </summary>
        public static string ConfigFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(configFilePath))
                {
                    var specialProfilerFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    var profilerFolder = Path.Combine(specialProfilerFolder, ProfilerLocalFolder);
                    if (!Directory.Exists(profilerFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(profilerFolder);
                        }
                        catch (Exception ex)
                        {
                            throw new ProfilerConfigurationException(
                                string.Format("Cannot create directory {0}.", profilerFolder), ex);
                        }
                    }

                    configFilePath = Path.Combine(profilerFolder, CustomConfigFileName);
                }

                return configFilePath;
            }
        }

        public static ProfilerConfiguration DefaultConfiguration
        {
            get
            {
                if (defaultConfiguration == null)
                {
                    defaultConfiguration = GetDefaultConfiguration();
                }

                return defaultConfiguration;
            }
        }

        /// <summary>
        /// Built on first access by cloning the defaults, so edits never reach
        /// DefaultConfiguration, and then overlaying the user file. If the defaults come back null,
        /// the custom settings stay null and the next access tries again.
        /// </summary>
        public static ProfilerConfiguration CustomConfiguration
        {
            get
            {
                if (customConfiguration == null)
                {
                    customConfiguration = Clone(DefaultConfiguration);

                    if (customConfiguration != null)
                    {
                        customConfiguration.ApplyConfiguration(GetCustomConfiguration());
                    }
                }

                return customConfiguration;
            }
        }

        public static OnlineSourceConfiguration DefaultOnlineSourceConfiguration
        {
            get
            {
                if (defaultOnlineSourceConfiguration == null)
                {
                    // Created once, and the same instance is returned to every caller, so changing
                    // it affects every later reader.
                    defaultOnlineSourceConfiguration = new OnlineSourceConfiguration { Server = "localhost", Port = 15555, DatabaseName = "MyDatabase" };
                }

                return defaultOnlineSourceConfiguration;
            }
        }

        /// <summary>
        /// A missing config file, unreadable XML or a missing profiler section each raise
        /// ProfilerConfigurationException. A section the serializer cannot read yields null
        /// instead.
        /// </summary>
        private static ProfilerConfiguration GetDefaultConfiguration()
        {
            ProfilerConfiguration defaultConfiguration = null;
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (configuration.HasFile)
            {
                var xmlDoc = new XmlDocument();
                try
                {
                    xmlDoc.Load(configuration.FilePath);
                }
                catch (Exception ex)
                {
                    var message = string.Format("Cannot load application's configuration file '{0}'", configuration.FilePath);
                    throw new ProfilerConfigurationException(message, ex);
                }

                var nsManager = new XmlNamespaceManager(xmlDoc.NameTable);
                if (xmlDoc.DocumentElement != null)
                {
                    // The cfg prefix takes the root element's own namespace, so the section path
                    // resolves against whatever namespace the config file's root uses.
                    nsManager.AddNamespace("cfg", xmlDoc.DocumentElement.NamespaceURI);
                    nsManager.AddNamespace("oa", "http://www.telerik.com/OpenAccess");
                }

                var configNode = xmlDoc.SelectSingleNode(ProfilerConfigurationSectionPath, nsManager);
                if (configNode != null)
                {
                    using (var reader = new XmlNodeReader(configNode))
                    {
                        defaultConfiguration = LoadConfigurationFromReader(reader);
                    }
                }
                else
                {
                    throw new ProfilerConfigurationException("Profiler configuration section cannot be found in application's configuration file.");
                }
            }
            else
            {
                throw new ProfilerConfigurationException("Cannot find application's configuration file.");
            }

            return defaultConfiguration;
        }

        /// <summary>
        /// Returns null when the user file does not exist. Any failure while reading or
        /// deserializing it is rethrown as ProfilerConfigurationException naming the path.
        /// </summary>
        private static ProfilerConfiguration GetCustomConfiguration()
        {
            ProfilerConfiguration configuration = null;
            try
            {
                if (File.Exists(ConfigFilePath))
                {
                    using (var reader = XmlReader.Create(ConfigFilePath))
                    {
                        configuration = LoadConfigurationFromReader(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                var message = string.Format("An error occurred while reading configuration file '{0}'", ConfigFilePath);
                throw new ProfilerConfigurationException(message, ex);
            }

            return configuration;
        }

        /// <summary>
        /// Returns null rather than throwing when the reader is not on an element the serializer
        /// recognizes as a ProfilerConfiguration in that namespace.
        /// </summary>
        private static ProfilerConfiguration LoadConfigurationFromReader(XmlReader reader)
        {
            ProfilerConfiguration configuration = null;
            var serializer = new XmlSerializer(typeof(ProfilerConfiguration), "http://www.telerik.com/OpenAccess");
            if (serializer.CanDeserialize(reader))
            {
                configuration = serializer.Deserialize(reader) as ProfilerConfiguration;
            }

            return configuration;
        }

        /// <summary>
        /// Overwrites the user file with the cached custom settings, history changes included, as
        /// indented UTF-8. Nothing is written if no settings could be built.
        /// </summary>
        public static void SaveCustomConfiguration()
        {
            if (CustomConfiguration == null)
            {
                return;
            }

            var serializer = new XmlSerializer(typeof(ProfilerConfiguration), "http://www.telerik.com/OpenAccess");
            using (var writer = new XmlTextWriter(ConfigFilePath, System.Text.Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                serializer.Serialize(writer, CustomConfiguration);
            }
        }

        /// <summary>
        /// Creates a deep copy of the source object.
        /// </summary>
        /// <typeparam name="T">The <see cref="Type"/> of the source object.</typeparam>
        /// <param name="source">The source object.</param>
        /// <returns>A deep copy of the source object.</returns>
        internal static T Clone<T>(T source)
        {
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            // The copy is made by an XML serialization round trip, so only members XmlSerializer
            // handles are copied, and T must be serializable by it.
            var serializer = new XmlSerializer(typeof(T));
            using (var memoryStream = new MemoryStream())
            {
                serializer.Serialize(memoryStream, source);
                // Rewinds so deserialization reads the XML just written from its start.
                memoryStream.Seek(0, SeekOrigin.Begin);

                return (T)serializer.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Matches by exact, case-sensitive name and returns the first match. Returns null when
        /// there is no match or no custom settings exist.
        /// </summary>
        public static AlertRuleConfiguration GetAlertRuleConfigurationByTypeName(string alertRuleTypeName)
        {
            if (CustomConfiguration == null)
            {
                return null;
            }

            var alertRuleConfiguration = CustomConfiguration.AlertRulesConfiguration.FirstOrDefault(c => String.CompareOrdinal(c.Name, alertRuleTypeName) == 0);
            return alertRuleConfiguration;
        }

        /// <summary>
        /// Always returns a list, empty for a null configuration, so callers can iterate without a
        /// null check. Entries appear in Low, Medium, High order.
        /// </summary>
        public static IList<AlertThreshold<T>> GetAlertThresholdsFromRuleConfiguration<T>(AlertRuleConfiguration configuration, Func<int, T> valueConvertFunc)
        {
            var alertThresholds = new List<AlertThreshold<T>>();

            if (configuration != null)
            {
                AddAlertThresholdFromConfiguration(alertThresholds, configuration.LowThreshold, valueConvertFunc, AlertSeverity.Low);
                AddAlertThresholdFromConfiguration(alertThresholds, configuration.MediumThreshold, valueConvertFunc, AlertSeverity.Medium);
                AddAlertThresholdFromConfiguration(alertThresholds, configuration.HighThreshold, valueConvertFunc, AlertSeverity.High);
            }

            return alertThresholds;
        }

        /// <summary>
        /// Skips a level that is missing, disabled or has no converter, so a rule may end up with
        /// fewer than three thresholds.
        /// </summary>
        private static void AddAlertThresholdFromConfiguration<T>(IList<AlertThreshold<T>> thresholds, AlertThresholdConfiguration configuration, Func<int, T> valueConvertFunc, AlertSeverity severity)
        {
            if (configuration == null || valueConvertFunc == null)
            {
                return;
            }

            if (!configuration.IsEnabled)
            {
                return;
            }

            var thresholdValue = valueConvertFunc(configuration.Value);
            var alertThreshold = new AlertThreshold<T>(thresholdValue, severity);
            thresholds.Add(alertThreshold);
        }

        /// <summary>
        /// Falls back to "Value" for a null or unmapped type; the two name lookups below fall back
        /// to an empty string instead.
        /// </summary>
        public static string GetThresholdValueTypeForRuleType(Type ruleType)
        {
            string thresholdValueType = "Value";
            if (ruleType != null && ruleTypeToThresholdTypeMap.ContainsKey(ruleType))
            {
                thresholdValueType = ruleTypeToThresholdTypeMap[ruleType];
            }

            return thresholdValueType;
        }

        public static string GetRuleNameForRuleType(string ruleTypeName)
        {
            string ruleName = string.Empty;
            if (ruleTypeName != null && ruleTypeToRuleNameMap.ContainsKey(ruleTypeName))
            {
                ruleName = ruleTypeToRuleNameMap[ruleTypeName];
            }

            return ruleName;
        }

        public static string GetChartNameForChartType(Type chartType)
        {
            string chartName = string.Empty;
            if (chartType != null && chartTypeToChartNameMap.ContainsKey(chartType))
            {
                chartName = chartTypeToChartNameMap[chartType];
            }

            return chartName;
        }

        /// <summary>
        /// Moves the file to the front of the recent list and trims the list to
        /// LogFilesHistoryCount. For example, with history [a, b, c] and a count of 3, adding b
        /// gives [b, a, c]. Adding d then gives [d, b, a, c], which is trimmed to [d, b, a]. Only
        /// the cached settings change until SaveCustomConfiguration runs.
        /// </summary>
        public static void AddLogFileToHistory(string logFileName)
        {
            if (string.IsNullOrEmpty(logFileName))
            {
                return;
            }

            // CustomConfiguration is dereferenced directly here, so settings must already have
            // loaded.
            var profilerEnvironment = CustomConfiguration.Environment;
            profilerEnvironment.LoadFileAsLastSource = true;
            var logFilesHistory = profilerEnvironment.LogFilesHistory;
            if (logFilesHistory.Contains(logFileName))
            {
                logFilesHistory.Remove(logFileName);
            }

            logFilesHistory.Insert(0, logFileName);
            var maxHistoryCount = profilerEnvironment.LogFilesHistoryCount;
            // Walks backwards so RemoveAt does not shift indexes still to be visited. A count of
            // zero or less empties the list, including the entry just inserted.
            for (int i = logFilesHistory.Count - 1; i >= maxHistoryCount; i--)
            {
                logFilesHistory.RemoveAt(i);
            }
        }

        /// <summary>
        /// Follows the same most-recent-first rule as the log history and marks a live connection
        /// as the last source used. Duplicates are found with source.Equals, so
        /// OnlineSourceConfiguration's Equals decides what counts as the same connection.
        /// </summary>
        public static void AddOnlineSourceToHistory(OnlineSourceConfiguration source)
        {
            if (source == null)
            {
                return;
            }

            var profilerEnvironment = CustomConfiguration.Environment;
            profilerEnvironment.LoadFileAsLastSource = false;
            var connectionsHistory = CustomConfiguration.Environment.LiveConnectionsHistory;
            OnlineSourceConfiguration sameSource = connectionsHistory.FirstOrDefault(c => source.Equals(c));
            if (sameSource != null)
            {
                connectionsHistory.Remove(sameSource);
            }

            connectionsHistory.Insert(0, source);
            var maxHistoryCount = CustomConfiguration.Environment.LiveConnectionsHistoryCount;
            for (int i = connectionsHistory.Count - 1; i >= maxHistoryCount; i--)
            {
                connectionsHistory.RemoveAt(i);
            }
        }
    }
}
