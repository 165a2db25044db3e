/*
 * Wraps either a persistent type or a table with no mapped type as a bindable item that raises
 * property-change notifications when its values are set. Built from a persistent type, it holds
 * both that type and the type's table; built from a table, it holds only the table, and
 * PersistentType stays null. The read-only properties derive from these two fields, and renaming
 * the type writes through to the metadata object and also notifies the model.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    public class MetaTypeBindingItem : MetaBindingItem
    {
        #region Members & Properties

        private MetaPersistentType persistentType;
        private MetaTable table;

        public MetaPersistentType PersistentType
        {
            get
            {
                return this.persistentType;
            }
            set
            {
                if (this.persistentType != value)
                {
                    this.persistentType = value;
                    OnPropertyChanged("PersistentType");
                }
            }
        }

        public MetaTable Table
        {
            get
            {
                return this.table;
            }
            set
            {
                if (this.table != value)
                {
                    this.table = value;
                    OnPropertyChanged("Table");
                }
            }
        }
        #endregion

        /// <summary>
        /// Fields are assigned directly rather than through the setters, so construction raises no
        /// change notification; Table is null here if the type has no table.
        /// </summary>
        public MetaTypeBindingItem(MetaPersistentType metaPersistentType)
        {
            if (metaPersistentType == null)
                throw new ArgumentNullException("metaPersistentType");

            this.MetaItem = metaPersistentType;
            this.persistentType = metaPersistentType;
            this.table = metaPersistentType.Table;
        }

        public MetaTypeBindingItem(MetaTable metaTable)
        {
            if (metaTable == null)
                throw new ArgumentNullException("metaTable");

            this.MetaItem = metaTable;
            this.table = metaTable;
        }

        public string PersistentTypeName
        {
            get
            {
                return this.PersistentType == null ? null : this.PersistentType.Name;
            }
            // A rename is ignored when there is no type, when the name is unchanged, or when the
            // value is null or empty; otherwise the old name is captured first so
            // NotifyModelChanged receives both the old and the new name.
            set
            {
                if (this.PersistentType != null)
                {
                    if (this.PersistentType.Name != value)
                    {
                        if (!string.IsNullOrEmpty(value))
                        {
                            string oldValue = this.PersistentType.Name;
                            this.PersistentType.Name = value;
                            OnPropertyChanged("PersistentTypeName");
                            NotifyModelChanged((MetadataConstants)1, oldValue, this.PersistentType.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no table can be found, otherwise whether an insert procedure is
        /// assigned; it falls back to the type's table when Table has since been set to null.
        /// </summary>
        public Boolean? InsertProcedure
        {
            get
            {
                MetaTable table = this.Table;
                if (table == null && this.PersistentType != null)
                    table = this.PersistentType.Table;

                if (table != null)
                    return table.InsertStoredProcedure != null;
                else
                    return null;
            }
        }

        public Boolean? UpdateProcedure
        {
            get
            {
                MetaTable table = this.Table;
                if (table == null && this.PersistentType != null)
                    table = this.PersistentType.Table;

                if (table != null)
                    return table.UpdateStoredProcedure != null;
                else
                    return null;
            }
        }

        public Boolean? DeleteProcedure
        {
            get
            {
                MetaTable table = this.Table;
                if (table == null && this.PersistentType != null)
                    table = this.PersistentType.Table;

                if (table != null)
                    return table.DeleteStoredProcedure != null;
                else
                    return null;
            }
        }

        /// <summary>
        /// A null or empty schema name is shown as "Default", while an item with no table yields
        /// null.
        /// </summary>
        public string SchemaName
        {
            get
            {
                if (this.Table == null)
                    return null;

                return String.IsNullOrEmpty(this.Table.SchemaName) ? "Default" : this.Table.SchemaName;
            }
        }

        /// <summary>
        /// The type is checked first, so an item built from a type with a table still reads
        /// "Persistent type: " plus the type's full name.
        /// </summary>
        public override string ToString()
        {
            if (this.PersistentType != null)
                return "Persistent type: " + PersistentType.FullName;
            if (this.Table != null)
                return "Not mapped table: " + Table.FullName;
            return string.Empty;
        }
    }
}
