#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region EntityDiagramsCopyClosureBase class
	/// <summary>
	/// CopyClosure base class for propagating copies that are implied by gestures.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class EntityDiagramsCopyClosureBase : global::Microsoft.VisualStudio.Modeling.CopyClosureFilter, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
	}
	#endregion // EntityDiagramsCopyClosureBase class

	#region EntityDiagramsCopyClosure class
	/// <summary>
	/// CopyClosure class for propagating copies that are implied by gestures.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class EntityDiagramsCopyClosure : global::Telerik.Data.Dsl.EntityDiagramsCopyClosureBase, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
	}
	#endregion // EntityDiagramsCopyClosure class
}
#pragma warning restore 1591
