/*
 * Refreshes compartments when the label of a member changes. For Property, ImplementedProperty and
 * NavigationalProperty elements, a change to the domain property whose Id is
 * MetaMember.LabelDomainPropertyId looks up the owning type with the CompartmentItemAddRule
 * helpers and rebuilds or repaints the matching ClassShape or InterfaceShape compartment. Changes
 * to any other domain property are ignored. Like the add rule, it is declared initially disabled
 * and fires at top-level commit.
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

	#region NavigationalProperty, CompartmentItemChangeRule
	/// <summary>
	/// ChangeRule CompartmentItemChangeRule for DomainClass NavigationalProperty. 
	/// Tracks property changes of NavigationalProperty, and tells compartments to update their contents.
	/// </summary>
	[RuleOn(typeof(Property), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]	
	[RuleOn(typeof(NavigationalProperty), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]	
	[RuleOn(typeof(ImplementedProperty), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]	
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// Called when a property changes in NavigationalProperty.
		/// </summary>
		/// <param name="e">ElementPropertyChangedEventArgs</param>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			// The store's callback always requests a full compartment rebuild rather than a
			// repaint.
			ElementPropertyChanged(e, false);
		}
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// A Property label change is handled twice: here for the ClassShape attributes
			// compartment, and again below for the InterfaceShape properties compartment.
			// UpdateCompartments filters by shape type, so each pass refreshes only its own kind
			// of shape.
			if ((e.ModelElement is Property)
			    && (e.DomainProperty.Id == (MetaMember.LabelDomainPropertyId)))
			{
				ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeAttributesCompartment((Property)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "AttributesCompartment", repaintOnly);
			}
			if ((e.ModelElement is ImplementedProperty)
			    && (e.DomainProperty.Id == (MetaMember.LabelDomainPropertyId)))
			{
				ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeImplementationsCompartment((ImplementedProperty)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "ImplementationsCompartment", repaintOnly);
			}


			if ((e.ModelElement is NavigationalProperty)
			    && (e.DomainProperty.Id == (MetaMember.LabelDomainPropertyId)))
			{
				ICollection targets = CompartmentItemAddRule.GetDomainClassForClassShapeNavigationCompartment((NavigationalProperty)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(ClassShape), "NavigationCompartment", repaintOnly);
			}


			if ((e.ModelElement is Property)
			    && (e.DomainProperty.Id == (MetaMember.LabelDomainPropertyId)))
			{
				ICollection targets = CompartmentItemAddRule.GetInterfaceForInterfaceShapePropertiesCompartment((Property)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(targets, typeof(InterfaceShape), "PropertiesCompartment", repaintOnly);
			}
		}

	}
	#endregion // NavigationalProperty
}
