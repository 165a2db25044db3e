using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// AllowMultiple lets one class list several properties, one attribute per property name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	class ReadOnlyPropertyAttribute : Attribute
	{
		
		public string PropertyName { get; set; }
		public ReadOnlyPropertyAttribute(string propertyName)
		{
			this.PropertyName = propertyName;
		}
	}

	/// <summary>
	/// A custom TypeDescriptionProvider that makes selected
	/// properties on shapes read-only in the designer.
	/// </summary>
	public class ReadOnlyProvider : TypeDescriptionProvider
	{
		private readonly TypeDescriptionProvider parent;
		/// <summary>
		/// Create a new ReadOnlyProvider by wrapping
		/// an existing TypeDescriptionProvider.
		/// </summary>
		/// <param name="parent">Provider to wrap.</param>
		private ReadOnlyProvider(TypeDescriptionProvider parent)
			: base(parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Creates and returns a custom type descriptor for a specified type and instance of the type.
		/// </summary>
		/// <param name="objectType">Type of object to retrieve information for</param>
		/// <param name="instance">An instance of the type
		/// described by objectType. If this is a null reference (Nothing in Visual Basic),
		/// the instance parameter is ignored.</param>
		/// <returns>An ICustomTypeDescriptor that can provide metadata for the type.</returns>
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// Only model element instances get the read-only descriptor. Type-only queries, where
			// the instance is null, and all other objects go to the wrapped provider unchanged.
			var element = instance as ModelElement;
			if (element != null)
			{
				return new ReadOnlyShapeTypeDescriptor(instance, parent);
			}
			else
			{
				return parent.GetTypeDescriptor(objectType, instance);
			}
		}

		/// <summary>
		/// Ensures our readonly provider gets registered for all types in the
		/// diagram's assembly that carry the ReadOnlyProperty attribute.
		/// </summary>
		/// <typeparam name="T">Diagram type</typeparam>
		public static void RegisterAllRestrictedElements<T>() where T : Diagram
		{
			//Register Restricted properties
			var asm = typeof(T).Assembly;
			foreach (var type in asm.GetTypes())
			{
				// Inherit is true, so a type is registered when it or any base class carries the
				// attribute.
				var readOnlyAttrs = type.GetCustomAttributes(typeof(ReadOnlyPropertyAttribute), true);
				if (readOnlyAttrs.Length > 0)
				{
					RegisterRestrictedElement(type);
				}
			}

		}

		/// <summary>
		/// The current provider is captured before the new one is added, so the wrapper delegates
		/// to the previous provider rather than to itself.
		/// </summary>
		private static void RegisterRestrictedElement(Type type)
		{
			// Obtain reference to the standard custom type provider
			// for this model element type:
			TypeDescriptionProvider provider = TypeDescriptor.GetProvider(type);

			// Replace the standard definition with a customized one:
			TypeDescriptor.AddProvider(new ReadOnlyProvider(provider), type);
		}
	}

	class ReadOnlyShapeTypeDescriptor : CustomTypeDescriptor
	{
		private readonly object instance;
		private readonly TypeDescriptionProvider parentTypeDescriptionProvider;
		public ReadOnlyShapeTypeDescriptor(object instance,TypeDescriptionProvider parent)
			: base(parent.GetTypeDescriptor(instance))
		{
			this.instance = instance;
			this.parentTypeDescriptionProvider = parent;
		}
		public override PropertyDescriptorCollection GetProperties(Attribute[] atr)
		{
			
			// Properties come from the wrapped provider first. Each named property is then swapped
			// for a read-only descriptor in that collection.
			PropertyDescriptorCollection propertyCollection =
				parentTypeDescriptionProvider.GetTypeDescriptor(instance).GetProperties(atr);
				var instanceType = instance.GetType();
			var readOnlyAttributes = instanceType.GetCustomAttributes(typeof(ReadOnlyPropertyAttribute),true);
			foreach (var readonlyAttribute in readOnlyAttributes)
			{
				
				ChangeProperty(((ReadOnlyPropertyAttribute)readonlyAttribute).PropertyName, propertyCollection);
			}

			return propertyCollection;
		}

		private void ChangeProperty(string propertyName, PropertyDescriptorCollection properycollection)
		{
			const bool igncase = true;
			// Matching ignores case. A name that matches no property is skipped without error.
			var property = properycollection.Find(propertyName, igncase);
			if (property != null)
			{
				var readOnlyProperty = new ReadOnlyPropertyDescriptor(property);

				properycollection.Remove(property);
				properycollection.Add(readOnlyProperty);
			}
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			// An empty filter returns every property, with the same read-only substitution
			// applied.
			return GetProperties(new Attribute[] { });
		}
	}
}
