/*
 * Adds typed navigation over the DomainModelHasDomainMethods embedding. The role attributes let a
 * DomainModel hold any number of DomainMethods while each DomainMethod has one owning DomainModel.
 * So the DomainModel side returns collections, and the DomainMethod side returns a single element
 * or the first link. Instance properties read or rebind one end of a given link, while the static
 * helpers start from an element and resolve through the role Guid it plays. Copying a DomainModel
 * carries its links and methods along, and the DomainMethod role is declared to propagate deletes.
 */
namespace Telerik.Data.Dsl {

	partial class DomainModelHasDomainMethods {

		#region DomainModel domain role DomainModel

		/// <summary>
		/// Description for ORM.DomainModelHasDomainMethods/DomainModel.DomainModel
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a4d24f0c-e4d8-4c6d-9e57-250c4652a31d")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainMethods", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainModel.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Reads the DomainModel end of this link with a direct cast. That role uses
				// PropagateCopyToLinkAndOppositeRolePlayer, so copying the model also copies this
				// link and its DomainMethod.
				return (global::Telerik.Data.Dsl.DomainModel)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Moves this existing link to another owning DomainModel instead of creating a new
				// link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId, value);
			}
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModel GetDomainModel(global::Telerik.Data.Dsl.DomainMethod element) {
			// The DomainMethod plays the DomainMethod role, so the opposite player is its owner.
			// The as-cast returns null when the result is not a DomainModel.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainModel(global::Telerik.Data.Dsl.DomainMethod element, global::Telerik.Data.Dsl.DomainModel newDomainModel) {
			// Sets the owner of element; the DomainMethod role has multiplicity one, so there is a
			// single owner to set.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, newDomainModel);
		}
		#endregion // DomainModel domain role DomainModel

		#region DomainMethod domain role DomainMethod

		/// <summary>
		/// Description for ORM.DomainModelHasDomainMethods/DomainMethod.DomainMethod
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("443c9bd4-f210-4f14-b3e5-a79bc9631e04")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainModel", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainMethod.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete = true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainMethod.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModelHasDomainMethods/DomainMethod.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainMethod DomainMethod {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Reads the DomainMethod end with a direct cast; this role is declared with
				// PropagatesDelete = true and DoNotPropagateCopy.
				return (global::Telerik.Data.Dsl.DomainMethod)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Rebinds this link to another DomainMethod while keeping the same owning model.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, value);
			}
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod> GetDomainMethods(global::Telerik.Data.Dsl.DomainModel element) {
			// Gets the DomainMethods that element owns, found through the DomainModel role it
			// plays. This is the ZeroMany side, so an empty collection is a valid result.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod>, global::Telerik.Data.Dsl.DomainMethod>(element, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
		}
		#endregion // DomainMethod domain role DomainMethod

		#region Static helper methods

		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasDomainMethods> GetLinksToDomainMethods(global::Telerik.Data.Dsl.DomainModel domainModelInstance) {
			// Returns the links themselves, not the methods. The store's read-only collection is
			// handed back directly, with no filtering.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethods>(domainModelInstance, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
		}
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasDomainMethods GetLinkToDomainModel(global::Telerik.Data.Dsl.DomainMethod domainMethodInstance) {
			// Gets the links in which the method plays the DomainMethod role; that role allows one
			// owner, so only the first link is used.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasDomainMethods> backrefLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethods>(domainMethodInstance, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId);
			// A DomainMethod with no owning link yields null.
			return ((backrefLinks.Count == 0) ? null : backrefLinks[0]);
		}
		/// <summary>
		/// Takes two model elements and returns a ReadOnlyCollection containing 
		/// all links of type DomainModelHasDomainMethods between the two, irrespective of 
		/// the direction of navigation.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasDomainMethods> GetLinks(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethod target) {
			// Matches go into a new list, so the returned read-only view is separate from the
			// store's collection.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainModelHasDomainMethods> elements = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainModelHasDomainMethods>();
			// Scans only links in which source plays the DomainModel role, then keeps those whose
			// DomainMethod end is target.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasDomainMethods> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethods>(source, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainModelHasDomainMethods link in links) {
				// Equals is called on target through the Object cast, so target must not be null;
				// a link whose DomainMethod end is null simply fails to match.
				if (((global::System.Object)target).Equals(link.DomainMethod)) {
					elements.Add(link);
				}
			}
			// Gives an empty collection, not null, when source owns no link to target.
			return elements.AsReadOnly();
		}
		/// <summary>
		/// Takes two model elements and returns the first link of type 
		/// DomainModelHasDomainMethods from the source to the target, or null if there is none.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasDomainMethods GetLink(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethod target) {
			// Same scan as GetLinks, but it returns as soon as one link ends at target.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasDomainMethods> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethods>(source, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainModelHasDomainMethods link in links) {
				if (((global::System.Object)target).Equals(link.DomainMethod)) {
					return link;
				}
			}
			// Reached only when no link from source ends at target.
			return null;
		}
		#endregion
	}
}
