#define CODE_ANALYSIS

namespace Telerik.Data.Dsl
{
	#region EntitySetProperty
	/// <summary>
	/// Represents the EntitySetProperty domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("183e6cbb-2665-4fd6-8623-ff7706da2949")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.EntitySetProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.EntitySetProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProviderAttribute(typeof(global::Telerik.Data.Dsl.EntitySetPropertyTypeDescriptionProvider))]
	public class EntitySetProperty : global::Telerik.Data.Dsl.MetaMember
	{
		#region Constructor, domain class Id
		/// <summary>
		/// EntitySetProperty domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x183e6cbb, 0x2665, 0x4fd6, 0x86, 0x23, 0xff, 0x77, 0x06, 0xda, 0x29, 0x49);
		
		/// <summary>
		/// Initializes a new instance of <see cref="EntitySetProperty"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public EntitySetProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="EntitySetProperty"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public EntitySetProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		#endregion

		#region TypeLabel
		/// <summary>
		/// Returns the type label of the entity set as a queryable collection of its element type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
		public override string GetTypeLabelValue()
		{
			// A null or empty namespace gives the bare form, for example "IQueryable<Order>";
			// otherwise "IQueryable<Sales.Order>".
			if (string.IsNullOrEmpty(this.Namespace))
			{
				return string.Format("IQueryable<{0}>", this.Type);
			}
			return string.Format("IQueryable<{0}.{1}>", this.Namespace, this.Type);
		}
		#endregion

		#region Domain Properties
		#region DomainContext kind [None]
		
		/// <summary>
		/// Domain Class EntitySetProperty has role DomainClassEntitySetPropertyDomainContext targeting Domain Class DomainContainer.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainContainer DomainContext
		{
			[System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				// Reads the element linked through the metadata container relationship and returns
				// null when no link exists or the linked element is not a DomainContainer.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.MetadataContainerHasProperties.EntitySetPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainContainer;
			}
			[System.Diagnostics.DebuggerStepThroughAttribute]
			set
			{
				// Setting a value replaces the existing link in this role; setting null removes
				// it.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.MetadataContainerHasProperties.EntitySetPropertyDomainRoleId, value);
			}
		}
		#endregion

		#endregion
		

	}
	#endregion

	#region KeysPropertyDescriptor
	/// <summary>
	/// A stateless placeholder type with only a default constructor; it has no members to rely on.
	/// </summary>
	internal class KeysPropertyDescriptor
    {
        public KeysPropertyDescriptor() : base() { }
    }
	#endregion

	#region LanguageDependentConverter

    /// <summary>
    /// Maps between display names and values for the property grid; names and values are matched by
    /// position, so GetNames and GetValues must return arrays of the same length and order.
    /// </summary>
    internal abstract class LanguageDependentConverter : global::System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Both caches are filled on first use from the context passed in at that time and never
        /// refreshed, so later calls with another context still get the first results.
        /// </summary>
        private string[] namesCache;
        private global::System.CodeDom.Compiler.CodeDomProvider provider;
        private object[] valuesCache;

        protected abstract string[] GetNames(global::System.ComponentModel.ITypeDescriptorContext context);
        protected abstract object[] GetValues(global::System.ComponentModel.ITypeDescriptorContext context);

        protected LanguageDependentConverter()
            : base()
        {
        }

