namespace Telerik.Data.Dsl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Design;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    
    
    /// <summary>
    /// DomainRelationship DomainTypeHasProperties.
    /// </summary>
    [DomainObjectId("1f6d9c14-b162-45d3-82b2-f99b85f20fbc")]
    [DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DescriptionResource("Telerik.Data.Dsl.DomainTypeHasProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DomainRelationshipAttribute(IsEmbedding=true)]
    [DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [System.CLSCompliant(true)]
    public class DomainTypeHasProperties : ElementLink
    {
        #region Constructor, domain class Id
        
        /// <summary>
        /// DomainTypeHasProperties domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x1f6d9c14, 0xb162, 0x45d3, 0x82, 0xb2, 0xf9, 0x9b, 0x85, 0xf2, 0xf, 0xbc);
        
        /// <summary>
        /// DomainTypeHasProperties domain relationship DomainType's Domain Role Id.
        /// </summary>
        public static readonly System.Guid DomainTypeDomainRoleId = new System.Guid(0x5a761813, 0x3686, 0x4c2c, 0xb7, 0x61, 0x55, 0xbe, 0x2, 0xf, 0x52, 0xab);

        /// <summary>
        /// DomainTypeHasProperties domain relationship Property's Domain Role Id.
        /// </summary>
        public static readonly System.Guid PropertyDomainRoleId = new System.Guid(0x835e882d, 0xe97d, 0x4b0c, 0xb9, 0x44, 0x6d, 0xa2, 0xa6, 0xd, 0xa1, 0x37);

        /// <summary>
        /// Constructor.
        /// Creates a DomainTypeHasProperties link in the same Partition as the given DomainType.
        /// </summary>
        /// <param name="source">DomainType to use as the source of the relationship.</param>
        /// <param name="target">Property to use as the target of the relationship.</param>
        public DomainTypeHasProperties(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Property target) : 
                base((source == null ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, target) }, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">DomainPartition where DomainRelationship is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                base(partition, roleAssignments, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                base((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">DomainPartition where DomainRelationship is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        /// <param name="propertyAssignments">Property assignments.</param>
        public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(partition, roleAssignments, propertyAssignments)
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        /// <param name="propertyAssignments">Property assignments.</param>
        public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
        {
        }

        #endregion
        #region Domain Role DomainType outgoing links
        
        /// <summary>
        /// This is the source DomainRole accessor for outgoing DomainTypeHasProperties links to Property instances.
        /// Gets/sets the related DomainType.
        /// </summary>
        [DomainRole(DomainRoleOrder.Source, PropertyName="Properties", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasProperties/DomainType.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
        [DomainObjectId("5a761813-3686-4c2c-b761-55be020f52ab")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasProperties/DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainTypeHasProperties/DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public virtual global::Telerik.Data.Dsl.DomainType DomainType
        {
            [DebuggerStepThrough()]
            get
            {
                // Reads whichever DomainType currently plays the source role on this link. The
                // cast is direct, so a player of another class would throw here rather than come
                // back as null.
                return ((global::Telerik.Data.Dsl.DomainType)(DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId)));
            }
            [DebuggerStepThrough()]
            set
            {
                // Re-points this existing link to another DomainType in place, keeping the same
                // link element. Because the relationship is embedding, the Property then belongs
                // to the new owner.
                DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId, value);
            }
        }

        /// <summary>
        /// Navigation Accessor.
        /// This gets the Property elements related to the given DomainType.
        /// </summary>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Property> GetProperties(DomainType element)
        {
            // Returns a live collection bound to the source role. Adding a Property to it creates
            // a DomainTypeHasProperties link, and removing one deletes the link. Since the
            // Property role propagates delete, removing an entry also deletes that Property.
            return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Property>, Property>(element, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
        }

        /// <summary>
        /// Navigation Accessor.
        /// This gets the related links.
        /// </summary>
        /// <param name="domainTypeInstance">The source element instance.</param>
        /// <returns>List of links.</returns>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasProperties> GetLinksToProperties(global::Telerik.Data.Dsl.DomainType domainTypeInstance)
        {
            // Lists the link elements rather than the Properties, so each link can be inspected or
            // deleted directly. The source role is ZeroMany, so an owner with no members gives an
            // empty collection.
            return ((global::System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.DomainTypeHasProperties>)(DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(domainTypeInstance, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId)));
        }
        #endregion
        #region Domain Role Property outgoing links
        
        /// <summary>
        /// Navigation Accessor.
        /// This gets the related link.
        /// Gets/sets the related Property.
        /// </summary>
        [DomainRole(DomainRoleOrder.Target, PropertyName="DomainType", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasProperties/Property.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.One)]
        [DomainObjectId("835e882d-e97d-4b0c-b944-6da2a60da137")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasProperties/Property.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainTypeHasProperties/Property.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public virtual global::Telerik.Data.Dsl.Property Property
        {
            [DebuggerStepThrough()]
            get
            {
                // Reads the Property on the target side of this link. The Property role has
                // multiplicity One, so a Property is owned through at most one such link.
                return ((global::Telerik.Data.Dsl.Property)(DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId)));
            }
            [DebuggerStepThrough()]
            set
            {
                // Swaps which Property this link embeds. The Property that was replaced is no
                // longer owned through this link.
                DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, value);
            }
        }
        
        /// <summary>
        /// Navigation Accessor.
        /// This gets the related link.
        /// </summary>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.DomainType GetDomainType(global::Telerik.Data.Dsl.Property element)
        {
            // Yields null when the Property has no owning link yet. The "as" cast also yields null
            // if the linked element is not a DomainType.
            return (DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainType);
        }

        /// <summary>
        /// Link Accessor.
        /// This creates the new relationship instance or grab the existed relationship instance for the specific elements, 
        /// and then sets the related element on its DomainType outgoing role.
        /// </summary>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static void SetDomainType(global::Telerik.Data.Dsl.Property element, global::Telerik.Data.Dsl.DomainType newDomainType)
        {
            // Because the Property role has multiplicity One, this replaces any existing owner
            // rather than adding a second one. Passing null detaches the Property from its
            // DomainType.
            DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, newDomainType);
        }
        
        /// <summary>
        /// Navigation Accessor.
        /// This gets the related link.
        /// </summary>
        /// <param name="propertyInstance">The source element instance.</param>
        /// <returns>List of links.</returns>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.DomainTypeHasProperties GetLinkToDomainType(global::Telerik.Data.Dsl.Property propertyInstance)
        {
            // The query starts from the Property's side, so it finds only links where this
            // Property is the embedded target.
            global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasProperties> linksToDomainTypes = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(propertyInstance, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId);
            // An unowned Property has no link, so the method returns null instead of indexing into
            // an empty list.
            if ((linksToDomainTypes.Count > 0))
            {
                // Multiplicity One means there is at most one link here, so the first entry is the
                // only one.
                return linksToDomainTypes[0];
            }
            return null;
        }
        #endregion
        #region Specialized Navigation Methods
        
        /// <summary>
        /// Navigation accessor. 
        /// Gets the related links which is factored by the specific elements, such as the source element, and a target element.
        /// </summary>
        /// <param name="source">The source element instance.</param>
        /// <param name="target">The target element instance.</param>
        /// <returns>List of links.</returns>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasProperties> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Property target)
        {
            System.Collections.Generic.List<DomainTypeHasProperties> results = new System.Collections.Generic.List<DomainTypeHasProperties>();
            // Scans every outgoing link of the source, so the cost grows with the number of
            // Properties the DomainType owns.
            System.Collections.Generic.IList<DomainTypeHasProperties> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(source, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
            for (int i = 0; (i < links.Count); i = (i + 1))
            {
                // The target must not be null, or the Equals call throws. Equals is called on the
                // target, so a link whose Property is unset gives no match rather than an error.
                if ((target.Equals(links[i].Property)))
                {
                    results.Add(links[i]);
                }
            }
            // Returns a read-only view over a fresh list, so callers cannot alter the store's link
            // collection through it. The result is empty when nothing matches.
            return results.AsReadOnly();
        }

        /// <summary>
        /// Link Accessor.
        /// This gets the related link which is factored by the specific elements, such as the source element, and a target element.
        /// </summary>
        /// <param name="source">The source element instance.</param>
        /// <param name="target">The target element instance.</param>
        /// <returns>The link instance if this link does exist, otherwise null.</returns>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.DomainTypeHasProperties GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Property target)
        {
            global::System.Collections.Generic.IList<DomainTypeHasProperties> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(source, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
            for (int i = 0; (i < links.Count); i = (i + 1))
            {
                // Returns on the first match, so if duplicate links between the same pair exist,
                // only the earliest one in link order is returned.
                if ((target.Equals(links[i].Property)))
                {
                    return links[i];
                }
            }
            return null;
        }
        #endregion
    }
}
