/*
 * Keeps a Property's FieldName in step with its Name. After a committed rename, asks the bridge
 * for the field name that matches the new property name and stores it. Changes made while loading,
 * or during undo, redo or rollback, are ignored, as are properties not reachable through a domain
 * type, model and bridge.
 */
using Microsoft.VisualStudio.Modeling; // ChangeRule
using Telerik.OpenAccess.Metadata;

#region Using directives

#endregion
namespace Telerik.Data.Dsl
{
	[RuleOn(typeof(Property), FireTime = TimeToFire.TopLevelCommit)] // Change
	internal class PropertyChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			base.ElementPropertyChanged(e);

			Property element = e.ModelElement as Property;
			if (element == null)
			{
				return;
			}

			DomainType mappedDomainClass = element.DomainType;
			if (mappedDomainClass == null || mappedDomainClass.DomainModel == null || mappedDomainClass.DomainModel.Bridge == null)
			{
				return;
			}
			DslBridge bridge = mappedDomainClass.DomainModel.Bridge;
			if (bridge.InSerializationTransaction || mappedDomainClass.Store.InUndoRedoOrRollback)
			{
				return;
			}

			// if name of property was changed, we must apply change to the FieldName property value to preserve consistency
			if (e.DomainProperty.Id == NamedElement.NameDomainPropertyId)
			{
				MetaType mappedType = bridge.GetMetaTypeForDomainType(element.DomainType);
				Telerik.OpenAccess.Metadata.MetaMember metaMember = bridge.GetMetaMemberForProperty(element);
				// Without both the mapped type and the member metadata, FieldName is left
				// unchanged.
				if (mappedType == null || metaMember == null)
				{
					return;
				}
				string propertyName = e.NewValue as string;

				// Unique-name generation is switched off for just this one lookup, then set to
				// true.
				bridge.Worker.Context.NamingStrategy.GenerateUniqueNames = false;
				string fieldName = bridge.GetFieldNameForPropertyName(metaMember.PropertyName, propertyName, metaMember.Name, mappedType);
				bridge.Worker.Context.NamingStrategy.GenerateUniqueNames = true;

				element.FieldName = fieldName;
			}
		}
	}
}
