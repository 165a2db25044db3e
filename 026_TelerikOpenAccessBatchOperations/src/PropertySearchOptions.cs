/*
 * Keeps the property and column criteria as fifteen properties over their own fields, with the
 * same pattern in every setter: compare the old and new values with object.Equals and call
 * OnPropertyChanged from SearchOptionsBase only when they differ. The search page binds most of
 * them under PropertyOptions, the yes/no criteria through a shared list and a converter, and
 * Length and Scale through text boxes. Every field starts null, so a new instance has no value in
 * any criterion.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// The criteria of a search for properties and columns. An empty text or a null value sets no criterion.
    /// </summary>
    public class PropertySearchOptions : SearchOptionsBase
    {
        /// <summary>
        /// These are text criteria; object.Equals treats null and "" as different, so clearing a
        /// text box can still raise a change.
        /// </summary>
        private string propertyName;
        private string propertyClrTypeName;
        private DataAccessKind? propertyDataAccessKind;
        private MemberAccessModifier? memberAccessModifier;
        /// <summary>
        /// These flags have three values: true, false, or null for not set.
        /// </summary>
        private bool? propertyIsIdentity;
        private bool? isVersion;
        private bool? backendCalculated;
        private string columnName;
        private bool? columnIsNullable;
        private bool? columnsIsPrimaryKey;
        /// <summary>
        /// The numbers are nullable, so "not set" differs from a real 0: a length of 0 is a value
        /// and raises a change from null.
        /// </summary>
        private int? length;
        private int? scale;
        private string sqlType;
        private bool? hasDefaultValue;
        private string customPropertyAttribute;

        public string PropertyName
        {
            get { return this.propertyName; }
            set
            {
                // object.Equals accepts null on either side: setting "Name" twice notifies once.
                if (!object.Equals(this.propertyName, value))
                {
                    this.propertyName = value;
                    this.OnPropertyChanged("PropertyName");
                }
            }
        }

        /// <summary>
        /// The search page binds its CLR type combo to SelectedComboItem, not to this property.
        /// </summary>
        public string PropertyClrTypeName
        {
            get { return this.propertyClrTypeName; }
            set
            {
                if (!object.Equals(this.propertyClrTypeName, value))
                {
                    this.propertyClrTypeName = value;
                    this.OnPropertyChanged("PropertyClrTypeName");
                }
            }
        }

        public DataAccessKind? PropertyDataAccessKind
        {
            get { return this.propertyDataAccessKind; }
            set
            {
                if (!object.Equals(this.propertyDataAccessKind, value))
                {
                    this.propertyDataAccessKind = value;
                    this.OnPropertyChanged("PropertyDataAccessKind");
                }
            }
        }

        public MemberAccessModifier? MemberAccessModifier
        {
            get { return this.memberAccessModifier; }
            set
            {
                if (!object.Equals(this.memberAccessModifier, value))
                {
                    this.memberAccessModifier = value;
                    this.OnPropertyChanged("MemberAccessModifier");
                }
            }
        }

        public bool? PropertyIsIdentity
        {
            get { return this.propertyIsIdentity; }
            set
            {
                // Boxed nullable booleans compare by value: true over true raises nothing, while
                // true over false or over null raises a change.
                if (!object.Equals(this.propertyIsIdentity, value))
                {
                    this.propertyIsIdentity = value;
                    this.OnPropertyChanged("PropertyIsIdentity");
                }
            }
        }

        public bool? IsVersion
        {
            get { return this.isVersion; }
            set
            {
                if (!object.Equals(this.isVersion, value))
                {
                    this.isVersion = value;
                    this.OnPropertyChanged("IsVersion");
                }
            }
        }

        public bool? BackendCalculated
        {
            get { return this.backendCalculated; }
            set
            {
                if (!object.Equals(this.backendCalculated, value))
                {
                    this.backendCalculated = value;
                    this.OnPropertyChanged("BackendCalculated");
                }
            }
        }

        public string ColumnName
        {
            get { return this.columnName; }
            set
            {
                if (!object.Equals(this.columnName, value))
                {
                    this.columnName = value;
                    this.OnPropertyChanged("ColumnName");
                }
            }
        }

        public bool? ColumnIsNullable
        {
            get { return this.columnIsNullable; }
            set
            {
                if (!object.Equals(this.columnIsNullable, value))
                {
                    this.columnIsNullable = value;
                    this.OnPropertyChanged("ColumnIsNullable");
                }
            }
        }

        public bool? ColumnsIsPrimaryKey
        {
            get { return this.columnsIsPrimaryKey; }
            set
            {
                // The name ColumnsIsPrimaryKey is both the text passed to OnPropertyChanged and
                // the path the search page binds, so renaming the property means changing both
                // strings.
                if (!object.Equals(this.columnsIsPrimaryKey, value))
                {
                    this.columnsIsPrimaryKey = value;
                    this.OnPropertyChanged("ColumnsIsPrimaryKey");
                }
            }
        }

        public int? Length
        {
            get { return this.length; }
            set
            {
                // For int? both values are boxed: 10 over 10 is equal and skipped, while 10 over
                // null notifies.
                if (!object.Equals(this.length, value))
                {
                    this.length = value;
                    this.OnPropertyChanged("Length");
                }
            }
        }

        public int? Scale
        {
            get { return this.scale; }
            set
            {
                // Uses the same comparison as Length, and Scale changes independently of it.
                if (!object.Equals(this.scale, value))
                {
                    this.scale = value;
                    this.OnPropertyChanged("Scale");
                }
            }
        }

        public string SqlType
        {
            get { return this.sqlType; }
            set
            {
                if (!object.Equals(this.sqlType, value))
                {
                    this.sqlType = value;
                    this.OnPropertyChanged("SqlType");
                }
            }
        }

        public bool? HasDefaultValue
        {
            get { return this.hasDefaultValue; }
            set
            {
                if (!object.Equals(this.hasDefaultValue, value))
                {
                    this.hasDefaultValue = value;
                    this.OnPropertyChanged("HasDefaultValue");
                }
            }
        }

        public string CustomPropertyAttribute
        {
            get { return this.customPropertyAttribute; }
            set
            {
                // The notification text must match the property name, since the page binds
                // PropertyOptions.CustomPropertyAttribute.
                if (!object.Equals(this.customPropertyAttribute, value))
                {
                    this.customPropertyAttribute = value;
                    this.OnPropertyChanged("CustomPropertyAttribute");
                }
            }
        }
    }
}
