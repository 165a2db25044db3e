/*
 * Refreshes compartments when one end of a property-ownership link is moved to a different
 * element. For each of the three relationship kinds it checks which role changed. If the source
 * (owner) role changed, the owner is read from the link itself; otherwise the new member is taken
 * from NewRolePlayer and its own owner is looked up. Either way, UpdateCompartments then rebuilds
 * or repaints the matching ClassShape or InterfaceShape compartment. The rule is declared
 * initially disabled and fires at top-level commit.
 */
namespace Telerik.Data.Dsl
{
	#region Using directives

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	#endregion

	#region ClassHasNavigationalProperties, CompartmentItemRolePlayerChangeRule
	/// <summary>
	/// RolePlayerChangeRule CompartmentItemRolePlayerChangeRule for DomainRelationship ClassHasNavigationalProperties. 
	/// Tracks rolepayer changes of ClassHasNavigationalProperties and updates the compartments.
	/// </summary>
	[RuleOn(typeof(ClassHasImplementedProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(DomainTypeHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasNavigationalProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// Called when a role player in ClassHasNavigationalProperties is changed.
		/// </summary>
		/// <param name="e">RolePlayerChangedEventArgs</param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{	
			// The store's callback always requests a full rebuild rather than a repaint.
			RolePlayerChanged(e, false);
		}
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{	
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// Matching uses IsAssignableFrom on the relationship's implementation class, so links
			// whose class derives from DomainTypeHasProperties are handled as well.
			if (typeof(DomainTypeHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// When the source role changed, the link now points at its new owner, so the
				// link-based helper returns the element to refresh. For example, moving a property
				// link to another type refreshes that type's attributes compartment.
				if (e.DomainRole.IsSource)
				{
					ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeAttributesCompartmentFromLastLink((DomainTypeHasProperties)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "AttributesCompartment", repaintOnly);
				}
				else
				{
					// When the target role changed, NewRolePlayer is the member now attached, cast
					// to Property, and its DomainType supplies the owner.
					ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeAttributesCompartment((Property)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "AttributesCompartment", repaintOnly);
				}
			}

			if (typeof(ClassHasImplementedProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeImplementationsCompartmentFromLastLink((ClassHasImplementedProperties)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "ImplementationsCompartment", repaintOnly);
				}
				else
				{
					// For implemented properties, the owner comes from the new member's
					// Implementor.
					ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeImplementationsCompartment((ImplementedProperty)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "ImplementationsCompartment", repaintOnly);
				}
			}

			if (typeof(ClassHasNavigationalProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeNavigationCompartmentFromLastLink((ClassHasNavigationalProperties)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "NavigationCompartment", repaintOnly);
				}
				else
				{
					ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeNavigationCompartment((NavigationalProperty)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "NavigationCompartment", repaintOnly);
				}
			}

			// As in the add rule, DomainTypeHasProperties is checked a second time so that
			// InterfaceShape PropertiesCompartment presentations of the same owner are refreshed
			// too.
			if (typeof(DomainTypeHasProperties).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					ICollection targets = CompartmentItemAddRule.GetInterfaceForInterfaceShapePropertiesCompartmentFromLastLink((DomainTypeHasProperties)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(InterfaceShape), "PropertiesCompartment", repaintOnly);
				}
				else
				{
					ICollection targets = CompartmentItemAddRule.GetInterfaceForInterfaceShapePropertiesCompartment((Property)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(targets, typeof(InterfaceShape), "PropertiesCompartment", repaintOnly);
				}
			}
		}

	}
	#endregion // ClassHasNavigationalProperties
}
