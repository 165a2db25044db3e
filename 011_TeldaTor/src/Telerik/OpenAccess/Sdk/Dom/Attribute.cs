using System;
using System.Text;
using System.Runtime.Serialization;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// An XML attribute.
	/// </summary>
	[Serializable()]
	public class Attribute : global::System.ICloneable, ISerializable
	{
		/// <summary>
		/// Returns the <code>Document</code> owning this attribute.
		/// </summary>
		virtual public Document Document
		{
			get
			{
				// setParent and AttributeList assign only an Element or null to parent, so the
				// cast holds.
				if (parent != null)
				{
					return ((Element) parent).getDocument();
				}
				else
				{
					return null;
				}
			}

		}
		/// <summary>
		/// Returns the namespace qualified name of this element in the form [namespacePrefix:]localName.
		/// </summary>
		virtual public string QualifiedName
		{
			get
			{
				// Requires a namespace, since the protected parameterless constructor leaves it
				// null. A null or empty prefix gives the bare name; prefix "xsi" with name "type"
				// gives "xsi:type".
				string p = namespace_Renamed.Prefix;
				if (p != null && !p.Equals(""))
				{
					return new StringBuilder(p).Append(':').Append(getName()).ToString();
				}
				else
				{
					return getName();
				}
			}

		}
		/// <summary>
		/// Returns the namespace prefix of this attribute.
		/// </summary>
		virtual public string NamespacePrefix
		{
			get
			{
				return namespace_Renamed.Prefix;
			}

		}
		/// <summary>
		/// Returns the namespace URI of this attribute.
		/// </summary>
		virtual public string NamespaceURI
		{
			get
			{
				return namespace_Renamed.URI;
			}

		}
		/// <summary>
		/// This returns the value of the attribute as an int.
		/// 
		/// </summary>
		/// <returns>   the value of this attribute as an int.
		/// </returns>
		/// <throws>  DataConversionException when the actual attribute value is not </throws>
		///      a legal int.
		virtual public int IntValue
		{
			get
			{
				try
				{
					// Surrounding whitespace is trimmed first. Only FormatException becomes
					// DataConversionException. An out-of-range value throws OverflowException, and
					// a null value throws NullReferenceException.
					return Int32.Parse(value_Renamed.Trim());
				}
				catch (System.FormatException)
				{
					throw new DataConversionException(name, "int");
				}
			}

		}
		/// <summary>
		/// This returns the value of the attribute as a long.
		/// 
		/// </summary>
		/// <returns>   the value of this attribute as a long.
		/// </returns>
		/// <throws>  DataConversionException when the actual attribute value is not </throws>
		///      a legal long.
		virtual public long LongValue
		{
			get
			{
				try
				{
					// Same rules as IntValue: the value is trimmed, and overflow and null pass
					// through unconverted.
					return System.Int64.Parse(value_Renamed.Trim());
				}
				catch (System.FormatException)
				{
					throw new DataConversionException(name, "long");
				}
			}

		}
		/// <summary>
		/// This returns the value of the attribute as a float.
		/// 
		/// </summary>
		/// <returns>   the value of this attribute as a float.
		/// </returns>
		/// <throws>  DataConversionException when the actual attribute value is not </throws>
		///      a legal float.
		virtual public float FloatValue
		{
			get
			{
				try
				{
					// Parsed with the current culture, so the decimal separator follows the thread
					// culture. Only FormatException is converted.
					return (float) System.Single.Parse(value_Renamed.Trim());
				}
				catch (System.FormatException)
				{
					throw new DataConversionException(name, "float");
				}
			}

		}
		/// <summary>
		/// This returns the value of the attribute as a double.
		/// 
		/// </summary>
		/// <returns>   the value of this attribute as a double.
		/// </returns>
		/// <throws>  DataConversionException when the actual attribute value is not </throws>
		///      a legal double.
		virtual public double DoubleValue
		{
			get
			{
				try
				{
					// Same as FloatValue: current culture, and only FormatException is converted.
					return System.Double.Parse(value_Renamed.Trim());
				}
				catch (System.FormatException)
				{
					throw new DataConversionException(name, "double");
				}
			}

		}

        private static bool EqualsIgnoreCase(string a, string b)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(a, b);
        }

		/// <summary>
		/// This returns the value of the attribute as a boolean.
		/// 
		/// <p> Accepted values for boolean are">(on|off|1|0|true|false|yes|no)"
		/// case-insensitive.
		/// 
		/// </summary>
		/// <returns>   the value of this attribute as a boolean.
		/// </returns>
		/// <throws>  DataConversionException when the actual attribute value is not </throws>
		///      a legal boolean.
		virtual public bool BooleanValue
		{
			get
			{
				// Trimmed and lower-cased first, so " YES " is true, and the ignore-case
				// comparisons match any casing. Anything else, including an empty value, throws
				// DataConversionException.
				string val = value_Renamed.Trim().ToLowerInvariant();
				if (EqualsIgnoreCase(val, "true") || EqualsIgnoreCase(val, "on") || val.Equals("1") || EqualsIgnoreCase(val, "yes"))
				{
					return true;
				}
				if (EqualsIgnoreCase(val, "false") || EqualsIgnoreCase(val, "off") || val.Equals("0") || EqualsIgnoreCase(val, "no"))
				{
					return false;
				}
				throw new DataConversionException(name, "boolean");
			}

		}

		/// <summary>
		/// The type of the attribute isn't known. </summary>
		public const int UNDECLARED_TYPE = 0;

		/// <summary>
		/// The attribute is CDATA. </summary>
		public const int CDATA_TYPE = 1;

		/// <summary>
		/// The attribute is an ID. </summary>
		public const int ID_TYPE = 2;

		/// <summary>
		/// The attribute is an IDREF. </summary>
		public const int IDREF_TYPE = 3;

		/// <summary>
		/// The attribute is an IDREFS. </summary>
		public const int IDREFS_TYPE = 4;

		/// <summary>
		/// The attribute is an ENTITY. </summary>
		public const int ENTITY_TYPE = 5;

		/// <summary>
		/// The attribute is an ENTITIES. </summary>
		public const int ENTITIES_TYPE = 6;

		/// <summary>
		/// The attribute is an NMTOKEN. </summary>
		public const int NMTOKEN_TYPE = 7;

		/// <summary>
		/// The attribute is an NMTOKENS. </summary>
		public const int NMTOKENS_TYPE = 8;

		/// <summary>
		/// The attribute is a NOTATION. </summary>
		public const int NOTATION_TYPE = 9;

		/// <summary>
		/// The attribute is an enumerated type. </summary>
		public const int ENUMERATED_TYPE = 10;

		protected internal string name;
		/// <summary>
		/// The namespace is not written as an object. GetObjectData stores its prefix and URI, and
		/// the deserializing constructor rebuilds it from them.
		/// </summary>
		[NonSerialized]
		protected internal Namespace namespace_Renamed;
		protected internal string value_Renamed;
		protected internal int type;

		/// <summary>
		/// Not serialized, so a deserialized attribute has no parent. Clone also clears it.
		/// </summary>
		protected internal object parent;

		/// <summary>
		/// Leaves name, value and namespace null and type 0, which is UNDECLARED_TYPE. The
		/// namespace getters fail until setNamespace is called.
		/// </summary>
		protected internal Attribute()
		{
			// Provides no-args constructor for subclasses which do not
			// set any values until readers are used.
		}

		/// <summary>
		/// Creates an attribute with the given name, value and namespace.
		/// </summary>
		/// <param name="name">is the name of the attribute.</param>
		/// <param name="value">The value of the attribute.</param>
		/// <param name="ns">The namespace of the attribute.</param>
		/// <throws>  IllegalNameException when the given name is illegal </throws>
		/// <throws>  IllegalDataException when the given value is illegal </throws>
		public Attribute(string name, string value, Namespace ns)
		{
			// The name is set first because setValue puts it in its error message. A failing check
			// throws before the instance is returned.
			setName(name);
			setValue(value);
			setNamespace(ns);
		}

		/// <summary>
		/// Creates an attribute with the given name, value, type and namespace.
		/// </summary>
		/// <param name="name">is the name of the attribute.</param>
		/// <param name="value">The value of the attribute.</param>
		/// <param name="type">The type of attribute.</param>
		/// <param name="ns">The namespace of the attribute.</param>
		/// <throws>  IllegalNameException when the given name is illegal </throws>
		/// <throws>  IllegalDataException when the given value or type is illegal </throws>
		public Attribute(string name, string value, int type, Namespace ns)
		{
			setName(name);
			setValue(value);
			// The type is checked before the namespace. setAttributeType accepts only 0 to
			// ENUMERATED_TYPE.
			setAttributeType(type);
			setNamespace(ns);
		}

		/// <summary>
		/// Creates an attribute of undeclared type without a namespace.
		/// </summary>
		/// <param name="name">is the name of the attribute.</param>
		/// <param name="value">The value of the attribute.</param>
		public Attribute(string name, string value) : this(name, value, UNDECLARED_TYPE, Namespace.NO_NAMESPACE)
		{
		}

		/// <summary>
		/// Creates an attribute of the given type without a namespace.
		/// </summary>
		/// <param name="name">is the name of the attribute.</param>
		/// <param name="value">The value of the attribute.</param>
		/// <param name="type">The type of attribute.</param>
		public Attribute(string name, string value, int type) : this(name, value, type, Namespace.NO_NAMESPACE)
		{
		}

			/// <summary>
			/// Returns the parent element, or null if this attribute
			/// does not have a parent.
			/// 
			/// </summary>
			/// <returns>  parent element, or <code>null</code>
			/// </returns>
			/// <summary> <p>
			/// This retreives the element which contains this Attribute.
			/// </summary>
			/// <returns>   <code>Element</code> parent if retrieved, or null if no parent
			/// </returns>
		public virtual Element getParent()
		{
			return (Element) parent;
		}

		/// <summary> 
		/// This sets the parent of this attribute.
		/// 
		/// </summary>
		/// <param name="parent">parent element, or <code>null</code>
		/// </param>
		/// <returns>  the Attribute on which the method was called (e.g. "this")
		/// </returns>
		/// <summary> <p>
		/// This method sets the parent of an Attribute.
		/// </summary>
		/// <param name="parent">This is the new Element which should serve as a parent.
		/// </param>
		/// <returns>   The Attribute with a changed parent.
		///
		/// </returns>
		protected internal virtual Attribute setParent(Element parent)
		{
			// Links only this side and does not add the attribute to any list. AttributeList calls
			// this when inserting and passes null when removing.
			this.parent = parent;
			return this;
		}

		/// <summary>
		/// Removes this attribute from its parent (if it has one).
		/// 
		/// </summary>
		/// <returns>  the Attribute on which the method was called (e.g. "this")
		/// </returns>
		/// <summary> <p>
		/// This method removes this Attribute from the list of Attributes.
		/// </summary>
		/// <returns>   The Attribute with no parent.
		///
		/// </returns>
		public virtual Attribute detach()
		{
			Element parent = getParent();
			if (parent != null)
			{
				// The parent looks the attribute up by name and namespace, not by reference.
				parent.removeAttribute(getName(), getNamespace());
			}
			return this;
		}

		/// <summary> 
		/// This returns the name of this attribute without any namespace
		/// qualification. 
		/// 
		/// </summary>
		/// <returns>   the unqualified name of this attribute.
		/// 
		/// </returns>
		/// <summary> <p>
		/// This returns the name of the Attribute.
		/// </summary>
		/// <returns>   The Attribute name.
		///
		/// </returns>
		public virtual string getName()
		{
			return name;
		}

		/// <summary> 
		/// This sets the name of this attribute.
		/// 
		/// </summary>
		/// <param name="name">the new name of this attribute
		/// </param>
		/// <returns>  the Attribute on which the method was called (e.g. "this")
		/// </returns>
		/// <throws>  IllegalNameException when the given name is illegal </throws>
		/// <summary> <p>
		/// This method sets the name on an Attribute.
		/// </summary>
		/// <param name="name"> This is the new name to tset on this Attribute.
		/// </param>
		/// <returns>   Attribute
		///
		/// </returns>
		public virtual Attribute setName(string name)
		{
			string reason;
			// The verifier returns null for an acceptable name and a reason text otherwise. A
			// rename is not checked against the parent's other attributes; the list checks for
			// duplicates only when adding or setting.
			if ((reason = Verifier.checkAttributeName(name)) != null)
			{
				throw new IllegalNameException(name, "attribute", reason);
			}
			this.name = name;
			return this;
		}

		/// <summary> 
		/// This returns the namespace of this attribute. If this attribute
		/// has not been placed in a namespace, the NO_NAMESPACE namespace
		/// is returned.
		/// 
		/// </summary>
		/// <returns>  the Namespace of this attribute
		/// </returns>
		/// <summary> <p>
		/// This retrieves the Attribute <code>Namespace</code> object.
		/// </summary>
		/// <returns>   The <code>Namespace</code> on which the method was invoked.
		///
		/// </returns>
		public virtual Namespace getNamespace()
		{
			return namespace_Renamed;
		}

		/// <summary> 
		/// This sets the namespace of this attribute.
		/// 
		/// </summary>
		/// <param name="ns">namespace of this attribute, or <code>null</code>
		/// </param>
		/// <returns>  the Attribute on which the method was called (e.g. "this")
		/// </returns>
		/// <throws>  IllegalNameException if this attribute has the same prefix         as its element but a different URI </throws>
		/// <summary> <p>
		/// This method sets the namespace of an Attribute.
		/// </summary>
		/// <param name="ns">The Namespace to place into this Attribut.
		/// </param>
		/// <returns>   This which the method was called.
		///
		/// </returns>
		public virtual Attribute setNamespace(Namespace ns)
		{
			if (ns == null)
			{
				// Null means no namespace.
				ns = Namespace.NO_NAMESPACE;
			}
			// Compared by reference against the single NO_NAMESPACE instance. In XML an unprefixed
			// attribute is never in a namespace, so any other namespace must carry a prefix.
			if ((object)ns != (object)Namespace.NO_NAMESPACE && ns.Prefix.Equals(""))
			{
				throw new IllegalNameException("", "attribute namespace", "An attribute namespace without a prefix can only be the NO_NAMESPACE namespace");
			}
			this.namespace_Renamed = ns;
			return this;
		}

		/// <summary> 
		/// This returns the value of this attribute.
		/// Entity references are not expanded.
		/// 
		/// </summary>
		/// <returns>  the value of this attribute
		/// </returns>
		/// <summary> <p>
		/// This returns the value of this Attribute.
		/// </summary>
		/// <returns>   String value
		///
		/// </returns>
		public virtual string getValue()
		{
			return value_Renamed;
		}

		/// <summary> 
		/// This sets the value of this attribute.
		/// 
		/// </summary>
		/// <param name="value">new value of this attribute
		/// </param>
		/// <returns>  the Attribute on which the method was called (e.g. "this")
		/// </returns>
		/// <throws>  IllegalDataException when the given value is illegal </throws>
		/// <summary> <p>
		/// This will set the value of this Attribute.
		/// 
		/// </summary>
		/// <returns>  nb
		/// </returns>
		public virtual Attribute setValue(string val)
		{
			// Null means the text is acceptable character data. On failure the old value stays.
			string reason = Verifier.checkCharacterData(val);
			if (reason != null)
			{
				throw new IllegalDataException(val, "attribute '" + name + "'", reason);
			}
			this.value_Renamed = val;
			return this;
		}

		/// <summary> 
		/// This returns the type of this attribute.
		/// 
		/// </summary>
		/// <returns>  the type of this attribute
		/// </returns>
		/// <summary> <p>
		/// This retrieve the integer type code for this attribute.
		/// </summary>
		/// <returns>   int type code
		///
		/// </returns>
		public virtual int getAttributeType()
		{
			return type;
		}

		/// <summary> 
		/// This sets the type of this attribute.
		/// 
		/// </summary>
		/// <param name="type">type of this attribute
		/// </param>
		/// <returns>  the Attribute on which the method was called (e.g. "this")
		/// </returns>
		/// <throws>  IllegalDataException when the type is illegal </throws>
		/// <summary> <p>
		/// This will set the type of this attribute.  See the Attr.TYPE constants.
		/// 
		/// </summary>
		/// <returns>  Attribute's Type
		/// </returns>
		public virtual Attribute setAttributeType(int type)
		{
			// Valid codes are 0 (UNDECLARED_TYPE) through 10 (ENUMERATED_TYPE), inclusive.
			if (type < 0 || type > ENUMERATED_TYPE)
			{
				throw new IllegalDataException(System.Convert.ToString(type), "attribute", "Illegal attribute type");
			}
			this.type = type;
			return this;
		}


			/// <summary> <p>
			/// This returns a String representation of this Attribute,
		///<code>(Namespace.Prefix+':'+Name+"="Value")</code> .
			/// </summary>
			/// <returns>   <code>String</code> - String version of object.
			///
			/// </returns>
		public  override string ToString()
		{
			// The value is not escaped: prefix "xml", name "lang" and value "en" give [Attribute:
			// xml:lang="en"].
			return new StringBuilder().Append("[Attribute: ").Append(QualifiedName).Append("=\"").Append(value_Renamed).Append("\"").Append("]").ToString();
		}

		/// <summary> <p>
		/// This tests for reference equality.
			/// </summary>
			/// <param name="ob">The object to compare with.
			/// 
			/// </param>
			/// <returns> true if the object is this very attribute.
			///
			/// </returns>
		public override bool Equals(object ob)
		{
            // Identity only, so two attributes with the same name, namespace and value are
            // unequal. This matches the default GetHashCode. The list finds duplicates by name and
            // namespace, not through Equals.
            return ob == this;
		}

		/// <summary> <p>
		/// This returns the default hash code of this object.
		/// </summary>
		/// <returns>   <code>int</code> - Hashcode.
		///
		/// </returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns a deep copy of this attribute. The returned
		/// attribute will not have a parent element.
		/// 
		/// </summary>
		/// <returns>  a new attribute that is a copy of this one.
		/// </returns>
		public virtual object Clone()
		{
			// MemberwiseClone copies the fields. The strings are immutable, and the namespace
			// instance is shared. Parent is cleared because AttributeList rejects attributes that
			// already have one.
			Attribute attribute = (Attribute) MemberwiseClone();
			attribute.parent = null;
			return attribute;
		}

		// Serialization methods

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Parent is not written, and the namespace is flattened to prefix and URI.
			info.AddValue("name", name);
			info.AddValue("value", value_Renamed);
			info.AddValue("type", type);
			info.AddValue("prefix", namespace_Renamed.Prefix);
			info.AddValue("uri", namespace_Renamed.URI);
		}

		protected Attribute(SerializationInfo info, StreamingContext context)
		{
			// Fields are assigned directly, so the stored name and value are not verified again.
			// Namespace.getNamespace rebuilds the namespace from the stored prefix and URI.
			name = info.GetString("name");
			value_Renamed = info.GetString("value");
			type = info.GetInt32("type");
			namespace_Renamed = Namespace.getNamespace(info.GetString("prefix"), info.GetString("uri"));
		}
	}
}
