/*
 * Exposes one shared, lazily created entity diagrams serialization behavior. All of its serializer
 * and namespace lists come from the base class. The private constructor means callers can only
 * reach it through Instance.
 */
using System.Resources;
using System.Diagnostics;
using Telerik.Data.Modeling;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
#region Domain-specific serialization behavior
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// EntityDiagramsSerializationBehavior
	/// </summary>
	public sealed class EntityDiagramsSerializationBehavior : EntityDiagramsSerializationBehaviorBase
	{
		#region Static singleton provider
		private static EntityDiagramsSerializationBehavior instance;
		/// <summary>
		/// Provide singleton access to serialization behavior for the EntityDiagrams Domain Model.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static EntityDiagramsSerializationBehavior Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new EntityDiagramsSerializationBehavior();
				}
				return instance;
			}
		}
		#endregion
		#region Constructors and setup
		/// <summary>
		/// Private, and the class is sealed, so Instance is the only way other code obtains an
		/// object of this type.
		/// </summary>
		private EntityDiagramsSerializationBehavior()
		{
		}
		#endregion
	}
	#endregion
}
