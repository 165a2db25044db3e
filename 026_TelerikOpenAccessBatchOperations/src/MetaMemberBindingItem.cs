namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using System;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Relational;

    /// <summary>
    /// A row of the properties view: a member with the column it is mapped to, or a column that
    /// no member maps.
    /// </summary>
    public class MetaMemberBindingItem : MetaBindingItem
    {
        public MetaMemberBindingItem(MetaMember member)
        {
            if (member == null)
                throw new ArgumentNullException("member");
            this.MetaItem = member;
            this.Member = member;
            MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;
            this.Column = primitiveMember != null ? primitiveMember.Column : null;
        }

        public MetaMemberBindingItem(MetaColumn column)
        {
            if (column == null)
                throw new ArgumentNullException("column");
            this.MetaItem = column;
            this.Column = column;
        }

        public MetaMember Member { get; private set; }

        public MetaColumn Column { get; private set; }

        public string MemberName
        {
            get { return this.Member == null ? null : this.Member.PropertyName; }
        }

        /// <summary>
        /// The CLR type of a primitive member, else the name of the member's type.
        /// </summary>
        public string ClrType
        {
            get
            {
                if (this.Member == null || this.Member.MemberType == null)
                    return null;
                MetaPrimitiveType primitiveType = this.Member.MemberType as MetaPrimitiveType;
                return primitiveType != null && primitiveType.ClrType != null ? primitiveType.ClrType.FullName : this.Member.MemberType.FullName;
            }
        }

        public string Converter
        {
            get { return this.Column == null ? null : this.Column.Converter; }
        }
    }
}
