/*
 * Keeps the class criteria as nine properties, each backed by its own field, and calls
 * OnPropertyChanged from SearchOptionsBase only when a value really changes. A bound form such as
 * the search page writes these properties under ClassOptions and listens for the notifications.
 * Strings and nullable enums are compared the same way, with object.Equals, so assigning a value
 * equal to the old one, including null over null, raises nothing. Every field starts null, so a
 * new instance holds no value in any criterion.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Validation;

    /// <summary>
    /// The criteria of a search for classes and tables. An empty text or a null value sets no criterion.
    /// </summary>
    public class ClassSearchOptions : SearchOptionsBase
    {
        /// <summary>
        /// These are text criteria; null and an empty string are different values here, so
        /// switching between them still raises a change.
        /// </summary>
        private string name;
        /// <summary>
        /// The field is named nameSpace because namespace is a C# keyword.
        /// </summary>
        private string nameSpace;
        private string baseTypeName;
        private string tableName;
        private string schema;
        /// <summary>
        /// Nullable, so the field can hold no value at all, which is its starting state.
        /// </summary>
        private KeyGenerator? keyGeneratorName;
        private DataAccessKind? dataAccessKind;
        private OptimisticConcurrencyControlStrategy? concurrencyControlStrategy;
        private string customClassAttribute;

        public string Name
        {
            get { return this.name; }
            set
            {
                // object.Equals accepts a null old or new value without throwing: setting "Order"
                // twice notifies once, and setting "" over null notifies, since null does not
                // equal an empty string.
                if (!object.Equals(this.name, value))
                {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public string Namespace
        {
            get { return this.nameSpace; }
            set
            {
                if (!object.Equals(this.nameSpace, value))
                {
                    this.nameSpace = value;
                    this.OnPropertyChanged("Namespace");
                }
            }
        }

        public string BaseTypeName
        {
            get { return this.baseTypeName; }
            set
            {
                if (!object.Equals(this.baseTypeName, value))
                {
                    this.baseTypeName = value;
                    this.OnPropertyChanged("BaseTypeName");
                }
            }
        }

        public string TableName
        {
            get { return this.tableName; }
            set
            {
                if (!object.Equals(this.tableName, value))
                {
                    this.tableName = value;
                    this.OnPropertyChanged("TableName");
                }
            }
        }

        public string Schema
        {
            get { return this.schema; }
            set
            {
                if (!object.Equals(this.schema, value))
                {
                    this.schema = value;
                    this.OnPropertyChanged("Schema");
                }
            }
        }

        public KeyGenerator? KeyGeneratorName
        {
            get { return this.keyGeneratorName; }
            set
            {
                // For a nullable enum both sides are boxed, so null equals null and two equal enum
                // values are equal; only a real change reaches OnPropertyChanged.
                if (!object.Equals(this.keyGeneratorName, value))
                {
                    this.keyGeneratorName = value;
                    this.OnPropertyChanged("KeyGeneratorName");
                }
            }
        }

        public DataAccessKind? DataAccessKind
        {
            get { return this.dataAccessKind; }
            set
            {
                if (!object.Equals(this.dataAccessKind, value))
                {
                    this.dataAccessKind = value;
                    this.OnPropertyChanged("DataAccessKind");
                }
            }
        }

        public OptimisticConcurrencyControlStrategy? ConcurrencyControlStrategy
        {
            get { return this.concurrencyControlStrategy; }
            set
            {
                if (!object.Equals(this.concurrencyControlStrategy, value))
                {
                    this.concurrencyControlStrategy = value;
                    this.OnPropertyChanged("ConcurrencyControlStrategy");
                }
            }
        }

        public string CustomClassAttribute
        {
            get { return this.customClassAttribute; }
            set
            {
                // The text passed to OnPropertyChanged matches the property name, and binding
                // paths such as ClassOptions.CustomClassAttribute name the property by that same
                // text.
                if (!object.Equals(this.customClassAttribute, value))
                {
                    this.customClassAttribute = value;
                    this.OnPropertyChanged("CustomClassAttribute");
                }
            }
        }
    }
}
