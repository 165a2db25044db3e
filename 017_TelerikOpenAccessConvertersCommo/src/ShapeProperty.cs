/*
 * Describes one property of a domain method's result shape: its name, its field name and its CLR
 * type, all set once.
 */
using System;

namespace Telerik.OpenAccess.Converters.Common
{
	public class ShapeProperty
	{
		public ShapeProperty(string name, string fieldName, Type type)
		{
			this.Name = name;
			this.FieldName = fieldName;
			this.Type = type;
		}

		public string Name
		{
			get;
			private set;
		}

		public string FieldName
		{
			get;
			private set;
		}

		public Type Type
		{
			get;
			private set;
		}
	}
}