        /// <summary>
        /// Always allows conversion from a string; other source types are left to the base converter.
        /// </summary>
        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Always allows conversion to a string; other destination types are left to the base converter.
        /// </summary>
        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// This method attempts to convert a string to one of the standard values by its name.  If no name
        /// matches, it returns null when the standard values are exclusive, otherwise the string itself.
        /// </summary>
        public override object ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            try
            {
                string strValue = value as string;
                if (null != strValue)
                {
                    // Values are fetched before names; when they are first filled, each cache uses
                    // the context of this call.
                    object[] values = GetValuesInternal(context);
                    string[] names = GetNamesInternal(context);

                    for (int i = 0; i < names.Length; i++)
                    {
                        // Names are compared by exact, case-sensitive ordinal match, so "id" does
                        // not match "Id".
                        if (EqualValue(names[i], strValue))
                        {
                            return values[i];
                        }
                    }

                    // This converter always reports exclusive values, so unknown names become null
                    // unless a subclass overrides the check.
                    if (GetStandardValuesExclusive(context))
                    {
                        return null;
                    }
                    else
                    {
                        return value;
                    }
                }
                else
                {
                    // Non-string input is passed to TypeConverter, which throws
                    // NotSupportedException for it.
                    return base.ConvertFrom(context, culture, value);
                }
            }
            catch (global::System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method attempts to convert a value to the name of the matching standard value.  If no value
        /// matches, it returns an empty string when the standard values are exclusive, otherwise the value itself.
        /// </summary>
        public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            try
            {
                if (destinationType == typeof(string))
                {
                    object[] values = GetValuesInternal(context);
                    string[] names = GetNamesInternal(context);
                    for (int i = 0; i < values.Length; i++)
                    {
                        // The reference test comes first so that equal references match at once; a
                        // null entry in the values array throws here when the references differ.
                        if (values[i] == value || values[i].Equals(value))
                        {
                            return names[i];
                        }
                    }

                    if (GetStandardValuesExclusive(context))
                    {
                        // With exclusive values, an unknown value is shown as an empty string
                        // rather than its own text.
                        return string.Empty;
                    }
                    else
                    {
                        return value;
                    }
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            catch (global::System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method always returns a collection of all supported values.  This will
        /// use GetValuesInternal.
        /// </summary>
        public override global::System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            try
            {
                // The standard values collection is built over the cached array itself, not a
                // copy.
                return new StandardValuesCollection(GetValuesInternal(context));
            }
            catch (global::System.Exception)
            {
                throw;
            }
        }

        public override bool GetStandardValuesExclusive(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Builds names from the values' ToString results, ignoring GetNames and its cache; a null
        /// value throws.
        /// </summary>
        internal string[] GetNamesFromTypeConverterNoProvider(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            global::System.Collections.Generic.List<string> names = new global::System.Collections.Generic.List<string>(GetValuesInternal(context).Length);

            foreach (object o in GetValuesInternal(context))
            {
                names.Add(o.ToString());
            }

            return names.ToArray();
        }
        /// <summary>
        /// A null result from GetNames is not cached, so GetNames is called again on the next use.
        /// </summary>
        internal string[] GetNamesInternal(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            if (namesCache == null)
            {
                namesCache = GetNames(context);
            }
            return namesCache;
        }

        /// <summary>
        /// This can be overriden to provide a language dependent code provider.
        /// By default this returns null.
        /// </summary>
        protected virtual global::System.CodeDom.Compiler.CodeDomProvider GetProvider()
        {
            return null;
        }

        /// <summary>
        /// convenience function to compare two strings
        /// </summary>
        public static bool EqualValue(string str1, string str2)
        {
            return EqualValue(str1, str2, false);
        }

        public static bool EqualValue(string str1, string str2, bool caseInsensitive)
        {
            // Null equals only null; a null and a non-null string never match, in either
            // comparison mode.
            if (str1 == null || str2 == null)
            {
                return str1 == str2;
            }

            if (caseInsensitive)
            {
                return (global::System.String.Compare(str1, str2, global::System.StringComparison.OrdinalIgnoreCase) == 0);
            }
            else
            {
                return (global::System.String.Compare(str1, str2, global::System.StringComparison.Ordinal) == 0);
            }
        }
        /// <summary>
        /// As with names, a null result from GetValues is requested again each time.
        /// </summary>
        internal object[] GetValuesInternal(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            if (valuesCache == null)
            {
                valuesCache = GetValues(context);
            }
            return valuesCache;
        }

        /// <summary>
        /// GetProvider returns null by default, and a null provider is not remembered, so it is
        /// asked again on each read until it returns an object.
        /// </summary>
        internal protected global::System.CodeDom.Compiler.CodeDomProvider Provider
        {
            get
            {
                if (provider == null)
                {
                    provider = GetProvider();
                }
                return provider;
            }
        }
    }
	#endregion

	#region DomainModelBase
	/// <summary>
	/// The abstract base class for the DomainModel domain model.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.ComponentModel.TypeDescriptionProviderAttribute(typeof(DomainModelBaseTypeDescriptionProvider))]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("d6ebfe4c-76d2-42ac-bee6-2d0b0caf36a1")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationStateAttribute(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	public abstract class DomainModelBase : global::Telerik.Data.Dsl.DomainType
	{
		#region Constructor
		/// <summary>
		/// DomainModelBase domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0xd6ebfe4c, 0x76d2, 0x42ac, 0xbe, 0xe6, 0x2d, 0x0b, 0x0c, 0xaf, 0x36, 0xa1);

		/// <summary>
		/// Initializes a new instance of <see cref="DomainModelBase"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected DomainModelBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Properties

		#region OpenAccessMetadata
		/// <summary>
		/// Backing store for OpenAccessMetadata.
		/// </summary>
		private global::Telerik.OpenAccess.Metadata.MetadataContainer container;
		
		/// <summary>
		/// DomainProperty OpenAccessMetadata's value.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a3929fc7-70fa-4fa6-80d6-e5cca6a967cf")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=Microsoft.VisualStudio.Modeling.DomainPropertyKind.CustomStorage)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModel/OpenAccessMetadata.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModel/OpenAccessMetadata.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public global::Telerik.OpenAccess.Metadata.MetadataContainer OpenAccessMetadata
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataPropertyHandler.Instance.GetValue(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty OpenAccessMetadata value handler.
		/// </summary>
		internal sealed class OpenAccessMetadataPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainModelBase, global::Telerik.OpenAccess.Metadata.MetadataContainer>
		{
			private OpenAccessMetadataPropertyHandler() : base() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataDomainPropertyId;
				}
			}
			public sealed override global::Telerik.OpenAccess.Metadata.MetadataContainer GetValue(global::Telerik.Data.Dsl.DomainModelBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.GetOpenAccessMetadataValue();
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainModelBase element, global::Telerik.OpenAccess.Metadata.MetadataContainer newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::Telerik.OpenAccess.Metadata.MetadataContainer oldValue = element.GetOpenAccessMetadataValue();
				// Reference comparison: handing in the same container object again raises no
				// change events; a different object always does, even if its contents are equal.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.SetOpenAccessMetadataValue(newValue);
					// The reported new value is read back through the getter, so setting null
					// reports the fresh container that the getter creates in its place.
					this.ValueChanged(element, oldValue, element.GetOpenAccessMetadataValue());
				}
			}
			/// <summary>A handler instance which can handle storage of properties of this type.</summary>
			public static readonly global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainModelBase.OpenAccessMetadataPropertyHandler();
		}

		/// <summary>The Id of the OpenAccessMetadata domain property.</summary>
		public static readonly global::System.Guid OpenAccessMetadataDomainPropertyId = new System.Guid(0xa3929fc7, 0x70fa, 0x4fa6, 0x80, 0xd6, 0xe5, 0xcc, 0xa6, 0xa9, 0x67, 0xcf);

		/// <summary>
		/// Gets the value of the backing store, creating it on first use.<para />
		/// Interception method for OpenAccessMetadata's value.
		/// </summary>
		private global::Telerik.OpenAccess.Metadata.MetadataContainer GetOpenAccessMetadataValue()
		{
            // Created lazily and named after the model as it is named at first read; renaming the
            // model later does not rename an already created container.
            if (this.container == null)
            {
                // Setting the property to null is not lasting: the next read makes a new, empty
                // container.
                this.container = new global::Telerik.OpenAccess.Metadata.MetadataContainer(this.Name);
            }

            return container;
		}

		/// <summary>
		/// Sets the value of the backing store.<para />
		/// Interception method for OpenAccessMetadata's value.
		/// </summary>
		private void SetOpenAccessMetadataValue(global::Telerik.OpenAccess.Metadata.MetadataContainer newValue)
		{
			this.container = newValue;
		}
		#endregion

		#region Settings
		/// <summary>
		/// Backing store for Settings.
		/// </summary>
		private Telerik.Data.Dsl.ModelSettings settings;
		
		/// <summary>
		/// DomainProperty Settings's value.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a6a3129e-b8fa-4636-845b-1163c98c616d")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=Microsoft.VisualStudio.Modeling.DomainPropertyKind.CustomStorage)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModel/Settings.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModel/Settings.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public Telerik.Data.Dsl.ModelSettings Settings
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Telerik.Data.Dsl.DomainModelBase.SettingsPropertyHandler.Instance.GetValue(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Telerik.Data.Dsl.DomainModelBase.SettingsPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty Settings value handler.
		/// </summary>
		internal sealed class SettingsPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainModelBase, Telerik.Data.Dsl.ModelSettings>
		{
			private SettingsPropertyHandler() : base() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainModelBase.SettingsDomainPropertyId;
				}
			}
			public sealed override Telerik.Data.Dsl.ModelSettings GetValue(global::Telerik.Data.Dsl.DomainModelBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.GetSettingsValue();
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainModelBase element, Telerik.Data.Dsl.ModelSettings newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				Telerik.Data.Dsl.ModelSettings oldValue = element.GetSettingsValue();
				// As with the metadata, this is a reference comparison, and null is replaced by
				// fresh settings on the next read.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.SetSettingsValue(newValue);
					this.ValueChanged(element, oldValue, element.GetSettingsValue());
				}
			}
			/// <summary>A handler instance which can handle storage of properties of this type.</summary>
			public static readonly global::Telerik.Data.Dsl.DomainModelBase.SettingsPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainModelBase.SettingsPropertyHandler();
		}

