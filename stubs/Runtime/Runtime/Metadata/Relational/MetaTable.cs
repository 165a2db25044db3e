// Stands in for the data-access runtime's relational metadata: tables, views, columns,
// constraints and indexes, each column and constraint linked to its table both ways.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.Metadata.Relational
{
    public abstract class MetaSchemaItem : MetaItem
    {
        private string fullName;
        private string schemaName;

        /// <summary>The schema; none (null) however it is given, an empty one included.</summary>
        public string SchemaName
        {
            get { return this.schemaName; }
            set { this.schemaName = string.IsNullOrEmpty(value) ? null : value; }
        }

        public bool ShouldUpdateSchema { get; set; }

        /// <summary>The name qualified by its schema, unless one was given explicitly.</summary>
        public string FullName
        {
            get { return this.fullName ?? MetaItemFullName.GetFullNameForRelationalItem(this.SchemaName, null, this.Name); }
            set { this.fullName = value; }
        }
    }

    public class MetaTable : MetaSchemaItem
    {
        private readonly MetaItemCollection<MetaColumn> columns;
        private readonly MetaItemCollection<MetaConstraint> constraints;
        private readonly MetaItemCollection<MetaIndex> indexes;

        public MetaTable()
        {
            this.columns = new MetaItemCollection<MetaColumn>((c, added) => c.Table = added ? this : (c.Table == this ? null : c.Table));
            this.constraints = new MetaItemCollection<MetaConstraint>((c, added) => c.SourceTable = added ? this : (c.SourceTable == this ? null : c.SourceTable));
            this.indexes = new MetaItemCollection<MetaIndex>((i, added) => i.Table = added ? this : (i.Table == this ? null : i.Table));
            this.UseDefaultMapping = true;
            this.ShouldUpdateSchema = true;
        }

        public MetaTable(string name)
            : this()
        {
            this.Name = name;
        }

        public MetaTable(string name, string schemaName, string fullName, bool readOnly, string pkConstraintName, MetaStoredProcedureMapping insertProcedure, MetaStoredProcedureMapping updateProcedure, MetaStoredProcedureMapping deleteProcedure, MetaStoredProcedureMapping removeRowsProcedure, string description)
            : this(name)
        {
            this.SchemaName = schemaName;
            this.FullName = fullName;
            this.IsReadOnly = readOnly;
            this.PKConstraintName = pkConstraintName;
            this.InsertStoredProcedure = insertProcedure;
            this.UpdateStoredProcedure = updateProcedure;
            this.DeleteStoredProcedure = deleteProcedure;
            this.RemoveRowsStoredProcedure = removeRowsProcedure;
            this.Description = description;
        }

        public MetaItemCollection<MetaColumn> Columns
        {
            get { return this.columns; }
        }

        public IList<MetaConstraint> Constraints
        {
            get { return this.constraints; }
        }

        public IList<MetaIndex> Indexes
        {
            get { return this.indexes; }
        }

        public bool IsReadOnly { get; set; }

        public bool IsJoinTable { get; set; }

        public string PKConstraintName { get; set; }

        public MetaStoredProcedureMapping InsertStoredProcedure { get; set; }

        public MetaStoredProcedureMapping UpdateStoredProcedure { get; set; }

        public MetaStoredProcedureMapping DeleteStoredProcedure { get; set; }

        public MetaStoredProcedureMapping RemoveRowsStoredProcedure { get; set; }
    }

    public class MetaView : MetaTable
    {
        public MetaView()
        {
        }

        public MetaView(string name, string schemaName, string fullName, bool readOnly, MetaStoredProcedureMapping insertProcedure, MetaStoredProcedureMapping updateProcedure, MetaStoredProcedureMapping deleteProcedure, MetaStoredProcedureMapping removeRowsProcedure, string description)
            : base(name, schemaName, fullName, readOnly, null, insertProcedure, updateProcedure, deleteProcedure, removeRowsProcedure, description)
        {
        }
    }

    public class MetaColumn : MetaItem
    {
        private MetaTable table;

        public MetaColumn()
        {
            this.IsNullable = true;
        }

        public MetaColumn(string name, MetaTable table)
            : this()
        {
            this.Name = name;
            this.Table = table;
        }

        public MetaColumn(string name, string sqlType, bool? isNullable, int? length, int? scale, MetaTable table, bool isPrimaryKey, bool isBackendCalculated, bool isBackendVersion, int? adoType, string description)
        {
            this.Name = name;
            this.SqlType = sqlType;
            this.IsNullable = isNullable;
            this.Length = length;
            this.Scale = scale;
            this.IsPrimaryKey = isPrimaryKey;
            this.IsBackendCalculated = isBackendCalculated;
            this.IsBackendVersion = isBackendVersion;
            this.AdoType = adoType;
            this.Description = description;
            this.Table = table;
        }

        /// <summary>The owning table; setting it moves the column into that table's Columns.</summary>
        public MetaTable Table
        {
            get { return this.table; }
            set
            {
                if (this.table == value)
                {
                    return;
                }
                MetaTable old = this.table;
                this.table = value;
                if (old != null && old.Columns.Contains(this))
                {
                    old.Columns.Remove(this);
                }
                if (value != null && !value.Columns.Contains(this))
                {
                    value.Columns.Add(this);
                }
            }
        }

        public string SqlType { get; set; }

        public int? AdoType { get; set; }

        public int? Length { get; set; }

        public int? Scale { get; set; }

        public bool? IsNullable { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsBackendCalculated { get; set; }

        public bool IsBackendVersion { get; set; }

        public bool HasDefaultValue { get; set; }

        public string Converter { get; set; }

        /// <summary>The member mapped to the column.</summary>
        public MetaPrimitiveMember TargetField { get; set; }
    }

    public class MetaConstraint : MetaSchemaItem
    {
        private MetaTable sourceTable;
        private readonly List<MetaColumn> sourceColumns = new List<MetaColumn>();
        private readonly List<MetaColumn> destinationColumns = new List<MetaColumn>();

        public MetaConstraint()
        {
        }

        public MetaConstraint(string name, MetaTable sourceTable, MetaTable destinationTable)
        {
            this.Name = name;
            this.DestinationTable = destinationTable;
            this.SourceTable = sourceTable;
        }

        /// <summary>The table holding the foreign key; setting it moves the constraint into that table's Constraints.</summary>
        public MetaTable SourceTable
        {
            get { return this.sourceTable; }
            set
            {
                if (this.sourceTable == value)
                {
                    return;
                }
                MetaTable old = this.sourceTable;
                this.sourceTable = value;
                if (old != null && old.Constraints.Contains(this))
                {
                    old.Constraints.Remove(this);
                }
                if (value != null && !value.Constraints.Contains(this))
                {
                    value.Constraints.Add(this);
                }
            }
        }

        public MetaTable DestinationTable { get; set; }

        public List<MetaColumn> SourceColumns
        {
            get { return this.sourceColumns; }
        }

        public List<MetaColumn> DestinationColumns
        {
            get { return this.destinationColumns; }
        }

        public bool DeleteAction { get; set; }
    }

    public class MetaIndex : MetaSchemaItem
    {
        private MetaTable table;

        public MetaTable Table
        {
            get { return this.table; }
            set
            {
                if (this.table == value)
                {
                    return;
                }
                MetaTable old = this.table;
                this.table = value;
                if (old != null && old.Indexes.Contains(this))
                {
                    old.Indexes.Remove(this);
                }
                if (value != null && !value.Indexes.Contains(this))
                {
                    value.Indexes.Add(this);
                }
            }
        }
    }

    public static class MetaItemFullName
    {
        /// <summary>Joins package (or schema) and name with a dot; the default schema is used when no package is given.</summary>
        public static string GetFullNameForRelationalItem(string packageName, string defaultSchema, string name)
        {
            string schema = string.IsNullOrEmpty(packageName) ? defaultSchema : packageName;
            return string.IsNullOrEmpty(schema) ? name : schema + "." + name;
        }

        public static string Get(MetaItem item)
        {
            MetaSchemaItem schemaItem = item as MetaSchemaItem;
            return schemaItem != null ? schemaItem.FullName : item == null ? null : item.Name;
        }
    }
}
