/*
 * Refreshes compartments when a link attaching a property to its owner is deleted, mirroring the
 * add rule. The owner is read from the deleted link through the CompartmentItemAddRule helpers,
 * and the matching ClassShape or InterfaceShape compartment is rebuilt or repainted. It is
 * declared initially disabled and fires at top-level commit.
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

	#region ClassHasNavigationalProperties, CompartmentItemDeleteRule
	/// <summary>
	/// DeletingRule CompartmentItemDeleteRule for DomainRelationship ClassHasNavigationalProperties. 
	/// Tracks deletions of ClassHasNavigationalProperties and tells compartments to update their contents.
	/// </summary>
	[RuleOn(typeof(ClassHasNavigationalProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(DomainTypeHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasImplementedProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// <summary>
		/// Called when ClassHasNavigationalProperties is deleting.
		/// </summary>
		/// <param name="e">ElementDeletedEventArgs</param>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			// Always requests a full rebuild rather than a repaint, so the compartment is
			// recomputed from the model as it stands at commit.
			ElementDeleted(e, false);
		}
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// The deleted link is still queried for its owner; if that role is unset, the helper
			// returns an empty collection and nothing is refreshed.
			if (e.ModelElement is DomainTypeHasProperties)
			{
				ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeAttributesCompartmentFromLastLink((DomainTypeHasProperties)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "AttributesCompartment", repaintOnly);
			}

			if (e.ModelElement is ClassHasImplementedProperties)
			{
				ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeImplementationsCompartmentFromLastLink((ClassHasImplementedProperties)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "ImplementationsCompartment", repaintOnly);
			}

			if (e.ModelElement is ClassHasNavigationalProperties)
			{
				ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeNavigationCompartmentFromLastLink((ClassHasNavigationalProperties)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "NavigationCompartment", repaintOnly);
			}


			// This is a second pass over the same DomainTypeHasProperties link, this time for the
			// owner's InterfaceShape PropertiesCompartment presentations.
			if (e.ModelElement is DomainTypeHasProperties)
			{
				ICollection targets = CompartmentItemAddRule.GetInterfaceForInterfaceShapePropertiesCompartmentFromLastLink((DomainTypeHasProperties)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(InterfaceShape), "PropertiesCompartment", repaintOnly);
			}
		}

	}
	#endregion // ClassHasNavigationalProperties
}
