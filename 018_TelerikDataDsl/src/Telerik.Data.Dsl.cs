namespace Telerik.Data.Dsl {
    
    
    /// <summary>
    /// Embedding link that places navigation properties inside an entity class. A DomainClass may
    /// own any number of them, and each NavigationalProperty must have exactly one owning
    /// DomainClass. Copying either end does not copy the link or the element across it.
    /// PropagatesDelete is set on the NavigationalProperty role.
    /// </summary>
    [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.ClassHasNavigationalProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("420496ef-0081-4ebf-b1a6-e8103a5097d8")]
    [global::System.CLSCompliantAttribute(true)]
    [global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding=true)]
    [global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.ClassHasNavigationalProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    public class ClassHasNavigationalProperties : global::Microsoft.VisualStudio.Modeling.ElementLink {
        
        /// <summary>
        /// ElementLink ClassHasNavigationalProperties relationship
        /// </summary>
        /// <param name="source">Source DomainClass reference.</param>
        /// <param name="target">Target NavigationalProperty reference.</param>
        public ClassHasNavigationalProperties(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.NavigationalProperty target) : 
                base(source != null ? ((global::Microsoft.VisualStudio.Modeling.ModelElement)(source)).Partition : null, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                        new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId, source),
                        new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, target)}, null) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="store">Store where the relationship is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public ClassHasNavigationalProperties(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                this(store, roleAssignments, null) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="store">Store where the relationship is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the relationship has been created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public ClassHasNavigationalProperties(global::Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(store != null ? store.DefaultPartitionForClass(ClassHasNavigationalProperties.DomainClassId) : null, roleAssignments, propertyAssignments) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="partition">Partition where the relationship is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public ClassHasNavigationalProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                this(partition, roleAssignments, null) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="partition">Partition where the relationship is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the relationship has been created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public ClassHasNavigationalProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(partition, roleAssignments, propertyAssignments) {
        }
        
        // Domain Relationship Infos. DomainClass DomainRole.
        /// <summary>
        /// ElementLink DomainClassId value (Guid '420496ef-0081-4ebf-b1a6-e8103a5097d8')
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x420496ef, 0x0081, 0x4ebf, 0xb1, 0xa6, 0xe8, 0x10, 0x3a, 0x50, 0x97, 0xd8);
        
        /// <summary>
        /// ElementLink DomainClass role ID (Guid '7a343649-6717-4995-ab8e-0940134c7583')
        /// </summary>
        public static readonly global::System.Guid DomainClassDomainRoleId = new global::System.Guid(0x7a343649, 0x6717, 0x4995, 0xab, 0x8e, 0x09, 0x40, 0x13, 0x4c, 0x75, 0x83);
        
        /// <summary>
        /// ElementLink NavigationalPropertyDomainRoleId value (Guid '0ddf2350-df78-4bb5-8d8e-147d49ceeda3')
        /// </summary>
        public static readonly global::System.Guid NavigationalPropertyDomainRoleId = new global::System.Guid(0x0ddf2350, 0xdf78, 0x4bb5, 0x8d, 0x8e, 0x14, 0x7d, 0x49, 0xce, 0xed, 0xa3);
        
        /// <summary>
        /// Gets or sets DomainClass domain role player.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.ClassHasNavigationalProperties/DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.ClassHasNavigationalProperties/DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="NavigationalProperties", PropertyDisplayNameKey="Telerik.Data.Dsl.ClassHasNavigationalProperties/DomainClass.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
        [global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7a343649-6717-4995-ab8e-0940134c7583")]
        public virtual global::Telerik.Data.Dsl.DomainClass DomainClass {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                // Reads the player at the DomainClass role. The cast fails if some other element
                // type plays that role.
                return ((global::Telerik.Data.Dsl.DomainClass)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId)));
            }
            [global::System.Diagnostics.DebuggerStepThrough()]
            set {
                // Re-points this link to another owning class. The NavigationalProperty end is not
                // changed.
                Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId, value);
            }
        }
        
        /// <summary>
        /// Gets or sets DomainClass domain role player.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        public static global::Telerik.Data.Dsl.DomainClass GetDomainClass(global::Telerik.Data.Dsl.NavigationalProperty element) {
            // The element plays the NavigationalProperty role, so that role id is passed and the
            // player at the opposite DomainClass role is returned. Passing DomainClassDomainRoleId
            // here would look for the wrong end. The result is null when no link exists.
            return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
        }
        
        /// <summary>
        /// Gets or sets DomainClass domain role player.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static void SetDomainClass(global::Telerik.Data.Dsl.NavigationalProperty element, global::Telerik.Data.Dsl.DomainClass newDomainClass) {
            // Keyed by the role the element plays, like the getter above. Because the
            // NavigationalProperty end has multiplicity One, this replaces the element's single
            // owning link instead of adding a second one.
            Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, newDomainClass);
        }
        
        /// <summary>
        /// Gets or sets NavigationalProperty domain role player.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.ClassHasNavigationalProperties/NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.ClassHasNavigationalProperties/NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("0ddf2350-df78-4bb5-8d8e-147d49ceeda3")]
        [global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainClass", PropertyDisplayNameKey="Telerik.Data.Dsl.ClassHasNavigationalProperties/NavigationalProperty.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
        public virtual global::Telerik.Data.Dsl.NavigationalProperty NavigationalProperty {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                // Reads the embedded property at the target role.
                return ((global::Telerik.Data.Dsl.NavigationalProperty)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId)));
            }
            [global::System.Diagnostics.DebuggerStepThrough()]
            set {
                // Swaps the embedded property on this link. The previous property loses this
                // owning link, and its One multiplicity must be met again.
                Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, value);
            }
        }
        
        /// <summary>
        /// Gets or sets NavigationalProperty domain role player.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.NavigationalProperty> GetNavigationalProperties(global::Telerik.Data.Dsl.DomainClass element) {
            // Returns the role collection for the DomainClass end, holding every
            // NavigationalProperty embedded in this class. It comes from the modeling store, not
            // from a copy made here.
            return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.NavigationalProperty>, global::Telerik.Data.Dsl.NavigationalProperty>(element, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId);
        }
        
        /// <summary>
        /// Returns a list of links to opposite domain model element instances.
        /// </summary>
        /// <param name="domainClassInstance">Source instance.</param>
        /// <returns>List of ClassHasNavigationalProperties links. Return empty list if no links are found.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> GetLinksToNavigationalProperties(global::Telerik.Data.Dsl.DomainClass domainClassInstance) {
            // Returns every embedding link whose DomainClass end is this instance. The result is
            // an empty collection, not null, when the class owns no navigation properties.
            return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(domainClassInstance, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId);
        }
        
        /// <summary>
        /// Returns a navigated element of the ClassHasNavigationalProperties link.
        /// </summary>
        /// <param name="navigationalPropertyInstance">Source instance.</param>
        /// <returns>Navigated model element.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        public static global::Telerik.Data.Dsl.ClassHasNavigationalProperties GetLinkToDomainClass(global::Telerik.Data.Dsl.NavigationalProperty navigationalPropertyInstance) {
            // The NavigationalProperty end has multiplicity One, so at most one link is expected
            // here.
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.ClassHasNavigationalProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(navigationalPropertyInstance, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId);
            // A property that is not yet embedded has no owning link, so null is returned instead
            // of throwing.
            if ((links.Count == 0)) {
                return null;
            }
            // Only the first link is returned. Any further links are ignored.
            return links[0];
        }
        
        /// <summary>
        /// Returns a list of links for the reference.
        /// </summary>
        /// <param name="source">Source element of the link.</param>
        /// <param name="target">Target element of the link.</param>
        /// <returns>List of ClassHasNavigationalProperties links. Return empty list if no links are found.</returns>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> GetLinks(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.NavigationalProperty target) {
            // A fresh list is built on each call, so the returned read-only collection does not
            // follow later link changes.
            global::System.Collections.Generic.List<Telerik.Data.Dsl.ClassHasNavigationalProperties> links = new System.Collections.Generic.List<Telerik.Data.Dsl.ClassHasNavigationalProperties>();
            // Only links that start at the source are scanned, and each one is then filtered by
            // its target.
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.ClassHasNavigationalProperties> existingLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(source, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId);
            foreach (global::Telerik.Data.Dsl.ClassHasNavigationalProperties link in existingLinks) {
                // The call is made on target, so a null target throws NullReferenceException
                // before any comparison. Duplicate links to the same target are all kept.
                if (target.Equals(link.NavigationalProperty)) {
                    links.Add(link);
                }
            }
            // The result is empty, never null, when nothing matches.
            return links.AsReadOnly();
        }
        
        /// <summary>
        /// Returns a link for the reference.
        /// </summary>
        /// <param name="source">Source element of the link.</param>
        /// <param name="target">Target element of the link.</param>
        /// <returns> ClassHasNavigationalProperties link, null if not found.</returns>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.ClassHasNavigationalProperties GetLink(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.NavigationalProperty target) {
            // A linear scan over the source's links. The first link whose target matches wins.
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.ClassHasNavigationalProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(source, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId);
            foreach (global::Telerik.Data.Dsl.ClassHasNavigationalProperties link in links) {
                // The call is made on target, so a null target throws unless the source has no
                // links at all.
                if (target.Equals(link.NavigationalProperty)) {
                    return link;
                }
            }
            // Reached when the source has no link to this target.
            return null;
        }
    }
    
    /// <summary>
    /// Non-embedding reference from an Association to the navigation property it defines on its
    /// target side. Each end has at most one partner, so an Association names zero or one
    /// NavigationalProperty and the reverse holds too. Both role properties are hidden from the
    /// property browser and read-only there, so links of this kind are changed only from code.
    /// Copying either end does not copy the link.
    /// </summary>
    [global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("54d08f23-7f47-411a-bc0d-8c47bc00bb45")]
    [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationDefinesTargetProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationDefinesTargetProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [global::System.CLSCompliantAttribute(true)]
    [global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute()]
    public class AssociationDefinesTargetProperty : global::Microsoft.VisualStudio.Modeling.ElementLink {
        
        /// <summary>
        /// ElementLink AssociationDefinesTargetProperty relationship
        /// </summary>
        /// <param name="source">Source Association reference.</param>
        /// <param name="target">Target NavigationalProperty reference.</param>
        public AssociationDefinesTargetProperty(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target) : 
                base(source != null ? ((global::Microsoft.VisualStudio.Modeling.ModelElement)(source)).Partition : null, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                        new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, source),
                        new Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, target)}, null) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="store">Store where the relationship is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public AssociationDefinesTargetProperty(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                this(store, roleAssignments, null) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="store">Store where the relationship is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the relationship has been created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public AssociationDefinesTargetProperty(global::Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(store != null ? store.DefaultPartitionForClass(AssociationDefinesTargetProperty.DomainClassId) : null, roleAssignments, propertyAssignments) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="partition">Partition where the relationship is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public AssociationDefinesTargetProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
                this(partition, roleAssignments, null) {
        }
        
        /// <summary>
        /// Relationship constructor
        /// </summary>
        /// <param name="partition">Partition where the relationship is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the relationship has been created.</param>
        /// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
        public AssociationDefinesTargetProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(partition, roleAssignments, propertyAssignments) {
        }
        
        // Domain Relationship Infos. Association DomainRole.
        /// <summary>
        /// ElementLink DomainClassId value (Guid '54d08f23-7f47-411a-bc0d-8c47bc00bb45')
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x54d08f23, 0x7f47, 0x411a, 0xbc, 0x0d, 0x8c, 0x47, 0xbc, 0x00, 0xbb, 0x45);
        
        /// <summary>
        /// ElementLink AssociationDomainRoleId value (Guid 'a8f7c149-f960-4b99-a2ef-69d941056603')
        /// </summary>
        public static readonly global::System.Guid AssociationDomainRoleId = new global::System.Guid(0xa8f7c149, 0xf960, 0x4b99, 0xa2, 0xef, 0x69, 0xd9, 0x41, 0x05, 0x66, 0x03);
        
        /// <summary>
        /// ElementLink NavigationalPropertyDomainRoleId value (Guid '3c7eaa8d-4cd3-4071-b093-197aa2fa14c7')
        /// </summary>
        public static readonly global::System.Guid NavigationalPropertyDomainRoleId = new global::System.Guid(0x3c7eaa8d, 0x4cd3, 0x4071, 0xb0, 0x93, 0x19, 0x7a, 0xa2, 0xfa, 0x14, 0xc7);
        
        /// <summary>
        /// Gets or sets Association domain role player.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a8f7c149-f960-4b99-a2ef-69d941056603")]
        [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationDefinesTargetProperty/Association.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.ComponentModel.ReadOnlyAttribute(true)]
        [global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="TargetNavigationalProperty", PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesTargetProperty/Association.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
        [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationDefinesTargetProperty/Association.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public virtual global::Telerik.Data.Dsl.Association Association {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                // Reads the Association at the source role of this link.
                return ((global::Telerik.Data.Dsl.Association)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId)));
            }
            [global::System.Diagnostics.DebuggerStepThrough()]
            set {
                // Re-points the link to another Association. Because that end is ZeroOne, the new
                // Association must not already define a target property.
                Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, value);
            }
        }
        
        /// <summary>
        /// INTERNAL USE ONLY. Gets or sets Association domain role player.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static global::Telerik.Data.Dsl.Association GetTargetAssociation(global::Telerik.Data.Dsl.NavigationalProperty element) {
            // The element plays the NavigationalProperty role here, so the linked Association
            // comes from the opposite end. The result is null when no link exists.
            return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
        }
        
        /// <summary>
        /// INTERNAL USE ONLY. Gets or sets Association domain role player.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        internal static void SetTargetAssociation(global::Telerik.Data.Dsl.NavigationalProperty element, global::Telerik.Data.Dsl.Association newAssociation) {
            // Keyed by the NavigationalProperty role that the element plays. Both ends are
            // ZeroOne, so this replaces any existing link to this property.
            Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, newAssociation);
        }
        
        /// <summary>
        /// Gets or sets NavigationalProperty domain role player.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="TargetAssociation", PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesTargetProperty/NavigationalProperty.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
        [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationDefinesTargetProperty/NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.ReadOnlyAttribute(true)]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationDefinesTargetProperty/NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("3c7eaa8d-4cd3-4071-b093-197aa2fa14c7")]
        public virtual global::Telerik.Data.Dsl.NavigationalProperty NavigationalProperty {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                // Reads the navigation property at the target role.
                return ((global::Telerik.Data.Dsl.NavigationalProperty)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId)));
            }
            [global::System.Diagnostics.DebuggerStepThrough()]
            set {
                // Re-points the link to another property. Because that end is ZeroOne, the new
                // property must not already have a defining Association.
                Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, value);
            }
        }
        
        /// <summary>
        /// INTERNAL USE ONLY. Gets or sets NavigationalProperty domain role player.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static global::Telerik.Data.Dsl.NavigationalProperty GetTargetNavigationalProperty(global::Telerik.Data.Dsl.Association element) {
            // The element plays the Association role, so that role id is passed to reach the
            // NavigationalProperty at the other end. The "as" cast yields null when no link
            // exists.
            return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId) as global::Telerik.Data.Dsl.NavigationalProperty;
        }
        
        /// <summary>
        /// INTERNAL USE ONLY. Gets or sets NavigationalProperty domain role player.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static void SetTargetNavigationalProperty(global::Telerik.Data.Dsl.Association element, global::Telerik.Data.Dsl.NavigationalProperty newNavigationalProperty) {
            // Keyed by the Association role that the element plays. Both ends are ZeroOne, so this
            // replaces any existing link from this Association.
            Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, newNavigationalProperty);
        }
        
        /// <summary>
        /// Returns a navigated element of the AssociationDefinesTargetProperty link.
        /// </summary>
        /// <param name="associationInstance">Source instance.</param>
        /// <returns>Navigated model element.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        internal static global::Telerik.Data.Dsl.AssociationDefinesTargetProperty GetLinkToTargetNavigationalProperty(global::Telerik.Data.Dsl.Association associationInstance) {
            // The Association end is ZeroOne, so this list holds at most one link in a consistent
            // model.
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.AssociationDefinesTargetProperty> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(associationInstance, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId);
            // No target property is defined yet, so null is returned.
            if ((links.Count == 0)) {
                return null;
            }
            return links[0];
        }
        
        /// <summary>
        /// Returns a navigated element of the AssociationDefinesTargetProperty link.
        /// </summary>
        /// <param name="navigationalPropertyInstance">Source instance.</param>
        /// <returns>Navigated model element.</returns>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static global::Telerik.Data.Dsl.AssociationDefinesTargetProperty GetLinkToTargetAssociation(global::Telerik.Data.Dsl.NavigationalProperty navigationalPropertyInstance) {
            // The NavigationalProperty end is ZeroOne, so at most one Association should point
            // here.
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.AssociationDefinesTargetProperty> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(navigationalPropertyInstance, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId);
            // A property not defined by any association yields null.
            if ((links.Count == 0)) {
                return null;
            }
            return links[0];
        }
        
        /// <summary>
        /// Returns a list of links for the reference.
        /// </summary>
        /// <param name="source">Source element of the link.</param>
        /// <param name="target">Target element of the link.</param>
        /// <returns>List of AssociationDefinesTargetProperty links. Return empty list if no links are found.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> GetLinks(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target) {
            // A snapshot list is built on each call. Because the Association end is ZeroOne, it
            // holds at most one link.
            global::System.Collections.Generic.List<Telerik.Data.Dsl.AssociationDefinesTargetProperty> links = new System.Collections.Generic.List<Telerik.Data.Dsl.AssociationDefinesTargetProperty>();
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.AssociationDefinesTargetProperty> existingLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(source, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId);
            foreach (global::Telerik.Data.Dsl.AssociationDefinesTargetProperty link in existingLinks) {
                // The call is made on target, so a null target throws once any link exists.
                if (target.Equals(link.NavigationalProperty)) {
                    links.Add(link);
                }
            }
            // The result is empty, not null, when no link matches.
            return links.AsReadOnly();
        }
        
        /// <summary>
        /// Returns a link for the reference.
        /// </summary>
        /// <param name="source">Source element of the link.</param>
        /// <param name="target">Target element of the link.</param>
        /// <returns> AssociationDefinesTargetProperty link, null if not found.</returns>
        [global::System.Diagnostics.DebuggerStepThrough()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.AssociationDefinesTargetProperty GetLink(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target) {
            // The Association end is ZeroOne, so at most one candidate is checked.
            global::System.Collections.Generic.IList<Telerik.Data.Dsl.AssociationDefinesTargetProperty> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(source, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId);
            foreach (global::Telerik.Data.Dsl.AssociationDefinesTargetProperty link in links) {
                // The call is made on target, so a null target throws once any link exists.
                if (target.Equals(link.NavigationalProperty)) {
                    return link;
                }
            }
            // Reached when the source's link, if any, points at a different property.
            return null;
        }
    }
}
