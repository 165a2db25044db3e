/*
 * Keeps the DSL properties of one domain class in step with the members of an OpenAccess
 * persistent type and the columns behind them, by overriding the hooks of DslItemUpdateHandler. It
 * hands the base handler the member list, the single column behind a primitive member, the DSL
 * property that shares a member's Guid, and a static table of PropertyMap entries. Each entry's
 * delegate copies one aspect of a MetaMember onto a Property: name, access, inheritance, getter,
 * setter, type, nullability, identity, navigability or load behaviour. Static converters translate
 * enums in both directions between the DSL and OpenAccess models, with a fallback value for
 * anything unmatched. The add and remove hooks edit the metadata through MetadataWorker and edit
 * the DSL store inside a modeling transaction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
namespace Telerik.Data.Dsl.Bridge
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    public class MetaPropertyUpdateHandler : DslItemUpdateHandler<Property, MetaColumn, MetaMember>
    {
        MetadataContainer metaModel;
        DomainClass metaClass;
        /// <summary>
        /// Current persistent type: GetConceptualItems reads its members, FindAddedRelationalItem
        /// searches its Table, and the add and remove hooks edit it.
        /// </summary>
        MetaPersistentType persistentType;
        /// <summary>
        /// Persistent type from before the change; it may be null, and then GetOldConceptualItem
        /// finds nothing.
        /// </summary>
        MetaPersistentType oldPersistentType;

        /// <summary>
        /// Built on the first call to GetMemberPropertyMap and then shared by every instance,
        /// because it is static.
        /// </summary>
        private static List<PropertyMap<Property, MetaMember>> memberPropertyMap;

        public static List<PropertyMap<Property, MetaMember>> GetMemberPropertyMap()
        {
            // Lazy build: the entries are created once, and later calls return the same list
            // object.
            if (memberPropertyMap == null)
            {
                memberPropertyMap = new List<PropertyMap<Property, MetaMember>>();
                // Each entry pairs two MetadataConstants keys with a delegate that copies one
                // value from the member onto the property; the list keeps the order in which the
                // entries are added here.
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.NAME, MetadataConstants.NAME,
                    (property, member) => { property.Name = member.PropertyName; }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PROPERTY_PROPERTYKIND, MetadataConstants.MEMBER_ACCESS,
                    (property, member) => { property.AccessModifier = GetMemberAccessModifier(member); }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PROPERTY_PROPERTYKIND, MetadataConstants.MEMBER_INHERITANCEMODIFIER,
                    (property, member) => { property.InheritanceModifier = GetInheritanceModifier(member); }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PROPERTY_PROPERTYKIND, MetadataConstants.PROPERTY_HASGETTER,
                    (property, member) => { property.HasGetter = MetaMemberHasGetter(member); }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PROPERTY_PROPERTYKIND, MetadataConstants.PROPERTY_HASGETTER,
                    (property, member) => { property.HasSetter = MetaMemberHasSetter(member); }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.FIELD_NAME, MetadataConstants.MEMBER_TYPE,
                    (property, member) => { property.Type = GetMemberTypeName(member); }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.COLUMN_NULLABLE, MetadataConstants.MEMBER_TYPE,
                    (property, member) => { property.Nullable = MemberIsNullable(member); }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PRIMARYKEY_ELEMENT, MetadataConstants.PRIMITIVEMEMBER_ISIDENTITY,
                    (property, member) => { property.Identity = MemberIsIdentity(member); }));
                // IsNavigable is true only for navigation members, so primitive members always get
                // false.
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PROPERTY_PROPERTYKIND, MetadataConstants.PRIMITIVEMEMBER_ISIDENTITY,
                    (property, member) => { property.IsNavigable = member is MetaNavigationMember; }));
                memberPropertyMap.Add(new PropertyMap<Property, MetaMember>(MetadataConstants.PROPERTY_PROPERTYKIND, MetadataConstants.MEMBER_LOADINGBEHAVIOR,
                    (property, member) => { property.LoadBehavior = GetLoadBehaviour(member); }));

            }
            return memberPropertyMap;
        }

        public MetaPropertyUpdateHandler(MetadataContainer metaModel,
                                    DomainClass metaClass,
                                    MetaPersistentType persistentType,
                                    MetaPersistentType oldPersistentType,
                                    MetadataWorker worker)
            : base(worker)
        {
            this.metaModel = metaModel;
            this.metaClass = metaClass;
            this.persistentType = persistentType;
            this.oldPersistentType = oldPersistentType;
        }

        protected override IList<MetaMember> GetConceptualItems()
        {
            return persistentType.Members;
        }

        /// <summary>
        /// Only a primitive member with a column yields a one-element list; navigation members and
        /// primitives without a column yield null rather than an empty list, so callers must handle
        /// null.
        /// </summary>
        protected override List<MetaColumn> GetRelationalItems(MetaMember conceptualItem)
        {
            MetaColumn column = null;
            MetaPrimitiveMember primitive = conceptualItem as MetaPrimitiveMember;
            if (primitive != null)
            {
                column = primitive.Column;
            }

            if (column == null)
            {
                return null;
            }

            return new List<MetaColumn>() { column };
        }

        /// <summary>
        /// Matches by the Guid that DslBridge reports for the member, scanning metaClass.Properties
        /// in order; returns null when the member has no Guid yet or when no property carries that
        /// Id.
        /// </summary>
        protected override Property GetDslItem(MetaMember conceptualItem)
        {
            Guid idValue = DslBridge.GetIdValueForMetaItem(conceptualItem);

            // bail if the field has not yet been assigned one
            if (idValue == Guid.Empty)
            {
                return null;
            }

            foreach (Property member in metaClass.Properties)
            {
                if (member.Id == idValue)
                {
                    return member;
                }
            }
            return null;
        }

        protected override List<PropertyMap<Property, MetaMember>> GetPropertyMap()
        {
            return GetMemberPropertyMap();
        }

        /// <summary>
        /// Converts the OpenAccess access modifier to the DSL enum case by case; an unmatched value
        /// raises Debug.Fail in debug builds and then maps to Public.
        /// </summary>
        internal static MemberAccessModifier GetMemberAccessModifier(MetaMember metaMember)
        {
            switch (metaMember.MemberAccessModifier)
            {
                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Assembly:
                    return MemberAccessModifier.Assembly;

                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Family:
                    return MemberAccessModifier.Family;

                case Telerik.OpenAccess.Metadata.MemberAccessModifier.FamilyOrAssembly:
                    return MemberAccessModifier.FamilyOrAssembly;

                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Private:
                    return MemberAccessModifier.Private;
                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Public:
                    return MemberAccessModifier.Public;
            }

            // should NOT get here EVER
            Debug.Fail("Unhandled member access modifier type, trying to map to public, instead.");
            return MemberAccessModifier.Public;
        }

        /// <summary>
        /// Reverse of GetMemberAccessModifier; any unmatched DSL value falls back to Public without
        /// a debug failure.
        /// </summary>
        internal static Telerik.OpenAccess.Metadata.MemberAccessModifier GetOAMemberAccessModifier(PropertyBase member)
        {
            switch (member.AccessModifier)
            {
                case MemberAccessModifier.Public:
                    return Telerik.OpenAccess.Metadata.MemberAccessModifier.Public;
                case MemberAccessModifier.Assembly:
                    return Telerik.OpenAccess.Metadata.MemberAccessModifier.Assembly;
                case MemberAccessModifier.Private:
                    return Telerik.OpenAccess.Metadata.MemberAccessModifier.Private;
                case MemberAccessModifier.Family:
                    return Telerik.OpenAccess.Metadata.MemberAccessModifier.Family;
                case MemberAccessModifier.FamilyOrAssembly:
                    return Telerik.OpenAccess.Metadata.MemberAccessModifier.FamilyOrAssembly;
                default:
                    return Telerik.OpenAccess.Metadata.MemberAccessModifier.Public;
            }
        }

        /// <summary>
        /// Maps the DSL inheritance modifier to OpenAccess; any unmatched value becomes None.
        /// </summary>
        internal static Telerik.OpenAccess.Metadata.MemberInheritanceModifier GetOAMemberInheritanceMember(PropertyBase member)
        {
            switch (member.InheritanceModifier)
            {
                case MemberInheritanceModifier.None:
                    return Telerik.OpenAccess.Metadata.MemberInheritanceModifier.None;
                case MemberInheritanceModifier.Abstract:
                    return Telerik.OpenAccess.Metadata.MemberInheritanceModifier.Abstract;
                case MemberInheritanceModifier.Final:
                    return Telerik.OpenAccess.Metadata.MemberInheritanceModifier.Final;
                default:
                    return Telerik.OpenAccess.Metadata.MemberInheritanceModifier.None;
            }
        }

        /// <summary>
        /// Only the three persistent kinds map to property access; every other kind, including
        /// Default, becomes Field.
        /// </summary>
        internal static Telerik.OpenAccess.DataAccessKind GetOAPropertyKind(PropertyBase member)
        {
            switch (member.Kind)
            {
                case PropertyKind.Persistent:
                    return Telerik.OpenAccess.DataAccessKind.Property;
                case PropertyKind.PersistentReadOnly:
                    return Telerik.OpenAccess.DataAccessKind.PropertyReadOnly;
                case PropertyKind.PersistentWriteOnly:
                    return Telerik.OpenAccess.DataAccessKind.PropertyWriteOnly;
                default:
                    return Telerik.OpenAccess.DataAccessKind.Field;
            }
        }

        /// <summary>
        /// Lazy and Eager map directly; any other value becomes Default.
        /// </summary>
        internal static Telerik.OpenAccess.LoadBehavior GetOALoadBehaviour(PropertyBase member)
        {
            switch (member.LoadBehavior)
            {
                case LoadBehavior.Lazy:
                    return Telerik.OpenAccess.LoadBehavior.Lazy;
                case LoadBehavior.Eager:
                    return Telerik.OpenAccess.LoadBehavior.Eager;
                default:
                    return Telerik.OpenAccess.LoadBehavior.Default;
            }
        }

        /// <summary>
        /// Reverse of GetOAMemberInheritanceMember; an unmatched value raises Debug.Fail and then
        /// maps to None.
        /// </summary>
        internal static MemberInheritanceModifier GetInheritanceModifier(MetaMember metaMember)
        {
            switch (metaMember.MemberInheritanceModifier)
            {
                case Telerik.OpenAccess.Metadata.MemberInheritanceModifier.Final:
                    return MemberInheritanceModifier.Final;

                case Telerik.OpenAccess.Metadata.MemberInheritanceModifier.None:
                    return MemberInheritanceModifier.None;
                case Telerik.OpenAccess.Metadata.MemberInheritanceModifier.Abstract:
                    return MemberInheritanceModifier.Abstract;
            }

            Debug.Fail("Unhanded member inheritance modifier type, trying to map to none instead.");
            return MemberInheritanceModifier.None;
        }

        /// <summary>
        /// Inverse of GetOAPropertyKind for the three property kinds; Field and any other kind
        /// become PropertyKind.Default, so Default round-trips through Field back to Default.
        /// </summary>
        internal static PropertyKind GetPropertyKind(MetaMember metaMember)
        {
            switch (metaMember.DataAccessKind)
            {
                case Telerik.OpenAccess.DataAccessKind.Property:
                    return PropertyKind.Persistent;
                case Telerik.OpenAccess.DataAccessKind.PropertyWriteOnly:
                    return PropertyKind.PersistentWriteOnly;
                case Telerik.OpenAccess.DataAccessKind.PropertyReadOnly:
                    return PropertyKind.PersistentReadOnly;
            }

            return PropertyKind.Default;
        }

        internal static LoadBehavior GetLoadBehaviour(MetaMember metaMember)
        {
            switch (metaMember.LoadingBehavior)
            {
                case Telerik.OpenAccess.LoadBehavior.Lazy:
                    return LoadBehavior.Lazy;
                case Telerik.OpenAccess.LoadBehavior.Eager:
                    return LoadBehavior.Eager;
                default:
                    return LoadBehavior.Default;
            }
        }

        /// <summary>
        /// True for Field, Property and PropertyReadOnly; false for PropertyWriteOnly and any other
        /// kind.
        /// </summary>
        internal static bool MetaMemberHasGetter(MetaMember member)
        {
            Telerik.OpenAccess.DataAccessKind kind = member.DataAccessKind;
            switch (kind)
            {
                case Telerik.OpenAccess.DataAccessKind.Field:
                case Telerik.OpenAccess.DataAccessKind.Property:
                case Telerik.OpenAccess.DataAccessKind.PropertyReadOnly:
                    return true;
                case Telerik.OpenAccess.DataAccessKind.PropertyWriteOnly:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Mirror of MetaMemberHasGetter: true for Field, Property and PropertyWriteOnly; false for
        /// PropertyReadOnly and any other kind.
        /// </summary>
        internal static bool MetaMemberHasSetter(MetaMember member)
        {
            Telerik.OpenAccess.DataAccessKind kind = member.DataAccessKind;
            switch (kind)
            {
                case Telerik.OpenAccess.DataAccessKind.Field:
                case Telerik.OpenAccess.DataAccessKind.Property:
                case Telerik.OpenAccess.DataAccessKind.PropertyWriteOnly:
                    return true;
                case Telerik.OpenAccess.DataAccessKind.PropertyReadOnly:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Example: a primitive member whose ClrType is Nullable&lt;int&gt; gives "Int32". A Many
        /// navigation member to a type named Order gives "IList&lt;Order&gt;", and a single-valued
        /// one gives "Order". A many-to-many collection, or any other member, falls through to an
        /// empty string.
        /// </summary>
        public static string GetMemberTypeName(MetaMember member)
        {
            MetaPrimitiveMember primitive = member as MetaPrimitiveMember;
            if (primitive != null)
            {
                MetaPrimitiveType type = primitive.MemberType as MetaPrimitiveType;
                Type clrType = type.ClrType;
                // Unwraps Nullable<T> to T, so nullability is reported through the Nullable flag
                // and not through the type name.
                if (clrType.IsGenericType &&
                    clrType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    clrType = clrType.GetGenericArguments()[0];
                }

                return clrType.Name;
            }

            MetaNavigationMember nav = member as MetaNavigationMember;
            if (nav != null)
            {
                if (nav.Multiplicity == Telerik.OpenAccess.Metadata.Multiplicity.Many)
                {
                    if (nav.Association.AssociationType != Telerik.OpenAccess.Metadata.AssociationType.ManyToMany)
                    {
                        return String.Format("IList<{0}>", nav.MemberType.Name);
                    }
                }
                else
                {
                    return nav.MemberType.Name;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns false only for a primitive member whose primitive type reports IsNullable false;
        /// navigation members and every other member count as nullable.
        /// </summary>
        internal static bool MemberIsNullable(MetaMember member)
        {
            MetaPrimitiveMember primitive = member as MetaPrimitiveMember;
            if ((primitive != null) &&
                (!((MetaPrimitiveType)primitive.MemberType).IsNullable))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Identity applies only to primitive members; any other member returns false.
        /// </summary>
        internal static bool MemberIsIdentity(MetaMember member)
        {
            MetaPrimitiveMember primitive = member as MetaPrimitiveMember;

            return ((primitive != null) && (primitive.IsIdentity));
        }

        /// <summary>
        /// Either argument may be null, and each half runs only when its argument is present. The
        /// metadata side picks the MetadataWorker call by member kind: RemovePrimitiveMember for
        /// primitives, RemoveReference for single-valued navigation members, and RemoveCollection
        /// for Many navigation members.
        /// </summary>
        protected override void RemoveDslItem(Property dslItem, MetaMember conceptualItem)
        {
            if (conceptualItem != null)
            {
                MetaPrimitiveMember primitive = conceptualItem as MetaPrimitiveMember;
                if (primitive != null)
                {
                    MetadataWorker.RemovePrimitiveMember(persistentType, primitive);
                }
                else
                {
                    MetaNavigationMember nav = conceptualItem as MetaNavigationMember;
                    if (nav != null)
                    {
                        if (nav.Multiplicity != Telerik.OpenAccess.Metadata.Multiplicity.Many)
                        {
                            MetadataWorker.RemoveReference(persistentType, nav);
                        }
                        else
                        {
                            MetadataWorker.RemoveCollection(persistentType, nav);
                        }
                    }
                }
            }
            // The DSL property is removed only when it is still attached to a type that belongs to
            // a model, because the model's Store supplies the transaction.
            if (dslItem != null)
            {
                DomainType type = dslItem.DomainType;
                if (type != null)
                {
                    DomainModel model = type.DomainModel;
                    if (model != null)
                    {
                        // Store changes need an open transaction; Commit makes the removal stick,
                        // and disposing an uncommitted transaction would roll it back.
                        using (Microsoft.VisualStudio.Modeling.Transaction transaction = model.Store.TransactionManager.BeginTransaction())
                        {
                            type.Properties.Remove(dslItem);
                            transaction.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks through the old type's primitive members for the one whose Column equals the given
        /// column (compared with ==); non-primitive members are skipped, and null is returned when
        /// nothing matches.
        /// </summary>
        protected override MetaMember GetOldConceptualItem(MetaColumn relationalItem)
        {
            if (oldPersistentType == null)
            {
                return null;
            }

            foreach (MetaMember member in oldPersistentType.Members)
            {
                MetaPrimitiveMember primitive = member as MetaPrimitiveMember;
                if (primitive != null)
                {
                    if (primitive.Column == relationalItem)
                    {
                        return primitive;
                    }
                }
            }
            return null;

        }
        /// <summary>
        /// Creates a primitive member for the column through the worker; unlike
        /// AddNewConceptualItem, it does not call AddPrimitiveMember.
        /// </summary>
        protected override MetaMember DefaultMapRelationalItem(MetaColumn relationalItem)
        {
            return MetadataWorker.MapPrimitiveMember(relationalItem);
        }

        /// <summary>
        /// DslBridge builds the DSL property for the member inside metaClass.
        /// </summary>
        protected override void AddNewDslItem(MetaMember conceptualItem)
        {
            DslBridge.AddPropertyForMetaMember(metaClass, conceptualItem);
        }

        /// <summary>
        /// Finds the column in the current type's table that MetaColumnComparer judges equal to
        /// fromItem (Compare returns 0); returns the first such column, or null for null input or
        /// no match.
        /// </summary>
        protected override MetaColumn FindAddedRelationalItem(MetaColumn fromItem)
        {
            if (fromItem == null)
            {
                return null;
            }

            MetaTable table = persistentType.Table;

            MetaColumnComparer columnComparer = new MetaColumnComparer();
            return table.Columns.FirstOrDefault(column => (columnComparer.Compare(fromItem, column) == 0));
        }

        /// <summary>
        /// Maps the column to a new primitive member, attaches it to persistentType, and returns
        /// the attached member.
        /// </summary>
        protected override MetaMember AddNewConceptualItem(MetaColumn relationalItem)
        {
            MetadataWorker worker = MetadataWorker;
            MetaPrimitiveMember newPrimitive = worker.MapPrimitiveMember(relationalItem);
            worker.AddPrimitiveMember(persistentType, newPrimitive);
            return newPrimitive;                
        }

        public override bool CanAddNewItem()
        {
            // New items may be added only under the AddAll or AddNewMembersOnly options; any other
            // option blocks them.
            return NewItemOptions == NewItemOptions.AddAll || NewItemOptions == NewItemOptions.AddNewMembersOnly;
        }
    }
}
