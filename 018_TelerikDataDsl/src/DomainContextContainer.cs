/*
 * Declares an empty, stateless class that carries ReadOnlyProperty attributes naming Description,
 * Name and Namespace.
 */
using Microsoft.VisualStudio.Modeling;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling.Design;


namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainContextContainer class.
	/// </summary>
	[ReadOnlyProperty("Description")]
	[ReadOnlyProperty("Name")]
	[ReadOnlyProperty("Namespace")]
	public class DomainContextContainer
	{
		/// <summary>
		/// Constructor with no parameters that sets nothing.
		/// </summary>
		public DomainContextContainer()
		{
		}
	}
}
