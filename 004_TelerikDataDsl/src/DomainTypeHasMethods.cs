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
    /// DomainRelationship DomainTypeHasMethods.
    /// </summary>
    [DomainObjectId("58e0c8cc-f8c7-47dd-9bc8-ad1976f1d192")]
    [DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasMethods.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DescriptionResource("Telerik.Data.Dsl.DomainTypeHasMethods.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DomainRelationshipAttribute(IsEmbedding=true)]
    [DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [System.CLSCompliant(true)]
    public class DomainTypeHasMethods : ElementLink
    {
        #region Constructor, domain class Id
        
        /// <summary>
        /// DomainTypeHasMethods domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x58e0c8cc, 0xf8c7, 0x47dd, 0x9b, 0xc8, 0xad, 0x19, 0x76, 0xf1, 0xd1, 0x92);
        
        /// <summary>
        /// DomainTypeHasMethods domain relationship DomainType's Domain Role Id.
        /// </summary>
        public static readonly System.Guid DomainTypeDomainRoleId = new System.Guid(0xd1c6fe51, 0xba6a, 0x455e, 0x9b, 0xd, 0xcf, 0x95, 0xd5, 0x4e, 0x7f, 0xe1);

        /// <summary>
        /// DomainTypeHasMethods domain relationship Method's Domain Role Id.
        /// </summary>
        public static readonly System.Guid MethodDomainRoleId = new System.Guid(0xac87a914, 0xcb7e, 0x4082, 0xbf, 0xbb, 0xb, 0xaa, 0xf2, 0x7e, 0xcf, 0x28);

        /// <summary>
        /// Constructor.
        /// Creates a DomainTypeHasMethods link in the same Partition as the given DomainType.
        /// </summary>
        /// <param name="source">DomainType to use as the source of the relationship.</param>
        /// <param name="target">Method to use as the target of the relationship.</param>
        public DomainTypeHasMethods(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Method target) : 
                base((source == null ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, target) }, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">DomainPartition where DomainRelationship is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                base(partition, roleAssignments, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                base((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">DomainPartition where DomainRelationship is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        /// <param name="propertyAssignments">Property assignments.</param>
        public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(partition, roleAssignments, propertyAssignments)
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="roleAssignments">Role assignments.</param>
        /// <param name="propertyAssignments">Property assignments.</param>
        public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
        {
        }

        #endregion
        #region Domain Role DomainType outgoing links
        
        /// <summary>
        /// This is the source DomainRole accessor for outgoing DomainTypeHasMethods links to Method instances.
        /// Gets/sets the related DomainType.
        /// </summary>
        [DomainRole(DomainRoleOrder.Source, PropertyName="Methods", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasMethods/DomainType.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
        [DomainObjectId("d1c6fe51-ba6a-455e-9b0d-cf95d54e7fe1")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasMethods/DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainTypeHasMethods/DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public virtual global::Telerik.Data.Dsl.DomainType DomainType
        {
            [DebuggerStepThrough()]
            get
            {
                // Reads whichever DomainType currently plays the source role on this link. The
                // cast is direct, so a player of another class would throw here rather than come
                // back as null.
                return ((global::Telerik.Data.Dsl.DomainType)(DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId)));
            }
            [DebuggerStepThrough()]
            set
            {
                // Moves this link, and with it the embedded Method, to another DomainType while
                // keeping the same link element.
                DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId, value);
            }
        }

        /// <summary>
        /// Navigation Accessor.
        /// This gets the Method elements related to the given DomainType.
        /// </summary>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Method> GetMethods(DomainType element)
        {
            // Returns a live collection bound to the source role. Adding a Method creates a link,
            // and removing one deletes the link. Because the Method role propagates delete,
            // removing an entry also deletes that Method.
            return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Method>, Method>(element, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
        }

        /// <summary>
        /// Navigation Accessor.
        /// This gets the related links.
        /// </summary>
        /// <param name="domainTypeInstance">The source element instance.</param>
        /// <returns>List of links.</returns>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasMethods> GetLinksToMethods(global::Telerik.Data.Dsl.DomainType domainTypeInstance)
        {
            // Lists the link elements rather than the Methods. A DomainType with no Methods gives
            // an empty collection.
            return ((global::System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.DomainTypeHasMethods>)(DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(domainTypeInstance, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId)));
        }
        #endregion
        #region Domain Role Method outgoing links
        
        /// <summary>
        /// Navigation Accessor.
        /// This gets the related link.
        /// Gets/sets the related Method.
        /// </summary>
        [DomainRole(DomainRoleOrder.Target, PropertyName="DomainType", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasMethods/Method.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.One)]
        [DomainObjectId("ac87a914-cb7e-4082-bfbb-0baaf27ecf28")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasMethods/Method.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainTypeHasMethods/Method.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public virtual global::Telerik.Data.Dsl.Method Method
        {
            [DebuggerStepThrough()]
            get
            {
                // Reads the Method on the target side of this link. Multiplicity One means a
                // Method is owned through at most one such link.
                return ((global::Telerik.Data.Dsl.Method)(DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId)));
            }
            [DebuggerStepThrough()]
            set
            {
                // Swaps which Method this link embeds. The Method that was replaced is no longer
                // owned through this link.
                DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, value);
            }
        }
        
        /// <summary>
        /// This gets the related link.
        /// </summary>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.DomainType GetDomainType(global::Telerik.Data.Dsl.Method element)
        {
            // Yields null when the Method has no owning link. The "as" cast also yields null if
            // the linked element is not a DomainType.
            return (DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId) as global::Telerik.Data.Dsl.DomainType);
        }

        /// <summary>
        /// Link Accessor.
        /// This creates the new relationship instance or grab the existed relationship instance for the specific elements, 
        /// and then sets the related element on its DomainType outgoing role.
        /// </summary>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static void SetDomainType(global::Telerik.Data.Dsl.Method element, global::Telerik.Data.Dsl.DomainType newDomainType)
        {
            // The Method role has multiplicity One, so any earlier owner is replaced rather than
            // joined. Passing null detaches the Method from its DomainType.
            DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, newDomainType);
        }
        
        /// <summary>
        /// Navigation Accessor.
        /// This gets the related link.
        /// </summary>
        /// <param name="methodInstance">The source element instance.</param>
        /// <returns>List of links.</returns>
        [DebuggerStepThrough()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.DomainTypeHasMethods GetLinkToDomainType(global::Telerik.Data.Dsl.Method methodInstance)
        {
            // The query starts from the Method's side, so it finds only links where this Method is
            // the embedded target.
            global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasMethods> linksToDomainTypes = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(methodInstance, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId);
            // An unowned Method has no link, so the method returns null instead of indexing into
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
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasMethods> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Method target)
        {
            System.Collections.Generic.List<DomainTypeHasMethods> results = new System.Collections.Generic.List<DomainTypeHasMethods>();
            // Scans every outgoing link of the source, so the cost grows with the number of
            // Methods the DomainType owns.
            System.Collections.Generic.IList<DomainTypeHasMethods> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(source, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
            for (int i = 0; (i < links.Count); i = (i + 1))
            {
                // The target must not be null, or the Equals call throws. A link with no Method
                // set simply gives no match.
                if ((target.Equals(links[i].Method)))
                {
                    results.Add(links[i]);
                }
            }
            // Returns a read-only view over a fresh list, so callers cannot alter the store's
            // links through it. The result is empty when nothing matches.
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
        public static global::Telerik.Data.Dsl.DomainTypeHasMethods GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Method target)
        {
            global::System.Collections.Generic.IList<DomainTypeHasMethods> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(source, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
            for (int i = 0; (i < links.Count); i = (i + 1))
            {
                // Returns on the first match, so of any duplicate links between the same pair,
                // only the earliest one in link order is returned.
                if ((target.Equals(links[i].Method)))
                {
                    return links[i];
                }
            }
            return null;
        }
        #endregion
    }
}
