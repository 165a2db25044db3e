/*
 * Exposes the stored and calculated domain properties, the navigational-property roles and the
 * static link lookups of the Association relationship, the link between a source and a target
 * DomainClass. Stored properties keep their values in private fields; getters read those fields
 * directly, while setters always go through the singleton handler nested in Association, so the
 * change checks and notifications live in one place. The calculated properties have no field and
 * no setter and are recomputed by their handler on every read. The role properties and static
 * lookups do not keep state of their own; they ask the modeling store for the elements and links
 * related through fixed role ids.
 */
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region  DomainClass Association
	
	/// <summary>
	/// DomainRelationship Association has properties of types Multiplicity, System.String.
	/// </summary>
	public partial class Association
	{
		#region Domain properties

		#region SourceMultiplicity

		/// <summary>
		/// SourceMultiplicity domain property identifier.
		/// </summary>
		public static readonly global::System.Guid SourceMultiplicityDomainPropertyId = new global::System.Guid(0xe7bb7ac2U, 0xdb13, 0x40b0, 0xb3, 0x8d, 0x8e, 0x06, 0xdf, 0xe3, 0x35, 0x77);

		/// <summary>
		/// Gets or sets the value of the domain property SourceMultiplicity.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("e7bb7ac2-db13-40b0-b38d-8e06dfe33577")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/SourceMultiplicity.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("Telerik.Data.Dsl.Association/SourceMultiplicity.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/SourceMultiplicity.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.DefaultValue(Multiplicity.ZeroMany)]
		public Multiplicity SourceMultiplicity
		{
			// DebuggerStepThrough makes the debugger step over this trivial accessor instead of
			// into it; the same attribute sits on every accessor below.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the field directly and skips the handler, so a read raises no events; with
				// no initializer the field starts at the enum's zero value, and the DefaultValue
				// attribute above only tells designers which value counts as default.
				return this.sourceMultiplicityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// SourceMultiplicityPropertyHandler.SetValue reads the old value and returns
				// without doing anything when it equals the new one; otherwise it calls
				// ValueChanging, writes sourceMultiplicityPropertyStorage, then calls
				// ValueChanged, so listeners see the old and new values around the write.
				global::Telerik.Data.Dsl.Association.SourceMultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// In this class the field is written only by SourceMultiplicityPropertyHandler.SetValue,
		/// and SourceMultiplicityDecoratorValue is computed from it, so changing it also changes
		/// the label text read from that property.
		/// </summary>
		private Multiplicity sourceMultiplicityPropertyStorage;
	
		#endregion

		#region SourceRoleName

		/// <summary>
		/// SourceRoleName domain property identifier.
		/// </summary>
		public static readonly global::System.Guid SourceRoleNameDomainPropertyId = new global::System.Guid(0x2f2c3191U, 0x59a3, 0x451f, 0x9d, 0xd5, 0xb0, 0xd0, 0x22, 0x4e, 0x83, 0x5c);

		/// <summary>
		/// Gets or sets the value of the domain property SourceRoleName.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("2f2c3191-59a3-451f-9dd5-b0d0224e835c")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/SourceRoleName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/SourceRoleName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		public string SourceRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The initializer makes this getter return an empty string for a new association,
				// matching DefaultValue(""), until a different value is set.
				return this.sourceRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Strings are compared by value, so setting text equal to the current text raises
				// no events; null differs from the empty string, so it is stored as given and
				// later returned by the getter.
				global::Telerik.Data.Dsl.Association.SourceRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Starts as string.Empty rather than null; Browsable(false) above hides the property from
		/// the property grid but does not stop code from setting it.
		/// </summary>
		private string sourceRoleNamePropertyStorage = string.Empty;
	
		#endregion

		#region TargetMultiplicity

		/// <summary>
		/// TargetMultiplicity domain property identifier.
		/// </summary>
		public static readonly global::System.Guid TargetMultiplicityDomainPropertyId = new global::System.Guid(0x402d1bf3U, 0x7073, 0x49a7, 0xbf, 0x1f, 0x09, 0x8c, 0x53, 0x4e, 0x11, 0x61);

		/// <summary>
		/// Gets or sets the value of the domain property TargetMultiplicity.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("402d1bf3-7073-49a7-bf1f-098c534e1161")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/TargetMultiplicity.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("Telerik.Data.Dsl.Association/TargetMultiplicity.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/TargetMultiplicity.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.DefaultValue(Multiplicity.ZeroMany)]
		public Multiplicity TargetMultiplicity
		{
			// ReadOnly(true) only stops editing in the property grid; this setter still works from
			// code and still goes through the handler.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// As on the source side, the field starts at the enum's zero value because it has
				// no initializer.
				return this.targetMultiplicityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// TargetMultiplicityPropertyHandler.SetValue does nothing when the value is
				// unchanged; otherwise it raises ValueChanging, stores the value and raises
				// ValueChanged.
				global::Telerik.Data.Dsl.Association.TargetMultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// TargetMultiplicityDecoratorValue is derived from this field, so every write to it
		/// changes that label text as well.
		/// </summary>
		private Multiplicity targetMultiplicityPropertyStorage;
	
		#endregion

		#region TargetRoleName

		/// <summary>
		/// TargetRoleName domain property identifier.
		/// </summary>
		public static readonly global::System.Guid TargetRoleNameDomainPropertyId = new global::System.Guid(0xf7c340e8U, 0x93d2, 0x48db, 0x8d, 0x29, 0x7f, 0x53, 0xc2, 0x12, 0xf7, 0x56);

		/// <summary>
		/// Gets or sets the value of the domain property TargetRoleName.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("f7c340e8-93d2-48db-8d29-7f53c212f756")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/TargetRoleName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/TargetRoleName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		public string TargetRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns the stored text as it is; a new association returns the empty string
				// from the initializer.
				return this.targetRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// An equal string is a no-op with no events; any other value, null included, is
				// stored between the ValueChanging and ValueChanged calls.
				global::Telerik.Data.Dsl.Association.TargetRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Written only by TargetRoleNamePropertyHandler.SetValue in this class, so a direct field
		/// write would skip both change notifications.
		/// </summary>
		private string targetRoleNamePropertyStorage = string.Empty;
	
		#endregion

		#region Name

		/// <summary>
		/// Name domain property identifier.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x69aed8b6U, 0x3222, 0x4a8f, 0x98, 0xcc, 0x3c, 0x2b, 0x9f, 0xcd, 0x9c, 0x45);

		/// <summary>
		/// Gets or sets the value of the domain property Name.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("69aed8b6-3222-4a8f-98cc-3c2b9fcd9c45")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/Name.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("Telerik.Data.Dsl.Association/Name.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/Name.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string Name
		{
			// Unlike the role and property names, Name has no DefaultValue attribute and no
			// Browsable(false), so it is shown in the property grid in its category.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns the backing field; an association that was never named reports the empty
				// string from the initializer.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// NamePropertyHandler.SetValue throws ArgumentNullException only for a null
				// element, which cannot happen here because it passes this; for an unchanged value
				// it returns before raising any event.
				Telerik.Data.Dsl.Association.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Starts empty; nothing in this class enforces a non-empty or unique name.
		/// </summary>
		private string namePropertyStorage = string.Empty;
	
		#endregion

		#region SourcePropertyName

		/// <summary>
		/// SourcePropertyName domain property identifier.
		/// </summary>
		public static readonly global::System.Guid SourcePropertyNameDomainPropertyId = new global::System.Guid(0x361776bcU, 0xd398, 0x4e46, 0xa1, 0x3b, 0xb0, 0x71, 0x16, 0x4e, 0xd6, 0xa0);

		/// <summary>
		/// Gets or sets the value of the domain property SourcePropertyName.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("361776bc-d398-4e46-a13b-b071164ed6a0")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/SourcePropertyName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/SourcePropertyName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string SourcePropertyName
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the field directly; the empty-string initializer is what a new association
				// returns.
				return this.sourcePropertyNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// SourcePropertyNamePropertyHandler compares the old and new text and only when
				// they differ raises ValueChanging, stores and raises ValueChanged.
				global::Telerik.Data.Dsl.Association.SourcePropertyNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Hidden from the property grid by Browsable(false) but still a stored domain property
		/// with its own id, written only through its handler here.
		/// </summary>
		private string sourcePropertyNamePropertyStorage = string.Empty;
	
		#endregion

		#region TargetPropertyName

		/// <summary>
		/// TargetPropertyName domain property identifier.
		/// </summary>
		public static readonly global::System.Guid TargetPropertyNameDomainPropertyId = new global::System.Guid(0x8468958eU, 0x22fa, 0x47b7, 0xb4, 0xaa, 0x8f, 0x8e, 0x9b, 0x19, 0x2c, 0xbd);

		/// <summary>
		/// Gets or sets the value of the domain property TargetPropertyName.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("8468958e-22fa-47b7-b4aa-8f8e9b192cbd")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/TargetPropertyName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/TargetPropertyName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string TargetPropertyName
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns the stored text; the empty string until a different value has been set.
				return this.targetPropertyNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Setting the current text again is a no-op; any other value goes through
				// ValueChanging, the store and ValueChanged in that order.
				global::Telerik.Data.Dsl.Association.TargetPropertyNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Written in this class only by TargetPropertyNamePropertyHandler.SetValue, which keeps
		/// every change paired with its notifications.
		/// </summary>
		private string targetPropertyNamePropertyStorage = string.Empty;
	
		#endregion

		#region TargetMultiplicityDecoratorValue
		
		/// <summary>
		/// TargetMultiplicityDecoratorValue domain property identifier.
		/// </summary>
		public static readonly global::System.Guid TargetMultiplicityDecoratorValueDomainPropertyId = new global::System.Guid(0x9ed737a9U, 0xba41, 0x4bc5, 0xa6, 0xc7, 0xe2, 0xa6, 0xe5, 0x92, 0x61, 0x2e);

		/// <summary>
		/// Gets the value of the domain property TargetMultiplicityDecoratorValue.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("9ed737a9-ba41-4bc5-a6c7-e2a6e592612e")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/TargetMultiplicityDecoratorValue.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("Telerik.Data.Dsl.Association/TargetMultiplicityDecoratorValue.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/TargetMultiplicityDecoratorValue.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.DomainProperty(Kind = Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public string TargetMultiplicityDecoratorValue
		{
			// The property has no setter and no backing field; DomainPropertyKind.Calculated marks
			// it as computed on each read.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The handler calls GetTargetMultiplicityDecoratorValueValue, which passes
				// TargetMultiplicity to CalculateMultiplicityDecoratorValue: ZeroMany gives "*",
				// ZeroOne gives "0..1", OneMany gives "1..*", and any other value gives "1".
				return global::Telerik.Data.Dsl.Association.TargetMultiplicityDecoratorValuePropertyHandler.Instance.GetValue(this);
			}
		}
	
		#endregion
	
		#region SourceMultiplicityDecoratorValue
		
		/// <summary>
		/// SourceMultiplicityDecoratorValue domain property identifier.
		/// </summary>
		public static readonly global::System.Guid SourceMultiplicityDecoratorValueDomainPropertyId = new global::System.Guid(0x20d7cac5U, 0x3f05, 0x4deb, 0xa5, 0xd7, 0x49, 0x88, 0xcf, 0xf1, 0xa9, 0x30);

		/// <summary>
		/// Gets the value of the domain property SourceMultiplicityDecoratorValue.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("20d7cac5-3f05-4deb-a5d7-4988cff1a930")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/SourceMultiplicityDecoratorValue.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.DomainProperty(Kind = Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/SourceMultiplicityDecoratorValue.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string SourceMultiplicityDecoratorValue
		{
			// Read-only and computed; it has no setter, so it can change only through
			// SourceMultiplicity.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Recomputed from SourceMultiplicity on every read, so it tracks that property
				// with no caching: for example SourceMultiplicity ZeroOne yields "0..1", and after
				// setting it to OneMany the next read yields "1..*".
				return global::Telerik.Data.Dsl.Association.SourceMultiplicityDecoratorValuePropertyHandler.Instance.GetValue(this);
			}
		}
		
		#endregion
		
		#region DomainMoniker

		/// <summary>
		/// DomainMoniker domain property identifier.
		/// </summary>
		public static readonly global::System.Guid DomainMonikerDomainPropertyId = new global::System.Guid(0xfd4643d1U, 0x8af1, 0x4ab3, 0xbd, 0x4d, 0x57, 0xdd, 0xf7, 0xf1, 0xcb, 0xe9);

		/// <summary>
		/// Gets the value of the domain property DomainMoniker.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("fd4643d1-8af1-4ab3-bd4d-57ddf7f1cbe9")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/DomainMoniker.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/DomainMoniker.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainProperty(Kind = Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public AssociationMoniker DomainMoniker
		{
			// Unlike the two decorator values, this calculated property returns an object that is
			// created once and then kept.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// GetDomainMonikerValue creates an AssociationMoniker for this association on the
				// first read, stores it in the moniker field and returns that same instance on
				// every later read.
				return global::Telerik.Data.Dsl.Association.DomainMonikerPropertyHandler.Instance.GetValue(this);
			}
		}

		#endregion
		
		#endregion
	
		#region Role properties

		#region TargetNavigationalProperty

		/// <summary>
		/// Gets or sets the navigational property linked to this association through the target property relationship.
		/// </summary>
		internal virtual global::Telerik.Data.Dsl.NavigationalProperty TargetNavigationalProperty
		{
			// Internal and virtual, so code in this assembly can read it and a subclass can
			// override how the target navigational property is found.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Asks the store for the element linked to this association through the
				// AssociationDefinesTargetProperty relationship; the as cast gives null when that
				// element is null or is not a NavigationalProperty.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId) as global::Telerik.Data.Dsl.NavigationalProperty;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Hands the link change to the store through the AssociationDefinesTargetProperty
				// role id, so the store, not this class, records which navigational property is
				// linked.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, value);
			}
		}
		#endregion

		#region SourceNavigationalProperty

		/// <summary>
		/// Gets or sets the navigational property linked to this association through the source property relationship.
		/// </summary>
		internal virtual global::Telerik.Data.Dsl.NavigationalProperty SourceNavigationalProperty
		{
			// The source counterpart of TargetNavigationalProperty; it uses the
			// AssociationDefinesSourceProperty relationship instead, so the two properties can
			// link different elements.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The as cast yields null rather than throwing when the linked element is missing
				// or of another type, so callers must check for null.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId) as global::Telerik.Data.Dsl.NavigationalProperty;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Sets the navigational property on the source side through the
				// AssociationDefinesSourceProperty role id, leaving the target-side link
				// untouched.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, value);
			}
		}
		#endregion
	
		#endregion

		#region Linked element accessors

		/// <summary>Returns an array of all Associations instances for which sourceInstance plays the Source role.</summary>
		/// <param name="sourceInstance">A DomainClass instance that plays the Source role.</param>
		/// <returns>An array of zero or more Association instances instances for which sourceInstance plays the Source role.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011", Justification = "Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Association> GetLinksToTargets(global::Telerik.Data.Dsl.DomainClass sourceInstance)
		{
			// Looks up links in which sourceInstance fills the Source role, which are the
			// associations leaving that class; duplicates are allowed on this relationship, so
			// several links to the same target can appear.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Association>(sourceInstance, global::Telerik.Data.Dsl.Association.SourceDomainRoleId);
		}

		/// <summary>Returns an array of all Associations instances for which targetInstance plays the Target role.</summary>
		/// <param name="targetInstance">A DomainClass instance that plays the Target role.</param>
		/// <returns>An array of zero or more Association instances instances for which targetInstance plays the Target role.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011", Justification = "Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Association> GetLinksToSources(global::Telerik.Data.Dsl.DomainClass targetInstance)
		{
			// The mirror lookup through the Target role: associations arriving at targetInstance,
			// each of them an Association link whose Source can be read to find the other end.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Association>(targetInstance, global::Telerik.Data.Dsl.Association.TargetDomainRoleId);
		}

		/// <summary>
		/// Gets all links of type Association for which source plays the Source role and target plays the Target role.
		/// </summary>
		/// <param name="source">A DomainClass instance to play the Source role.</param>
		/// <param name="target">A DomainClass instance to play the Target role.</param>
		/// <returns>An array of zero or more instances of the relationship.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011", Justification = "Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Association> GetLinks(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainClass target)
		{
			// A new list is built on each call, so the caller's result is not shared with the
			// store or with other calls.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.Association> result = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.Association>();
			// Only the outgoing links of source are fetched; the target filter is applied in the
			// loop below.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.Association> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Association>(source, global::Telerik.Data.Dsl.Association.SourceDomainRoleId);
			// Walks the outgoing links in the order the store returned them, which is also the
			// order of the result.
			foreach (global::Telerik.Data.Dsl.Association link in links)
			{
				// Equals is called on target, so target must not be null; a link whose Target
				// equals the given target is kept.
				if (target.Equals(link.Target))
				{
					// With duplicates allowed, more than one link can match one source-target
					// pair, and each matching link is added.
					result.Add(link);
				}
			}
			// Returns a read-only wrapper over the list; when no link matches, the collection is
			// empty rather than null.
			return result.AsReadOnly();
		}

		#endregion
	}
	
	#endregion
}
