namespace Telerik.Data.Dsl
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// ChangeRule that propagates change from the decorator text onto the model
	/// This is required, because the decorator text can be edited directly, however
	/// the text is displayed by a different shape - it must be updated
	/// </summary>
	[RuleOn(typeof(Association), InitiallyDisabled = true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		/// <summary>
		/// Called when a property of a ModelElement is changed.
		/// </summary>
		/// <param name="e">ElementPropertyChangedEventArgs.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			Guid attributeGuid = e.DomainProperty.Id;
			// The pairing is crossed on purpose: a change to the target multiplicity value
			// refreshes the decorator named "SourceMultiplicity", and the reverse for the source
			// value.
			if (attributeGuid == Association.TargetMultiplicityDecoratorValueDomainPropertyId)
			{
				Decorator d = AssociationConnectorBase.FindAssociationConnectorDecorator("SourceMultiplicity");
				// A missing decorator is skipped quietly, so the model property still changes even
				// when no shape shows it.
				if (null != d)
				{
					d.UpdateDecoratorHostShapes(e.ModelElement, Association.DomainClassId);
				}
			}
			else if (attributeGuid == Association.SourceMultiplicityDecoratorValueDomainPropertyId)
			{
				Decorator d = AssociationConnectorBase.FindAssociationConnectorDecorator("TargetMultiplicity");
				if (null != d)
				{
					d.UpdateDecoratorHostShapes(e.ModelElement, Association.DomainClassId);
				}
			}
		}
	}
}
