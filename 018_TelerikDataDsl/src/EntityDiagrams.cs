#define CODE_ANALYSIS
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
namespace Telerik.Data.Dsl
{
	#region Elements
	#region NamedElement
	/// <summary>
	/// Base class for all named elements in the model
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.NamedElement.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.NamedElement.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("e2efd828-9143-4aa1-950e-e358939e2b9b")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	[System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public abstract class NamedElement : ModelElement
	{
		/// <summary>
		/// Starts empty rather than null, to match DefaultValue(""), so a fresh element reads back
		/// "".
		/// </summary>
		private string namePropertyStorage = string.Empty;
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="NamedElement"/> class.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		/// <remarks>
		/// Calls the standard <see cref="ModelElement(Partition, PropertyAssignment[])"/> constructor
		/// passing in the  property assignments.
		/// Override this constructor if you need to create an override to define
		/// default property values that cannot be specified as a DefaultValueAttribute
		/// on an attribute.
		/// </remarks>
		protected NamedElement(Partition partition, PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Specific Code
		/// <summary>
		/// Gets or sets the name for the element.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.NamedElement/Name.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("0e4f43af-16e1-49d6-95e0-f06f5f8442e7")]
		[DefaultValue("")]
		[CategoryResource("Telerik.Data.Dsl.NamedElement/Name.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.NamedElement/Name.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[ElementName]
		public string Name
		{
			get
			{
				// All reads and writes go through the handler, so store notifications fire
				// consistently. Writing the field directly would bypass them.
				return NamePropertyHandler.Instance.GetValue(this);
			}
			set
			{
				// Setting a value equal to the current one raises no change events.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region ID and storage constants
		/// <summary>
		/// The Id of the Domain Class, which is NamedElement.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe2efd828, 0x9143, 0x4aa1, 0x95, 0x0e, 0xe3, 0x58, 0x93, 0x9e, 0x2b, 0x9b);
		/// <summary>
		/// NamedElement domain property Name's property id for the Name domain property.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x0e4f43af, 0x16e1, 0x49d6, 0x95, 0xe0, 0xf0, 0x6f, 0x5f, 0x84, 0x42, 0xe7);
		/// <summary>
		/// Value handler for Name. It is a singleton with a private constructor, so only Instance
		/// exists, and it holds no per-element state.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<NamedElement, string>
		{
			private NamePropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for Name domain property.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			/// <summary>
			/// Gets the Id of the Name domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NameDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of Name domain property for the element.
			/// This method gets called when the value of Name domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of Name.</param>
			/// <returns>Current value of Name</returns>
			public override string GetValue(NamedElement element)
			{
				// The element is checked for null before its storage is read.
				if (element == null)
					throw new ArgumentNullException("element");
				return element.namePropertyStorage;
			}
			/// <summary>
			/// Sets new value for Name domain property for the element.
			/// This method gets called when the value of Name domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of Name that is about to get into effect.</param>
			public override void SetValue(NamedElement element, string newValue)
			{
				// The element is checked for null before any notification is raised.
				if (element== null)
					throw new ArgumentNullException("element");
				// The old value is read through GetValue so that the comparison and the
				// notifications see the same stored value.
				string oldValue = GetValue(element);
				// Assigning the current value again is a no-op, and neither ValueChanging nor
				// ValueChanged is raised. String equality here is ordinal.
				if( newValue == oldValue)
					return;
					
				// ValueChanging must run before the field is written and ValueChanged after it, so
				// that listeners see the old value first and the stored new value afterwards.
				ValueChanging(element, oldValue, newValue);
				element.namePropertyStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion
	}
	#endregion
	#region DomainElement
	/// <summary>
	/// Represents a comlex type as either a class, struct or enum
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.DomainElement.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainElement.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("cd854f6d-0466-47ce-b886-8db6309c5950")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	public abstract class DomainElement : NamedElement
	{
		/// <summary>
		/// Resolves the element type from the name of the element's class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property calculated value.")]
		public ElementType GetElementTypeValue()
		{
			// The type is resolved lazily and cached. It is only looked up while the field still
			// holds the DomainElement default, so after one successful match later calls return
			// the cached value. A class whose short name is not an ElementType member keeps
			// DomainElement and repeats the lookup on every call.
			if (elementType == ElementType.DomainElement)
			{
				// Type.ToString gives the namespace-qualified name. For example,
				// "Telerik.Data.Dsl.Foo" becomes "Foo" below. A nested type keeps its
				// "Outer+Inner" form after the last dot, so it never matches an enum member.
				string fullTypeName = GetType().ToString();
				// When the name has no dot, LastIndexOf returns -1 and Substring(0) keeps the
				// whole name.
				string shortTypeName = fullTypeName.Substring(fullTypeName.LastIndexOf('.') + 1);
				// IsDefined is checked first so that Enum.Parse never throws for a class name that
				// has no matching ElementType member. The match is case-sensitive.
				if (Enum.IsDefined(typeof(ElementType), shortTypeName))
					elementType = (ElementType)Enum.Parse(typeof(ElementType), shortTypeName);
			}
			return elementType;
		}
		/// <summary>
		/// String fields start empty rather than null, to match the declared empty-string defaults.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		private string namespacePropertyStorage = string.Empty;
		/// <summary>
		/// The field starts at "String" to match the DefaultValue declared on the Type property.
		/// </summary>
		private string typePropertyStorage = "String";
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DomainElement"/> class.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		/// <remarks>
		/// Calls the standard <see cref="NamedElement(Partition, PropertyAssignment[])"/> constructor
		/// passing in the  property assignments.
		/// Override this constructor if you need to create an override to define
		/// default property values that cannot be specified as a DefaultValueAttribute
		/// on an attribute.
		/// </remarks>
		protected DomainElement(Partition partition, PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Specific Code
		/// <summary>
		/// Gets or sets the description for the element.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.DomainElement/Description.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.DomainElement/Description.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.DomainElement/Description.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue("")]
		[DomainObjectId("49e5d8ea-369e-4ef9-9164-74ec099cc0a7")]
		public string Description
		{
			get
			{
				return DescriptionPropertyHandler.Instance.GetValue(this);
			}
			set
			{
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Gets the domain type represented. This property is calculated dynamically
		/// based on element class name and should not be used in model development. For internal usage only.
		/// </summary>
		[Browsable(false)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainElement/ElementType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.DomainElement/ElementType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(ElementType.DomainElement)]
		[ReadOnly(true)]
		[DomainObjectId("2eba210b-fdd9-4947-9ea8-793472bc99eb")]
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
		public ElementType ElementType
		{
			get
			{
				return ElementTypePropertyHandler.Instance.GetValue(this);
			}
		}
		/// <summary>
		/// The DomainElement value acts as the "not yet resolved" marker for GetElementTypeValue.
		/// </summary>
		private ElementType elementType = ElementType.DomainElement;
		/// <summary>
		/// Gets or sets the namespace for the element.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainElement/Namespace.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainElement/Namespace.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("88404712-f2f2-43ad-b2e8-25c9d8bd8ac5")]
		[CategoryResource("Telerik.Data.Dsl.DomainElement/Namespace.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string Namespace
		{
			get
			{
				return NamespacePropertyHandler.Instance.GetValue(this);
			}
			set
			{
				NamespacePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Gets or sets the data type of the element.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainElement/Type.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Editor("Telerik.VS.Data.Design.UI.DropDownTypeNameEditor, Telerik.OpenAccess.Dsl.Design", typeof(UITypeEditor))]
		[DefaultValue("String")]
		[DomainObjectId("626635f1-a5a9-48ff-95fd-eb1e2ffb5b92")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainElement/Type.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.DomainElement/Type.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string Type
		{
			get
			{
				return TypePropertyHandler.Instance.GetValue(this);
			}
			set
			{
				TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region ID and storage constants
		/// <summary>
		/// The Id of the Domain Class, which is DomainElement.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xcd854f6d, 0x0466, 0x47ce, 0xb8, 0x86, 0x8d, 0xb6, 0x30, 0x9c, 0x59, 0x50);
		/// <summary>
		/// DomainElement domain property Description's property id for the Description domain property.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x49e5d8ea, 0x369e, 0x4ef9, 0x91, 0x64, 0x74, 0xec, 0x09, 0x9c, 0xc0, 0xa7);
		/// <summary>
		/// DomainElement domain property ElementType's property id for the ElementType domain property.
		/// </summary>
		public static readonly global::System.Guid ElementTypeDomainPropertyId = new global::System.Guid(0x2eba210b, 0xfdd9, 0x4947, 0x9e, 0xa8, 0x79, 0x34, 0x72, 0xbc, 0x99, 0xeb);
		/// <summary>
		/// DomainElement domain property Namespace's property id for the Namespace domain property.
		/// </summary>
		public static readonly global::System.Guid NamespaceDomainPropertyId = new global::System.Guid(0x88404712, 0xf2f2, 0x43ad, 0xb2, 0xe8, 0x25, 0xc9, 0xd8, 0xbd, 0x8a, 0xc5);
		/// <summary>
		/// DomainElement domain property Type's property id for the Type domain property.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0x626635f1, 0xa5a9, 0x48ff, 0x95, 0xfd, 0xeb, 0x1e, 0x2f, 0xfb, 0x5b, 0x92);
		/// <summary>
		/// Singleton handler for Description. It keeps no state and holds only the storage access
		/// and change notifications.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<DomainElement, string>
		{
			private DescriptionPropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for Description domain property.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
			/// <summary>
			/// Gets the Id of the Description domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return DescriptionDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of Description domain property for the element.
			/// This method gets called when the value of Description domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of Description.</param>
			/// <returns>Current value of Description</returns>
			public override string GetValue(DomainElement element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}
			/// <summary>
			/// Sets new value for Description domain property for the element.
			/// This method gets called when the value of Description domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of Description that is about to get into effect.</param>
			public override void SetValue(DomainElement element, string newValue)
			{
				if (element== null)
					throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				// An unchanged value returns early, so no change notifications are raised.
				if( newValue == oldValue)
					return;
					
				// Notifications bracket the field write in a fixed order. Moving the assignment
				// outside them would desynchronize listeners from the stored value.
				ValueChanging(element, oldValue, newValue);
				element.descriptionPropertyStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		/// <summary>
		/// The handler for a calculated property supplies only a getter, so ElementType cannot be
		/// set through the store.
		/// </summary>
		internal sealed class ElementTypePropertyHandler : CalculatedPropertyValueHandler<DomainElement, ElementType>
		{
			private ElementTypePropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for ElementType domain property.
			/// </summary>
			public static readonly ElementTypePropertyHandler Instance = new ElementTypePropertyHandler();
			/// <summary>
			/// Gets the Id of the ElementType domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return ElementTypeDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of ElementType domain property for the element.
			/// This method gets called when the value of ElementType domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of ElementType.</param>
			/// <returns>Current value of ElementType</returns>
			public override ElementType GetValue(DomainElement element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
						// A calculated property has no storage of its own. Each read is delegated
						// to GetElementTypeValue, which caches after the first match.
						return element.GetElementTypeValue();
				}
		}
		/// <summary>
		/// Singleton handler for Namespace, following the same read, compare and notify pattern as
		/// Name.
		/// </summary>
		internal sealed class NamespacePropertyHandler : DomainPropertyValueHandler<DomainElement, string>
		{
			private NamespacePropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for Namespace domain property.
			/// </summary>
			public static readonly NamespacePropertyHandler Instance = new NamespacePropertyHandler();
			/// <summary>
			/// Gets the Id of the Namespace domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NamespaceDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of Namespace domain property for the element.
			/// This method gets called when the value of Namespace domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of Namespace.</param>
			/// <returns>Current value of Namespace</returns>
			public override string GetValue(DomainElement element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.namespacePropertyStorage;
			}
			/// <summary>
			/// Sets new value for Namespace domain property for the element.
			/// This method gets called when the value of Namespace domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of Namespace that is about to get into effect.</param>
			public override void SetValue(DomainElement element, string newValue)
			{
				if (element== null)
					throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				// An unchanged value returns early, so no change notifications are raised.
				if( newValue == oldValue)
					return;
					
				// Notifications bracket the field write in a fixed order. Moving the assignment
				// outside them would desynchronize listeners from the stored value.
				ValueChanging(element, oldValue, newValue);
				element.namespacePropertyStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		/// <summary>
		/// Singleton handler for Type. Its storage starts at "String".
		/// </summary>
		internal sealed class TypePropertyHandler : DomainPropertyValueHandler<DomainElement, string>
		{
			private TypePropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for Type domain property.
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
			/// <summary>
			/// Gets the Id of the Type domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return TypeDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of Type domain property for the element.
			/// This method gets called when the value of Type domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of Type.</param>
			/// <returns>Current value of Type</returns>
			public override string GetValue(DomainElement element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.typePropertyStorage;
			}
			/// <summary>
			/// Sets new value for Type domain property for the element.
			/// This method gets called when the value of Type domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of Type that is about to get into effect.</param>
			public override void SetValue(DomainElement element, string newValue)
			{
				if (element== null)
					throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				// An unchanged value returns early, so no change notifications are raised.
				if( newValue == oldValue)
					return;
					
				// Notifications bracket the field write in a fixed order. Moving the assignment
				// outside them would desynchronize listeners from the stored value.
				ValueChanging(element, oldValue, newValue);
				element.typePropertyStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion
	}
	#endregion
	#region DomainType
	/// <summary>
	/// Represents a complex type
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("c10b90be-d762-4db4-9f71-88364fd57743")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	[ValidationState(ValidationState.Enabled)]
	public abstract class DomainType : DomainElement
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DomainType"/> class.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		/// <remarks>
		/// Calls the standard <see cref="DomainElement(Partition, PropertyAssignment[])"/> constructor
		/// passing in the  property assignments.
		/// Override this constructor if you need to create an override to define
		/// default property values that cannot be specified as a DefaultValueAttribute
		/// on an attribute.
		/// </remarks>
		protected DomainType(Partition partition, PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Specific Code
		/// <summary>
		/// Gets or sets the access modifier (public, private or internal) for the type.
		/// </summary>
		[DefaultValue(TypeAccessModifier.Public)]
		[CategoryResource("Telerik.Data.Dsl.DomainType/AccessModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainType/AccessModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.DomainType/AccessModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2b282fc2-ec56-4ef8-a3d8-3c4b03af4eaf")]
		public TypeAccessModifier AccessModifier
		{
			get
			{
				return AccessModifierPropertyHandler.Instance.GetValue(this);
			}
			set
			{
				AccessModifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Gets or sets the inheritance modifier for the type.
		/// </summary>
		[DefaultValue(TypeInheritanceModifier.None)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainType/InheritanceModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.DomainType/InheritanceModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.DomainType/InheritanceModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("da900a1b-1cc0-4b8b-95df-4d665d3238fb")]
		public TypeInheritanceModifier InheritanceModifier
		{
			get
			{
				return InheritanceModifierPropertyHandler.Instance.GetValue(this);
			}
			set
			{
				InheritanceModifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// This field has no initializer, so it starts at the enum's zero value, while the declared
		/// DefaultValue is Public.
		/// </summary>
		private TypeAccessModifier accessModifierPropertyStorage;
		/// <summary>
		/// This field has no initializer, so it starts at the enum's zero value, while the declared
		/// DefaultValue is None.
		/// </summary>
		private TypeInheritanceModifier inheritanceModifierPropertyStorage;
		[Browsable(false)]
		[ReadOnly(true)]
		[DomainObjectId("45603f63-3ceb-44b0-ab74-bcfd5c0e0c3b")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainType/ShowPropertiesCompartment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.DomainType/ShowPropertiesCompartment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainPropertyAttribute(Kind = DomainPropertyKind.CustomStorage)]
		public bool ShowPropertiesCompartment
		{
			get
			{
				return ShowPropertiesCompartmentPropertyHandler.Instance.GetValue(this);
			}
			set
			{
				ShowPropertiesCompartmentPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// The compartment is shown by default, so the getter returns true until a set succeeds
		/// against an existing shape.
		/// </summary>
		private bool showPropertiesCompartment = true;
		/// <summary>
		/// Applies the ShowPropertiesCompartment value to the element's diagram shape and records
		/// it. Callers reach this through the property handler, which has already raised
		/// ValueChanging.
		/// </summary>
		internal void SetShowPropertiesCompartmentValue(bool value)
		{
			// The shape is looked up through DiagramUtils on each call, because the model element
			// holds no direct reference to its presentation.
			ShapeElement diagramObject = DiagramUtils.GetDiagramObject(this);
			if (diagramObject != null)
			{
				ElementListCompartment propertyListCompartment = null;
				// Only ClassShape and InterfaceShape supply a properties compartment here. The
				// shape is looked up again on every set, so the compartment always tracks
				// whichever shape currently represents the element.
				if (diagramObject is ClassShape)
					propertyListCompartment = ((ClassShape)diagramObject).PropertiesCompartment;
				if (diagramObject is InterfaceShape)
					propertyListCompartment = ((InterfaceShape)diagramObject).PropertiesCompartment;
				// The flag is stored only when a diagram shape exists for this element. Without a
				// shape, setting the property leaves the getter returning the previous value.
				showPropertiesCompartment = value;
				propertyListCompartment.SetShowHideState(value);
			}
		}
		/// <summary>
		/// Backing read for the custom-storage ShowPropertiesCompartment property. It reflects only
		/// values that were applied while a shape existed.
		/// </summary>
		internal bool GetShowPropertiesCompartmentValue()
		{
			return showPropertiesCompartment;
		}
		/// <summary>
		/// Gets the reference to the domain model, which the type belongs to. Use this property 
		/// only for navigation purposes, to browse the semantic model elements outside a diagram view.
		/// </summary>
		/// <remarks>
		/// The model type instance can be indirectly contained in some domain model instance through the nesting hierarchy - namespaces, classes, etc. 
		/// </remarks>
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			get
			{
				// The owning model is found through the DomainModelHasTypes link. The result is
				// null while the type is not attached to a model.
				return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
			}
			set
			{
				// Assigning a model replaces the single link for this role. Assigning null removes
				// it.
				DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets a collection of properties defined on types.
		/// </summary>
		public virtual LinkedElementCollection<global::Telerik.Data.Dsl.Property> Properties
		{
			get
			{
				// This is the live link collection for this role, so adding or removing items
				// changes the model links.
				return GetRoleCollection<LinkedElementCollection<global::Telerik.Data.Dsl.Property>, global::Telerik.Data.Dsl.Property>(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
			}
		}
		/// <summary>
		/// Gets a collection of methods defined on types.
		/// </summary>
		public virtual LinkedElementCollection<global::Telerik.Data.Dsl.Method> Methods
		{
			get
			{
				return GetRoleCollection<LinkedElementCollection<global::Telerik.Data.Dsl.Method>, global::Telerik.Data.Dsl.Method>(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
			}
		}
		/// <summary>
		/// Gets a collection of DomainTypes, which are based on specific DomainType.
		/// </summary>
		public virtual LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> Inheritors
		{
			get
			{
				// This is the live link collection of types that link to this one as their base.
				return GetRoleCollection<LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(global::Telerik.Data.Dsl.Inheritance.BaseTypeDomainRoleId);
			}
		}
		/// <summary>
		/// Gets the DomainType, from which this instance is inherited.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainType BaseType
		{
			get
			{
				// The base type is found through the Inheritance link. The result is null when the
				// type has no base.
				return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.Inheritance.InheritorDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
			}
			set
			{
				// At most one base link exists for this role, so setting a value replaces any
				// earlier base.
				DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.Inheritance.InheritorDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the DomainRoles, which a concrete Domain Class is participant.
		/// </summary>
		public virtual LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole> DomainRoles
		{
			get
			{
				// This is the live link collection of DomainRoles referenced by this type.
				return GetRoleCollection<LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole>, global::Telerik.Data.Dsl.DomainRole>(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
			}
		}
		/// <summary>
		/// Checks that the type has a name and that the name is a valid identifier in the project language.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateTypeName(ValidationContext context)
		{
			// Null, empty and whitespace-only names all end up here as an empty string and are
			// reported as a missing name.
			string trimmedName = string.Empty;
			if (!string.IsNullOrEmpty(Name))
				trimmedName = Name.Trim();
			if (string.IsNullOrEmpty(trimmedName))
			{
				context.LogError(global::Telerik.Data.Dsl.Validation.Resource.EmptyTypeNameError, "ClassDiagramError 10", this);
				// The method returns early so that an empty name is not reported a second time as
				// an invalid identifier.
				return;
			}
			// This is the fallback language identifier, used when no model, settings or naming
			// settings can be reached.
			string projectLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
			// A type that is not yet linked to a model has a null DomainModel, and the fallback
			// language is then kept.
			global::Telerik.Data.Dsl.DomainModel model = this.DomainModel;
			// A DomainModel element is itself a DomainType and has no owning model, so it reads
			// its own settings.
			if (this is global::Telerik.Data.Dsl.DomainModel)
				model = this as global::Telerik.Data.Dsl.DomainModel;
			// Each level of the settings chain may be null, and any null one leaves the fallback
			// in place.
			if (model != null && model.Settings != null && model.Settings.NamingSettings != null)
				projectLanguage = model.Settings.NamingSettings.ProjectLanguage;
			// The untrimmed Name is passed here. Trimming above only decides whether the name
			// counts as empty.
			bool isValid = global::Telerik.OpenAccess.Metadata.NamingStrategyUtilities.IsValidIdentifier(Name, projectLanguage);
			if (!isValid)
			{
				// The current UI culture is used because the message is shown to the user in the
				// designer.
				string message = string.Format(CultureInfo.CurrentUICulture, global::Telerik.Data.Dsl.Validation.Resource.InvalidTypeNameError, Name);
				// Both the empty-name error and the invalid-name error share the same error code.
				context.LogError(message, "ClassDiagramError 10", this);
			}
		}
		#endregion
		#region Storage, handlers and customization
		#region ID and storage constants
		/// <summary>
		/// The Id of the Domain Class, which is DomainType.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xc10b90be, 0xd762, 0x4db4, 0x9f, 0x71, 0x88, 0x36, 0x4f, 0xd5, 0x77, 0x43);
		/// <summary>
		/// DomainType domain property AccessModifier's property id for the AccessModifier domain property.
		/// </summary>
		public static readonly global::System.Guid AccessModifierDomainPropertyId = new global::System.Guid(0x2b282fc2, 0xec56, 0x4ef8, 0xa3, 0xd8, 0x3c, 0x4b, 0x03, 0xaf, 0x4e, 0xaf);
		/// <summary>
		/// DomainType domain property InheritanceModifier's property id for the InheritanceModifier domain property.
		/// </summary>
		public static readonly global::System.Guid InheritanceModifierDomainPropertyId = new global::System.Guid(0xda900a1b, 0x1cc0, 0x4b8b, 0x95, 0xdf, 0x4d, 0x66, 0x5d, 0x32, 0x38, 0xfb);
		/// <summary>
		/// DomainType domain property ShowPropertiesCompartment's property id for the ShowPropertiesCompartment domain property.
		/// </summary>
		public static readonly global::System.Guid ShowPropertiesCompartmentDomainPropertyId = new global::System.Guid(0x45603f63, 0x3ceb, 0x44b0, 0xab, 0x74, 0xbc, 0xfd, 0x5c, 0x0e, 0x0c, 0x3b);
		/// <summary>
		/// Singleton handler for AccessModifier, backed by a plain enum field.
		/// </summary>
		internal sealed class AccessModifierPropertyHandler : DomainPropertyValueHandler<DomainType, TypeAccessModifier>
		{
			private AccessModifierPropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for AccessModifier domain property.
			/// </summary>
			public static readonly AccessModifierPropertyHandler Instance = new AccessModifierPropertyHandler();
			/// <summary>
			/// Gets the Id of the AccessModifier domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return AccessModifierDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of AccessModifier domain property for the element.
			/// This method gets called when the value of AccessModifier domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of AccessModifier.</param>
			/// <returns>Current value of AccessModifier</returns>
			public override TypeAccessModifier GetValue(DomainType element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.accessModifierPropertyStorage;
			}
			/// <summary>
			/// Sets new value for AccessModifier domain property for the element.
			/// This method gets called when the value of AccessModifier domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of AccessModifier that is about to get into effect.</param>
			public override void SetValue(DomainType element, TypeAccessModifier newValue)
			{
				if (element== null)
					throw new ArgumentNullException("element");
				TypeAccessModifier oldValue = GetValue(element);
				// Enum values compare by their underlying number, so only a real change raises
				// notifications.
				if( newValue == oldValue)
					return;
					
				// Notifications bracket the field write in a fixed order. Moving the assignment
				// outside them would desynchronize listeners from the stored value.
				ValueChanging(element, oldValue, newValue);
				element.accessModifierPropertyStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		/// <summary>
		/// Singleton handler for InheritanceModifier, backed by a plain enum field.
		/// </summary>
		internal sealed class InheritanceModifierPropertyHandler : DomainPropertyValueHandler<DomainType, TypeInheritanceModifier>
		{
			private InheritanceModifierPropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for InheritanceModifier domain property.
			/// </summary>
			public static readonly InheritanceModifierPropertyHandler Instance = new InheritanceModifierPropertyHandler();
			/// <summary>
			/// Gets the Id of the InheritanceModifier domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return InheritanceModifierDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of InheritanceModifier domain property for the element.
			/// This method gets called when the value of InheritanceModifier domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of InheritanceModifier.</param>
			/// <returns>Current value of InheritanceModifier</returns>
			public override TypeInheritanceModifier GetValue(DomainType element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.inheritanceModifierPropertyStorage;
			}
			/// <summary>
			/// Sets new value for InheritanceModifier domain property for the element.
			/// This method gets called when the value of InheritanceModifier domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of InheritanceModifier that is about to get into effect.</param>
			public override void SetValue(DomainType element, TypeInheritanceModifier newValue)
			{
				if (element== null)
					throw new ArgumentNullException("element");
				TypeInheritanceModifier oldValue = GetValue(element);
				// Enum values compare by their underlying number, so only a real change raises
				// notifications.
				if( newValue == oldValue)
					return;
					
				// Notifications bracket the field write in a fixed order. Moving the assignment
				// outside them would desynchronize listeners from the stored value.
				ValueChanging(element, oldValue, newValue);
				element.inheritanceModifierPropertyStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		/// <summary>
		/// Singleton handler for ShowPropertiesCompartment. Unlike the other handlers, it reads and
		/// writes through DomainType methods because the property uses custom storage.
		/// </summary>
		internal sealed class ShowPropertiesCompartmentPropertyHandler : DomainPropertyValueHandler<DomainType, bool>
		{
			private ShowPropertiesCompartmentPropertyHandler() : base() {}
			/// <summary>
			/// Gets a singleton instance of value handler for ShowPropertiesCompartment domain property.
			/// </summary>
			public static readonly ShowPropertiesCompartmentPropertyHandler Instance = new ShowPropertiesCompartmentPropertyHandler();
			/// <summary>
			/// Gets the Id of the ShowPropertiesCompartment domain property that is being handled by this handler.
			/// </summary>
			public override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return ShowPropertiesCompartmentDomainPropertyId; }
			}
			/// <summary>
			/// Gets the value of ShowPropertiesCompartment domain property for the element.
			/// This method gets called when the value of ShowPropertiesCompartment domain property is retrieved.
			/// </summary>
			/// <param name="element">Element that is being queried for value of ShowPropertiesCompartment.</param>
			/// <returns>Current value of ShowPropertiesCompartment</returns>
			public override bool GetValue(DomainType element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				// The value is read through the element method, so the handler never touches the
				// flag field directly.
				return element.GetShowPropertiesCompartmentValue();
			}
			/// <summary>
			/// Sets new value for ShowPropertiesCompartment domain property for the element.
			/// This method gets called when the value of ShowPropertiesCompartment domain property has to be modified.
			/// </summary>
			/// <param name="element">Element that is being modified.</param>
			/// <param name="newValue">New value of ShowPropertiesCompartment that is about to get into effect.</param>
			public override void SetValue(DomainType element, bool newValue)
			{
				if (element== null)
					throw new ArgumentNullException("element");
				bool oldValue = GetValue(element);
				// The comparison uses the stored flag, which may lag behind when no shape exists.
				if( newValue == oldValue)
					return;
				
				ValueChanging(element, oldValue, newValue);				
				// This goes through the custom setter rather than a storage field, because the
				// property is declared CustomStorage and the flag must also drive the shape's
				// compartment.
				element.SetShowPropertiesCompartmentValue(newValue);
				// The reported new value is read back rather than taken from newValue, because
				// SetShowPropertiesCompartmentValue stores nothing when the element has no shape
				// on a diagram. In that case, listeners see old and new values that are equal.
				ValueChanged(element, oldValue, GetValue(element));
			}
		}
		#endregion
		#endregion
	}
	#endregion
	#endregion
}
