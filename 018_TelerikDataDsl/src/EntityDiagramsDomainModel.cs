/*
 * Describes an entity-diagram domain model to the modeling framework's Store. It lists the model's
 * element, relationship, diagram, connector, shape and rule types, gives the id, name and value
 * handler of each domain property and each relationship role, and builds elements and links on
 * request from a Type. The Store reaches this code through the DomainModel overrides, and the
 * constructor passes the store on to the serialization helper. State shared by all instances lives
 * in static fields that are built on first use and then reused: the two factory lookup maps, the
 * resource manager and the copy and delete closure filters. Static helpers switch the diagram
 * rules on or off as one set, and the closure filters chain in the core and design-surface models
 * that the class declares as dependencies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Domain model definition for EntityDiagramsDomainModel.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[DomainObjectId("a12806cd-f806-4487-afa7-152bf1463b17")]
	[DisplayNameResource("Telerik.Data.Dsl.EntityDiagramsDomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.EntityDiagramsDomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	[DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel))]
	public class EntityDiagramsDomainModel : global::Microsoft.VisualStudio.Modeling.DomainModel
	{
		#region Constructor, domain model Id

		/// <summary>
		/// EntityDiagramsDomainModel domain model Id.
		/// </summary>
		public static readonly Guid DomainModelId = new Guid(0xa12806cd, 0xf806, 0x4487, 0xaf, 0xa7, 0x15, 0x2b, 0xf1, 0x46, 0x3b, 0x17);

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="store">Store in which this domain model is to live.</param>
		public EntityDiagramsDomainModel(Store store)
			: base(store, DomainModelId)
		{
			// The base constructor receives the store together with DomainModelId, whose Guid
			// components spell the same identifier as the string in the class's DomainObjectId
			// attribute, so the two must be changed together. Serialization setup runs only after
			// that base call, on an object whose identity is already fixed. It is handed to the
			// shared serialization helper, so each model created on a store prepares that store's
			// serialization the same way.
			InitializeSerialization(store);
		}
		#endregion
		#region Domain model reflection
        #region Domain model type information
		/// <summary>
		/// Gets a list of types generated for this domain model.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		protected sealed override Type[] GetGeneratedDomainModelTypes()
		{
			// Lists each class the store should know for this model, in this order: the element
			// classes from NamedElement through DomainCustomAttributeParameter, then the
			// relationship classes from Association through PropertyBaseHasDomainCustomAttributes,
			// then the diagram, connector and shape classes. Last come the eight rule classes that
			// EnableDiagramRules and DisableDiagramRules switch. Because the array is created with
			// both an explicit size and an initializer, C# requires the number of entries to equal
			// 61 exactly. Adding or removing a type therefore means changing the size as well, or
			// the code will not compile.
			Type[] types = new Type[61]
			{
				typeof(global::Telerik.Data.Dsl.NamedElement),
				typeof(global::Telerik.Data.Dsl.DomainModel),
				typeof(global::Telerik.Data.Dsl.DomainClass),
				typeof(global::Telerik.Data.Dsl.Property),
				typeof(global::Telerik.Data.Dsl.Comment),
				typeof(global::Telerik.Data.Dsl.OperationBase),
				typeof(global::Telerik.Data.Dsl.Interface),
				typeof(global::Telerik.Data.Dsl.DomainType),
				typeof(global::Telerik.Data.Dsl.DomainElement),
				typeof(global::Telerik.Data.Dsl.MetaParameter),
				typeof(global::Telerik.Data.Dsl.MetaMember),
				typeof(global::Telerik.Data.Dsl.DomainContainer),
				typeof(global::Telerik.Data.Dsl.EntitySetProperty),
				typeof(global::Telerik.Data.Dsl.ImplementedProperty),
				typeof(global::Telerik.Data.Dsl.PropertyBase),
				typeof(global::Telerik.Data.Dsl.Method),
				typeof(global::Telerik.Data.Dsl.NavigationalProperty),
				typeof(global::Telerik.Data.Dsl.DomainRole),
				typeof(global::Telerik.Data.Dsl.DomainMethod),
				typeof(global::Telerik.Data.Dsl.DomainMethodReturnShape),
				typeof(global::Telerik.Data.Dsl.DomainCustomAttribute),
				typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter),
				typeof(global::Telerik.Data.Dsl.Association),
				typeof(global::Telerik.Data.Dsl.DomainModelHasComments),
				typeof(global::Telerik.Data.Dsl.DomainModelHasTypes),
				typeof(global::Telerik.Data.Dsl.Implementation),
				typeof(global::Telerik.Data.Dsl.OperationHasParameters),
				typeof(global::Telerik.Data.Dsl.MetadataContainerHasProperties),
				typeof(global::Telerik.Data.Dsl.DomainModelHasDomainContext),
				typeof(global::Telerik.Data.Dsl.ClassHasImplementedProperties),
				typeof(global::Telerik.Data.Dsl.CommentReferencesMetaClasses),
				typeof(global::Telerik.Data.Dsl.CommentReferencesInterfaces),
				typeof(global::Telerik.Data.Dsl.DomainTypeHasProperties),
				typeof(global::Telerik.Data.Dsl.DomainTypeHasMethods),
				typeof(global::Telerik.Data.Dsl.Inheritance),
				typeof(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles),
				typeof(global::Telerik.Data.Dsl.ClassHasNavigationalProperties),
				typeof(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty),
				typeof(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty),
				typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethods),
				typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes),
				typeof(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape),
				typeof(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters),
				typeof(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes),
				typeof(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes),
				typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagram),
				typeof(global::Telerik.Data.Dsl.AssociationConnector),
				typeof(global::Telerik.Data.Dsl.GeneralizationConnector),
				typeof(global::Telerik.Data.Dsl.ImplementationConnector),
				typeof(global::Telerik.Data.Dsl.CommentConnector),
				typeof(global::Telerik.Data.Dsl.CommentBoxShape),
				typeof(global::Telerik.Data.Dsl.ClassShape),
				typeof(global::Telerik.Data.Dsl.InterfaceShape),
				typeof(global::Telerik.Data.Dsl.FixUpDiagram),
				typeof(global::Telerik.Data.Dsl.DecoratorPropertyChanged),
				typeof(global::Telerik.Data.Dsl.ConnectorRolePlayerChanged),
				typeof(global::Telerik.Data.Dsl.CompartmentItemAddRule),
				typeof(global::Telerik.Data.Dsl.CompartmentItemDeleteRule),
				typeof(global::Telerik.Data.Dsl.CompartmentItemRolePlayerChangeRule),
				typeof(global::Telerik.Data.Dsl.CompartmentItemRolePlayerPositionChangeRule),
				typeof(global::Telerik.Data.Dsl.CompartmentItemChangeRule),
			};
			// A new array is built on every call, so a caller that keeps or changes the result
			// does not affect later calls or other callers.
			return types;
		}
		/// <summary>
		/// Gets a list of custom types for this domain model.
		/// </summary>
		protected override Type[] GetCustomDomainModelTypes()
		{
			// Adds rule types on top of those in GetGeneratedDomainModelTypes. The first two are
			// named without a namespace, and the remaining thirteen react to classes, class
			// shapes, implementations, inheritances, interfaces, properties, navigational
			// properties and associations. As in the generated list, the explicit size of 15 must
			// equal the number of entries or the code will not compile. A rule class that appears
			// in neither list is not handed to the store by this model.
			Type[] types = new Type[15]
			{
				typeof(DomainModelChangedRule),
				typeof(FixUpMultipleDiagrams),
				typeof(global::Telerik.Data.Dsl.ClassAddRule),
				typeof(global::Telerik.Data.Dsl.ClassDeletingRule),
				typeof(global::Telerik.Data.Dsl.ClassChangedRule),
				typeof(global::Telerik.Data.Dsl.ClassShapeAddRule),
				typeof(global::Telerik.Data.Dsl.ImplementationAddRule),
				typeof(global::Telerik.Data.Dsl.ImplementationDeleteRule),
				typeof(global::Telerik.Data.Dsl.InheritanceAddRule),
				typeof(global::Telerik.Data.Dsl.InheritanceDeleteRule),
				typeof(global::Telerik.Data.Dsl.InterfaceChangedRule),
				typeof(global::Telerik.Data.Dsl.PropertyAddRule),
				typeof(global::Telerik.Data.Dsl.PropertyChangeRule),
				typeof(global::Telerik.Data.Dsl.NavigationalPropertyAddRule),
				typeof(global::Telerik.Data.Dsl.AssociationDeleteRule),
			};
			// Like the generated list, this array is created fresh on each call and shares nothing
			// with earlier results.
			return types;
		}
        #endregion
        #region Domain properties
        /// <summary>
        /// Gets a list of properties for this domain model.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
        protected sealed override DomainMemberInfo[] GetGeneratedDomainProperties()
        {
            // The capacity is only the list's starting size. The entries below fill the list, and
            // the ToArray call at the end returns an array exactly as long as the number of
            // entries added, whether that number is under or over the capacity given here.
            List<DomainMemberInfo> domainProperties = new List<DomainMemberInfo>(241);
            // Each DomainMemberInfo ties one domain property to four things: the class that owns
            // it, its name string, its Guid id and the handler type for its value. Where a class
            // has a Base partner, such as DomainModel with DomainModelBase, PropertyBase with
            // PropertyBaseBase, or a diagram or shape with its Base, the entry registers the
            // property on the concrete class but takes the id and handler from the Base class.
            // Names repeat across owners, as DomainMoniker, Name and FillColor do, and that is
            // allowed because each entry carries its own owner's id.
            domainProperties.AddRange(new DomainMemberInfo[] {
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.NamedElement),
                    "Name",
                    global::Telerik.Data.Dsl.NamedElement.NameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.NamedElement.NamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModel),
                    "OpenAccessMetadata",
                    global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModel),
                    "Settings",
                    global::Telerik.Data.Dsl.DomainModelBase.SettingsDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainModelBase.SettingsPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "Kind",
                    global::Telerik.Data.Dsl.DomainClass.KindDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.KindPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "HasCustomConstructor",
                    global::Telerik.Data.Dsl.DomainClass.HasCustomConstructorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.HasCustomConstructorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "DoubleDerived",
                    global::Telerik.Data.Dsl.DomainClass.DoubleDerivedDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.DoubleDerivedPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "CachePolicy",
                    global::Telerik.Data.Dsl.DomainClass.CachePolicyDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.CachePolicyPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "IdentityMechanism",
                    global::Telerik.Data.Dsl.DomainClass.IdentityMechanismDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.IdentityMechanismPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "ConcurrencyMode",
                    global::Telerik.Data.Dsl.DomainClass.ConcurrencyModeDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.ConcurrencyModePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "ConcurrencyMember",
                    global::Telerik.Data.Dsl.DomainClass.ConcurrencyMemberDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.ConcurrencyMemberPropertyHandler)),
				new DomainMemberInfo(
					typeof(global::Telerik.Data.Dsl.DomainClass),
					"UpdateSchema",
					global::Telerik.Data.Dsl.DomainClass.UpdateSchemaDomainPropertyId,
					typeof(global::Telerik.Data.Dsl.DomainClass.UpdateSchemaPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "ActiveDomainRole",
                    global::Telerik.Data.Dsl.DomainClass.ActiveDomainRoleDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.ActiveDomainRolePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "DomainMoniker",
                    global::Telerik.Data.Dsl.DomainClass.DomainMonikerDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.DomainMonikerPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "ShowNavigationCompartment",
                    global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "ShowImplementationCompartment",
                    global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "UseCascadeDelete",
                    global::Telerik.Data.Dsl.DomainClass.UseCascadeDeleteDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.UseCascadeDeletePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "IdentityMechanismMember",
                    global::Telerik.Data.Dsl.DomainClass.IdentityMechanismMemberDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.IdentityMechanismMemberPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClass),
                    "Attributes",
                    global::Telerik.Data.Dsl.DomainClass.AttributesDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainClass.AttributesPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Property),
                    "DomainMoniker",
                    global::Telerik.Data.Dsl.Property.DomainMonikerDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Property.DomainMonikerPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Comment),
                    "Text",
                    global::Telerik.Data.Dsl.Comment.TextDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Comment.TextPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.OperationBase),
                    "Signature",
                    global::Telerik.Data.Dsl.OperationBase.SignatureDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.OperationBase.SignaturePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.OperationBase),
                    "Concurrency",
                    global::Telerik.Data.Dsl.OperationBase.ConcurrencyDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.OperationBase.ConcurrencyPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.OperationBase),
                    "Partial",
                    global::Telerik.Data.Dsl.OperationBase.PartialDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.OperationBase.PartialPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.OperationBase),
                    "ReturnType",
                    global::Telerik.Data.Dsl.OperationBase.ReturnTypeDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.OperationBase.ReturnTypePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Interface),
                    "DomainMoniker",
                    global::Telerik.Data.Dsl.Interface.DomainMonikerDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Interface.DomainMonikerPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainType),
                    "AccessModifier",
                    global::Telerik.Data.Dsl.DomainType.AccessModifierDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainType.AccessModifierPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainType),
                    "InheritanceModifier",
                    global::Telerik.Data.Dsl.DomainType.InheritanceModifierDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainType.InheritanceModifierPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainType),
                    "ShowPropertiesCompartment",
                    global::Telerik.Data.Dsl.DomainType.ShowPropertiesCompartmentDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainType.ShowPropertiesCompartmentPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainElement),
                    "Description",
                    global::Telerik.Data.Dsl.DomainElement.DescriptionDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainElement.DescriptionPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainElement),
                    "ElementType",
                    global::Telerik.Data.Dsl.DomainElement.ElementTypeDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainElement.ElementTypePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainElement),
                    "Namespace",
                    global::Telerik.Data.Dsl.DomainElement.NamespaceDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainElement.NamespacePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainElement),
                    "Type",
                    global::Telerik.Data.Dsl.DomainElement.TypeDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainElement.TypePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.MetaParameter),
                    "Direction",
                    global::Telerik.Data.Dsl.MetaParameter.DirectionDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.MetaParameter.DirectionPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.MetaParameter),
                    "DefaultValue",
                    global::Telerik.Data.Dsl.MetaParameter.DefaultValueDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.MetaParameter.DefaultValuePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.MetaMember),
                    "AccessModifier",
                    global::Telerik.Data.Dsl.MetaMember.AccessModifierDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.MetaMember.AccessModifierPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.MetaMember),
                    "InheritanceModifier",
                    global::Telerik.Data.Dsl.MetaMember.InheritanceModifierDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.MetaMember.InheritanceModifierPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.MetaMember),
                    "TypeLabel",
                    global::Telerik.Data.Dsl.MetaMember.TypeLabelDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.MetaMember.TypeLabelPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.MetaMember),
                    "Label",
                    global::Telerik.Data.Dsl.MetaMember.LabelDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.MetaMember.LabelPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.ImplementedProperty),
                    "DomainMoniker",
                    global::Telerik.Data.Dsl.ImplementedProperty.DomainMonikerDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.ImplementedProperty.DomainMonikerPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.ImplementedProperty),
                    "ProvidingTypeName",
                    global::Telerik.Data.Dsl.ImplementedProperty.ProvidingTypeNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.ImplementedProperty.ProvidingTypeNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "Nullable",
                    global::Telerik.Data.Dsl.PropertyBaseBase.NullableDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.NullablePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "Kind",
                    global::Telerik.Data.Dsl.PropertyBaseBase.KindDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.KindPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "LoadBehavior",
                    global::Telerik.Data.Dsl.PropertyBaseBase.LoadBehaviorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.LoadBehaviorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "HasGetter",
                    global::Telerik.Data.Dsl.PropertyBaseBase.HasGetterDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.HasGetterPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "HasSetter",
                    global::Telerik.Data.Dsl.PropertyBaseBase.HasSetterDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.HasSetterPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "IsNavigable",
                    global::Telerik.Data.Dsl.PropertyBaseBase.IsNavigableDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.IsNavigablePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "Identity",
                    global::Telerik.Data.Dsl.PropertyBaseBase.IdentityDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.IdentityPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "FieldName",
                    global::Telerik.Data.Dsl.PropertyBaseBase.FieldNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.FieldNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "DefaultValue",
                    global::Telerik.Data.Dsl.PropertyBaseBase.DefaultValueDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.DefaultValuePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBase),
                    "Attributes",
                    global::Telerik.Data.Dsl.PropertyBaseBase.AttributesDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.PropertyBaseBase.AttributesPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.NavigationalProperty),
                    "DomainMoniker",
                    global::Telerik.Data.Dsl.NavigationalProperty.DomainMonikerDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.NavigationalProperty.DomainMonikerPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.NavigationalProperty),
                    "IsDependent",
                    global::Telerik.Data.Dsl.NavigationalProperty.IsDependentDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.NavigationalProperty.IsDependentPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.NavigationalProperty),
                    "IsManaged",
                    global::Telerik.Data.Dsl.NavigationalProperty.IsManagedDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.NavigationalProperty.IsManagedPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainMethod),
                    "StoredProcedureName",
                    global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainMethod),
                    "ResultSetSequence",
                    global::Telerik.Data.Dsl.DomainMethod.ResultSetSequenceDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainMethod),
                    "GenerateReturnValueOverload",
                    global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainMethodReturnShape),
                    "DomainMethodType",
                    global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypeDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttribute),
                    "Name",
                    global::Telerik.Data.Dsl.DomainCustomAttribute.NameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttribute),
                    "Namespace",
                    global::Telerik.Data.Dsl.DomainCustomAttribute.NamespaceDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter),
                    "Name",
                    global::Telerik.Data.Dsl.DomainCustomAttributeParameter.NameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter.NamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter),
                    "Value",
                    global::Telerik.Data.Dsl.DomainCustomAttributeParameter.ValueDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter.ValuePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter),
                    "IsConstructor",
                    global::Telerik.Data.Dsl.DomainCustomAttributeParameter.IsConstructorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter.IsConstructorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "SourceMultiplicity",
                    global::Telerik.Data.Dsl.Association.SourceMultiplicityDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.SourceMultiplicityPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "SourceRoleName",
                    global::Telerik.Data.Dsl.Association.SourceRoleNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.SourceRoleNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "TargetMultiplicity",
                    global::Telerik.Data.Dsl.Association.TargetMultiplicityDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.TargetMultiplicityPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "TargetRoleName",
                    global::Telerik.Data.Dsl.Association.TargetRoleNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.TargetRoleNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "Name",
                    global::Telerik.Data.Dsl.Association.NameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.NamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "SourcePropertyName",
                    global::Telerik.Data.Dsl.Association.SourcePropertyNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.SourcePropertyNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "TargetPropertyName",
                    global::Telerik.Data.Dsl.Association.TargetPropertyNameDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.TargetPropertyNamePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "TargetMultiplicityDecoratorValue",
                    global::Telerik.Data.Dsl.Association.TargetMultiplicityDecoratorValueDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.TargetMultiplicityDecoratorValuePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "SourceMultiplicityDecoratorValue",
                    global::Telerik.Data.Dsl.Association.SourceMultiplicityDecoratorValueDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.SourceMultiplicityDecoratorValuePropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "DomainMoniker",
                    global::Telerik.Data.Dsl.Association.DomainMonikerDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.Association.DomainMonikerPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagram),
                    "FillColor",
                    global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.FillColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.FillColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagram),
                    "TextColor",
                    global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.TextColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.TextColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagram),
                    "IsDefault",
                    global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.IsDefaultDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.IsDefaultPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.CommentBoxShape),
                    "FillColor",
                    global::Telerik.Data.Dsl.CommentBoxShapeBase.FillColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.CommentBoxShapeBase.FillColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.ClassShape),
                    "FillColor",
                    global::Telerik.Data.Dsl.ClassShapeBase.FillColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.ClassShapeBase.FillColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.ClassShape),
                    "OutlineColor",
                    global::Telerik.Data.Dsl.ClassShapeBase.OutlineColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.ClassShapeBase.OutlineColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.ClassShape),
                    "TextColor",
                    global::Telerik.Data.Dsl.ClassShapeBase.TextColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.ClassShapeBase.TextColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.InterfaceShape),
                    "FillColor",
                    global::Telerik.Data.Dsl.InterfaceShapeBase.FillColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.InterfaceShapeBase.FillColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.InterfaceShape),
                    "OutlineColor",
                    global::Telerik.Data.Dsl.InterfaceShapeBase.OutlineColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.InterfaceShapeBase.OutlineColorPropertyHandler)),
                new DomainMemberInfo(
                    typeof(global::Telerik.Data.Dsl.InterfaceShape),
                    "TextColor",
                    global::Telerik.Data.Dsl.InterfaceShapeBase.TextColorDomainPropertyId,
                    typeof(global::Telerik.Data.Dsl.InterfaceShapeBase.TextColorPropertyHandler)),
            });
            // ToArray copies the list into a new array, so the list can be discarded. A domain
            // property declared on a class but left out of the entries above has no
            // DomainMemberInfo here for the framework to read, so a new property needs an entry of
            // its own.
            return domainProperties.ToArray();
        }
        #endregion
        #region Domain roles
        /// <summary>
        /// Gets a list of relationship roles for this domain model.
        /// </summary>
        protected sealed override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
        {
            // As with the property list, 67 is only a starting size. The array returned below
            // holds exactly the entries added, which is two for each relationship.
            List<DomainRolePlayerInfo> domainRolePlayers = new List<DomainRolePlayerInfo>(67);
            // Each relationship class contributes two entries, one per end, each giving the
            // relationship type, the role name and that role's Guid id. For example, Inheritance
            // has the ends BaseType and Inheritor, and Association has Source and Target. The
            // relationships listed here are the same ones CreateElementLink can build, so a new
            // relationship needs both of its roles added here as well as a map entry and a case
            // there.
            domainRolePlayers.AddRange(new DomainRolePlayerInfo[] {
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "Source",
                    global::Telerik.Data.Dsl.Association.SourceDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.Association),
                    "Target",
                    global::Telerik.Data.Dsl.Association.TargetDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasComments),
                    "DomainModel",
                    global::Telerik.Data.Dsl.DomainModelHasComments.DomainModelDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasComments),
                    "Comment",
                    global::Telerik.Data.Dsl.DomainModelHasComments.CommentDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasTypes),
                    "DomainModel",
                    global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasTypes),
                    "Type",
                    global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.Implementation),
                    "Implement",
                    global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.Implementation),
                    "Implementor",
                    global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.OperationHasParameters),
                    "Operation",
                    global::Telerik.Data.Dsl.OperationHasParameters.OperationDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.OperationHasParameters),
                    "Parameter",
                    global::Telerik.Data.Dsl.OperationHasParameters.ParameterDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.MetadataContainerHasProperties),
                    "DomainContainer",
                    global::Telerik.Data.Dsl.MetadataContainerHasProperties.DomainContainerDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.MetadataContainerHasProperties),
                    "EntitySetProperty",
                    global::Telerik.Data.Dsl.MetadataContainerHasProperties.EntitySetPropertyDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasDomainContext),
                    "DomainModel",
                    global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasDomainContext),
                    "DomainContainer",
                    global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.ClassHasImplementedProperties),
                    "DomainClass",
                    global::Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.ClassHasImplementedProperties),
                    "ImplementedProperty",
                    global::Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.CommentReferencesMetaClasses),
                    "Comment",
                    global::Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.CommentReferencesMetaClasses),
                    "DomainClass",
                    global::Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.CommentReferencesInterfaces),
                    "Comment",
                    global::Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.CommentReferencesInterfaces),
                    "Interface",
                    global::Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainTypeHasProperties),
                    "DomainType",
                    global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainTypeHasProperties),
                    "Property",
                    global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainTypeHasMethods),
                    "DomainType",
                    global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainTypeHasMethods),
                    "Method",
                    global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.Inheritance),
                    "BaseType",
                    global::Telerik.Data.Dsl.Inheritance.BaseTypeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.Inheritance),
                    "Inheritor",
                    global::Telerik.Data.Dsl.Inheritance.InheritorDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles),
                    "DomainType",
                    global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles),
                    "DomainRole",
                    global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.ClassHasNavigationalProperties),
                    "DomainClass",
                    global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.ClassHasNavigationalProperties),
                    "NavigationalProperty",
                    global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty),
                    "Association",
                    global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty),
                    "NavigationalProperty",
                    global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty),
                    "Association",
                    global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty),
                    "NavigationalProperty",
                    global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethods),
                    "DomainModel",
                    global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethods),
                    "DomainMethod",
                    global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes),
                    "DomainModel",
                    global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes),
                    "DomainMethodReturnShape",
                    global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainMethodReturnShapeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape),
                    "DomainMethod",
                    global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape),
                    "DomainMethodReturnShape",
                    global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodReturnShapeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters),
                    "DomainCustomAttribute",
                    global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters),
                    "DomainCustomAttributeParameter",
                    global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes),
                    "DomainClass",
                    global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes),
                    "DomainCustomAttribute",
                    global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes),
                    "PropertyBase",
                    global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId),
                new DomainRolePlayerInfo(
                    typeof(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes),
                    "DomainCustomAttribute",
                    global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId),
            });
            // Returns a copy of the list, so each call yields a new array that is independent of
            // earlier ones.
            return domainRolePlayers.ToArray();
        }
        #endregion
		#endregion
		#region Factory methods

		#region Domain model factory methods

		/// <summary>
		/// Lookup from an element Type to its case index in the CreateElement switch. The field
		/// stays null until the first CreateElement call fills it, and from then on one static map
		/// serves every instance of this model in the process.
		/// </summary>
		private static Dictionary<Type, int> createElementMap;

		/// <summary>
		/// Creates an element of the specified type.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public sealed override ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			// A null type is rejected before the map is read, because TryGetValue would throw its
			// own ArgumentNullException for a null key, and that one would not name elementType.
			if (elementType == null)
				throw new ArgumentNullException("elementType");

			// The map is built once, on first use, and kept afterwards. Each index stored in it
			// must match, one for one, a case of the switch below that constructs that same type.
			if (createElementMap == null)
			{
				// The capacity of 30 is only a starting size. The map ends up with 24 entries,
				// indexes 0 through 23.
				createElementMap = new Dictionary<Type,int>(30);
				// Only the types added here can be created through this method. NamedElement and
				// the other element classes from the generated list that have no entry, as well as
				// every relationship type, end in the ArgumentException below; relationships are
				// built through CreateElementLink instead.
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainModel), 0);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainClass), 1);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.Property), 2);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.Comment), 3);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.Interface), 4);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.MetaParameter), 5);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainContainer), 6);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.EntitySetProperty), 7);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.ImplementedProperty), 8);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.Method), 9);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.NavigationalProperty), 10);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainRole), 11);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainMethod), 12);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainMethodReturnShape), 13);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainCustomAttribute), 14);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameter), 15);
				// Diagram, connector and shape classes go through the same factory as the model
				// elements. A ClassShape is therefore created exactly as a DomainClass is, from a
				// partition and property assignments.
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagram), 16);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.AssociationConnector), 17);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.GeneralizationConnector), 18);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.ImplementationConnector), 19);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.CommentConnector), 20);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.CommentBoxShape), 21);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.ClassShape), 22);
				createElementMap.Add(typeof(global::Telerik.Data.Dsl.InterfaceShape), 23);
			}

			// Holds the switch index once the lookup succeeds; it is not read if the lookup fails,
			// because that path throws first.
			int index;
			// The lookup matches the exact Type only. A subclass of a listed type, for example one
			// derived from DomainClass, is not found, so it is rejected rather than built as its
			// base class.
			if (!createElementMap.TryGetValue(elementType, out index))
			{
				// The message text comes from the UnrecognizedElementType resource, read through
				// SingletonResourceManager and formatted in the current culture with the type's
				// short Name rather than its full name.
				string errorMessage = String.Format(CultureInfo.CurrentCulture, SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				// The parameter name given to the exception matches the method's own parameter, so
				// the error points callers at the argument that was wrong.
				throw new ArgumentException(errorMessage, "elementType");
			}
			
			// Worked example: for typeof(Comment) the map yields 3, so case 3 returns a new
			// Comment built from the given partition and property assignments. Neither argument is
			// checked here; both go straight to the element's constructor, which decides how to
			// handle null or empty assignments.
			switch (index)
			{
				// Every case passes the same two arguments, in the same order, to the constructor
				// of its own type.
				case 0:
					return new global::Telerik.Data.Dsl.DomainModel(partition, propertyAssignments);
				case 1:
					return new global::Telerik.Data.Dsl.DomainClass(partition, propertyAssignments);
				case 2:
					return new global::Telerik.Data.Dsl.Property(partition, propertyAssignments);
				case 3:
					return new global::Telerik.Data.Dsl.Comment(partition, propertyAssignments);
				case 4:
					return new global::Telerik.Data.Dsl.Interface(partition, propertyAssignments);
				case 5:
					return new global::Telerik.Data.Dsl.MetaParameter(partition, propertyAssignments);
				case 6:
					return new global::Telerik.Data.Dsl.DomainContainer(partition, propertyAssignments);
				case 7:
					return new global::Telerik.Data.Dsl.EntitySetProperty(partition, propertyAssignments);
				case 8:
					return new global::Telerik.Data.Dsl.ImplementedProperty(partition, propertyAssignments);
				case 9:
					return new global::Telerik.Data.Dsl.Method(partition, propertyAssignments);
				case 10:
					return new global::Telerik.Data.Dsl.NavigationalProperty(partition, propertyAssignments);
				case 11:
					return new global::Telerik.Data.Dsl.DomainRole(partition, propertyAssignments);
				case 12:
					return new global::Telerik.Data.Dsl.DomainMethod(partition, propertyAssignments);
				case 13:
					return new global::Telerik.Data.Dsl.DomainMethodReturnShape(partition, propertyAssignments);
				case 14:
					return new global::Telerik.Data.Dsl.DomainCustomAttribute(partition, propertyAssignments);
				case 15:
					return new global::Telerik.Data.Dsl.DomainCustomAttributeParameter(partition, propertyAssignments);
				case 16:
					// Index 16 builds the diagram itself, which owns the shapes and connectors
					// created by the cases that follow.
					return new global::Telerik.Data.Dsl.EntityDiagramsDiagram(partition, propertyAssignments);
				case 17:
					return new global::Telerik.Data.Dsl.AssociationConnector(partition, propertyAssignments);
				case 18:
					return new global::Telerik.Data.Dsl.GeneralizationConnector(partition, propertyAssignments);
				case 19:
					return new global::Telerik.Data.Dsl.ImplementationConnector(partition, propertyAssignments);
				case 20:
					return new global::Telerik.Data.Dsl.CommentConnector(partition, propertyAssignments);
				case 21:
					return new global::Telerik.Data.Dsl.CommentBoxShape(partition, propertyAssignments);
				case 22:
					return new global::Telerik.Data.Dsl.ClassShape(partition, propertyAssignments);
				case 23:
					return new global::Telerik.Data.Dsl.InterfaceShape(partition, propertyAssignments);
			}
			// Every index the map can hold has a case above. This null is reached only if an index
			// is added to the map without a matching case.
			return null;
		}

		/// <summary>
		/// Lookup from a relationship Type to its case index in CreateElementLink. It follows the
		/// same pattern as createElementMap: null until the first call, then one static map shared
		/// by all instances.
		/// </summary>
		private static Dictionary<Type, int> createElementLinkMap;

		/// <summary> 
		/// Creates an element link of the specified type
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public sealed override ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			// A null link type is rejected before the lookup, for the same reason as in
			// CreateElement.
			if (elementLinkType == null)
				throw new ArgumentNullException("elementLinkType");

			// Role assignments are required because each link joins role players at its two ends.
			// Property assignments are not checked and are passed to the link's constructor as
			// given, null included.
			if (roleAssignments == null)
				throw new ArgumentNullException("roleAssignments");

			// Built on first use and reused afterwards. Each index must match the case that
			// constructs that same relationship type in the switch below.
			if (createElementLinkMap == null)
			{
				// The map holds 23 entries, indexes 0 through 22, one for each relationship class
				// in the generated type list, so the capacity given equals its final size.
				createElementLinkMap = new Dictionary<Type,int>(23); // match ElementFactoryOnType count     
				// Association is the only relationship here that has domain properties in
				// GetGeneratedDomainProperties, such as SourceMultiplicity and TargetRoleName. It
				// is therefore the one link type whose property assignments carry values defined
				// by this model.
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.Association), 0);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainModelHasComments), 1);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainModelHasTypes), 2);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.Implementation), 3);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.OperationHasParameters), 4);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.MetadataContainerHasProperties), 5);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainModelHasDomainContext), 6);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.ClassHasImplementedProperties), 7);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.CommentReferencesMetaClasses), 8);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.CommentReferencesInterfaces), 9);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainTypeHasProperties), 10);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainTypeHasMethods), 11);
				// Inheritance joins a BaseType end to an Inheritor end, as registered in
				// GetGeneratedDomainRoles.
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.Inheritance), 12);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles), 13);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.ClassHasNavigationalProperties), 14);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty), 15);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty), 16);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethods), 17);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes), 18);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape), 19);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters), 20);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes), 21);
				createElementLinkMap.Add(typeof(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes), 22);
			}

			// Holds the case index after a successful lookup; a failed lookup throws before this
			// value is used.
			int index;
			// The match is by exact Type, so a subclass of a listed relationship is rejected, just
			// as in CreateElement.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
			{
				// Uses the UnrecognizedElementLinkType resource in the current culture with the
				// link type's short Name.
				string errorMessage = String.Format(CultureInfo.CurrentCulture, SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new ArgumentException(errorMessage, "elementLinkType");
			}

			// Worked example: for typeof(Inheritance) the map yields 12, so case 12 returns a new
			// Inheritance built from the partition, the role assignments that name its BaseType
			// and Inheritor, and the property assignments.
			switch (index)
			{
				// Each case passes the partition, the role assignments and the property
				// assignments, in that order, to its link type's constructor.
				case 0:
					return new global::Telerik.Data.Dsl.Association(partition, roleAssignments, propertyAssignments);
				case 1:
					return new global::Telerik.Data.Dsl.DomainModelHasComments(partition, roleAssignments, propertyAssignments);
				case 2:
					return new global::Telerik.Data.Dsl.DomainModelHasTypes(partition, roleAssignments, propertyAssignments);
				case 3:
					return new global::Telerik.Data.Dsl.Implementation(partition, roleAssignments, propertyAssignments);
				case 4:
					return new global::Telerik.Data.Dsl.OperationHasParameters(partition, roleAssignments, propertyAssignments);
				case 5:
					return new global::Telerik.Data.Dsl.MetadataContainerHasProperties(partition, roleAssignments, propertyAssignments);
				case 6:
					return new global::Telerik.Data.Dsl.DomainModelHasDomainContext(partition, roleAssignments, propertyAssignments);
				case 7:
					return new global::Telerik.Data.Dsl.ClassHasImplementedProperties(partition, roleAssignments, propertyAssignments);
				case 8:
					return new global::Telerik.Data.Dsl.CommentReferencesMetaClasses(partition, roleAssignments, propertyAssignments);
				case 9:
					return new global::Telerik.Data.Dsl.CommentReferencesInterfaces(partition, roleAssignments, propertyAssignments);
				case 10:
					return new global::Telerik.Data.Dsl.DomainTypeHasProperties(partition, roleAssignments, propertyAssignments);
				case 11:
					return new global::Telerik.Data.Dsl.DomainTypeHasMethods(partition, roleAssignments, propertyAssignments);
				case 12:
					return new global::Telerik.Data.Dsl.Inheritance(partition, roleAssignments, propertyAssignments);
				case 13:
					return new global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles(partition, roleAssignments, propertyAssignments);
				case 14:
					return new global::Telerik.Data.Dsl.ClassHasNavigationalProperties(partition, roleAssignments, propertyAssignments);
				case 15:
					return new global::Telerik.Data.Dsl.AssociationDefinesTargetProperty(partition, roleAssignments, propertyAssignments);
				case 16:
					return new global::Telerik.Data.Dsl.AssociationDefinesSourceProperty(partition, roleAssignments, propertyAssignments);
				case 17:
					return new global::Telerik.Data.Dsl.DomainModelHasDomainMethods(partition, roleAssignments, propertyAssignments);
				case 18:
					return new global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes(partition, roleAssignments, propertyAssignments);
				case 19:
					return new global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape(partition, roleAssignments, propertyAssignments);
				case 20:
					return new global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters(partition, roleAssignments, propertyAssignments);
				case 21:
					return new global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes(partition, roleAssignments, propertyAssignments);
				case 22:
					return new global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes(partition, roleAssignments, propertyAssignments);
			}
			// As in CreateElement, this null is reached only if the map and the switch fall out of
			// step.
			return null;
		}
		#endregion

		#endregion
		#region Resource manager
		/// <summary>
		/// Gets the <see cref="ResourceManager">ResourceManager</see> targeting the <see cref="global::Telerik.Data.Dsl.EntityDiagramsDomainModel">EntityDiagramsDomainModel</see>'s Resources.
		/// </summary>
		public override global::System.Resources.ResourceManager ResourceManager
		{
			// The debugger steps over this getter instead of into it.
			[DebuggerStepThrough]
			get
			{
				// Returns the static manager rather than one per model instance, so every model,
				// the attribute-driven display names and the factory error messages read one
				// resource table.
				return SingletonResourceManager;
			}
		}
		
		/// <summary>
		/// The base name of the designer's resource table.
		/// </summary>
		public const string ResourceBaseName = "Telerik.Data.Dsl.GeneratedCode.DomainModelResx";

		/// <summary>
		/// Backing field for SingletonResourceManager. It is null until the property is first read
		/// and is never reset afterwards.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceManager;

		/// <summary>
		/// Gets the <see cref="ResourceManager">ResourceManager</see> targeting the shared resources.
		/// <seealso cref="ResourceManager">ResourceManager</seealso>
		/// </summary>
		public static global::System.Resources.ResourceManager SingletonResourceManager
		{
			// Like the instance property, this getter is stepped over in the debugger.
			[DebuggerStepThrough]
			get
			{
				// The manager is created only on the first read; every later read returns that
				// same instance.
				if (object.ReferenceEquals(resourceManager, null))
				{
				// Resources are looked up under ResourceBaseName in the assembly that defines this
				// class. That is the same base name the class's DisplayNameResource and
				// DescriptionResource attributes pass, so display text and error text come from
				// one table.
				resourceManager = new global::System.Resources.ResourceManager(EntityDiagramsDomainModel.ResourceBaseName, typeof(EntityDiagramsDomainModel).Assembly);
				}
				// Callers, including both factory methods, get the cached manager and never build
				// their own.
				return resourceManager;
			}
		}
		#endregion
		#region Closure-related
		/// <summary>
		/// Returns a filter that causes elements to be affected by the specified ClosureType
		/// </summary>
		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			// For copy and delete, the same cached filter is returned whatever rootElements holds,
			// so the roots are not consulted here. Any other closure type goes to the base
			// implementation with both arguments unchanged.
			switch (type)
			{
				// Copy requests get the filter that combines this model's copy rules with those of
				// the two models it depends on.
				case ClosureType.CopyClosure: return CopyClosure;
				// Delete requests get the matching combined delete filter.
				case ClosureType.DeleteClosure: return DeleteClosure;
			}
			// Closure types this model does not handle itself keep the behaviour of the
			// DomainModel base class.
			return base.GetClosureFilter(type, rootElements);
		}

		/// <summary>
		/// Cache for CopyClosure, shared by all instances and filled on the first copy request.
		/// </summary>
		private static IElementVisitorFilter copyClosure;
		/// <summary>
		/// Lazily built and then reused, so repeated copies do not create new filter objects.
		/// </summary>
		private static IElementVisitorFilter CopyClosure
		{
			get
			{
				// The field is read once into a local, so the null test and the returned value are
				// the same reference.
				IElementVisitorFilter retVal = copyClosure;
				if (retVal == null)
				{
					// Chains this model's copy filter with the core and design-surface copy
					// filters. These match the two DependsOnDomainModel attributes on the class,
					// so a copy is shaped by the rules of all three models rather than by this
					// model's alone.
					ChainingElementVisitorFilter newRetVal = new ChainingElementVisitorFilter();
					newRetVal.AddFilter(new EntityDiagramsCopyClosure());
					newRetVal.AddFilter(new CoreCopyClosure());
					newRetVal.AddFilter(new CoreDesignSurfaceCopyClosure());
					// The field and the local are set in one statement, so later reads find the
					// field filled and skip construction.
					copyClosure = retVal = newRetVal;
				}
				// Whether newly built or cached, the caller gets the same chained filter object
				// that is stored in the field.
				return retVal;
			}
		}

		/// <summary>
		/// Cache for DeleteClosure. Despite the field's name, it holds only the delete filter,
		/// built on the first delete request.
		/// </summary>
		private static IElementVisitorFilter removeClosure;
		/// <summary>
		/// Mirrors CopyClosure: built once from three delete filters, then returned on every later
		/// delete.
		/// </summary>
		private static IElementVisitorFilter DeleteClosure
		{
			get
			{
				// Read once into a local for the same reason as in CopyClosure.
				IElementVisitorFilter retVal = removeClosure;
				if (retVal == null)
				{
					// Chains this model's delete filter with the core and design-surface delete
					// filters, in the same order as the copy chain.
					ChainingElementVisitorFilter newRetVal = new ChainingElementVisitorFilter();
					newRetVal.AddFilter(new EntityDiagramsDeleteClosure());
					newRetVal.AddFilter(new CoreDeleteClosure());
					newRetVal.AddFilter(new CoreDesignSurfaceDeleteClosure());
					// Storing the result in the field means later delete requests return this
					// chain without rebuilding it.
					removeClosure = retVal = newRetVal;
				}
				// Each delete request after the first receives the same cached filter instance.
				return retVal;
			}
		}
		#endregion
		#region Diagram fixup
		/// <summary>
		/// Enables the <see cref="FixUpDiagram"/> rule.
		/// </summary>
		/// <param name="store">The <see cref="Store"/> in which the <see cref="FixUpDiagram"/> rule should be enabled.</param>
		public static void EnableDiagramRules(Store store)
		{
			// A null store is rejected before its RuleManager is read, with an exception that
			// names the parameter.
			if (store == null)
				throw new ArgumentNullException("store");
			// Rules are switched through the store's RuleManager. The eight rule types enabled
			// here are the same eight listed last in GetGeneratedDomainModelTypes, and
			// DisableDiagramRules turns off exactly the same set, so a rule type added to one
			// method belongs in the other as well.
			RuleManager ruleManager = store.RuleManager;
			// Enables FixUpDiagram first, followed by the decorator and connector role-player
			// rules.
			ruleManager.EnableRule(typeof(FixUpDiagram));
			ruleManager.EnableRule(typeof(DecoratorPropertyChanged));
			ruleManager.EnableRule(typeof(ConnectorRolePlayerChanged));
			// The five compartment rules follow, named for item adds, deletes, role-player
			// changes, position changes and other changes.
			ruleManager.EnableRule(typeof(CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.EnableRule(typeof(CompartmentItemChangeRule));
		}
		/// <summary>
		/// Disables the <see cref="FixUpDiagram"/> rule.
		/// </summary>
		/// <param name="store">The <see cref="Store"/> in which the <see cref="FixUpDiagram"/> rule should be disabled.</param>
		public static void DisableDiagramRules(Store store)
		{
			// Same null guard as in EnableDiagramRules.
			if (store == null)
				throw new ArgumentNullException("store");
			// Disables the same rules, in the same order, that EnableDiagramRules enables, so a
			// disable followed by an enable restores the whole set.
			RuleManager ruleManager = store.RuleManager;
			ruleManager.DisableRule(typeof(FixUpDiagram));
			ruleManager.DisableRule(typeof(DecoratorPropertyChanged));
			ruleManager.DisableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemChangeRule));
		}
		#endregion
		#region SerializationHelper Code
		/// <summary>
		/// Called only from the constructor, once per model instance. It is an instance method even
		/// though it reads no instance state.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Alternative implementations might need to reference instance variables, so not marked as static.")]
		private void InitializeSerialization(Store store)
		{
			// Passes the store to the single shared instance of the serialization helper, which
			// performs the setup for this store.
			global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.InitializeSerialization(store);
		}
		#endregion
	}
}
