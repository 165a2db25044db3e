/*
 * Adds typed navigation over AssociationDefinesSourceProperty links in both directions. Instance
 * properties read or rebind the element at either end of one link. The static helpers start from
 * an element and reach its link or the element at the far end, keyed by the role Guid that element
 * plays. The role attributes give each Association one source NavigationalProperty and each
 * NavigationalProperty one source Association, which is why several helpers take the first link
 * found or return null. GetLinks and GetLink always scan from the source side and filter by
 * target.
 */
namespace Telerik.Data.Dsl {

	partial class AssociationDefinesSourceProperty {

		#region Association domain role Association

		/// <summary>
		/// Description for ORM.AssociationDefinesSourceProperty/Association.Association
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("bb1e0152-84b8-492d-bb0b-ee1d026ef562")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="SourceNavigationalProperty", PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesSourceProperty/Association.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationDefinesSourceProperty/Association.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationDefinesSourceProperty/Association.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		public virtual global::Telerik.Data.Dsl.Association Association {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Reads the element in the Association role of this link. A direct cast is used,
				// so a player of another type throws InvalidCastException instead of yielding
				// null.
				return (global::Telerik.Data.Dsl.Association)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Rebinds the Association end of this existing link to value; the link object
				// itself stays the same.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, value);
			}
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static global::Telerik.Data.Dsl.Association GetSourceAssociation(global::Telerik.Data.Dsl.NavigationalProperty element) {
			// element plays the NavigationalProperty role, so the store returns the player of the
			// opposite, Association role. The as-cast turns a result of any other type into null
			// instead of throwing.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static void SetSourceAssociation(global::Telerik.Data.Dsl.NavigationalProperty element, global::Telerik.Data.Dsl.Association newAssociation) {
			// Sets the single Association that element is linked to through this relationship; it
			// is the write counterpart of GetSourceAssociation.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, newAssociation);
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static global::Telerik.Data.Dsl.AssociationDefinesSourceProperty GetLinkToSourceNavigationalProperty(global::Telerik.Data.Dsl.Association associationInstance) {
			// Gets the links of this type in which the Association plays the Association role.
			// That role allows one NavigationalProperty, so only the first link is used.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty> backrefLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty>(associationInstance, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
			// An Association without a source property yields null instead of failing on an empty
			// list.
			return ((backrefLinks.Count == 0) ? null : backrefLinks[0]);
		}
		#endregion // Association domain role Association

		#region NavigationalProperty domain role NavigationalProperty

		/// <summary>
		/// Description for ORM.AssociationDefinesSourceProperty/NavigationalProperty.NavigationalProperty
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ff318604-cdd7-49cc-aff9-4ae79f1cba32")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="SourceAssociation", PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesSourceProperty/NavigationalProperty.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete = true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationDefinesSourceProperty/NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationDefinesSourceProperty/NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.Browsable(false)]
		public virtual global::Telerik.Data.Dsl.NavigationalProperty NavigationalProperty {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Reads the NavigationalProperty end with a direct cast, like the Association
				// getter. The role is hidden from the property grid by Browsable(false) and is
				// declared with PropagatesDelete = true.
				return (global::Telerik.Data.Dsl.NavigationalProperty)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Rebinds the NavigationalProperty end of this existing link to value.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, value);
			}
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static global::Telerik.Data.Dsl.NavigationalProperty GetSourceNavigationalProperty(global::Telerik.Data.Dsl.Association element) {
			// Mirror of GetSourceAssociation: the Association plays the Association role, so the
			// store returns the NavigationalProperty at the other end, or null through the
			// as-cast.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId) as global::Telerik.Data.Dsl.NavigationalProperty;
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static void SetSourceNavigationalProperty(global::Telerik.Data.Dsl.Association element, global::Telerik.Data.Dsl.NavigationalProperty newNavigationalProperty) {
			// Sets the single NavigationalProperty that element reaches through this relationship;
			// it is the write counterpart of GetSourceNavigationalProperty.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, newNavigationalProperty);
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static global::Telerik.Data.Dsl.AssociationDefinesSourceProperty GetLinkToSourceAssociation(global::Telerik.Data.Dsl.NavigationalProperty navigationalPropertyInstance) {
			// Looks up the links from the NavigationalProperty side, where that role also allows
			// only one Association.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty> backrefLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty>(navigationalPropertyInstance, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId);
			// Same first-or-null rule as GetLinkToSourceNavigationalProperty, seen from the other
			// end.
			return ((backrefLinks.Count == 0) ? null : backrefLinks[0]);
		}
		#endregion // NavigationalProperty domain role NavigationalProperty

		#region Static helper methods

		/// <summary>
		/// Takes two model elements and returns a ReadOnlyCollection containing 
		/// all links of type AssociationDefinesSourceProperty between the two, irrespective of 
		/// the direction of navigation.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty> GetLinks(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target) {
			// Collects matches in a new list, so the read-only view returned wraps that list and
			// not the store's own collection.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty> elements = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty>();
			// Scans only links in which source plays the Association role; the loop keeps those
			// whose NavigationalProperty end is target.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty>(source, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
			foreach (global::Telerik.Data.Dsl.AssociationDefinesSourceProperty link in links) {
				// The cast to Object makes this a virtual Equals call on target, so target must
				// not be null; the link's own end may be null.
				if (((global::System.Object)target).Equals(link.NavigationalProperty)) {
					elements.Add(link);
				}
			}
			// Returns an empty collection, not null, when no link matches.
			return elements.AsReadOnly();
		}
		/// <summary>
		/// Takes two model elements and returns the first link of type 
		/// AssociationDefinesSourceProperty from the source to the target, or null if there is none.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.AssociationDefinesSourceProperty GetLink(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target) {
			// Same scan as GetLinks, but it stops at the first match instead of collecting all of
			// them.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesSourceProperty>(source, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
			foreach (global::Telerik.Data.Dsl.AssociationDefinesSourceProperty link in links) {
				if (((global::System.Object)target).Equals(link.NavigationalProperty)) {
					return link;
				}
			}
			// Reached only when no link from source ends at target.
			return null;
		}
		#endregion
	}
}
