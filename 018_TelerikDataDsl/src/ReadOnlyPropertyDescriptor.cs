/*
 * Passes the type, converter, value reads and ShouldSerializeValue straight to the wrapped
 * descriptor. It only overrides the members that write or reset a value, so the shown value always
 * matches the wrapped property while edits have no effect.
 */
using System;
using System.ComponentModel;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Shows a property of the property grid as read-only: everything comes from the wrapped
    /// descriptor, but the value can neither be set nor reset.
    /// </summary>
    internal class ReadOnlyPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor descriptor;

        public ReadOnlyPropertyDescriptor(PropertyDescriptor descriptor)
            : base(descriptor)
        {
            this.descriptor = descriptor;
        }

        public override Type ComponentType
        {
            get { return this.descriptor.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return this.descriptor.PropertyType; }
        }

        public override TypeConverter Converter
        {
            get { return this.descriptor.Converter; }
        }

        public override bool CanResetValue(object component)
        {
            // Returning false here makes the property grid disable its Reset command for this
            // property.
            return false;
        }

        public override object GetValue(object component)
        {
            return this.descriptor.GetValue(component);
        }

        /// <summary>
        /// Both bodies are empty, so a write or reset through this descriptor changes nothing and
        /// raises no error.
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Still forwarded, so the grid keeps showing non-default values in bold even though
            // they can't be changed.
            return this.descriptor.ShouldSerializeValue(component);
        }
    }
}
