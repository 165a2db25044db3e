/*
 * Describes the result a domain method returns: its name, namespace and function type, plus a list
 * of ShapeProperty entries.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Converters.Common
{
	public class DomainMethodReturnShape
	{
		public DomainMethodReturnShape(string name, string @namespace, DomainFunctionType functionType)
		{
			this.Name = name;
			this.FunctionType = functionType;
			this.Namespace = @namespace;
			// The list starts empty; callers fill it through the list itself, since the setter is
			// private.
			this.Properties = new List<ShapeProperty>();
		}

		public DomainFunctionType FunctionType
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public string Namespace
		{
			get;
			private set;
		}

		public IList<ShapeProperty> Properties
		{
			get;
			private set;
		}
	}
}
