/*
 * Models a custom attribute that can be linked to a DomainClass or a PropertyBase and holds a
 * Name, a Namespace and a collection of DomainCustomAttributeParameter elements. Each string
 * property keeps its value in a private field. The getter reads that field, and the setter goes
 * through a singleton nested handler that ignores unchanged values and wraps the write in
 * ValueChanging and ValueChanged. Role properties find linked elements by relationship role id
 * rather than by fields. The merge overrides accept a parameter prototype, link the merged
 * parameter, and unlink it again on disconnect. CODE_ANALYSIS is defined so the conditional
 * SuppressMessage attribute on MergeDisconnect stays in the compiled type.
 */
#define CODE_ANALYSIS

namespace Telerik.Data.Dsl
{
	#region Using directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

	#endregion

	/// <summary>
	/// DomainClass DomainCustomAttribute.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("86b0423c-b5a0-461b-80e7-4d90b2c3b021")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttribute.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttribute.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class DomainCustomAttribute : ModelElement
	{
		#region Implementation
		
		#region BaseDiagram specific code
		
		#region Constructor, domain class Id
		/// <summary>
		/// DomainCustomAttribute domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x86b0423c, 0xb5a0, 0x461b, 0x80, 0xe7, 0x4d, 0x90, 0xb2, 0xc3, 0xb0, 0x21);
		/// <summary>
		/// Initializes a new instance of the <see cref="DomainCustomAttribute"/> class.
		/// </summary>
		/// <param name="store">Store in which DomainCustomAttribute instance is to be created.</param>
		/// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
		public DomainCustomAttribute(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainCustomAttribute.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DomainCustomAttribute"/> class.
		/// </summary>
		/// <param name="partition">Partition where DomainCustomAttribute instance is to be created.</param>
		/// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
		public DomainCustomAttribute(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Custom domain property: Name
		/// <summary>
		/// DomainProperty Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new System.Guid(0xb099c37e, 0xfda2, 0x44ee, 0xa0, 0xf1, 0x76, 0x13, 0xc4, 0xba, 0xf4, 0xd6);
		/// <summary>
		/// Starts as string.Empty, so Name reads as empty rather than null on a new element; the
		/// setter does not reject null, so null can still be stored later.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the Name property value. The Name property determines the Name of the DomainCustomAttribute.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttribute/Name.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttribute/Name.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b099c37e-fda2-44ee-a0f1-7613c4baf4d6")]
		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			// Assigning through the handler instead of the field is what makes the change hooks
			// run; writing namePropertyStorage directly would bypass them.
			[DebuggerStepThrough]
			set
			{
				global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// The private constructor plus the static Instance field give one shared handler for this
		/// property, reached from the Name setter.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttribute, string>
		{
			private NamePropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// DomainProperty Name domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					// Binds this handler to the Name property's id, the same Guid that appears in
					// the DomainObjectId attribute on Name.
					return NameDomainPropertyId;
				}
			}
			public sealed override string GetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Reads the raw field, so a value read here always equals what the Name getter
				// returns.
				return element.namePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Reads the current value via GetValue so the same null check and the same field
				// are used for the comparison.
				string oldValue = this.GetValue(element);
				// String != compares contents, so assigning an equal value is a no-op: with Name
				// "Order", setting "Order" again raises no hooks, while setting "Orders" runs
				// ValueChanging, stores it, then runs ValueChanged.
				if (newValue != oldValue)
				{
					// ValueChanging runs before the field write, so the old value is still in
					// place while it runs; ValueChanged follows with both values once the field
					// holds the new one.
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Static accessor for this property handler.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler();
		}
		#endregion
		#region Custom domain property: Namespace
		/// <summary>
		/// DomainProperty Namespace domain property id.
		/// </summary>
		public static readonly global::System.Guid NamespaceDomainPropertyId = new System.Guid(0x378a5a44, 0x0c4f, 0x4a22, 0xb6, 0xc8, 0x9f, 0xc8, 0x10, 0xa5, 0x2c, 0xc5);
		/// <summary>
		/// Follows the same pattern as Name: it is empty by default, the setter accepts null, and
		/// it changes only through NamespacePropertyHandler.
		/// </summary>
		private string namespacePropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the Namespace property value. The Namespace property determines the Namespace of the DomainCustomAttribute.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttribute/Namespace.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttribute/Namespace.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("378a5a44-0c4f-4a22-b6c8-9fc810a52cc5")]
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
				// Routed through the handler so unchanged values are skipped and the change hooks
				// run only for real changes.
				global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed class NamespacePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttribute, string>
		{
			private NamespacePropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// DomainProperty Namespace domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return NamespaceDomainPropertyId;
				}
			}
			public sealed override string GetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namespacePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// This is an ordinal content comparison too, so re-setting the same namespace does
				// nothing.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namespacePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Static accessor for this property handler.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler();
		}
		#endregion
		#region Role DomainCustomAttributeParameters: CustomAttribute/CustomAttributeParameter
		/// <summary>
		/// Get the value of the DomainCustomAttributeParameters role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter> DomainCustomAttributeParameters
		{
			[DebuggerStepThrough]
			get
			{
				// Built from the relationship's attribute-side role id, so the collection lists
				// the parameters linked to this attribute; MergeRelate adds to it when a parameter
				// is merged in.
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter>, global::Telerik.Data.Dsl.DomainCustomAttributeParameter>(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId);
			}
		}
		#endregion
		#region Role DomainClass: DomainCustomAttribute/DomainClass
		/// <summary>
        /// Get or set the value of the DomainClass role.
        /// </summary>
        public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
        {
			[System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The as cast yields null when no DomainClass is linked through this relationship,
                // so callers must handle a missing owner.
                return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
            }
			[System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes the link through the relationship's role on the attribute side rather
                // than a stored field.
                DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, value);
            }
        }
        #endregion
		#region Role PropertyBase: DomainCustomAttribute/PropertyBase
		/// <summary>
        /// Get or set the value of the PropertyBase role.
        /// </summary>
        public virtual global::Telerik.Data.Dsl.PropertyBase PropertyBase
        {
			[System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Uses a separate relationship from the DomainClass role, so the two getters are
                // answered independently; each returns null when its link is absent.
                return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.PropertyBase;
            }
			[System.Diagnostics.DebuggerStepThrough]
            set
            {
                DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, value);
            }
        }
        #endregion
		#region Merge support
		
		/// <summary>
        /// Verify if the given ProtoElementBase can be merged with this ModelElement.
        /// </summary>
        /// <param name="rootElement">Root element.</param>
        /// <param name="elementGroupPrototype">ElementGroupPrototype definition.</param>
		/// <returns>True, if ProtoElementBase can be merged.</returns>
        protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
        {
            // A null prototype is rejected up front; a null rootElement is allowed and simply
            // falls through to the base check.
            if (elementGroupPrototype == null) { throw new ArgumentNullException("elementGroupPrototype"); }

			if (rootElement != null)
			{
				// Looks up the metadata for the prototype root's class in this element's partition
				// so that derived classes can be matched.
				DomainClassInfo domainClassInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				// A root whose class passes IsDerivedFrom for the parameter class id is accepted
				// immediately; other roots are left to the base implementation.
				if (domainClassInfo.IsDerivedFrom(DomainCustomAttributeParameter.DomainClassId))
					return true;
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
        }
        
        /// <summary>
        /// Post-merge relationship processing.
        /// </summary>
        /// <param name="sourceElement">Merge with element.</param>
        /// <param name="elementGroup">Root elements to merge.</param>
        protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
        {
            if (sourceElement == null) { throw new ArgumentNullException("sourceElement"); }

			// Parameters are linked into DomainCustomAttributeParameters; anything else takes the
			// else branch.
			DomainCustomAttributeParameter customAttributeParameter = sourceElement as DomainCustomAttributeParameter;
			if (customAttributeParameter != null)
			{
				this.DomainCustomAttributeParameters.Add(customAttributeParameter);
			}
			else
			{
				// For an ExtensionElement, the base relate step is skipped when the top-level
				// transaction's context info holds this key. Because of the &&, the transaction
				// chain is dereferenced only for ExtensionElement sources, and in that case a
				// current transaction is required. Every other source goes to the base.
				if (!(sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}")))
				{
					base.MergeRelate(sourceElement, elementGroup);
				}
			}
        }
		
		/// <summary>
        /// Post-merge relationship disconnection.
        /// </summary>
        /// <param name="sourceElement">Merge with element.</param>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void MergeDisconnect(ModelElement sourceElement)
        {
            if (sourceElement == null) { throw new ArgumentNullException("sourceElement"); }

			// Mirrors MergeRelate: only parameters are unlinked here, and every other element goes
			// to the base disconnect.
			DomainCustomAttributeParameter customAttributeParameter = sourceElement as DomainCustomAttributeParameter;
			if (customAttributeParameter != null)
			{
				// Deletes every link between this attribute and the parameter, so duplicate links
				// between the same pair are all removed.
				foreach(ElementLink link in DomainCustomAttributeHasDomainCustomAttributeParameters.GetLinks(this, customAttributeParameter))
				{
					link.Delete(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId, DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId);
				}
			}
			else
			{
				// Non-parameter sources are handed to the base so its default disconnect still
				// applies.
				base.MergeDisconnect(sourceElement);
			}
        }
		#endregion

		#endregion
		
		#endregion
    }
}
