using System;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Abstract base shared by NavigationalProperty and ImplementedProperty. It adds no members, so
	/// it only gives those classes a common type and passes the partition and property assignments
	/// through to PropertyBaseBase.
	/// </summary>
	[CLSCompliant(true)]
	public abstract class PropertyBase : PropertyBaseBase
	{
		/// <summary>
		/// Created automatically to ensure a constructor exists that can be called
		/// from a ModelElement Rehydrate method.  If you provide additional constructors,
		/// this abstract constructor and the derived classes will be updated to support your
		/// new constructors.
		/// </summary>
		/// <param name="partition">The partition where this element will be created.
		/// This may be a null reference if the element is being created in memory.</param>
		/// <param name="propertyAssignments">A list of domain property id/value pairs to
		/// set once the element is initialized.  These assignments are set before the
		/// rules for the InitialValues rule group are run.</param>
		protected PropertyBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}
}
