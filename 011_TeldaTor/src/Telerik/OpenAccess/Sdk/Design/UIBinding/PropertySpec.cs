/*
 * Describes one property that a PropertyBag exposes: name, display name, type name, category,
 * description, default value, editor type name, converter type and attributes. It can also carry
 * an optional validation delegate and a read-only delegate, both of which take the bag. The type
 * and editor are kept as strings; the overloads that take a Type convert it with
 * AssemblyQualifiedName. PropertySpecEventArgs pairs a spec with a value that a handler can read
 * or replace.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	public class PropertySpec
	{
		/// <summary>
		/// Decides per bag whether the property is read-only.
		/// </summary>
		public delegate bool IsReadOnlyDel(PropertyBag props);

		private Attribute[] attributes;
		private string category;
		private object defaultValue;
		private string description;
		private string editor;
		private string name;
		private string displayName;
		private string type;
		private Type typeConverter;

		public delegate void ValidateProperty(PropertyBag props, object value);
		/// <summary>
		/// Only the two constructors that take a ValidateProperty assign this.
		/// </summary>
		private readonly ValidateProperty validateProperty;
		private IsReadOnlyDel isReadOnlyDel;

		#region public IsReadOnlyDel IsReadOnlyDelegate
		public IsReadOnlyDel IsReadOnlyDelegate
		{
			get { return isReadOnlyDel; }
			set { isReadOnlyDel = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The overloads that take a Type read type.AssemblyQualifiedName while chaining, so a null
		/// Type throws NullReferenceException before any field is set.
		/// </summary>
		public PropertySpec(string name, string displayName, string type)
			: this(name, displayName, type, null, null, null)
		{
		}

		public PropertySpec(string name, string displayName, Type type)
			: this(name, displayName, type.AssemblyQualifiedName, null, null, null)
		{
		}

		public PropertySpec(string name, string displayName, string type, string category)
			: this(name, displayName, type, category, null, null)
		{
		}

		public PropertySpec(string name, string displayName, Type type, string category)
			: this(name, displayName, type.AssemblyQualifiedName, category, null, null)
		{
		}

		public PropertySpec(string name, string displayName, string type, string category, string description)
			: this(name, displayName, type, category, description, null)
		{
		}

		public PropertySpec(string name, string displayName, Type type, string category, string description)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, null)
		{
		}

		/// <summary>
		/// Every other constructor ends up here; editor, converter and both delegates stay null
		/// unless a longer overload sets them.
		/// </summary>
		public PropertySpec(string name, string displayName, string type, string category, string description, object defaultValue)
		{
			this.name = name;
			this.displayName = displayName;
			this.type = type;
			this.category = category;
			this.description = description;
			this.defaultValue = defaultValue;
			attributes = null;
		}

		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue)
		{
		}

		public PropertySpec(string name, string displayName, string type, string category, string description, object defaultValue, string editor, Type typeConverter)
			: this(name, displayName, type, category, description, defaultValue)
		{
			this.editor = editor;
			this.typeConverter = typeConverter;
		}

		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, string editor, Type typeConverter)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue, editor, typeConverter)
		{
		}

		/// <summary>
		/// The editor Type is turned into its assembly-qualified name, so a null editor throws here
		/// as well.
		/// </summary>
		public PropertySpec(string name, string displayName, string type, string category, string description, object defaultValue, Type editor, Type typeConverter)
			: this(name, displayName, type, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter)
		{
		}

		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, Type editor, Type typeConverter)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter)
		{
		}
		/// <summary>
		/// Sets both delegates but leaves the editor and converter null.
		/// </summary>
		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, ValidateProperty validateProperty, IsReadOnlyDel isReadOnlyDel)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue)
		{
			this.validateProperty = validateProperty;
			this.isReadOnlyDel = isReadOnlyDel;
		}
		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, Type typeConverter, ValidateProperty validateProperty)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue)
		{
			this.typeConverter = typeConverter;
			this.validateProperty = validateProperty;
		}
		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, Type typeConverter)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue)
		{
			this.typeConverter = typeConverter;
		}

		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, IsReadOnlyDel isReadOnlyDel)
			: this(name, displayName, type.AssemblyQualifiedName, category, description, defaultValue)
		{
			this.isReadOnlyDel = isReadOnlyDel;
		}
		/// <summary>
		/// The type goes through the Type-taking six-argument overload, which turns it into its
		/// assembly-qualified name; the editor is kept as the given string.
		/// </summary>
		public PropertySpec(string name, string displayName, Type type, string category, string description, object defaultValue, string editor, IsReadOnlyDel isReadOnlyDel)
			: this(name, displayName, type, category, description, defaultValue)
		{
			this.editor = editor;
			this.isReadOnlyDel = isReadOnlyDel;
		}

		#endregion

		#region Properties

		public Attribute[] Attributes
		{
			get { return attributes; }
			set { attributes = value; }
		}

		public string Category
		{
			get { return category; }
			set { category = value; }
		}

		public Type ConverterType
		{
			get { return typeConverter; }
			set { typeConverter = value; }
		}

		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public string EditorTypeName
		{
			get { return editor; }
			set { editor = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string TypeName
		{
			get { return type; }
			set { type = value; }
		}

		#endregion
		/// <summary>
		/// Does nothing when no validator was supplied; a validator can only reject a value by
		/// throwing, since it returns nothing.
		/// </summary>
		public void Validate(PropertyBag props, object value)
		{
			if (validateProperty != null)
				validateProperty(props, value);
		}
		/// <summary>
		/// Requires a read-only delegate, set by a constructor or by IsReadOnlyDelegate; unlike
		/// Validate, there is no fallback when none is set.
		/// </summary>
		public bool IsReadOnly(PropertyBag props)
		{
			return isReadOnlyDel(props);
		}
	}
	#region PropertySpecEventArgs

	/// <summary>
	/// Carries the spec and its value through the bag's get and set handlers.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		private readonly PropertySpec property;
		private object val;
		public PropertySpecEventArgs(PropertySpec property, object val)
		{
			this.property = property;
			this.val = val;
		}

		#region Properties
		public PropertySpec Property
		{
			get { return property; }
		}

		/// <summary>
		/// Writable so a get handler can fill in the value, as PropertyTable.OnGetValue does.
		/// </summary>
		public object Value
		{
			get { return val; }
			set { val = value; }
		}
		#endregion
	}
	#endregion
}
