#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region Namespaces
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.DiagramDesign;
	using System.Diagnostics.CodeAnalysis;
	#endregion // Namespaces

	/// <summary>
	/// EnumeratedType AssociationSort.
	/// </summary>
	[CLSCompliant( true )]
	public enum AssociationSort
	{
		/// <summary>
		/// Enumeration member AssociationSort.Bidirectional.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.AssociationSort/Bidirectional.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Bidirectional = 0,
		/// <summary>
		/// Enumeration member AssociationSort.Unidirectional.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.AssociationSort/Unidirectional.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Unidirectional = 1,
		/// <summary>
		/// Enumeration member AssociationSort.Composition.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.AssociationSort/Composition.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Composition = 2,
		/// <summary>
		/// Enumeration member AssociationSort.Aggregation.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.AssociationSort/Aggregation.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Aggregation = 3,

	}

	/// <summary>
	/// EnumeratedType CachePolicy.
	/// </summary>
	[CLSCompliant( true )]
	public enum CachePolicy
	{
		/// <summary>
		/// Enumeration member CachePolicy.Default.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.CachePolicy/Default.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Default = 0,
		/// <summary>
		/// Enumeration member CachePolicy.CacheOnly.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.CachePolicy/CacheOnly.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		CacheOnly = 2,
		/// <summary>
		/// Enumeration member CachePolicy.NoCache.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.CachePolicy/NoCache.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		NoCache = 1,
		/// <summary>
		/// Enumeration member CachePolicy.CacheAllInstances.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.CachePolicy/CacheAllInstances.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		CacheAllInstances = 3,

	}

	/// <summary>
	/// EnumeratedType ClassBehaviourKind.
	/// </summary>
	[CLSCompliant( true )]
	public enum ClassBehaviourKind
	{
		/// <summary>
		/// Enumeration member ClassBehaviourKind.Default.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.ClassBehaviourKind/Default.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Default = 0,
		/// <summary>
		/// Enumeration member ClassBehaviourKind.ReadWrite.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.ClassBehaviourKind/ReadWrite.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		ReadWrite = 1,
		/// <summary>
		/// Enumeration member ClassBehaviourKind.InsertOnly.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.ClassBehaviourKind/InsertOnly.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		InsertOnly = 2,
		/// <summary>
		/// Enumeration member ClassBehaviourKind.ReadOnly.
		/// </summary>
		[DescriptionResource(@"Telerik.Data.Dsl.ClassBehaviourKind/ReadOnly.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		ReadOnly = 3,

	}
}
