namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml
{
    /// <summary>
    /// Represents a LINQ to SQL class property
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Initializes a new instance of the Column class.
        /// </summary>
        /// <param name="name">Indicates the name of the column in the database table (e.g. OrderID)</param>
        /// <param name="member">Indicates the name of the column in the class member (e.g. OrderID)</param>
        /// <param name="accessModifier">Indicates the access modifier for that column; Could be public, private or protected.</param>
        /// <param name="isReadOnly">Indicates whether the column is read only</param>
        /// <param name="isPrimaryKey">Indicates whether the column is a primary key</param>
        public Column(string name, string member, string accessModifier, bool isReadOnly, bool isPrimaryKey)
        {
            // Stored unchecked; Parent is not set here and must be assigned separately, so it is
            // null until then.
            this.Name = name;
            this.Member = member;
            this.AccessModifier = accessModifier;
            this.IsReadOnly = isReadOnly;
            this.IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Gets the name of the column in the database table (e.g. OrderID)
        /// </summary>
        /// <value>Indicates the name of the column in the database table (e.g. OrderID)</value> 
        public string Name { get; private set; }

        /// <summary>
        /// Gets the name of the column
        /// </summary>
        /// <value>Indicates the name of the column in the class member.</value> 
        public string Member { get; private set; }

        /// <summary>
        /// Gets the access modifier for that column; Could be public, private or protected.
        /// </summary>
        /// <value>Indicates the access modifier for that column.</value> 
        public string AccessModifier { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the column is read only.
        /// </summary>
        /// <value>Indicates whether the column is read only</value> 
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the column is a primary key
        /// </summary>
        /// <value>Indicates whether the column is a primary key</value> 
        public bool IsPrimaryKey { get; private set; }

        /// <summary>
        /// Gets or sets the parent class of the column.
        /// </summary>
        /// <value>A reference to the parent class.</value> 
        public Class Parent { get; set; }
    }
}
