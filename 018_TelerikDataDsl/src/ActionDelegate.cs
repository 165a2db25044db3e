#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region Namespaces
	using System.CodeDom.Compiler;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.DiagramDesign;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling.Validation;
	using System.ComponentModel.Composition;
	#endregion // Namespaces

	/// <summary>
	/// A parameterless action.
	/// </summary>
	public delegate void ActionDelegate();
}
