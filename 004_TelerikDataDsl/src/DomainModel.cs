#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	using global::System;
	using global::System.IO;
	using global::System.Text;
	using global::System.Diagnostics;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Collections;
	using global::System.ComponentModel;
	using global::System.Drawing;
	using global::System.Drawing.Drawing2D;
	using global::System.Drawing.Design;
	using global::System.Reflection;
	using global::System.Runtime.Serialization;
	using global::System.Security.Permissions;
	using Microsoft.VisualStudio;
	using System.Windows;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;

	using System.Globalization;

    /// <summary>
    /// Represents an abstract element in a model that can have a declared name.
    /// </summary>
    [CLSCompliant(true)]
    [DomainObjectId("e2efd828-9143-4aa1-950e-e358939e2b9b")]
    [DisplayNameResource("Telerik.Data.Dsl.NamedElement.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DescriptionResource("Telerik.Data.Dsl.NamedElement.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
    [DomainModelOwner(typeof(EntityDiagramsDomainModel))]
    public abstract class NamedElement : ModelElement
    {
        #region Constructor, domain class Id

        private string namePropertyStorage = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">Partition where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        protected NamedElement(Partition partition, PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// NamedElement domain class Id.
        /// </summary>
        public static readonly new Guid DomainClassId = new Guid(0xe2efd828, 0x9143, 0x4aa1, 0x95, 0xe, 0xe3, 0x58, 0x93, 0x9e, 0x2b, 0x9b);

        /// <summary>
        /// The name of the element within its given context. The name must be unique from its peers in the same owner or namespace. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.NamedElement/Name.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.NamedElement/Name.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.NamedElement/Name.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DefaultValue("")]
        [DomainObjectId("0e4f43af-16e1-49d6-95e0-f06f5f8442e7")]
        [ElementName]
        public string Name
        {
            [DebuggerStepThrough]
            get
            {
                return this.namePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Goes through the shared handler instead of writing the field, so that change
                // events fire and equal values are ignored.
                NamedElement.NamePropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// NameDomainPropertyId, return the property id for the 'Name' domain property.
        /// </summary>
        public static readonly Guid NameDomainPropertyId = new Guid(0x0e4f43af, 0x16e1, 0x49d6, 0x95, 0xe0, 0xf0, 0x6f, 0x5f, 0x84, 0x42, 0xe7);

        /// <summary>
        /// NamePropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class NamePropertyHandler : DomainPropertyValueHandler<NamedElement, string>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private NamePropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return NamedElement.NameDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the NamedElement instance.
            /// </summary>
            /// <param name="element">The NamedElement instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override string GetValue(NamedElement element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.namePropertyStorage;
             }

            /// <summary>
            /// SetValue, set the value for the NamedElement instance's this property.
            /// </summary>
            /// <param name="element">The NamedElement instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(NamedElement element, string newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                string oldValue = this.GetValue(element);
                // Assigning an equal value is a no-op and raises no change events. Strings compare
                // by value here, so null and empty count as different.
                if(newValue != oldValue)
                {
                    // ValueChanging runs before the field is written and ValueChanged after it.
                    // Handlers of each event therefore see the field in its old and new state
                    // respectively.
                    base.ValueChanging(element, oldValue, newValue);
                    element.namePropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Instance of the Name property handler.
            /// </summary>
            public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
        }
        #endregion

	}

    /// <summary>
    /// Represents an abstract element in a model that can have a declared name.
    /// </summary>
    [CLSCompliant(true)]
    [DomainObjectId("cd854f6d-0466-47ce-b886-8db6309c5950")]
    [DisplayNameResource("Telerik.Data.Dsl.DomainElement.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DescriptionResource("Telerik.Data.Dsl.DomainElement.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(EntityDiagramsDomainModel))]
    public abstract class DomainElement : NamedElement
    {
        #region Constructor, domain class Id

		/// <summary>
		/// Returns the type of the element based on the CLR type.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property calculated value.")]
		public ElementType GetElementTypeValue()
		{
			// The result is cached in elementType once it differs from DomainElement. While the
			// runtime type name matches no ElementType member, the value stays DomainElement and
			// the name lookup is repeated on every call.
			if (this.elementType == ElementType.DomainElement)
			{
				string name = this.GetType().ToString();
				// Takes the text after the last dot of the full runtime type name, so
				// "Telerik.Data.Dsl.Property" gives "Property". A name with no dot is kept whole,
				// because LastIndexOf returns -1 and the substring then starts at 0.
				string strippedTypeName = name.Substring(name.LastIndexOf('.') + 1);
				// The match is by exact, case-sensitive member name. A runtime type whose short
				// name is not an ElementType member reports DomainElement.
				if (Enum.IsDefined(typeof(ElementType), strippedTypeName))
				{
					this.elementType = (ElementType) Enum.Parse(typeof(ElementType), strippedTypeName);
				}
			}
			return this.elementType;
		}

		/// <summary>
		/// DomainElement serves as the "not yet resolved" marker for GetElementTypeValue, and is
		/// also what the ElementType property reports by default.
		/// </summary>
		private ElementType elementType = ElementType.DomainElement;

        private string descriptionPropertyStorage = string.Empty;
        private string namespacePropertyStorage = string.Empty;
        /// <summary>
        /// Starts as "String" to match the DefaultValue attribute on Type. A new element therefore
        /// reports System.String until a type is chosen.
        /// </summary>
        private string typePropertyStorage = "String";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">Partition where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        protected DomainElement(Partition partition, PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

	   /// <summary>
        /// DomainElement domain class Id.
        /// </summary>
        public static readonly new Guid DomainClassId = new Guid(0xcd854f6d, 0x466, 0x47ce, 0xb8, 0x86, 0x8d, 0xb6, 0x30, 0x9c, 0x59, 0x50);

        /// <summary>
        /// The description of the element. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainElement/Description.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainElement/Description.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.DomainElement/Description.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DefaultValue("")]
        [DomainObjectId("49e5d8ea-369e-4ef9-9164-74ec099cc0a7")]
        public string Description
        {
            [DebuggerStepThrough]
            get
            {
                return this.descriptionPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Goes through the handler so that change events fire. Equal values are ignored.
                DomainElement.DescriptionPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// DescriptionDomainPropertyId, return the property id for the 'Description' domain property.
        /// </summary>
        public static readonly Guid DescriptionDomainPropertyId = new Guid(0x49e5d8ea, 0x369e, 0x4ef9, 0x91, 0x64, 0x74, 0xec, 0x09, 0x9c, 0xc0, 0xa7);

        /// <summary>
        /// The domain element type. This is a calculated property which is based on the CLR type at runtime. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainElement/ElementType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainElement/ElementType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [ReadOnly(true)]
        [DefaultValue(ElementType.DomainElement)]
        [DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
        [DomainObjectId("2eba210b-fdd9-4947-9ea8-793472bc99eb")]
        public ElementType ElementType
        {
            [DebuggerStepThrough]
            get
            {
                // Calculated property with no setter. The value comes from the runtime type
                // through GetElementTypeValue.
                return ElementTypePropertyHandler.Instance.GetValue(this);
            }
        }
        /// <summary>
        /// ElementTypeDomainPropertyId, return the property id for the 'ElementType' domain property.
        /// </summary>
        public static readonly Guid ElementTypeDomainPropertyId = new Guid(0x2eba210b, 0xfdd9, 0x4947, 0x9e, 0xa8, 0x79, 0x34, 0x72, 0xbc, 0x99, 0xeb);

        /// <summary>
        /// Defines the namespace where the additional domain types are 
        /// listed. Namespaces are used to group together additional domain types. if any. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainElement/Namespace.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainElement/Namespace.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.DomainElement/Namespace.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DomainObjectId("88404712-f2f2-43ad-b2e8-25c9d8bd8ac5")]
        public string Namespace
        {
            [DebuggerStepThrough]
            get
            {
                return this.namespacePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Goes through the handler so that change events fire. Equal values are ignored.
                DomainElement.NamespacePropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// NamespaceDomainPropertyId, return the property id for the 'Namespace' domain property.
        /// </summary>
        public static readonly Guid NamespaceDomainPropertyId = new Guid(0x88404712, 0xf2f2, 0x43ad, 0xb2, 0xe8, 0x25, 0xc9, 0xd8, 0xbd, 0x8a, 0xc5);

        /// <summary>
        /// The base System.String type is used if not specified otherwise. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainElement/Type.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainElement/Type.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.DomainElement/Type.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")][DefaultValue("String")]
        [DomainObjectId("626635f1-a5a9-48ff-95fd-eb1e2ffb5b92")]
        [Editor("Telerik.VS.Data.Design.UI.DropDownTypeNameEditor, Telerik.OpenAccess.Dsl.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Type
        {
            [DebuggerStepThrough]
            get
            {
                return this.typePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Goes through the handler so that change events fire. Equal values are ignored.
                DomainElement.TypePropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// TypeDomainPropertyId, return the property id for the 'Type' domain property.
        /// </summary>
        public static readonly Guid TypeDomainPropertyId = new Guid(0x626635f1, 0xa5a9, 0x48ff, 0x95, 0xfd, 0xeb, 0x1e, 0x2f, 0xfb, 0x5b, 0x92);

        /// <summary>
        /// DescriptionPropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<DomainElement, string>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private DescriptionPropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainElement.DescriptionDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the DomainElement instance.
            /// </summary>
            /// <param name="element">The DomainElement instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override string GetValue(DomainElement element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.descriptionPropertyStorage;
             }

            /// <summary>
            /// SetValue, set the value for the DomainElement instance's this property.
            /// </summary>
            /// <param name="element">The DomainElement instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(DomainElement element, string newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                string oldValue = this.GetValue(element);
                // Assigning an equal value raises no events. The ValueChanging/ValueChanged pair
                // brackets the field write, the same as for Name.
                if(newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.descriptionPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Instance of the Description property handler.
            /// </summary>
            public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
        }
        /// <summary>
        /// ElementTypePropertyHandler is used to calculate the value of 'ElementType' property.
        /// </summary>
        internal sealed class ElementTypePropertyHandler : CalculatedPropertyValueHandler<DomainElement, ElementType>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private ElementTypePropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that used to calculate the 'ElementType' property value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainElement.ElementTypeDomainPropertyId;
                }
            }

            /// <summary>
            /// Used to get the 'ElementType' property value.
            /// </summary>
            /// <param name="element">DomainElement instance.</param>
            /// <returns>Property value.</returns>
            public sealed override ElementType GetValue(DomainElement element)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                // Delegates to the element, which resolves the value from its runtime type and
                // caches it once it is found.
                return element.GetElementTypeValue();
            }
            /// <summary>
            /// Instance of the ElementType calculated property handler.
            /// </summary>
            public static readonly ElementTypePropertyHandler Instance = new ElementTypePropertyHandler();
        }
        /// <summary>
        /// NamespacePropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class NamespacePropertyHandler : DomainPropertyValueHandler<DomainElement, string>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private NamespacePropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainElement.NamespaceDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the DomainElement instance.
            /// </summary>
            /// <param name="element">The DomainElement instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override string GetValue(DomainElement element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.namespacePropertyStorage;
             }

            /// <summary>
            /// SetValue, set the value for the DomainElement instance's this property.
            /// </summary>
            /// <param name="element">The DomainElement instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(DomainElement element, string newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                string oldValue = this.GetValue(element);
                // Assigning an equal value raises no events. The ValueChanging/ValueChanged pair
                // brackets the field write, the same as for Name.
                if(newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.namespacePropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Instance of the Namespace property handler.
            /// </summary>
            public static readonly NamespacePropertyHandler Instance = new NamespacePropertyHandler();
        }
        /// <summary>
        /// TypePropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class TypePropertyHandler : DomainPropertyValueHandler<DomainElement, string>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private TypePropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainElement.TypeDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the DomainElement instance.
            /// </summary>
            /// <param name="element">The DomainElement instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override string GetValue(DomainElement element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.typePropertyStorage;
             }

            /// <summary>
            /// SetValue, set the value for the DomainElement instance's this property.
            /// </summary>
            /// <param name="element">The DomainElement instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(DomainElement element, string newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                string oldValue = this.GetValue(element);
                // Assigning an equal value raises no events. The ValueChanging/ValueChanged pair
                // brackets the field write, the same as for Name.
                if(newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.typePropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Instance of the Type property handler.
            /// </summary>
            public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
        }
        #endregion

	}

    /// <summary>
    /// Represents a concrete type in a model.
    /// </summary>
    [CLSCompliant(true)]
    [DomainObjectId("c10b90be-d762-4db4-9f71-88364fd57743")]
    [DisplayNameResource("Telerik.Data.Dsl.DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DescriptionResource("Telerik.Data.Dsl.DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [ValidationState(ValidationState.Enabled)]
    [DomainModelOwner(typeof(EntityDiagramsDomainModel))]
    public abstract class DomainType : DomainElement
    {
        #region Constructor, domain properties
        /// <summary>
        /// The field starts at the enum's zero value, while the DefaultValue attribute names
        /// Public. The two agree only if Public is the zero member.
        /// </summary>
        private TypeAccessModifier accessModifierPropertyStorage;
        /// <summary>
        /// The field starts at the enum's zero value, while the DefaultValue attribute names None.
        /// The two agree only if None is the zero member.
        /// </summary>
        private TypeInheritanceModifier inheritanceModifierPropertyStorage;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">Partition where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        protected DomainType(Partition partition, PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// Represents the access modifier. The Public modifier is used to define that the type is exposed to all clients. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainType/AccessModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainType/AccessModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.DomainType/AccessModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")][DefaultValue(TypeAccessModifier.Public)]
        [DomainObjectId("2b282fc2-ec56-4ef8-a3d8-3c4b03af4eaf")]
        public TypeAccessModifier AccessModifier
        {
            [DebuggerStepThrough]
            get
            {
                return this.accessModifierPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Goes through the handler so that change events fire. Equal values are ignored.
                DomainType.AccessModifierPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// AccessModifierDomainPropertyId, return the property id for the 'AccessModifier' domain property.
        /// </summary>
        public static readonly Guid AccessModifierDomainPropertyId = new Guid(0x2b282fc2, 0xec56, 0x4ef8, 0xa3, 0xd8, 0x3c, 0x4b, 0x3, 0xaf, 0x4e, 0xaf);

        /// <summary>
        /// Determines whether this type is read-only, virtual, or sealed. Read-only allows only to others to read the value but not to set it. Virtual allows it to be overridden by the derived classes. Sealed disallows the property from overriding by its derived classes. 
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainType/InheritanceModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainType/InheritanceModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.DomainType/InheritanceModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")][DefaultValue(TypeInheritanceModifier.None)]
        [DomainObjectId("da900a1b-1cc0-4b8b-95df-4d665d3238fb")]
        public TypeInheritanceModifier InheritanceModifier
        {
            [DebuggerStepThrough]
            get
            {
                return this.inheritanceModifierPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Goes through the handler so that change events fire. Equal values are ignored.
                DomainType.InheritanceModifierPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// InheritanceModifierDomainPropertyId, return the property id for the 'InheritanceModifier' domain property.
        /// </summary>
        public static readonly Guid InheritanceModifierDomainPropertyId = new Guid(0xda900a1b, 0x1cc0, 0x4b8b, 0x95, 0xdf, 0x4d, 0x66, 0x5d, 0x32, 0x38, 0xfb);

        /// <summary>
        /// ShowPropertiesCompartment custom property.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainType/ShowPropertiesCompartment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainType/ShowPropertiesCompartment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [ReadOnly(true)]
        [DomainPropertyAttribute(Kind = DomainPropertyKind.CustomStorage)]
        [DomainObjectId("45603f63-3ceb-44b0-ab74-bcfd5c0e0c3b")]
        public bool ShowPropertiesCompartment
        {
            [DebuggerStepThrough]
            get
            {
                // Custom storage, read from the showPropertiesCompartment flag through the
                // handler.
                return ShowPropertiesCompartmentPropertyHandler.Instance.GetValue(this);
            }
            [DebuggerStepThrough]
            set
            {
                ShowPropertiesCompartmentPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// ShowPropertiesCompartmentDomainPropertyId, return the property id for the 'ShowPropertiesCompartment' domain property.
        /// </summary>
        public static readonly Guid ShowPropertiesCompartmentDomainPropertyId = new Guid(0x45603f63, 0x3ceb, 0x44b0, 0xab, 0x74, 0xbc, 0xfd, 0x5c, 0xe, 0xc, 0x3b);
        #endregion

        #region Customize property storage
        /// <summary>
        /// Backing store for the ShowPropertiesCompartment custom-storage property. It defaults to
        /// true, so the properties area starts out shown.
        /// </summary>
        private bool showPropertiesCompartment = true;
        /// <summary>
        /// Pushes the show or hide state onto the element's diagram shape. The new value is stored
        /// only when the element has a diagram object. Without one, the call leaves the stored flag
        /// unchanged.
        /// </summary>
        internal void SetShowPropertiesCompartmentValue(bool value)
        {
            ShapeElement diagramObj=DiagramUtils.GetDiagramObject(this);
            if (null != diagramObj)
            {
                ElementListCompartment compartment = null;
                if (diagramObj is ClassShape)
                    compartment = ((ClassShape)diagramObj).PropertiesCompartment;
                if (diagramObj is InterfaceShape)
                    compartment = ((InterfaceShape)diagramObj).PropertiesCompartment;
                // The flag is assigned before the compartment is toggled, so a read during
                // SetShowHideState already sees the new value.
                this.showPropertiesCompartment = value;
                compartment.SetShowHideState(value);

            }
        }
        /// <summary>
        /// Returns the stored flag only. It does not query the shape, so it reflects the last value
        /// accepted while a diagram object existed.
        /// </summary>
        internal bool GetShowPropertiesCompartmentValue()
        {
            return this.showPropertiesCompartment;
        }
        #endregion

        #region RelationshipsMetaData
#pragma warning disable 1591

		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the single owning model through the DomainModelHasTypes relationship.
				// Returns null when the type is not linked to any model.
				return DomainRoleInfo.GetLinkedElement(this,global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
			}
			[DebuggerStepThrough]
			set
			{
				 // Setting the owner creates or replaces the DomainModelHasTypes link.
				 DomainRoleInfo.SetLinkedElement(this,global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId, value);
			}
		}

		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Property> Properties
		{
			[DebuggerStepThrough]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Property>, global::Telerik.Data.Dsl.Property>(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
			}
		}

		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Method> Methods
		{
			[DebuggerStepThrough]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Method>, global::Telerik.Data.Dsl.Method>(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
			}
		}

		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> Inheritors
		{
			[DebuggerStepThrough]
			get
			{
				// This type plays the base-type role in each of these links, so the collection
				// lists the types that derive from it.
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(global::Telerik.Data.Dsl.Inheritance.BaseTypeDomainRoleId);
			}
		}

		/// <summary>
		/// BaseType and Inheritors are the two ends of the Inheritance relationship. Setting
		/// BaseType on one type adds it to the other's Inheritors.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainType BaseType
		{
			[DebuggerStepThrough]
			get
			{
				// Returns null when the type has no base type link.
				return DomainRoleInfo.GetLinkedElement(this,global::Telerik.Data.Dsl.Inheritance.InheritorDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
			}
			[DebuggerStepThrough]
			set
			{
				 DomainRoleInfo.SetLinkedElement(this,global::Telerik.Data.Dsl.Inheritance.InheritorDomainRoleId, value);
			}
		}

		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole> DomainRoles
		{
			[DebuggerStepThrough]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole>, global::Telerik.Data.Dsl.DomainRole>(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
			}
		}

#pragma warning restore 1591
		#endregion

		#region Validation Methods

        /// <summary>
        /// Runs when validation is started from the menu, on save and on open.
        /// </summary>
        [ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
        private void ValidateTypeName(ValidationContext context)
        {
            // Starts empty, so that a null Name and a whitespace-only Name both reach the same
            // empty-name error below.
            string name = string.Empty;

            if (!string.IsNullOrEmpty(this.Name))
            {
                name = this.Name.Trim();
            }

            // Empty or whitespace-only names log the empty-name error and stop, so the identifier
            // check never runs on them.
            if (string.IsNullOrEmpty(name))
            {
                // Both failures log under the same code, "ClassDiagramError 10", so they can be
                // told apart only by their message text.
                context.LogError(global::Telerik.Data.Dsl.Validation.Resource.EmptyTypeNameError, "ClassDiagramError 10", this);
                return;
            }

         	// Default language identifier, used when the model has no settings or no naming
         	// settings to supply ProjectLanguage.
         	string lang = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
			DomainModel model = this.DomainModel;
			// A DomainModel is itself a DomainType, and its own settings are used in place of a
			// parent model's.
			if(this is DomainModel)
				model = this as DomainModel;
			// Each level of the settings chain can be null. Any missing level keeps the default
			// language.
			if(model != null && model.Settings != null && model.Settings.NamingSettings != null)
			{
				lang = model.Settings.NamingSettings.ProjectLanguage;
			}
			// Checks the untrimmed Name. A name with leading or trailing spaces passes the empty
			// check above but is judged here as written.
			bool isValidName = Telerik.OpenAccess.Metadata.NamingStrategyUtilities.IsValidIdentifier(this.Name, lang);
            if (!isValidName)
            {
                // The message is formatted with the current UI culture and inserts the name as
                // entered.
                string errorMsg = string.Format(CultureInfo.CurrentUICulture, global::Telerik.Data.Dsl.Validation.Resource.InvalidTypeNameError, this.Name);
                context.LogError(errorMsg, "ClassDiagramError 10", this);
                return;
            }
        }

		#endregion

        /// <summary>
        /// DomainType domain class Id.
        /// </summary>
        public static readonly new Guid DomainClassId = new Guid(0xc10b90be, 0xd762, 0x4db4, 0x9f, 0x71, 0x88, 0x36, 0x4f, 0xd5, 0x77, 0x43);

        /// <summary>
        /// AccessModifierPropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class AccessModifierPropertyHandler : DomainPropertyValueHandler<DomainType, TypeAccessModifier>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private AccessModifierPropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainType.AccessModifierDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the DomainType instance.
            /// </summary>
            /// <param name="element">The DomainType instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override TypeAccessModifier GetValue(DomainType element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.accessModifierPropertyStorage;
             }

            /// <summary>
            /// SetValue, set the value for the DomainType instance's this property.
            /// </summary>
            /// <param name="element">The DomainType instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(DomainType element, TypeAccessModifier newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                TypeAccessModifier oldValue = this.GetValue(element);
                // Assigning an equal enum value raises no events. The ValueChanging/ValueChanged
                // pair brackets the field write.
                if(newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.accessModifierPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Instance of the AccessModifier property handler.
            /// </summary>
            public static readonly AccessModifierPropertyHandler Instance = new AccessModifierPropertyHandler();
        }
        /// <summary>
        /// InheritanceModifierPropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class InheritanceModifierPropertyHandler : DomainPropertyValueHandler<DomainType, TypeInheritanceModifier>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private InheritanceModifierPropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainType.InheritanceModifierDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the DomainType instance.
            /// </summary>
            /// <param name="element">The DomainType instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override TypeInheritanceModifier GetValue(DomainType element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.inheritanceModifierPropertyStorage;
             }

            /// <summary>
            /// SetValue, set the value for the DomainType instance's this property.
            /// </summary>
            /// <param name="element">The DomainType instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(DomainType element, TypeInheritanceModifier newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                TypeInheritanceModifier oldValue = this.GetValue(element);
                // Assigning an equal enum value raises no events. The ValueChanging/ValueChanged
                // pair brackets the field write.
                if(newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.inheritanceModifierPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Instance of the InheritanceModifier property handler.
            /// </summary>
            public static readonly InheritanceModifierPropertyHandler Instance = new InheritanceModifierPropertyHandler();
        }
        /// <summary>
        /// ShowPropertiesCompartmentPropertyHandler, this class provides the method GetValue and SetValue which
        /// is used to get and set the property value to a domain class instance. There
        /// is only one instance created for each domain property. The reason behind this
        /// is that in most cases customize the property get and set methods can be easily
        /// done by overriding the methods GetValue and SetValue, instead of using the event
        /// handlers. This provides a very efficient way for the logic customization.
        /// </summary>
        internal sealed class ShowPropertiesCompartmentPropertyHandler : DomainPropertyValueHandler<DomainType, bool>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            private ShowPropertiesCompartmentPropertyHandler() { }

            /// <summary>
            /// DomainPropertyId, return the id of the domain property that changed value.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DomainType.ShowPropertiesCompartmentDomainPropertyId;
                }
            }


            /// <summary>
            /// GetValue, get the property's value from the DomainType instance.
            /// </summary>
            /// <param name="element">The DomainType instance holds this property.</param>
            /// <returns>Based property value.</returns>
            public sealed override bool GetValue(DomainType element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                return element.GetShowPropertiesCompartmentValue();
             }

            /// <summary>
            /// SetValue, set the value for the DomainType instance's this property.
            /// </summary>
            /// <param name="element">The DomainType instance holds this property.</param>
            /// <param name="newValue">The value will set to the domain property, it will be validated before set.</param>
            public sealed override void SetValue(DomainType element, bool newValue)
            {
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
                // The old value comes from the stored flag and not from the shape, so a set is
                // skipped whenever the flag already holds the requested value.
                bool oldValue = this.GetValue(element);
                if(newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.SetShowPropertiesCompartmentValue(newValue);
                    // Reports the value read back after the set rather than newValue. When no
                    // diagram object exists the stored flag does not change, and the event then
                    // carries the unchanged value.
                    base.ValueChanged(element, oldValue, this.GetValue(element));
                }
            }

            /// <summary>
            /// Instance of the ShowPropertiesCompartment property handler.
            /// </summary>
            public static readonly ShowPropertiesCompartmentPropertyHandler Instance = new ShowPropertiesCompartmentPropertyHandler();
        }

	}
}

#pragma warning restore 1591
