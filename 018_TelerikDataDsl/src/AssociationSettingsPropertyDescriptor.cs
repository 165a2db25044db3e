using System;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Subclasses the standard property browser property descriptor type to
    /// display a placeholder for an Association's settings.
    /// </summary>
    internal class AssociationSettingsPropertyDescriptor : NamedElementPropertyDescriptor
    {
        public AssociationSettingsPropertyDescriptor(NavigationalProperty element, Attribute[] attributes)
            : base(element, attributes)
        {
        }

        public override object GetValue(object component)
        {
			// A fixed label; the value is never read from the element.
			return "(edit settings)";
        }

        /// <summary>
        /// Intentionally ignores writes so the label cannot be edited.
        /// </summary>
        public override void SetValue(object component, object value)
        {
        }
    }
}
