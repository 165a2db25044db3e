// Stands in for the data-access runtime's default (forward) mapping (Telerik.OpenAccess.SPI): the
// tables and columns a backend gives persistent types that have no table of their own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.SPI
{
    /// <summary>What a default mapping runs on: the model, its backend configuration and its file.</summary>
    public class DefaultMappingSettings
    {
        public MetadataContainer Container { get; set; }

        public BackendConfiguration Settings { get; set; }

        /// <summary>Whether a failed mapping is shown to the user.</summary>
        public bool DisplayErrors { get; set; }

        public string Filename { get; set; }

        public static DefaultMappingSettings GetDefaultMappingSettings(MetadataContainer container, BackendConfiguration settings, bool displayErrors)
        {
            return GetDefaultMappingSettings(container, settings, displayErrors, null);
        }

        public static DefaultMappingSettings GetDefaultMappingSettings(MetadataContainer container, BackendConfiguration settings, bool displayErrors, string filename)
        {
            return new DefaultMappingSettings { Container = container, Settings = settings, DisplayErrors = displayErrors, Filename = filename };
        }
    }

    /// <summary>The outcome of a default mapping: a copy of the model with the tables it computed.</summary>
    public interface IDefaultMappedSchema
    {
        MetadataContainer DefaultRelationalModel { get; }

        ReadOnlyCollection<Exception> Errors { get; }

        ReadOnlyCollection<Exception> GetErrors(MetaPersistentType type);

        bool HasErrors(MetaPersistentType type);
    }

    public partial class DefaultSchemaMapper
    {
        private static readonly Dictionary<Type, string> SqlTypes = new Dictionary<Type, string>
        {
            { typeof(bool), "bit" }, { typeof(byte), "tinyint" }, { typeof(short), "smallint" }, { typeof(int), "int" },
            { typeof(long), "bigint" }, { typeof(float), "real" }, { typeof(double), "double" }, { typeof(decimal), "decimal" },
            { typeof(DateTime), "datetime" }, { typeof(TimeSpan), "time" }, { typeof(Guid), "char" }, { typeof(byte[]), "varbinary" },
        };

        /// <summary>
        /// A copy of the container in which each persistent type without a table, or with one the
        /// default mapping made, maps to a table named after it, one column per primitive member
        /// (a decimal one with precision 20 and scale 10); identity members make the primary key.
        /// </summary>
        public IDefaultMappedSchema GetDefaultMappedSchema(DefaultMappingSettings settings)
        {
            MetadataContainer clone = MetadataWorker.CloneMetadataContainer(settings.Container);
            List<Exception> errors = new List<Exception>();
            foreach (MetaPersistentType type in clone.PersistentTypes)
            {
                if (type.Table != null && !type.Table.UseDefaultMapping)
                {
                    continue;
                }
                MetaTable table = new MetaTable(type.Name);
                foreach (MetaPrimitiveMember member in MetadataWorker.GetPrimitiveMembers(type))
                {
                    MetaPrimitiveType memberType = member.MemberType as MetaPrimitiveType;
                    if (memberType == null || memberType.ClrType == null)
                    {
                        errors.Add(new ArgumentException("Member '" + member.Name + "' of '" + type.FullName + "' has no CLR type to map."));
                        continue;
                    }
                    Type clrType = Nullable.GetUnderlyingType(memberType.ClrType) ?? memberType.ClrType;
                    string sqlType;
                    bool nullable = !clrType.IsValueType || clrType != memberType.ClrType;
                    member.Column = new MetaColumn(member.PropertyName ?? member.Name, SqlTypes.TryGetValue(clrType, out sqlType) ? sqlType : "varchar", nullable && !member.IsIdentity, clrType == typeof(string) ? 255 : clrType == typeof(decimal) ? 20 : (int?)null, clrType == typeof(decimal) ? 10 : (int?)null, table, member.IsIdentity, false, member.IsVersion, null, null);
                }
                if (type.Table != null)
                {
                    clone.Tables.Remove(type.Table);
                }
                type.Table = table;
                clone.Tables.Add(table);
            }
            return new DefaultMappedSchema(clone, errors);
        }

        /// <summary>The SQL types the default mapping gives columns.</summary>
        public IEnumerable<string> GetSqlTypes()
        {
            return SqlTypes.Values.Concat(new[] { "varchar" }).Distinct();
        }

        public IDefaultMappedSchema GetDefaultMappedSchema(MetadataContainer container, BackendConfiguration settings)
        {
            return this.GetDefaultMappedSchema(DefaultMappingSettings.GetDefaultMappingSettings(container, settings, true));
        }

        private class DefaultMappedSchema : IDefaultMappedSchema
        {
            public DefaultMappedSchema(MetadataContainer model, IList<Exception> errors)
            {
                this.DefaultRelationalModel = model;
                this.Errors = new ReadOnlyCollection<Exception>(errors);
            }

            public MetadataContainer DefaultRelationalModel { get; private set; }

            public ReadOnlyCollection<Exception> Errors { get; private set; }

            /// <summary>The errors of the members of the given type (their messages name its full name).</summary>
            public ReadOnlyCollection<Exception> GetErrors(MetaPersistentType type)
            {
                return new ReadOnlyCollection<Exception>(this.Errors.Where(e => e.Message.Contains("'" + type.FullName + "'")).ToList());
            }

            public bool HasErrors(MetaPersistentType type)
            {
                return this.GetErrors(type).Count > 0;
            }
        }
    }
}
