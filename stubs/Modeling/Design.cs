// Stand-in for the VS DSL modeling framework, design-time part: resource-backed display
// attributes, the type descriptors that show domain properties in a property grid, toolbox items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling.Design
{
	internal static class ResourceText
	{
		// a missing resource reads as its key
		internal static string Get(Type resourceType, string baseName, string key)
		{
			try
			{
				string s = new ResourceManager(baseName, resourceType.Assembly).GetString(key);
				return s ?? key;
			}
			catch (MissingManifestResourceException)
			{
				return key;
			}
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class DisplayNameResourceAttribute : DisplayNameAttribute
	{
		public DisplayNameResourceAttribute(string resourceName, Type resourceType, string resourceBaseName)
		{
			this.ResourceName = resourceName;
			this.ResourceType = resourceType;
			this.ResourceBaseName = resourceBaseName;
		}

		public string ResourceName { get; private set; }
		public Type ResourceType { get; private set; }
		public string ResourceBaseName { get; private set; }
		public override string DisplayName { get { return ResourceText.Get(this.ResourceType, this.ResourceBaseName, this.ResourceName); } }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class DescriptionResourceAttribute : DescriptionAttribute
	{
		public DescriptionResourceAttribute(string resourceName, Type resourceType, string resourceBaseName)
		{
			this.ResourceName = resourceName;
			this.ResourceType = resourceType;
			this.ResourceBaseName = resourceBaseName;
		}

		public string ResourceName { get; private set; }
		public Type ResourceType { get; private set; }
		public string ResourceBaseName { get; private set; }
		public override string Description { get { return ResourceText.Get(this.ResourceType, this.ResourceBaseName, this.ResourceName); } }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class CategoryResourceAttribute : CategoryAttribute
	{
		public CategoryResourceAttribute(string resourceName, Type resourceType, string resourceBaseName) : base(resourceName)
		{
			this.ResourceName = resourceName;
			this.ResourceType = resourceType;
			this.ResourceBaseName = resourceBaseName;
		}

		public string ResourceName { get; private set; }
		public Type ResourceType { get; private set; }
		public string ResourceBaseName { get; private set; }

		protected override string GetLocalizedString(string value)
		{
			return ResourceText.Get(this.ResourceType, this.ResourceBaseName, value);
		}
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ElementNameAttribute : Attribute
	{
	}

	/// <summary>A property-grid property for one domain property of an element.</summary>
	public class ElementPropertyDescriptor : PropertyDescriptor
	{
		public ElementPropertyDescriptor(ModelElement modelElement, DomainPropertyInfo domainProperty, Attribute[] attributes)
			: this(null, modelElement, domainProperty, attributes)
		{
		}

		public ElementPropertyDescriptor(ElementTypeDescriptor owner, ModelElement modelElement, DomainPropertyInfo domainProperty, Attribute[] attributes)
			: base(domainProperty.Name, attributes)
		{
			this.Owner = owner;
			this.ModelElement = modelElement;
			this.DomainPropertyInfo = domainProperty;
		}

		public ElementTypeDescriptor Owner { get; private set; }
		public ModelElement ModelElement { get; private set; }
		public DomainPropertyInfo DomainPropertyInfo { get; private set; }
		public override Type ComponentType { get { return this.ModelElement.GetType(); } }
		public override Type PropertyType { get { return this.DomainPropertyInfo.PropertyType; } }
		public override bool IsReadOnly { get { return this.Owner != null && this.Owner.ReadOnly(this); } }
		public override bool CanResetValue(object component) { return this.DomainPropertyInfo.DefaultValue != null; }
		public override object GetValue(object component) { return this.DomainPropertyInfo.GetValue(this.ElementOf(component)); }

		public override void SetValue(object component, object value)
		{
			ModelElement element = this.ElementOf(component);
			using (Transaction t = element.Store.TransactionManager.BeginTransaction("Set " + this.Name))
			{
				this.DomainPropertyInfo.SetValue(element, value);
				t.Commit();
			}
		}

		public override void ResetValue(object component) { this.SetValue(component, this.DomainPropertyInfo.DefaultValue); }
		public override bool ShouldSerializeValue(object component) { return false; }

		private ModelElement ElementOf(object component)
		{
			return component as ModelElement ?? this.ModelElement;
		}
	}

	public class ElementTypeDescriptor : CustomTypeDescriptor
	{
		public ElementTypeDescriptor(ModelElement selectedElement) : this(null, selectedElement) { }

		public ElementTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement) : base(parent)
		{
			this.ModelElement = selectedElement;
		}

		public ElementTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType) : base(parent)
		{
		}

		public ModelElement ModelElement { get; private set; }

		internal bool ReadOnly(ElementPropertyDescriptor d) { return this.IsPropertyDescriptorReadOnly(d); }

		protected virtual bool IsPropertyDescriptorReadOnly(ElementPropertyDescriptor propertyDescriptor) { return false; }

		protected virtual ElementPropertyDescriptor CreatePropertyDescriptor(ModelElement requestor, DomainPropertyInfo domainPropertyInfo, Attribute[] attributes)
		{
			return new ElementPropertyDescriptor(this, requestor, domainPropertyInfo, attributes);
		}

		protected virtual string GetDescription(ElementPropertyDescriptor propertyDescriptor) { return propertyDescriptor.Description; }

		public override string GetClassName() { return this.ModelElement == null ? base.GetClassName() : this.ModelElement.GetDomainClass().DisplayName; }
		public override string GetComponentName() { string name; return this.ModelElement != null && DomainClassInfo.TryGetName(this.ModelElement, out name) ? name : null; }

		public override PropertyDescriptorCollection GetProperties() { return this.GetProperties(null); }

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			if (this.ModelElement == null)
			{
				return base.GetProperties(attributes);
			}
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (DomainPropertyInfo p in this.ModelElement.GetDomainClass().AllDomainProperties)
			{
				Attribute[] attrs = p.PropertyInfo == null ? new Attribute[0] : Attribute.GetCustomAttributes(p.PropertyInfo, true);
				if (attrs.OfType<BrowsableAttribute>().Any(b => !b.Browsable))
				{
					continue;
				}
				list.Add(this.CreatePropertyDescriptor(this.ModelElement, p, attrs));
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}
	}

	public class ElementTypeDescriptionProvider : TypeDescriptionProvider
	{
		protected virtual ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
		{
			return new ElementTypeDescriptor(parent, element);
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			ModelElement element = instance as ModelElement;
			ICustomTypeDescriptor parent = TypeDescriptor.GetProvider(typeof(object)).GetTypeDescriptor(objectType, instance);
			return element == null ? parent : this.CreateTypeDescriptor(parent, element);
		}
	}

	/// <summary>A toolbox item that drops a prototype of model elements.</summary>
	[Serializable]
	public class ModelingToolboxItem : System.Drawing.Design.ToolboxItem
	{
		/// <summary>
		/// Only the display name, bitmap, filter and prototype are kept here. The id, position, tab
		/// name and tab id, F1 keyword and tooltip are dropped, whereas the modeling framework's
		/// toolbox item keeps them to place the item on its tab and show its tooltip.
		/// </summary>
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName, string f1Keyword, string tooltip, ElementGroupPrototype prototype, ICollection<ToolboxItemFilterAttribute> filter)
		{
			this.DisplayName = displayName;
			this.Bitmap = bitmap;
			this.Filter = filter.ToArray();
			this.Prototype = prototype;
		}

		/// <summary>The elements that a drop of the item creates; none for a connector tool.</summary>
		public ElementGroupPrototype Prototype { get; private set; }
	}
}