		/// <summary>The Id of the Settings domain property.</summary>
		public static readonly global::System.Guid SettingsDomainPropertyId = new System.Guid(0xa6a3129e, 0xb8fa, 0x4636, 0x84, 0x5b, 0x11, 0x63, 0xc9, 0x8c, 0x61, 0x6d);

		/// <summary>
		/// Gets the value of the backing store, creating it on first use.<para />
		/// Interception method for Settings's value.
		/// </summary>
		private Telerik.Data.Dsl.ModelSettings GetSettingsValue()
		{
			// Settings are never seen as null by readers; the first read, or the first read after
			// null is stored, makes a default instance.
			return this.settings ?? (this.settings = new ModelSettings());
		}

		/// <summary>
		/// Sets the value of the backing store.<para />
		/// Interception method for Settings's value.
		/// </summary>
		private void SetSettingsValue(Telerik.Data.Dsl.ModelSettings newValue)
		{
			this.settings = newValue;
		}
		#endregion
		#endregion

		#region Domain Roles
		#region Comments kind [LinkedElements]
		
		/// <summary>
		/// Domain Class DomainModel has role DomainModelDomainModelComments targeting Domain Class Comment.
		/// </summary>		
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment> Comments
		{
			[System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment>, global::Telerik.Data.Dsl.Comment>(global::Telerik.Data.Dsl.DomainModelHasComments.DomainModelDomainRoleId);
			}
		}
		#endregion

