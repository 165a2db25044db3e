using System;

namespace Telerik.Data.Dsl {
	#region CollectionNavigationalPropertyConverter class

	/// <summary>
	/// Shows an association's navigation setting as a boolean in the property grid, and lets the
	/// row expand into the target navigational property's own sub-properties, with Nullable left
	/// out.
	/// </summary>
	internal class CollectionNavigationalPropertyConverter : global::System.ComponentModel.BooleanConverter {
		/// <summary>
		/// Names compared against descriptor names by ListContains with case-sensitive matching, so
		/// only a descriptor named exactly "Nullable" is dropped.
		/// </summary>
		private static string[] hiddenProperties = new string[] { "Nullable"};
		/// <summary>
		/// Built on first use and reused while the target navigational property stays the same;
		/// it is rebuilt when another target is served.
		/// </summary>
		private global::System.ComponentModel.PropertyDescriptorCollection filteredCollection;
		private object filteredTarget;
		public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType) {
			return destinationType == typeof(global::System.String) || base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// A bool value is shown as its own text; any other value is shown as "BiDirectional" when
		/// the context resolves to an association, and as null when it does not.
		/// </summary>
		public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType) {
			if (destinationType == typeof(global::System.String)) {
				// The null check is covered by the is test, which is false for null; both guard
				// the ToString call.
				if (value != null && value is bool) {
					return value.ToString();
				}
				Association association = AssociationTypeConverter.GetAssociationFromContext(context);
				if (association == null) return null;
				return "BiDirectional";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Only descriptors of the target navigational property are gathered, and they are read
		/// again whenever the cache is empty or the target differs from the cached one.
		/// </summary>
		private global::System.ComponentModel.PropertyDescriptorCollection GetFilteredCollection(Association association) {
			if (filteredCollection == null || !object.ReferenceEquals(filteredTarget, association.TargetNavigationalProperty)) {
				filteredTarget = association.TargetNavigationalProperty;
				filteredCollection = new global::System.ComponentModel.PropertyDescriptorCollection(null);
				foreach (System.ComponentModel.PropertyDescriptor property in global::System.ComponentModel.TypeDescriptor.GetProperties(association.TargetNavigationalProperty)) {
					// Case-sensitive match, so a descriptor named "nullable" in lower case would
					// still be shown.
					if (!ListContains(hiddenProperties, property.Name, false)) filteredCollection.Add(property);
				}
			}
			return filteredCollection;
		}
		/// <summary>
		/// Returns null, not an empty collection, when no association can be found from the
		/// context, so callers must handle a missing list.
		/// </summary>
		public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.ComponentModel.ITypeDescriptorContext context, object value, global::System.Attribute[] attributes) {
			Association association = AssociationTypeConverter.GetAssociationFromContext(context);
			if (association == null) return null;
			return GetFilteredCollection(association);
		}
		/// <summary>
		/// Must agree with GetProperties: the row is expandable exactly when an association can be
		/// resolved, which keeps the grid from asking for sub-properties that would come back null.
		/// </summary>
		public override bool GetPropertiesSupported(global::System.ComponentModel.ITypeDescriptorContext context) {
			Association association = AssociationTypeConverter.GetAssociationFromContext(context);
			if (association == null) return false;
			return true;
		}
		/// <summary>
		/// Reports whether a value is present in a sequence of <see cref="T:System.String"/> values, possibly
		/// performing a case-insensitive comparison.
		/// </summary>
		/// <param name="array">The sequence of <see cref="T:System.String"/> values that will be searched.</param>
		/// <param name="value">The value whose presence in <paramref name="array"/> is to be searched.</param>
		/// <param name="caseInsensitive">A value indicating whether case should be ignored in comparisons.</param>
		public static bool ListContains(System.Collections.Generic.IEnumerable<string> array, string value, bool caseInsensitive) {
			// Stops at the first equal entry; an empty sequence yields false. A null sequence
			// throws when enumeration starts.
			foreach (string match in array) {
				if (LanguageDependentConverter.EqualValue(match, value, caseInsensitive))
					return true;
			}
			return false;
		}
	}
	#endregion
}
namespace Telerik.Data.Dsl {
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Generated code.")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0c6ce4c0-7deb-4ddd-b460-441fa98bbf98")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Property.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Property.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.PropertyTypeDescriptionProvider))]
	#region Property domain class
	/// <summary>
	/// DomainClass Property.
	/// </summary>
	public  class Property : PropertyBase {
		/// <summary>
		/// Created lazily by GetDomainMonikerValue and then kept for the life of this element.
		/// </summary>
		private global::Telerik.Data.Dsl.PropertyMoniker moniker;

		/// <summary>
		/// Internal flag on the instance only; it is not a domain property, so it does not go
		/// through the store.
		/// </summary>
		internal bool ShouldDeleteColumnAlongWithTheProperty { get; set; }

		/// <summary>
		/// Returns the moniker of this property, creating it on first use.
		/// </summary>
		public global::Telerik.Data.Dsl.PropertyMoniker GetDomainMonikerValue() {
			if (moniker == null) {
				moniker = new global::Telerik.Data.Dsl.PropertyMoniker(this);
			}
			return moniker;
		}

		#region Constructor, domain class Id
		/// <summary>
		/// Domain class Id for Property.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x0c6ce4c0, 0x7deb, 0x4ddd, 0xb4, 0x60, 0x44, 0x1f, 0xa9, 0x8b, 0xbf, 0x98);
		
		/// <summary>
		/// Property constructor.
		/// </summary>
		/// <param name="store">Store where new element is created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element is created.</param>
		public Property(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments) {
		}
	
		/// <summary>
		/// Property constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element is created.</param>
		public Property(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments) {
		}
		#endregion
		#region Properties
		#region DomainMoniker domain property code

		/// <summary>
		/// Domain Property Id for DomainMoniker.
		/// </summary>
		public static readonly global::System.Guid DomainMonikerDomainPropertyId = new global::System.Guid(0x3442c6a2, 0x3e9c, 0x47d3, 0x90, 0xc8, 0xf2, 0x0, 0xb7, 0x69, 0x4, 0x5d);
		/// <summary>
		/// Gets the DomainMoniker.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("3442c6a2-3e9c-47d3-90c8-f200b769045d")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Property/DomainMoniker.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Property/DomainMoniker.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::Telerik.Data.Dsl.PropertyMoniker DomainMoniker {
			// Calculated domain property: every read goes through the shared handler, which
			// returns the cached moniker.
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				return global::Telerik.Data.Dsl.Property.DomainMonikerPropertyHandler.Instance.GetValue(this);
			}
		}
		
		/// <summary>
		/// CalculatedPropertyValueHandler for DomainMoniker.
		/// </summary>
		internal sealed class DomainMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.Property, global::Telerik.Data.Dsl.PropertyMoniker> {
			private DomainMonikerPropertyHandler(){}
		
			public sealed override global::System.Guid DomainPropertyId { 
				[global::System.Diagnostics.DebuggerStepThrough]
				get { 
					return DomainMonikerDomainPropertyId; 
				} 
			}
			
			/// <summary>
			/// Rejects a null element before asking it for its moniker.
			/// </summary>
			public sealed override global::Telerik.Data.Dsl.PropertyMoniker GetValue(global::Telerik.Data.Dsl.Property element) {
				if (element == null) {
					throw new global::System.ArgumentNullException("element");
				}
				return element.GetDomainMonikerValue();
			}
			
			/// <summary>
			/// Single shared handler; the private constructor keeps this the only instance.
			/// </summary>
			public readonly static global::Telerik.Data.Dsl.Property.DomainMonikerPropertyHandler Instance = new global::Telerik.Data.Dsl.Property.DomainMonikerPropertyHandler();
		}
		
		#endregion // DomainMoniker domain property code

		#region DomainType opposite domain role accessor
		/// <summary>
		/// Gets or sets the DomainType that owns this property.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainType DomainType {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				// Null when the property is not yet linked to an owner, or when the linked owner
				// is not a DomainType.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set {
				// Assigning replaces the single owning link through the DomainTypeHasProperties
				// relationship.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, value);
			}
		}
		#endregion

		#endregion // Properties

		#region Methods
		#region Validation Methods
		#region ValidationMethod ValidateAttributeTypeDefined
		
		/// <summary>
		/// Check that the type property of property is not left undefined. 
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateAttributeTypeDefined(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context) {
			// A null or whitespace-only type ends up empty here, so "  " is reported the same as a
			// missing type.
			string typeProperty = String.Empty;
			if (!String.IsNullOrEmpty(this.Type))
			{
				typeProperty = this.Type.Trim();
			}
			if(String.IsNullOrEmpty(typeProperty))
			{
				// Uses DomainType.Name, so this assumes the property has an owner; an unowned
				// property would throw here during validation.
				string warningMessage = String.Format(System.Globalization.CultureInfo.CurrentUICulture, Telerik.Data.Dsl.Validation.Resource.MissingAttributeTypeWarning, this.DomainType.Name, this.Name);
				// Reported as a warning, so a missing type does not stop saving the way an empty
				// name does.
				context.LogWarning(warningMessage, "ClassDiagramWarning 01", this, this.DomainType);
			}
		}
		
		#endregion // ValidationMethod ValidateAttributeTypeDefined
		#region ValidationMethod ValidateAttributeNameNonEmpty

		/// <summary>
		/// Check that the name property of property is not left undefined. 
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateAttributeNameNonEmpty(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context) {
			// A null or whitespace-only name is treated as empty after trimming.
			string nameProperty = String.Empty;
			if (!String.IsNullOrEmpty(this.Name))
			{
				nameProperty = this.Name.Trim();
			}
			if(String.IsNullOrEmpty(nameProperty))
			{
				// Relies on an owning DomainType for the message text, like the type check.
				string error = String.Format(System.Globalization.CultureInfo.CurrentUICulture, Telerik.Data.Dsl.Validation.Resource.EmptyAttributeNameError, this.DomainType.Name);
				// Logged as an error, unlike the type check, so an unnamed property blocks
				// validation under the Save, Open and Menu categories.
				context.LogError(error,"ClassDiagramError 04", this, this.DomainType);
			}
		}
		#endregion // ValidationMethod ValidateAttributeNameNonEmpty
		#endregion
		#endregion // Methods
	}
	#endregion // Property domain class
}
