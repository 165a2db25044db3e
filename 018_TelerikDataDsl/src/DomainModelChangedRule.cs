/*
 * Copies edits to a DomainModel's name, namespace and description into its DomainContext once the
 * outermost transaction commits. Changes made while loading, or during undo, redo or rollback, are
 * ignored.
 */
using System;

using Microsoft.VisualStudio.Modeling; // ChangeRule

#region Using directives

#endregion
#pragma warning disable 1591
namespace Telerik.Data.Dsl
{
	[RuleOn(typeof(DomainModel), FireTime = TimeToFire.TopLevelCommit)] // Change
	internal class DomainModelChangedRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}

			DomainModel element = e.ModelElement as DomainModel;
			// Returning here leaves the context untouched for changes made while loading or
			// undoing.
			if (element == null || element.Bridge.InSerializationTransaction || element.Store.InUndoRedoOrRollback)
			{
				return;
			}

			// Runs before the assignments below, each of which dereferences DomainContext.
			element.EnsureDomainContext();

			if (e.DomainProperty.Id.Equals(NamedElement.NameDomainPropertyId))
			{
				element.DomainContext.Name = (string)e.NewValue;
			}

			if (e.DomainProperty.Id.Equals(DomainElement.NamespaceDomainPropertyId))
			{
				element.DomainContext.Namespace = (string)e.NewValue;
			}

			if (e.DomainProperty.Id.Equals(DomainElement.DescriptionDomainPropertyId))
			{
				element.DomainContext.Description = (string)e.NewValue;
			}
		}
	}
}
