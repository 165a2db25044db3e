/*
 * Supplies the two abstract bases that let a data grid show each persistent field as a row whose
 * columns are computed at run time. FieldTypeDescriptor wraps one field with its class and
 * metadata and answers the ICustomTypeDescriptor queries, but leaves GetProperties to subclasses
 * so they can add one column per item. FieldPropertyDescriptor is the base for those columns,
 * writable and never reset or serialized.
 */
using System;
using System.ComponentModel;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	/// <summary>
	/// Summary description for FieldDescriptor.
	/// </summary>
	internal abstract class FieldTypeDescriptor : ICustomTypeDescriptor
	{
		protected IMdField mdField;
		protected IMdClass mdClass;
		protected VSMetadata metadata;
		public abstract PropertyDescriptorCollection GetProperties(Attribute[] attributes);


		protected FieldTypeDescriptor(IMdField _mdField, IMdClass _mdClass, VSMetadata _metadata)
		{
			mdField = _mdField;
			mdClass = _mdClass;
			metadata=_metadata;
		}
		public virtual string FieldName
		{
			get
			{
				// Fields whose category is 9 get no name here, so callers that read FieldName must
				// accept null.
				if(mdField.getCategory()!=9)
					return mdField.getName();
				else 
					return null;
			}
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			// Passing true for noCustomTypeDesc makes TypeDescriptor use plain reflection instead
			// of calling back into this object's own ICustomTypeDescriptor members, which would
			// recurse without end.
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, null, true);
		}

		public String GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every property is owned by this descriptor itself, which is the component the column
			// descriptors cast to in GetValue and SetValue.
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
		{
			// The parameterless form forwards with an empty filter, so subclasses implement a
			// single GetProperties.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		public object GetEditor(Type editorBaseType)
		{
			return null;
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		/*** Addtional functions ***/
		public IMdClass getMdClass()
		{
			return mdClass;
		}

		public IMdField getMdField()
		{
			return mdField;
		}
	}

	// This helper class describes a property that belongs to each field

	internal abstract class FieldPropertyDescriptor : PropertyDescriptor
	{
		protected VSMetadata metadata;

		/// <summary>
		/// No attributes are attached, and the name passed in becomes this descriptor's Name.
		/// </summary>
		protected FieldPropertyDescriptor(string name, VSMetadata _metadata) : base(name, null)
		{
			metadata=_metadata;
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get
			{
				return typeof(Component);
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}

}
