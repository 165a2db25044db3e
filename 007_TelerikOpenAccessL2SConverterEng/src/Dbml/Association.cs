namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml
{
    /// <summary>
    /// Represents an association between LINQ to SQL relation entities
    /// </summary>
    public class Association
    {
        /// <summary>
        /// Initializes a new instance of the Association class.
        /// </summary>
        /// <param name="name">Indicates the name of the association (e.g. FK_Order_Details_Orders)</param>
        /// <param name="member">Indicates the name of the generated member with this type of association</param>
        /// <param name="isForeignKey">Indicates whether the association is on the foreign key</param>
        /// <param name="thisKey">Indicates the foreign key in this entity; Is not set if isForeignKey is false.</param>
        /// <param name="otherKey">Indicates the foreign key in the other entity; Is not set if isForeignKey is false.</param>
        /// <param name="thisKeys">Similar to thisKey, but used when there are multiple foreign-key columns, separated by a comma.</param>
        /// <param name="otherKeys">Similar to otherKey, but used when there are multiple foreign-key columns, separated by a comma.</param>
        /// <param name="accessModifier">Indicates the access modifier for that member; Could be public, private or protected.</param>
        public Association(string name, string member, bool isForeignKey, string thisKey, string otherKey, string[] thisKeys, string[] otherKeys, string accessModifier)
        {
            // Values are stored as given with no checks; ThisKey and OtherKey may be null when
            // isForeignKey is false, and the arrays may be null.
            this.Name = name;
            this.Member = member;
            this.IsForeignKey = isForeignKey;
            this.ThisKey = thisKey;
            this.OtherKey = otherKey;
            // The arrays are stored by reference, so later changes by the caller show through
            // these properties.
            this.ThisKeys = thisKeys;
            this.OtherKeys = otherKeys;
            this.AccessModifier = accessModifier;
        }

        /// <summary>
        /// Gets or sets the name of the association
        /// </summary>
        /// <value>Indicates the name of the association (e.g. FK_Order_Details_Orders)</value> 
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the generated member with this type of association
        /// </summary>
        /// <value>Indicates the name of the generated member with this type of association (e.g. Order)</value> 
        public string Member { get; set; }

        /// <summary>
        /// Gets or sets a value that determines if the association is on a foreign key in the database
        /// </summary>
        /// <value>Indicates whether the association is on the foreign key</value> 
        public bool IsForeignKey { get; set; }

        /// <summary>
        /// Gets or sets the foreign key in this entity.
        /// </summary>
        /// <value>Indicates the foreign key in this entity; Is not set if isForeignKey is false.</value> 
        public string ThisKey { get; set; }

        /// <summary>
        /// Gets or sets the foreign key in the other entity.
        /// </summary>
        /// <value>Indicates the foreign key in the other entity; Is not set if isForeignKey is false.</value> 
        public string OtherKey { get; set; }

        /// <summary>
        /// Gets or sets the foreign key in this entity (user when there are multiple foreign-key columns,separated by a comma).
        /// </summary>
        /// <value>Similar to thisKey, but used when there are multiple foreign-key columns, separated by a comma.</value> 
        public string[] ThisKeys { get; set; }

        /// <summary>
        /// Gets or sets the foreign key in the other entity (user when there are multiple foreign-key columns,separated by a comma).
        /// </summary>
        /// <value>Similar to otherKey, but used when there are multiple foreign-key columns, separated by a comma.</value> 
        public string[] OtherKeys { get; set; }

        /// <summary>
        /// Gets or sets the access modifier for that member
        /// </summary>
        /// <value>Indicates the access modifier for that member; Could be public, private or protected.</value> 
        public string AccessModifier { get; set; }
    }
}
