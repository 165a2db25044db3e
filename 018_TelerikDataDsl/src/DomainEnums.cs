namespace Telerik.Data.Dsl { 
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement;

	/// <summary>
	/// Enumeration representing the possible concurrency modes for and operation.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum ConcurrencyMode
	{
		/// <summary>
		/// No concurrency control - changes are written in any order and last write wins.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/None.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		None = 1 /*0x0001*/,
		/// <summary>
		/// Optimistic concurrency control - object must have a Version member and be participating in a transaction.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/Version.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Version = 2 /*0x0002*/,
		/// <summary>
		/// Default concurrency control mode.  
		/// For object code the default is determined by enumeration configuration setting.  For database concurrency control the default is Version
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/Default.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Default = 0 /*0x0000*/,
		/// <summary>
		/// Changed Index (Database Only). Object must be mapped in the database with a TimeStamp data type 
		///  as a member variable or property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/Changed.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Changed = 4 /*0x0004*/,
		/// <summary>
		/// Backend Specific (Database Only).  Object must be mapped in the database with a data type 
		/// that exists in the backend property mapping to the data type of the property or member variable.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/Backend.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Backend = 5 /*0x0005*/,
		/// <summary>
		/// Every changed member will be added to the criteria for the version check.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/All.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		All = 6 /*0x0006*/,
		/// <summary>
		/// Changed Index (Database Only). Object must be mapped in the database with a TimeStamp data type 
		///  as a member variable or property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ConcurrencyMode/Timestamp.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Timestamp = 3 /*0x0003*/,
	}
	/// <summary>
	/// Kind of service operation
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum DomainFunctionType
	{
		/// <summary>
		/// Implementation does not return a value and should not be run in the context of a transaction.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainFunctionType/Void.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Void = 1 /*0x0001*/,
		/// <summary>
		/// Shape Operations are always mitigated. It requires a Key Property to be set.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainFunctionType/CustomShape.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		CustomShape = 8 /*0x0008*/,
		/// <summary>
		/// Implementation returns a value and must be run in the context of a transaction.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainFunctionType/PrimitiveType.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		PrimitiveType = 2 /*0x0002*/,
		/// <summary>
		/// Implementation Returns a value and must be run in the context of a transaction.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainFunctionType/PersistentType.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		PersistentType = 4 /*0x0004*/,
		NonQuery = Void, Scalar = PrimitiveType, ComplexType = CustomShape, TypedResult = CustomShape, Rows = CustomShape,
		VoidFunction = Void, Primitive = PrimitiveType, Complex = CustomShape, Persistent = PersistentType,
	}
	/// <summary>
	/// Mask for the type of an element.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum ElementType
	{
		/// <summary>
		/// Base type for commenting entities in the diagram.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/DomainElement.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		DomainElement = 4 /*0x0004*/,
		/// <summary>
		/// Base class for all elements that are uniquely identified by a name.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/NamedElement.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		NamedElement = 9 /*0x0009*/,
		/// <summary>
		/// Base class for both fields and properties.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/PropertyBase.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		PropertyBase = 7 /*0x0007*/,
		/// <summary>
		/// Base class for indexes and triggers that can be contained by a schema element.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/MetaModelScopedElement.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		MetaModelScopedElement = 5 /*0x0005*/,
		/// <summary>
		/// A comment that is still anchored in the diagram.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/Comment.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Comment = 0 /*0x0000*/,
		/// <summary>
		/// Base type for methods on classes and stored procedures.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/OperationBase.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		OperationBase = 6 /*0x0006*/,
		/// <summary>
		/// Root element for the model therefore only Serialized element.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/DomainModel.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		DomainModel = 3 /*0x0003*/,
		/// <summary>
		/// The element represents the concept of an interface that can be implemented by classes in a model.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/Interface.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Interface = 1 /*0x0001*/,
		/// <summary>
		/// Represents a type declaration in a domain model diagram.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/DomainType.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		DomainType = 8 /*0x0008*/,
		/// <summary>
		/// The element represents the concept of a class in a model.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/DomainClass.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		DomainClass = 2 /*0x0002*/,
		/// <summary>
		/// Represents a member variable or property. 
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/Property.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Property = 10 /*0x000a*/,
		/// <summary>
		/// Represents a navigational member variable or property. 
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/NavigationalProperty.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		NavigationalProperty = 11 /*0x000b*/,
		/// <summary>
		/// Represents a property or method that simply implements the member of an interface.   
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ElementType/ImplementedProperty.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		ImplementedProperty = 12 /*0x000c*/,
	}
	/// <summary>
	/// This enumeration describes how an identity is generated.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum IdentityMechanism
	{
		/// <summary>
		/// Default action is determined internally based on key property type.  Identities of type 'ulong' (UInt64), 
		/// 'long' (Int64), 'uint' (UInt32) or 'int' (Int32) will use the 'TableHighLow' scheme.  All other types of 
		/// identities will use the 'GUID' scheme.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.IdentityMechanism/Default.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Default = 0 /*0x0000*/,
		/// <summary>
		/// The database server generates identities via what ever means the database server supports, such as autoincrement or sequences. 
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.IdentityMechanism/DatabaseServerCalculated.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		DatabaseServerCalculated = 1 /*0x0001*/,
		/// <summary>
		/// Identities are generated as .NET Framework Globally Unique Identifiers (GUIDS).
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.IdentityMechanism/Guid.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Guid = 2 /*0x0002*/,
		/// <summary>
		/// A low value is retrieved from the database server, and identities are generated sequentially 
		/// locally between the high and low values.  When the low identities are exhausted, the next 
		/// group is retrieved from the backend server.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.IdentityMechanism/HighLow.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		HighLow = 3 /*0x0003*/,
		/// <summary>
		/// No identity is generated; the application assigns it.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.IdentityMechanism/None.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		None = 4 /*0x0004*/,
		/// <summary>
		/// Guids that can be sorted in incremental order, for optimized backend performance.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.IdentityMechanism/IncrementalGuid.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		IncrementalGuid = 5 /*0x0005*/,
	}
	/// <summary>
	/// These settings are used during the loading behavior of an OpenAccess interaction.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum LoadBehavior
	{
		/// <summary>
		/// This setting will make no effort to pre-fetch any field values at the time of the query.  
		/// Values are fetched from the database when they are first needed. If late-loading is not 
		/// possible on a particular field, the backend will default to 'eager'. 
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.LoadBehavior/Default.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Default = 0 /*0x0000*/,
		/// <summary>
		/// This setting will apply the lazy load behavior to the column.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.LoadBehavior/Lazy.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Lazy = 1 /*0x0001*/,
		/// <summary>
		/// This setting will pre-fetch all the field values at the time of the query 
		/// to avoid future database roundtrips.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.LoadBehavior/Eager.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Eager = 2 /*0x0002*/,
	}
	/// <summary>
	/// Access restriction for a type.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum MemberAccessModifier
	{
		/// <summary>
		/// generated type will be marked as visible to all assemblies.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberAccessModifier/Public.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Public = 0 /*0x0000*/,
		/// <summary>
		/// generated type will be marked as visible to all types in the same assembly.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberAccessModifier/Assembly.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Assembly = 1 /*0x0001*/,
		/// <summary>
		/// generated type will be marked as visible to all types in the same enclosing type.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberAccessModifier/Private.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Private = 2 /*0x0002*/,
		/// <summary>
		/// generated type will be marked as visible to all types in any assembly that derives from the enclosing type.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberAccessModifier/Family.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Family = 3 /*0x0003*/,
		/// <summary>
		/// generated type will be marked as visible to all types in any assembly that derives from the enclosing type, 
		/// OR generate type will be marked as visible to (and declared in the same assembly as) the enclosing type.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberAccessModifier/FamilyOrAssembly.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		FamilyOrAssembly = 4 /*0x0004*/,
	}
	/// <summary>
	/// Type of inheritance for a member.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum MemberInheritanceModifier
	{
		/// <summary>
		/// No inheritance modifier.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberInheritanceModifier/None.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		None = 0 /*0x0000*/,
		/// <summary>
		/// This class cannot be instantiated but can be inherited from.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberInheritanceModifier/Abstract.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Abstract = 1 /*0x0001*/,
		/// <summary>
		/// This member cannot be inherited from.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.MemberInheritanceModifier/Final.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Final = 2 /*0x0002*/,
	}
	/// <summary>
	/// This enumeration describes describes the multiplicity of a role in a one-to-one or one-to-many relationship.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum Multiplicity
	{
		/// <summary>
		/// This is a Unidirectional One-to-many relationship.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.Multiplicity/ZeroMany.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		ZeroMany = 0 /*0x0000*/,
		/// <summary>
		/// This type of association is not used in the system
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.Multiplicity/One.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		One = 1 /*0x0001*/,
		/// <summary>
		/// This type of association is not used in the system
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.Multiplicity/ZeroOne.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		ZeroOne = 2 /*0x0002*/,
		/// <summary>
		/// This is a bidirectional One-to-many relationship.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.Multiplicity/OneMany.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		OneMany = 3 /*0x0003*/,
	}
	/// <summary>
	/// Concurrency Mode of an operation
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum OperationConcurrency
	{
		/// <summary>
		/// Implementation must be synchronized
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.OperationConcurrency/Sequential.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Sequential = 0 /*0x0000*/,
		/// <summary>
		/// Implementation can be run concurrently with other Guarded implementations.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.OperationConcurrency/Guarded.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Guarded = 1 /*0x0001*/,
		/// <summary>
		/// Implementation is thread-safe and can be run at any time.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.OperationConcurrency/Concurrent.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Concurrent = 2 /*0x0002*/,
	}
	/// <summary>
	/// The direction of parameter for a stored procedure.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum ParameterDirection
	{
		/// <summary>
		/// The parameter is used as an input parameter.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ParameterDirection/In.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		In = 0 /*0x0000*/,
		/// <summary>
		/// The parameter is used as an output parameter.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ParameterDirection/Out.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Out = 1 /*0x0001*/,
		/// <summary>
		/// The parameter is used as input and as an output parameter.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ParameterDirection/ByRef.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		ByRef = 2 /*0x0002*/,
	}
	/// <summary>
	/// Kind for a persistent property, which controls how mapping specifications are generated.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum PropertyKind
	{
		/// <summary>
		/// This property uses the language defined inheritance mechanism.  Language defined accessor method is used when accessing property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyKind/Default.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Default = 0 /*0x0000*/,
		/// <summary>
		/// This property uses the language defined inheritance mechanism for inheritance, except the accessor method is replaced with a custom method.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyKind/Persistent.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Persistent = 1 /*0x0001*/,
		/// <summary>
		/// This property must implement it's own special inheritance mechanism, and does not synchronize changes with the member variable.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyKind/Calculated.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Calculated = 5 /*0x0005*/,
		/// <summary>
		/// This property is required to implement the IPersistentMember marker interface so changes can be synchronized with member variables, but also be customized, like adding extra behavior. Virtual keyword will have accessors
		/// called directly, and non-virtual will call the setter method avoid triggering the method recursion. For a PersistentWriteOnly Property, the property implementation must be declared virtual.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyKind/CustomBehavior.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		CustomBehavior = 4 /*0x0004*/,
		/// <summary>
		/// This property synchronizes the read access with the member variable and uses language defined inheritance mechanism but doesn't synchronize the write access.  Language defined accessor method is used for the write access.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyKind/PersistentReadOnly.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		PersistentReadOnly = 3 /*0x0003*/,
		/// <summary>
		/// This property synchronizes the write access with the member variable and uses language defined inheritance mechanism but doesn't synchronize the read access.  Language defined accessor method is used for the read access.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyKind/PersistentWriteOnly.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		PersistentWriteOnly = 2 /*0x0002*/,
	}
	/// <summary>
	/// Access restriction for a type.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum TypeAccessModifier
	{
		/// <summary>
		/// generated type will be marked as visible to all assemblies.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.TypeAccessModifier/Public.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Public = 0 /*0x0000*/,
		/// <summary>
		/// generated type will be marked as visible only to types defined in the same assembly
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.TypeAccessModifier/Assembly.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Assembly = 5 /*0x0005*/,
	}
	/// <summary>
	/// Type of inheritance for a type.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum TypeInheritanceModifier
	{
		/// <summary>
		/// No inheritance modifier.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.TypeInheritanceModifier/None.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		None = 0 /*0x0000*/,
		/// <summary>
		/// This class cannot be instantiated but can be inherited from.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.TypeInheritanceModifier/Abstract.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Abstract = 1 /*0x0001*/,
		/// <summary>
		/// This type cannot be inherited from.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.TypeInheritanceModifier/Final.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		Final = 2 /*0x0002*/,
	}

}
namespace Telerik.OpenAccess.CodeGeneration {
    /// <summary>
    /// Output file mode
    /// </summary>
    public enum OutputFileMode
    {
        /// <summary>
        /// All output files in project folder.
        /// </summary>
        ProjectFolder = 0,
        /// <summary>
        /// Output files in sub folder named like T4 file.
        /// </summary>
        FileFolder = 1,
        /// <summary>
        /// Output files in folder named like T4 file. Sub namespaces in folder structure.
        /// </summary>
        SubNamespaces = 2,
        ProjectRoot = ProjectFolder, OutputProjectRoot = FileFolder, Namespaced = SubNamespaces, Project = ProjectFolder, File = FileFolder,
    }
}
