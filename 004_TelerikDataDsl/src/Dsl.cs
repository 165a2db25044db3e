/*
 * Declares two relationship classes for a modeling store, each an ElementLink whose two ends are
 * identified by role Guids. AssociationDefinesSourceProperty joins one Association to one
 * NavigationalProperty, with multiplicity One on both roles. DomainModelHasDomainMethods is an
 * embedding link: one DomainModel owns zero or many DomainMethods, and each DomainMethod has
 * exactly one DomainModel. Every accessor, static or instance, reads or writes the store through
 * DomainRoleInfo or ModelElement, keyed by the role Id of the element passed in. So each Guid
 * field must stay equal to the DomainObjectId string on its class or role property, and no link or
 * role player is cached in the class.
 */
namespace Telerik.Data.Dsl {
    #region AssociationDefinesSourceProperty relationship

    /// <summary>
    /// AssociationDefinesSourceProperty relationship.
    /// </summary>
    [Microsoft.VisualStudio.Modeling.DomainObjectId("8b1c3d0e-d07e-4bf5-af7e-7b69448a3500")]
    [global::System.CLSCompliant(true)]
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.AssociationDefinesSourceProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.AssociationDefinesSourceProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.DomainRelationship()]
    [Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(EntityDiagramsDomainModel))]
    public class AssociationDefinesSourceProperty : global::Microsoft.VisualStudio.Modeling.ElementLink {
        /// <summary>
        /// Constructor for AssociationDefinesSourceProperty.
        /// </summary>
        public AssociationDefinesSourceProperty(Association source, NavigationalProperty target)
            : 
                base(((source != null) ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, source),
                new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, target)}, null) {
        }
        /// <summary>
        /// Constructor for AssociationDefinesSourceProperty.
		/// </summary>
        public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
                : 
                    base(((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId) : null), roleAssignments, null) {
        }
        /// <summary>
        /// Constructor for AssociationDefinesSourceProperty.
        /// </summary>
        public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
                : 
                    base(((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId) : null), roleAssignments, propertyAssignments) {
        }


        /// <summary>
        /// Constructor for AssociationDefinesSourceProperty.
		/// </summary>
        public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
                : 
                    base(partition, roleAssignments, null) {
        }
        /// <summary>
        /// Constructor for AssociationDefinesSourceProperty.
        /// </summary>
        public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
                : 
                      base(partition, roleAssignments, propertyAssignments) {
        }

        /// <summary>
        /// DomainClass Id for AssociationDefinesSourceProperty.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new System.Guid(0x8b1c3d0e, 0xd07e, 0x4bf5, 0xaf, 0x7e, 0x7b, 0x69, 0x44, 0x8a, 0x35, 0x00);

        /// <summary>
        /// DomainRole Id for source role.
        /// </summary>
        public static readonly global::System.Guid AssociationDomainRoleId = new System.Guid(0xbb1e0152, 0x84b8, 0x492d, 0xbb, 0x0b, 0xee, 0x1d, 0x02, 0x6e, 0xf5, 0x62);


        #region Association domain role

        /// <summary>
		/// The Association single-valued property of the source Association.
		/// </summary>
        [Microsoft.VisualStudio.Modeling.DomainObjectId("bb1e0152-84b8-492d-bb0b-ee1d026ef562")]
        [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.AssociationDefinesSourceProperty/Association.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.AssociationDefinesSourceProperty/Association.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source,
				PropertyName="SourceNavigationalProperty",
				PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesSourceProperty/Association.PropertyDisplayName",
				PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy,
				Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
        public virtual Association Association {
			// Looks up the element playing the source role of this link in the store on every
			// call. The cast throws InvalidCastException rather than returning null if that player
			// is not an Association.
			[System.Diagnostics.DebuggerStepThrough]
			get {return (Association)((Association)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId)));}
			// Re-points the source end of this existing link to another Association. Like any
			// store change, this must run inside an open store transaction.
			[System.Diagnostics.DebuggerStepThrough]
			set {global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, value);} 
		}

        /// <summary>
        /// Unlike the Association property, this static helper starts from a NavigationalProperty
        /// rather than from a link instance.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static Association GetSourceAssociation(NavigationalProperty element) {
			// Passes the role the given element plays, which is the target role, and gets back the
			// element at the other end. Because of the as-cast, a missing link or a player of
			// another type yields null instead of an exception.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId) as Association;
        }

        /// <summary>
        /// Writes the Association opposite the given NavigationalProperty through the target role.
        /// It is the setter counterpart of GetSourceAssociation and, as a store change, needs an
        /// open transaction.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static void SetSourceAssociation(NavigationalProperty element, Association newAssociation) {
			// The role Id names the end the element stands on (NavigationalProperty), not the end
			// being assigned. Swapping it for AssociationDomainRoleId would treat the element as
			// an Association.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, newAssociation);
		}

        #endregion
        #region NavigationalProperty domain role

        /// <summary>
        /// DomainRole Id for target role.
        /// </summary>
        public static readonly global::System.Guid NavigationalPropertyDomainRoleId = new System.Guid(0xff318604, 0xcdd7, 0x49cc, 0xaf, 0xf9, 0x4a, 0xe7, 0x9f, 0x1c, 0xba, 0x32);
		
        /// <summary>
        /// The NavigationalProperty single-valued property of the target NavigationalProperty.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.DomainObjectId("ff318604-cdd7-49cc-aff9-4ae79f1cba32")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.AssociationDefinesSourceProperty/NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.AssociationDefinesSourceProperty/NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target,
				PropertyName="SourceAssociation",
				PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesSourceProperty/NavigationalProperty.PropertyDisplayName",
				PropagatesDelete = true,
				PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy,
				Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Browsable(false)]
		public virtual NavigationalProperty NavigationalProperty {
			// Reads the target-role player through NavigationalPropertyDomainRoleId. That static
			// field is declared lower in the class, but a static readonly field is initialized
			// before any instance exists, so the order is harmless.
			[System.Diagnostics.DebuggerStepThrough]
			get {return (NavigationalProperty)((NavigationalProperty)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId)));}
			// Reassigns the target end of this link in the store and needs an open transaction
			// like every other write.
			[System.Diagnostics.DebuggerStepThrough]
			set {global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, value);} 
		}

        /// <summary>
        /// Mirror of GetSourceAssociation for the opposite direction: it starts from an Association
        /// and returns its NavigationalProperty, or null when the Association has no such link.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static NavigationalProperty GetSourceNavigationalProperty(Association element) {
            // The Association stands on the source role, so AssociationDomainRoleId is passed, and
            // the as-cast turns a missing or mistyped player into null.
            return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId) as NavigationalProperty;
        }
        
        /// <summary>
        /// Mirror of SetSourceAssociation: it sets, from the Association side, the
        /// NavigationalProperty linked to it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static void SetSourceNavigationalProperty(Association element, NavigationalProperty newNavigationalProperty) {
            // The element's own role (source) is passed, and the new value becomes the player at
            // the target end.
            global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, newNavigationalProperty);
        }

        #endregion

        #region Instance Accessors

        /// <summary>
        /// Returns the link object itself rather than the element at its far end, so callers can
        /// read or delete the relationship directly.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static AssociationDefinesSourceProperty GetLinkToSourceNavigationalProperty(Association associationInstance) {
            // Collects the links of this type in which the given Association plays the source
            // role.
            global::System.Collections.Generic.IList<AssociationDefinesSourceProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<AssociationDefinesSourceProperty>(associationInstance, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
            // An Association with no source property yields an empty list here, and the method
            // answers null rather than throwing.
            if (links.Count == 0) {
                return null;
            }
            // Only the first link is returned. Both roles have multiplicity One, so there is
            // normally at most one, but any extra links would be silently ignored.
            return links[0];
        }
        
        /// <summary>
        /// Counterpart of GetLinkToSourceNavigationalProperty, starting from the target side: it
        /// finds the link in which the NavigationalProperty plays the target role.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        internal static AssociationDefinesSourceProperty GetLinkToSourceAssociation(NavigationalProperty navigationalPropertyInstance) {
            // Querying with NavigationalPropertyDomainRoleId matches only links where this element
            // sits at the target end.
            global::System.Collections.Generic.IList<AssociationDefinesSourceProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<AssociationDefinesSourceProperty>(navigationalPropertyInstance, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId);
            // With zero links the result is null. Callers must test for it before reading the
            // link's Association or NavigationalProperty.
            if (links.Count == 0) {
                return null;
            }
            // Again only the first of any matching links is returned, in the order the store
            // reports them.
            return links[0];
        }

        #endregion

        #region Static helper methods
   
        #region GetAllInstances   
		
        /// <summary>
        /// Returns every link of this type between one specific Association and one specific
        /// NavigationalProperty. With the One multiplicities the result normally holds zero or one
        /// entries.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<AssociationDefinesSourceProperty> GetLinks(Association source, NavigationalProperty target) {
            // A fresh list is built on each call, so the collection handed back is a snapshot and
            // later store changes do not alter it.
            global::System.Collections.Generic.List<AssociationDefinesSourceProperty> links = new global::System.Collections.Generic.List<AssociationDefinesSourceProperty>();
            // Only links reached from the source side are scanned. The target filter below then
            // narrows them to the requested pair.
            global::System.Collections.Generic.IList<AssociationDefinesSourceProperty> fullLinkSet = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<AssociationDefinesSourceProperty>(source, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
            // If the Association has three links and only one has the requested
            // NavigationalProperty at its target end, the loop adds one link and the caller gets a
            // one-item collection.
            foreach(AssociationDefinesSourceProperty link in fullLinkSet) {
                // target.Equals is called on the argument itself, so target must not be null;
                // source is used only as the starting point of the store query.
                if (target.Equals(link.NavigationalProperty)) {
                    links.Add(link);
                }
            }
            // AsReadOnly wraps the new list so that callers cannot add or remove entries in the
            // result.
            return links.AsReadOnly();
        }
        
        #endregion     
   
        #region GetSingleInstance
        
        /// <summary>
        /// Same search as GetLinks, but it stops at the first match instead of collecting them all.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static AssociationDefinesSourceProperty GetLink(Association source, NavigationalProperty target) {
            // Scans the source-side links of the Association, just as GetLinks does.
            global::System.Collections.Generic.IList<AssociationDefinesSourceProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<AssociationDefinesSourceProperty>(source, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
            // Order follows the list the store returns, so with several matches the earliest one
            // in that list wins.
            foreach(AssociationDefinesSourceProperty link in links) {
                // As in GetLinks, a null target makes this comparison throw, so a non-null target
                // is a precondition.
                if (target.Equals(link.NavigationalProperty)) {
                    return link;
                }
            }
            // Reached when no source-side link has the requested target at its other end,
            // including when the Association has no links at all.
            return null;
        }
        
        #endregion      
  
        #endregion   
    }
    
		#endregion // AssociationDefinesSourceProperty

	#region DomainModelHasDomainMethods relationship

	/// <summary>
	/// DomainModelHasDomainMethods relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("893010ae-dc2e-4a60-833d-367e48596754")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainMethods.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainMethods.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	public class DomainModelHasDomainMethods : global::Microsoft.VisualStudio.Modeling.ElementLink {
		/// <summary>
		/// Constructor for DomainModelHasDomainMethods.
		/// </summary>
		public DomainModelHasDomainMethods(DomainModel source, DomainMethod target)
			: 
				base(((source != null) ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId, source),
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, target)}, null) {
		}
		/// <summary>
		/// Constructor for DomainModelHasDomainMethods.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
				: 
						base(((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainClassId) : null), roleAssignments, null) {
		}
		/// <summary>
		/// Constructor for DomainModelHasDomainMethods.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: 
						base(((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainClassId) : null), roleAssignments, propertyAssignments) {
		}


		/// <summary>
		/// Constructor for DomainModelHasDomainMethods.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
				: 
						base(partition, roleAssignments, null) {
		}
		/// <summary>
		/// Constructor for DomainModelHasDomainMethods.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: 
						base(partition, roleAssignments, propertyAssignments) {
		}

		/// <summary>
		/// DomainClass Id for DomainModelHasDomainMethods.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x893010ae, 0xdc2e, 0x4a60, 0x83, 0x3d, 0x36, 0x7e, 0x48, 0x59, 0x67, 0x54);

		/// <summary>
		/// DomainRole Id for DomainModel.
		/// </summary>
		public static readonly global::System.Guid DomainModelDomainRoleId = new System.Guid(0xa4d24f0c, 0xe4d8, 0x4c6d, 0x9e, 0x57, 0x25, 0x0c, 0x46, 0x52, 0xa3, 0x1d);
		/// <summary>
		/// DomainRole Id for DomainMethods.
		/// </summary>
		public static readonly global::System.Guid DomainMethodDomainRoleId = new System.Guid(0x443c9bd4, 0xf210, 0x4f14, 0xb3, 0xe5, 0xa7, 0x9b, 0xc9, 0x63, 0x1e, 0x04);


		#region DomainModel domain role

		/// <summary>
		/// The DomainModel single-valued property of the source DomainModel.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a4d24f0c-e4d8-4c6d-9e57-250c4652a31d")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source,
				PropertyName="DomainMethods",
				PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainModel.PropertyDisplayName",
				PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer,
				Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual DomainModel DomainModel {
			// Returns the owning model at the source end of this embedding link. A single cast is
			// used, so a non-DomainModel player throws here instead of giving null.
			[System.Diagnostics.DebuggerStepThrough]
			get {return (DomainModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId));}
			// Moves this link to a different owner in the store, inside a transaction like any
			// change.
			[System.Diagnostics.DebuggerStepThrough]
			set {global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId, value);} 
		}

        /// <summary>
        /// Gets a method's owner starting from the DomainMethod. Because the target role has
        /// multiplicity One, a method placed in the model normally has exactly one owner.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static DomainModel GetDomainModel(DomainMethod element) {
			// The DomainMethod plays the target role, so that Id is passed. The as-cast makes a
			// method without an owner yield null.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId) as DomainModel;
        }

        /// <summary>
        /// Sets a method's owner from the method side by writing through the method's target role,
        /// and must run inside a store transaction.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainModel(DomainMethod element, DomainModel newDomainModel) {
			// The role passed is the one the method stands on. The new DomainModel becomes the
			// player at the source end.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, newDomainModel);
		}

		#endregion
		#region DomainMethod domain role

		/// <summary>
		/// The DomainMethod single-valued property of the target DomainMethod.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("443c9bd4-f210-4f14-b3e5-a79bc9631e04")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainMethod.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainMethod.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target,
				PropertyName="DomainModel",
				PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainMethod.PropertyDisplayName",
				PropagatesDelete = true,
				PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy,
				Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual DomainMethod DomainMethod {
			// Reads the owned method at the target end of this link, with a cast that throws on a
			// player of another type.
			[System.Diagnostics.DebuggerStepThrough]
			get {return (DomainMethod)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId));}
			// Re-points this link to a different method in the store, inside a transaction like
			// any other change.
			[System.Diagnostics.DebuggerStepThrough]
			set {global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, value);} 
		}

		#endregion
		#region Instance Accessors

        /// <summary>
        /// Returns all methods owned by a DomainModel, the zero-many side of the embedding.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<DomainMethod> GetDomainMethods(DomainModel element) {
            // GetRoleCollection builds the collection from the source role of the given model, so
            // its contents are the target players of that model's DomainModelHasDomainMethods
            // links.
            return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<DomainMethod>, DomainMethod>(element, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
        }

        /// <summary>
        /// Returns the link objects for every method a model owns rather than the methods
        /// themselves, which is useful when the link must be inspected or removed.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<DomainModelHasDomainMethods> GetLinksToDomainMethods(DomainModel domainModelInstance) {
            // The store's result is returned as is, with no copy or filtering. A model that owns
            // no methods yields an empty collection, not null.
            return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DomainModelHasDomainMethods>(domainModelInstance, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
        }
        
        /// <summary>
        /// Finds the single embedding link that ties a method to its owner, starting from the
        /// method side.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static DomainModelHasDomainMethods GetLinkToDomainModel(DomainMethod domainMethodInstance) {
            // Collects the links in which this DomainMethod plays the target role; with
            // multiplicity One there is normally no more than one.
            global::System.Collections.Generic.IList<DomainModelHasDomainMethods> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DomainModelHasDomainMethods>(domainMethodInstance, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId);
            // A method that has not been added to any model has no such link, and the method
            // answers null.
            if (links.Count == 0) {
                return null;
            }
            // Only the first link is returned, and any further links in the list are ignored.
            return links[0];
        }
        
        #endregion
   
        #region Static helper methods
               
        #region GetAllInstances   
		
        /// <summary>
        /// Returns every embedding link between one model and one specific method. Because a method
        /// has exactly one owner, this normally holds zero or one entries.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<DomainModelHasDomainMethods> GetLinks(DomainModel source, DomainMethod target) {
            // The result list is newly built on each call, so it is not updated by later changes
            // to the store.
            global::System.Collections.Generic.List<DomainModelHasDomainMethods> links = new global::System.Collections.Generic.List<DomainModelHasDomainMethods>();
            // Scans all links from the model side; for a model owning many methods this visits
            // every one of them to find the matching pair.
            global::System.Collections.Generic.IList<DomainModelHasDomainMethods> fullLinkSet = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DomainModelHasDomainMethods>(source, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
            // For a model with five methods, of which one is the requested target, the loop runs
            // five times and adds one link.
            foreach(DomainModelHasDomainMethods link in fullLinkSet) {
                // Equals is invoked on target, so a null target throws; the model side is used
                // only for the store lookup.
                if (target.Equals(link.DomainMethod)) {
                    // A matching link is kept and scanning continues, so all matches are
                    // collected, unlike GetLink, which stops at the first.
                    links.Add(link);
                }
            }
            // The list is wrapped read-only before it is returned, so callers cannot change the
            // result set.
            return links.AsReadOnly();
        }
        
        #endregion      
   
        #region GetSingleInstance
        
        /// <summary>
        /// Returns the first embedding link that joins this model to this method, or null when the
        /// method is not owned by that model.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static DomainModelHasDomainMethods GetLink(DomainModel source, DomainMethod target) {
            // Starts from every link the model owns, the same set that GetLinksToDomainMethods
            // returns.
            global::System.Collections.Generic.IList<DomainModelHasDomainMethods> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DomainModelHasDomainMethods>(source, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
            // Links are tested in store order, and the first whose target end equals the method
            // ends the search.
            foreach(DomainModelHasDomainMethods link in links) {
                // As in GetLinks, target must be non-null because Equals is called on it.
                if (target.Equals(link.DomainMethod)) {
                    return link;
                }
            }
            // Reached when the model owns no methods or none of its links leads to the requested
            // method, for example when the method belongs to another model.
            return null;
        }
        
        #endregion      
  
        #endregion   
    }
    #endregion // DomainModelHasDomainMethods
}
