using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// A property of an entity offered by the service: the persistent member it stands for and the
    /// full name of its type.
    /// </summary>
    public class Property
    {
        public Property(MetaMember persistentMember, string returnType)
        {
            this.PersistentMember = persistentMember;
            this.ReturnType = returnType;
        }

        public virtual MetaMember PersistentMember { get; private set; }

        public virtual string ReturnType { get; private set; }

        public virtual string Name
        {
            get { return this.PersistentMember != null ? this.PersistentMember.PropertyName : null; }
        }

        public virtual bool IsPrimitive
        {
            get { return this.PersistentMember is MetaPrimitiveMember; }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
