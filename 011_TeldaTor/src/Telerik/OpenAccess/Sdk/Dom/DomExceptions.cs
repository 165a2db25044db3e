using System;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// A node or attribute cannot be added where it was added.
	/// </summary>
	public class IllegalAddException : ArgumentException
	{
		public IllegalAddException(string reason)
			: base(reason)
		{
		}

		public IllegalAddException(Element parent, Attribute added, string reason)
			: base("The attribute \"" + added.getName() + "\" could not be added to the element \"" + parent.getQualifiedName() + "\": " + reason)
		{
		}
	}

	/// <summary>
	/// A name is not a legal XML name for the construct.
	/// </summary>
	public class IllegalNameException : ArgumentException
	{
		public IllegalNameException(string name, string construct, string reason)
			: base("The name \"" + name + "\" is not legal for XML " + construct + "s: " + reason + ".")
		{
		}
	}

	/// <summary>
	/// Text is not legal XML character data.
	/// </summary>
	public class IllegalDataException : ArgumentException
	{
		public IllegalDataException(string data, string construct, string reason)
			: base("The data \"" + data + "\" is not legal for an XML " + construct + ": " + reason + ".")
		{
		}
	}

	/// <summary>
	/// An attribute value cannot be read as the asked data type.
	/// </summary>
	public class DataConversionException : Exception
	{
		public DataConversionException(string name, string dataType)
			: base("The XML construct " + name + " could not be converted to a " + dataType)
		{
		}
	}
}