		#region Types kind [LinkedElements]
		
		/// <summary>
		/// Domain Class DomainModel has role DomainModelDomainModelTypes targeting Domain Class DomainType.
		/// </summary>		
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> Types
		{
			[System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId);
			}
		}
		#endregion

		#region DomainContext kind [LinkBackPointer]
		
		/// <summary>
		/// Domain Class DomainModel has role DomainModelDomainContext targeting Domain Class DomainContainer.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainContainer DomainContext
		{
			[System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId) as global::Telerik.Data.Dsl.DomainContainer;
			}
			[System.Diagnostics.DebuggerStepThroughAttribute]
			internal set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId, value);
			}
		}
		#endregion

		#region DomainMethods kind [LinkedElements]
		
		/// <summary>
		/// Domain Class DomainModel has role DomainModelDomainModelDomainMethods targeting Domain Class DomainMethod.
		/// </summary>		
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod> DomainMethods
		{
			[System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod>, global::Telerik.Data.Dsl.DomainMethod>(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId);
			}
		}
		#endregion

		#region DomainMethodReturnShapes kind [LinkedElements]
		
		/// <summary>
		/// Domain Class DomainModel has role DomainModelDomainModelDomainMethodReturnShapes targeting Domain Class DomainMethodReturnShape.
		/// </summary>		
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethodReturnShape> DomainMethodReturnShapes
		{
			[System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethodReturnShape>, global::Telerik.Data.Dsl.DomainMethodReturnShape>(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId);
			}
		}
		#endregion
		#endregion

		#region Domain Model Behavior
		/// <summary>
		/// Performs additional rule-based checks on deserialized elements before
		/// merging them into the model.
		/// </summary>
		/// <param name="rootElement">Starting element of the group to be checked.</param>
		/// <param name="elementGroupPrototype">Element group being merged in.</param>
		/// <returns>True if the group is suitable for merging; false if the element group will not be merged.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			if (rootElement != null)
			{
				// The class info is looked up in this model's partition directory, so the incoming
				// class must be registered in this store's domain data.
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementClassInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any element derived from one of these four classes is accepted at once, without
				// asking the base class, because MergeRelate below has a collection to place it
				// in.
				if (rootElementClassInfo.IsDerivedFrom(Telerik.Data.Dsl.DomainMethodReturnShape.DomainClassId)) { return true; }
				if (rootElementClassInfo.IsDerivedFrom(Telerik.Data.Dsl.Comment.DomainClassId)) { return true; }
				if (rootElementClassInfo.IsDerivedFrom(Telerik.Data.Dsl.DomainType.DomainClassId)) { return true; }
				if (rootElementClassInfo.IsDerivedFrom(Telerik.Data.Dsl.DomainMethod.DomainClassId)) { return true; }
			}
			// A null root element, or a root of any other class, is judged by the base class
			// alone.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		
		/// <summary>
		/// Processes an element that was deserialized from another model (not this one), and is being copied into this model.
		/// </summary>
		/// <param name="sourceElement">Incoming element from another model being merged in.</param>
		/// <param name="elementGroup">Root element group being merged into the model.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			global::Telerik.Data.Dsl.DomainMethodReturnShape sourceAsDomainMethodReturnShape = sourceElement as global::Telerik.Data.Dsl.DomainMethodReturnShape;
			// The casts are tried in the same order as in CanMerge, and each match returns at
			// once, so an element is added to one collection only.
			if (sourceAsDomainMethodReturnShape != null) { this.DomainMethodReturnShapes.Add(sourceAsDomainMethodReturnShape); return; }
			global::Telerik.Data.Dsl.Comment sourceAsComment = sourceElement as global::Telerik.Data.Dsl.Comment;
			if (sourceAsComment != null) { this.Comments.Add(sourceAsComment); return; }
			global::Telerik.Data.Dsl.DomainType sourceAsDomainType = sourceElement as global::Telerik.Data.Dsl.DomainType;
			if (sourceAsDomainType != null) { this.Types.Add(sourceAsDomainType); return; }
			global::Telerik.Data.Dsl.DomainMethod sourceAsDomainMethod = sourceElement as global::Telerik.Data.Dsl.DomainMethod;
			if (sourceAsDomainMethod != null) { this.DomainMethods.Add(sourceAsDomainMethod); return; }
			// Extension elements are dropped without linking only when the top-level transaction
			// context carries this key; without the key they fall through to the base behaviour.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}")) { return; }
			base.MergeRelate(sourceElement, elementGroup);
		}
		
		/// <summary>
		/// Processes an element that was deserialized from another model (not this one), and is being copied into this model.
		/// Removes the links between this model and the incoming element.
		/// </summary>
		/// <param name="sourceElement">Incoming element from another model being merged in.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			global::Telerik.Data.Dsl.DomainMethodReturnShape sourceAsDomainMethodReturnShape = sourceElement as global::Telerik.Data.Dsl.DomainMethodReturnShape;
			// Only the links from this model to the element are deleted, and only in the
			// relationship that matches its class; the element itself is not deleted here.
			if (sourceAsDomainMethodReturnShape != null)
			{
				// The cast to DomainModel assumes this instance is a DomainModel; any other
				// subclass of this abstract base would fail here with an invalid cast.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.GetLinks((global::Telerik.Data.Dsl.DomainModel)this, sourceAsDomainMethodReturnShape))
				{
					link.Delete(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId, global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainMethodReturnShapeDomainRoleId);
				}
			}
			else
			{
				global::Telerik.Data.Dsl.Comment sourceAsComment = sourceElement as global::Telerik.Data.Dsl.Comment;
				if (sourceAsComment != null)
				{
					foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Telerik.Data.Dsl.DomainModelHasComments.GetLinks((global::Telerik.Data.Dsl.DomainModel)this, sourceAsComment))
					{
						link.Delete(global::Telerik.Data.Dsl.DomainModelHasComments.DomainModelDomainRoleId, global::Telerik.Data.Dsl.DomainModelHasComments.CommentDomainRoleId);
					}
				}
				else
				{
					global::Telerik.Data.Dsl.DomainType sourceAsDomainType = sourceElement as global::Telerik.Data.Dsl.DomainType;
					if (sourceAsDomainType != null)
					{
						foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Telerik.Data.Dsl.DomainModelHasTypes.GetLinks((global::Telerik.Data.Dsl.DomainModel)this, sourceAsDomainType))
						{
							link.Delete(global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId);
						}
					}
					else
					{
						global::Telerik.Data.Dsl.DomainMethod sourceAsDomainMethod = sourceElement as global::Telerik.Data.Dsl.DomainMethod;
						if (sourceAsDomainMethod != null)
						{
							foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Telerik.Data.Dsl.DomainModelHasDomainMethods.GetLinks((global::Telerik.Data.Dsl.DomainModel)this, sourceAsDomainMethod))
							{
								link.Delete(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId);
							}
						}
						else
						{
							// Elements of other classes are left to the base class, matching the
							// fall-through in MergeRelate.
							base.MergeDisconnect(sourceElement);
						}
					}
				}
			}
		}
		#endregion

		#region Validation Methods
		/// <summary>
		/// Checks whether there are conflicting monikers--either duplicate names in the file with the
		///  same moniker or a merge incoming element with a moniker and a name that match an element already there.
		/// </summary>
		/// <param name="context">Validation context used to record messages.</param>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		protected virtual void ValidateMonikerAmbiguity(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Moniker checks are skipped while a file is being loaded or saved, because the
			// resolvers are still being filled by the serializer then and would report partial
			// results.
			if(Store.InSerializationTransaction)
			{
				return;
			}

			global::System.Collections.Generic.IDictionary<global::System.Guid, global::Microsoft.VisualStudio.Modeling.IMonikerResolver> monikerResolvers = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.GetMonikerResolvers(Store);
			foreach(global::Microsoft.VisualStudio.Modeling.ModelElement element in Store.ElementDirectory.AllElements)
			{
				global::System.Guid modelId = element.GetDomainClass().DomainModel.Id;
				global::Microsoft.VisualStudio.Modeling.IMonikerResolver targetMonikerResolver = null;
				// Elements whose domain model has no resolver, or a null one, are left unchecked;
				// only simple resolvers below can detect ambiguity.
				if(monikerResolvers.TryGetValue(modelId, out targetMonikerResolver) && targetMonikerResolver != null)
				{
					global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver simpleMonikerResolver = targetMonikerResolver as global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver;
					if(simpleMonikerResolver != null)
					{
						try
						{
							// Feeding each element to the resolver in turn makes the second
							// element with an already-seen moniker throw, which is how duplicates
							// are found.
							simpleMonikerResolver.ProcessAddedElement(element);
						}
						catch (global::Microsoft.VisualStudio.Modeling.AmbiguousMonikerException ex)
						{
							// The error names both conflicting elements and attaches this model
							// and the earlier element, then the scan goes on, so one validation
							// run reports every duplicate rather than only the first.
							context.LogError(global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), new object[] {ex.Moniker, global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetElementName(element), global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetElementName(ex.Element) }), "AmbiguousMoniker", new global::Microsoft.VisualStudio.Modeling.ModelElement[] { this, ex.Element });
						}
					}
				}
			}
			// Every simple resolver is reset after the scan, so the names it recorded during this
			// pass do not count as duplicates on the next validation run.
			foreach(global::Microsoft.VisualStudio.Modeling.IMonikerResolver monikerResolver in monikerResolvers.Values)
			{
				global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver simpleMonikerResolver = monikerResolver as global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver;
				if(simpleMonikerResolver != null)
				{
					simpleMonikerResolver.Reset();
				}
			}
			// The dictionary returned for the store is emptied here, so any caller holding it
			// afterwards sees no resolvers.
			monikerResolvers.Clear();
		}
		#endregion
	}
	#endregion

	#pragma warning restore 1591
}
