/*
 * Refreshes compartment lists on class and interface shapes when an element's position changes
 * within one of three ordered relationships, firing at top-level commit and starting disabled. The
 * instance override hands off to a static helper that other rules can call with their own
 * repaintOnly flag. The helper tests the relationship's implementation class against each
 * relationship type. When the moved element plays the target role, it asks CompartmentItemAddRule
 * for the affected owners and passes them to UpdateCompartments along with a shape type and a
 * compartment name.
 */
namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	#region Compartment In-place Support
	/// <summary>
	/// A ChangeRule that fires when an item in a collection is re-ordered.
	/// In this case, it is invoked for generating In-place bindings changes.
	/// </summary>
	[RuleOn(typeof(ClassHasNavigationalProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(DomainTypeHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasImplementedProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// Notifies that the position of an element in an ElementCollection has changed.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			// This rule always passes repaintOnly as false; other callers of the static form may
			// pass true.
			CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, false);
		}

		#region Helper methods

		/// <summary>
		/// Static version of RolePlayerPositionChanged used by various rules to handle position change.
		/// </summary>
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// IsAssignableFrom also matches classes derived from the relationship; the four checks
			// are independent, so one event can refresh several compartments.
			if (typeof(DomainTypeHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// The cast below relies on the counterpart being the target, the property;
				// reorders seen from the source side are skipped.
				if (e.CounterpartDomainRole.IsSource == false)
				{
					IEnumerable elements = CompartmentItemAddRule.GetDomainClassForClassShapeAttributesCompartment((Property)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "AttributesCompartment", repaintOnly);
				}
			}

			if (typeof(ClassHasImplementedProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.CounterpartDomainRole.IsSource == false)
				{
					IEnumerable elements = CompartmentItemAddRule.GetDomainClassForClassShapeImplementationsCompartment((ImplementedProperty)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "ImplementationsCompartment", repaintOnly);
				}
			}

			if (typeof(ClassHasNavigationalProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.CounterpartDomainRole.IsSource == false)
				{
					IEnumerable elements = CompartmentItemAddRule.GetDomainClassForClassShapeNavigationCompartment((NavigationalProperty)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(ClassShape), "NavigationCompartment", repaintOnly);
				}
			}

			// This is the same relationship as the first block: a reordered property also
			// refreshes the properties compartment on interface shapes.
			if (typeof(DomainTypeHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.CounterpartDomainRole.IsSource == false)
				{
					IEnumerable elements = CompartmentItemAddRule.GetInterfaceForInterfaceShapePropertiesCompartment((Property)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(InterfaceShape), "PropertiesCompartment", repaintOnly);
				}
			}
		}

		#endregion Helper methods
	}
	#endregion Compartment In-place Support
}
