#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region EntityDiagramsDeleteClosureBase class
	/// <summary>
	/// DeleteClosure base class for propagating deletes that are implied by gestures.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class EntityDiagramsDeleteClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		private global::System.Collections.Specialized.HybridDictionary domainRoles;

		#region Constructor
		/// <summary>
        /// Default constructor, instructs the delete closure not to 
        /// propagate to child domain classes.
		/// </summary>
		public EntityDiagramsDeleteClosureBase()
		{
			// Each id added here is a target role; when an element is deleted, the element playing
			// that role in a linked relationship is deleted with it. Any role not listed leaves
			// the other end alone.
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainModelHasComments.CommentDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.OperationHasParameters.ParameterDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.MetadataContainerHasProperties.EntitySetPropertyDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainMethodReturnShapeDomainRoleId, true);
			// Deleting a custom attribute also deletes its parameters through this role.
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId, true);
			// Custom attributes are deleted with the domain class or property that owns them (this
			// line and the next); the parameter role above then carries the delete one level
			// further.
			DomainRoles.Add(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, true);
			DomainRoles.Add(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, true);
		}
		#endregion // Constructor

		#region IElementVisitorFilter Implementation
		/// <summary>
		/// Determines whether the closure should propagate to the specified relationship. 
		/// </summary>
		/// <param name="walker">The ElementWalker visiting the relationship.</param>
		/// <param name="sourceElement">The model element that is being walked through.</param>
		/// <param name="sourceRoleInfo">The role via which the walker traversed to the DomainRelationship.</param>
		/// <param name="domainRelationshipInfo">The DomainRelationship being traversed.</param>
		/// <param name="targetRelationship">The relationship instance being traversed.</param>
		/// <returns>A VisitorFilterResult indicating whether or not the relationship should be traversed.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(
			global::Microsoft.VisualStudio.Modeling.ElementWalker walker,
			global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement,
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo,
			global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo,
			global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			// Every relationship is walked; whether the element at the far end is deleted too is
			// decided only by ShouldVisitRolePlayer.
			return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes;
		}

		/// <summary>
		/// This method is called when an element is reachable, and a delete closure
		/// is being calclulated. This method determines whether or an element's role
		/// player should also be visited.
		/// </summary>
		/// <param name="walker">The ElementWalker visiting the role.</param>
		/// <param name="elementLink">The preceding element link in the closure path</param>
		/// <param name="sourceElement">The source model element.</param>
		/// <param name="targetDomainRole">The role being traversed.</param>
		/// <param name="targetRolePlayer">The role player in the target relationship.</param>
		/// <returns>A VisitorFilterResult indicating whether or not the role link should be traversed.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(
			global::Microsoft.VisualStudio.Modeling.ElementWalker walker, 
			global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement,
			global::Microsoft.VisualStudio.Modeling.ElementLink elementLink,
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole,
			global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			if (targetDomainRole == null) throw new global::System.ArgumentNullException("targetDomainRole");
			
			// The cast reads the Id that DomainRoleInfo inherits from DomainObjectInfo. Only the
			// key is checked, so the true stored with each id has no effect.
			if (!DomainRoles.Contains(((global::Microsoft.VisualStudio.Modeling.DomainObjectInfo)(targetDomainRole)).Id))
			{
				// DoNotCare leaves the decision to other filters and does not block the walk, so
				// an unlisted role is not turned into a veto.
				return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
			}
			
			return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes;
		}
		#endregion

		#region Private Properties
		/// <summary>
		/// Ids of the domain roles along which deletes propagate.
		/// </summary>
		private global::System.Collections.Specialized.HybridDictionary DomainRoles
		{
			get
			{
				// Created on first use, which happens in the constructor, so the lookup above
				// never meets a null dictionary.
				if (domainRoles == null)
				{
					domainRoles = new global::System.Collections.Specialized.HybridDictionary();
				}
				return domainRoles;
			}
		}
		#endregion
	}
	#endregion // EntityDiagramsDeleteClosureBase class

	#region EntityDiagramsDeleteClosure class
	/// <summary>
	/// DeleteClosure class for propagating deletes that are implied by gestures.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class EntityDiagramsDeleteClosure : global::Telerik.Data.Dsl.EntityDiagramsDeleteClosureBase, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
	}
	#endregion // EntityDiagramsDeleteClosure class
}
#pragma warning restore 1591
