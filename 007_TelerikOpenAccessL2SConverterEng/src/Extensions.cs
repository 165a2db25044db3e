namespace Telerik.OpenAccess.L2SConverter.Engine {
    using System.Data.Linq.Mapping;
    using Telerik.OpenAccess.Converters.Common;

    /// <summary>
    /// Builds log entries that identify a mapped table by its SQL table name.
    /// </summary>
    internal static class LinqSqlMetaTableExtensions
    {
        /// <summary>
        /// Returns a new instance of the LogSettings class populated with the information about a given MetaTable.
        /// </summary>
        /// <param name="metaTable">The MetaTable that is to be converted to LogSettings object.</param>
        /// <returns>The new LogSettings instance</returns>
        public static LogSettings ToLogSettings(this MetaTable metaTable)
        {
            LogSettings logSettings = new LogSettings();
            logSettings.Name = metaTable.TableName;

            return logSettings;
        }
    }

    /// <summary>
    /// Builds log entries from a mapped type, keyed by its CLR name or, for CRUD entries, by its
    /// table name.
    /// </summary>
    internal static class LinqSqlMetaTypeExtensions
    {
        /// <summary>
        /// Returns a new instance of the LogSettings class populated with the information about a given MetaType.
        /// </summary>
        /// <param name="metaType">The MetaType that is to be converted to LogSettings object.</param>
        /// <returns>The new LogSettings instance</returns>
        public static LogSettings ToLogSettings(this MetaType metaType)
        {
            LogSettings logSettings = new LogSettings();
            logSettings.Name = metaType.Name;

            return logSettings;
        }

        /// <summary>
        /// Returns a new instance of the LogSettings class populated with the CRUD information about a given MetaType.
        /// </summary>
        /// <param name="metaType">The MetaType that is to be converted to LogSettings object.</param>
        /// <param name="isDeclaringTypeTable">Specifies whether the declaring type is the type of the table.</param>
        /// <returns>The new LogSettings instance</returns>
        public static LogSettings ToLogSettingsCrud(this MetaType metaType, bool isDeclaringTypeTable)
        {
            string declaringTypeName = metaType.Name;

            // The table name is preferred when present, so CRUD entries name the table rather than
            // the class. metaType.Table must not be null.
            if (metaType.Table.TableName != null)
            {
                declaringTypeName = metaType.Table.TableName;
            }

            LogSettings logSettings = new LogSettings();

            logSettings.DeclaringTypeName = declaringTypeName;
            logSettings.IsDeclaringTypeTable = isDeclaringTypeTable;

            return logSettings;
        }
    }
}
