/*
 * Lets a property grid edit a chosen set of properties, each described by a PropertySpec, as if
 * they belonged to the bag. The grid asks the bag, as an ICustomTypeDescriptor, for its
 * properties, and each spec becomes a PropertySpecDescriptor. That descriptor's get and set calls
 * go through OnGetValue and OnSetValue, which use reflection to read and write the same-named
 * public property of the base object. Subclasses can override those two hooks to keep values
 * elsewhere.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	/// <summary>
	/// An object a property grid shows with the properties described by its PropertySpecs. Values
	/// come from OnGetValue and go to OnSetValue; here they are read from and written to the
	/// same-named property of the base object, falling back to the spec's default value.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		private readonly object baseObject;
		private readonly PropertySpecCollection properties = new PropertySpecCollection();
		private string defaultProperty;
		private bool readOnly;

		public PropertyBag(object baseObject)
		{
			this.baseObject = baseObject;
		}

		public PropertySpecCollection Properties
		{
			get { return properties; }
		}

		public string DefaultProperty
		{
			get { return defaultProperty; }
			set { defaultProperty = value; }
		}

		/// <summary>
		/// Makes every property read-only in the grid.
		/// </summary>
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			// With no base object, or no property of that name, the spec's default value is shown
			// instead, so a spec can describe a property the base object lacks.
			PropertyInfo info = baseObject == null ? null : baseObject.GetType().GetProperty(e.Property.Name);
			e.Value = info != null ? info.GetValue(baseObject, null) : e.Property.DefaultValue;
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			// The value goes to the spec's Validate before any write; if the base object's
			// property is missing or read-only, the set does nothing further.
			e.Property.Validate(this, e.Value);
			PropertyInfo info = baseObject == null ? null : baseObject.GetType().GetProperty(e.Property.Name);
			if (info != null && info.CanWrite)
				info.SetValue(baseObject, e.Value, null);
		}

		#region ICustomTypeDescriptor

		/// <summary>
		/// Passing true bypasses this custom descriptor, so TypeDescriptor uses the class's own
		/// metadata instead of calling back into these methods.
		/// </summary>
		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		/// <summary>
		/// The bag itself is the owner, so the grid passes it as the component to every descriptor.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			PropertySpec spec = defaultProperty == null ? null : properties[defaultProperty];
			return spec == null ? null : new PropertySpecDescriptor(spec, this);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();
			// One descriptor is made per spec, in the order the specs were added, whatever
			// attributes are passed.
			foreach (PropertySpec spec in properties)
				descriptors.Add(new PropertySpecDescriptor(spec, this));
			return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
		}

		#endregion

		/// <summary>
		/// The specs in the order added, also found by name.
		/// </summary>
		public class PropertySpecCollection : CollectionBase
		{
			/// <summary>
			/// A linear search: with duplicate names the first spec added wins, and an unknown name
			/// gives null.
			/// </summary>
			public PropertySpec this[string name]
			{
				get
				{
					foreach (PropertySpec spec in InnerList)
						if (spec.Name == name)
							return spec;
					return null;
				}
			}

			public int Add(PropertySpec value)
			{
				return InnerList.Add(value);
			}
		}

		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private readonly PropertySpec spec;
			private readonly PropertyBag bag;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag)
				: base(spec.Name, BuildAttributes(spec))
			{
				this.spec = spec;
				this.bag = bag;
			}

			/// <summary>
			/// Turns the spec's optional settings into the attributes the grid reads: the spec's
			/// own attributes first, then category, description, display name, editor and converter
			/// for those that are set.
			/// </summary>
			private static Attribute[] BuildAttributes(PropertySpec spec)
			{
				ArrayList attributes = new ArrayList();
				if (spec.Attributes != null)
					attributes.AddRange(spec.Attributes);
				if (spec.Category != null)
					attributes.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null)
					attributes.Add(new DescriptionAttribute(spec.Description));
				if (spec.DisplayName != null)
					attributes.Add(new DisplayNameAttribute(spec.DisplayName));
				if (spec.EditorTypeName != null)
					attributes.Add(new EditorAttribute(spec.EditorTypeName, typeof(UITypeEditor)));
				if (spec.ConverterType != null)
					attributes.Add(new TypeConverterAttribute(spec.ConverterType));
				return (Attribute[])attributes.ToArray(typeof(Attribute));
			}

			public override Type ComponentType { get { return bag.GetType(); } }

			public override bool IsReadOnly
			{
				get { return bag.ReadOnly || (spec.IsReadOnlyDelegate != null && spec.IsReadOnly(bag)); }
			}

			/// <summary>
			/// Type.GetType resolves only assembly-qualified names or types in the core library or
			/// the calling assembly, and any other name becomes object; for example "System.Int32"
			/// gives int.
			/// </summary>
			public override Type PropertyType { get { return Type.GetType(spec.TypeName) ?? typeof(object); } }

			/// <summary>
			/// Reset is offered only when a default exists and the current value differs from it;
			/// for example, a default of 10 with a value of 12.
			/// </summary>
			public override bool CanResetValue(object component) { return spec.DefaultValue != null && !spec.DefaultValue.Equals(GetValue(component)); }

			public override object GetValue(object component)
			{
				PropertySpecEventArgs e = new PropertySpecEventArgs(spec, null);
				bag.OnGetValue(e);
				return e.Value;
			}

			/// <summary>
			/// Reset goes through SetValue, so the default also passes through Validate and is
			/// written to the base object.
			/// </summary>
			public override void ResetValue(object component) { SetValue(component, spec.DefaultValue); }

			public override void SetValue(object component, object value)
			{
				bag.OnSetValue(new PropertySpecEventArgs(spec, value));
			}

			/// <summary>
			/// True when the value differs from the default or, when there is no default, when the
			/// value is not null; the grid shows such values in bold.
			/// </summary>
			public override bool ShouldSerializeValue(object component)
			{
				object value = GetValue(component);
				return spec.DefaultValue == null ? value != null : !spec.DefaultValue.Equals(value);
			}
		}
	}
}
