/*
 * When an Interface that belongs to a domain model is renamed, hands it, its implementors and its
 * old name to the bridge's renaming method. Changes made while loading, or during undo, redo or
 * rollback, are ignored.
 */
using System;

using Microsoft.VisualStudio.Modeling; // ChangeRule

#region Using directives

#endregion
#pragma warning disable 1591
namespace Telerik.Data.Dsl
{
	[RuleOn(typeof(Interface), FireTime = TimeToFire.TopLevelCommit)] // Change
	internal class InterfaceChangedRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}

			Interface element = e.ModelElement as Interface;
			if (element == null || element.DomainModel == null || element.DomainModel.Bridge.InSerializationTransaction || element.Store.InUndoRedoOrRollback)
			{
				return;
			}

			if (e.DomainProperty.Id.Equals(NamedElement.NameDomainPropertyId))
			{
				// OldValue is cast with as, so an old value that is not a string arrives as null.
				element.DomainModel.Bridge.ApplyRenamingOfProviderType(element, element.Implementors, e.OldValue as string);
			}
		}
	}
}
