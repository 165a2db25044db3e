#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region PropertyBaseBase
	/// <summary>
	/// PropertyBaseBase domain class.
	/// GUID: 1dc9184b-dd21-40af-994c-62552b9bdd87.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("1dc9184b-dd21-40af-994c-62552b9bdd87")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	public abstract class PropertyBaseBase :
		MetaMember
	{
		#region Constructor, domain class Id

		/// <summary>
		/// PropertyBaseBase domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x1dc9184b, 0xdd21, 0x40af, 0x99, 0x4c, 0x62, 0x55, 0x2b, 0x9b, 0xdd, 0x87);

		/// <summary>
		/// PropertyBaseBase domain class constructor.
		/// Must not be called directly except by generated code. To create an element of this type,
		/// call Create on the ElementFactory for the Partition where you wish the element to be created.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		///	<remarks>Calling this constructor will cause the element to be created in the store. If you want to later
		/// remove the element call Delete() on the element.</remarks>
		protected PropertyBaseBase(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Nullable domain property code

		/// <summary>
		/// Nullable domain property Id.
		/// </summary>
		public static readonly System.Guid NullableDomainPropertyId = new System.Guid(0x6de07779, 0xdf86, 0x48cf, 0x9a, 0xcf, 0x13, 0xdf, 0xdb, 0x97, 0xb1, 0xbc);

		/// <summary>
		/// Nullable domain property value handler.
		/// </summary>
		internal sealed class NullablePropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, bool>
		{
			/// <summary>
			/// Private so that only the static Instance exists.
			/// </summary>
			private NullablePropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'Nullable' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return NullableDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'Boolean' of the domain property 'Nullable' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override bool GetValue(PropertyBaseBase element)
			{
				// A null element is rejected before any read of its storage.
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				// Reads the field directly. The handler is nested, so it can reach the private
				// storage.
				return element.nullablePropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'Boolean' of the domain property 'Nullable' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, bool newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				// The old value is read through GetValue so the comparison uses exactly what
				// readers see.
				bool oldValue = GetValue(element);
				// Setting an equal value raises no events and records nothing for undo. This keeps
				// undo history free of no-op changes.
				if (newValue != oldValue)
				{
					// ValueChanging must come before the store write and ValueChanged after it.
					// The old and new values handed to them are what undo and rules see, so
					// reordering these three lines would record the wrong values.
					ValueChanging(element, oldValue, newValue);
					// The field is written only between the two notifications.
					element.nullablePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// Single shared handler instance. The private constructor prevents others from being
			/// created.
			/// </summary>
			public static readonly NullablePropertyHandler Instance = new NullablePropertyHandler();
		}

		/// <summary>
		/// A new element starts with false.
		/// </summary>
		private bool nullablePropertyStorage;

		/// <summary>
		/// Gets or sets the value of domain property 'Nullable'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("6de07779-df86-48cf-9acf-13dfdb97b1bc")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Nullable.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/Nullable.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/Nullable.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool Nullable
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.nullablePropertyStorage; }
			[System.Diagnostics.DebuggerStepThrough]
			set { NullablePropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region Kind domain property code

		/// <summary>
		/// Kind domain property Id.
		/// </summary>
		public static readonly System.Guid KindDomainPropertyId = new System.Guid(0x570f19ef, 0x925e, 0x4cab, 0xa9, 0x4c, 0x28, 0x22, 0x37, 0xe5, 0xc9, 0x7d);

		/// <summary>
		/// Kind domain property value handler.
		/// </summary>
		internal sealed class KindPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, PropertyKind>
		{
			private KindPropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'Kind' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return KindDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'PropertyKind' of the domain property 'Kind' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override PropertyKind GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				// Direct read of the private storage from the nested handler.
				return element.kindPropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'PropertyKind' of the domain property 'Kind' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, PropertyKind newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				PropertyKind oldValue = GetValue(element);
				// Same rule as for Nullable: an unchanged enum value produces no change events and
				// no undo entry.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged.
					element.kindPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly KindPropertyHandler Instance = new KindPropertyHandler();
		}

		/// <summary>
		/// Without an initialiser this holds the enum's zero value, which is expected to match the
		/// PropertyKind.Default named in the DefaultValue attribute.
		/// </summary>
		private PropertyKind kindPropertyStorage;

		/// <summary>
		/// Gets or sets the value of domain property 'Kind'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("570f19ef-925e-4cab-a94c-282237e5c97d")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Kind.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(PropertyKind.Default)]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/Kind.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/Kind.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public PropertyKind Kind
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.kindPropertyStorage; }
			[System.Diagnostics.DebuggerStepThrough]
			set { KindPropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region LoadBehavior domain property code

		/// <summary>
		/// LoadBehavior domain property Id.
		/// </summary>
		public static readonly System.Guid LoadBehaviorDomainPropertyId = new System.Guid(0xfc873b32, 0xbb76, 0x4960, 0xaf, 0xa8, 0xae, 0x7f, 0x1c, 0xc2, 0x7b, 0x5a);

		/// <summary>
		/// LoadBehavior domain property value handler.
		/// </summary>
		internal sealed class LoadBehaviorPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, LoadBehavior>
		{
			private LoadBehaviorPropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'LoadBehavior' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return LoadBehaviorDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'LoadBehavior' of the domain property 'LoadBehavior' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override LoadBehavior GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.loadBehaviorPropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'LoadBehavior' of the domain property 'LoadBehavior' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, LoadBehavior newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				LoadBehavior oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged.
					element.loadBehaviorPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly LoadBehaviorPropertyHandler Instance = new LoadBehaviorPropertyHandler();
		}

		/// <summary>
		/// Without an initialiser this holds the enum's zero value, which is expected to match
		/// LoadBehavior.Default in the DefaultValue attribute.
		/// </summary>
		private LoadBehavior loadBehaviorPropertyStorage;

		/// <summary>
		/// Gets or sets the value of domain property 'LoadBehavior'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("fc873b32-bb76-4960-afa8-ae7f1cc27b5a")]
		[global::System.ComponentModel.DefaultValue(Telerik.Data.Dsl.LoadBehavior.Default)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/LoadBehavior.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/LoadBehavior.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/LoadBehavior.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public LoadBehavior LoadBehavior
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.loadBehaviorPropertyStorage; }
			[System.Diagnostics.DebuggerStepThrough]
			set { LoadBehaviorPropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region HasGetter domain property code

		/// <summary>
		/// HasGetter domain property Id.
		/// </summary>
		public static readonly System.Guid HasGetterDomainPropertyId = new System.Guid(0xfcee5910, 0xc7a6, 0x4f28, 0x86, 0x63, 0x83, 0x2f, 0x02, 0x81, 0xfb, 0x08);

		/// <summary>
		/// HasGetter domain property value handler.
		/// </summary>
		internal sealed class HasGetterPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, bool>
		{
			private HasGetterPropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'HasGetter' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return HasGetterDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'Boolean' of the domain property 'HasGetter' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override bool GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.hasGetterPropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'Boolean' of the domain property 'HasGetter' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, bool newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged.
					element.hasGetterPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly HasGetterPropertyHandler Instance = new HasGetterPropertyHandler();
		}

		/// <summary>
		/// Starts true to match the DefaultValue(true) attribute on HasGetter. Changing one without
		/// the other makes new elements look modified.
		/// </summary>
		private bool hasGetterPropertyStorage = true;

		/// <summary>
		/// Gets or sets the value of domain property 'HasGetter'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("fcee5910-c7a6-4f28-8663-832f0281fb08")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/HasGetter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/HasGetter.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/HasGetter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool HasGetter
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.hasGetterPropertyStorage; }
			// Goes through the handler so toggling the accessor flag is undoable.
			[System.Diagnostics.DebuggerStepThrough]
			set { HasGetterPropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region HasSetter domain property code

		/// <summary>
		/// HasSetter domain property Id.
		/// </summary>
		public static readonly System.Guid HasSetterDomainPropertyId = new System.Guid(0x22e910c2, 0x8899, 0x454b, 0xa6, 0xd3, 0x6b, 0x61, 0x76, 0x90, 0x9b, 0x1d);

		/// <summary>
		/// HasSetter domain property value handler.
		/// </summary>
		internal sealed class HasSetterPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, bool>
		{
			private HasSetterPropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'HasSetter' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return HasSetterDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'Boolean' of the domain property 'HasSetter' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override bool GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.hasSetterPropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'Boolean' of the domain property 'HasSetter' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, bool newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged.
					element.hasSetterPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly HasSetterPropertyHandler Instance = new HasSetterPropertyHandler();
		}

		/// <summary>
		/// Starts true to match the DefaultValue(true) attribute on HasSetter. Both must change
		/// together.
		/// </summary>
		private bool hasSetterPropertyStorage = true;

		/// <summary>
		/// Gets or sets the value of domain property 'HasSetter'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("22e910c2-8899-454b-a6d3-6b6176909b1d")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/HasSetter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/HasSetter.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/HasSetter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool HasSetter
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.hasSetterPropertyStorage; }
			// Goes through the handler so toggling the accessor flag is undoable.
			[System.Diagnostics.DebuggerStepThrough]
			set { HasSetterPropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region IsNavigable domain property code

		/// <summary>
		/// IsNavigable domain property Id.
		/// </summary>
		public static readonly System.Guid IsNavigableDomainPropertyId = new System.Guid(0xbc065e74, 0xa74f, 0x49f3, 0x90, 0xdc, 0x19, 0x0d, 0x4e, 0x8d, 0x78, 0x55);

		/// <summary>
		/// IsNavigable domain property value handler.
		/// </summary>
		internal sealed class IsNavigablePropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, bool>
		{
			private IsNavigablePropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'IsNavigable' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return IsNavigableDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'Boolean' of the domain property 'IsNavigable' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override bool GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.isNavigablePropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'Boolean' of the domain property 'IsNavigable' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, bool newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged.
					element.isNavigablePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly IsNavigablePropertyHandler Instance = new IsNavigablePropertyHandler();
		}

		/// <summary>
		/// A new element starts with false. It is changed only through the internal setter.
		/// </summary>
		private bool isNavigablePropertyStorage;

		/// <summary>
		/// Gets or sets the value of domain property 'IsNavigable'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("bc065e74-a74f-49f3-90dc-190d4e8d7855")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/IsNavigable.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/IsNavigable.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/IsNavigable.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool IsNavigable
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.isNavigablePropertyStorage; }
			// The setter is internal, so only code in this assembly can change IsNavigable. It
			// still goes through the handler so the change is recorded for undo.
			[System.Diagnostics.DebuggerStepThrough]
			internal set { IsNavigablePropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region Identity domain property code

		/// <summary>
		/// Identity domain property Id.
		/// </summary>
		public static readonly System.Guid IdentityDomainPropertyId = new System.Guid(0xdccd6c5e, 0x7537, 0x4f3e, 0xaa, 0x40, 0x37, 0x15, 0xb2, 0x08, 0x72, 0xe3);

		/// <summary>
		/// Identity domain property value handler.
		/// </summary>
		internal sealed class IdentityPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, bool>
		{
			private IdentityPropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'Identity' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return IdentityDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'Boolean' of the domain property 'Identity' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override bool GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.identityPropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'Boolean' of the domain property 'Identity' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, bool newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged.
					element.identityPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly IdentityPropertyHandler Instance = new IdentityPropertyHandler();
		}

		/// <summary>
		/// A new element starts with false.
		/// </summary>
		private bool identityPropertyStorage;

		/// <summary>
		/// Gets or sets the value of domain property 'Identity'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("dccd6c5e-7537-4f3e-aa40-3715b20872e3")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Identity.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/Identity.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/Identity.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool Identity
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.identityPropertyStorage; }
			[System.Diagnostics.DebuggerStepThrough]
			set { IdentityPropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region FieldName domain property code

		/// <summary>
		/// FieldName domain property Id.
		/// </summary>
		public static readonly System.Guid FieldNameDomainPropertyId = new System.Guid(0x05d23650, 0x1f69, 0x410b, 0x8e, 0x75, 0xab, 0x95, 0x66, 0x98, 0x70, 0x95);

		/// <summary>
		/// FieldName domain property value handler.
		/// </summary>
		internal sealed class FieldNamePropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, string>
		{
			private FieldNamePropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'FieldName' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return FieldNameDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'String' of the domain property 'FieldName' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override string GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.fieldNamePropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'String' of the domain property 'FieldName' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, string newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// String comparison here is by value, so assigning an equal but distinct string
				// instance records no change. Setting null when the stored value is the empty
				// string counts as a change.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged. Null may be stored
					// here.
					element.fieldNamePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly FieldNamePropertyHandler Instance = new FieldNamePropertyHandler();
		}

		/// <summary>
		/// Starts empty rather than null, so readers of FieldName on a new element get an empty
		/// string.
		/// </summary>
		private string fieldNamePropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the value of domain property 'FieldName'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("05d23650-1f69-410b-8e75-ab9566987095")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/FieldName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/FieldName.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/FieldName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string FieldName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.fieldNamePropertyStorage; }
			[System.Diagnostics.DebuggerStepThrough]
			set { FieldNamePropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region DefaultValue domain property code

		/// <summary>
		/// DefaultValue domain property Id.
		/// </summary>
		public static readonly System.Guid DefaultValueDomainPropertyId = new System.Guid(0x38f1c56f, 0x92f9, 0x4275, 0xa0, 0xb9, 0x7f, 0xf7, 0x56, 0x84, 0x7b, 0xee);

		/// <summary>
		/// DefaultValue domain property value handler.
		/// </summary>
		internal sealed class DefaultValuePropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, string>
		{
			private DefaultValuePropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'DefaultValue' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return DefaultValueDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'String' of the domain property 'DefaultValue' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override string GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.defaultValuePropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'String' of the domain property 'DefaultValue' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, string newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// Comparison is by string value. Null and the empty string differ, so switching
				// between them is recorded as a change.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged. Null may be stored
					// here.
					element.defaultValuePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly DefaultValuePropertyHandler Instance = new DefaultValuePropertyHandler();
		}

		/// <summary>
		/// Starts empty rather than null, so a new element's DefaultValue is an empty string.
		/// </summary>
		private string defaultValuePropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the value of domain property 'DefaultValue'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("38f1c56f-92f9-4275-a0b9-7ff756847bee")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/DefaultValue.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.PropertyBase/DefaultValue.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/DefaultValue.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		public string DefaultValue
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.defaultValuePropertyStorage; }
			// Writes still go through the handler, so code changes are recorded even though the
			// grid hides this property.
			[System.Diagnostics.DebuggerStepThrough]
			set { DefaultValuePropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region Attributes domain property code

		/// <summary>
		/// Attributes domain property Id.
		/// </summary>
		public static readonly System.Guid AttributesDomainPropertyId = new System.Guid(0x6bb90a63, 0x0114, 0x49e0, 0x9c, 0xaa, 0x46, 0xb0, 0xbc, 0xdf, 0xa6, 0x7b);

		/// <summary>
		/// Attributes domain property value handler.
		/// </summary>
		internal sealed class AttributesPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<PropertyBaseBase, string>
		{
			private AttributesPropertyHandler()
			{
			}

			/// <summary>
			/// Returns the Id of the DomainProperty 'Attributes' that this class is handling.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return AttributesDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value type 'String' of the domain property 'Attributes' of domain class 'PropertyBaseBase'.
			/// </summary>

			public sealed override string GetValue(PropertyBaseBase element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.attributesPropertyStorage;
			}

			/// <summary>
			/// Sets the value type 'String' of the domain property 'Attributes' of domain class 'PropertyBaseBase'.
			/// </summary>
			public sealed override void SetValue(PropertyBaseBase element, string newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// Comparison is by string value. Setting the same text that is already shown
				// records nothing.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Written only between ValueChanging and ValueChanged. Null may be stored
					// here.
					element.attributesPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			public static readonly AttributesPropertyHandler Instance = new AttributesPropertyHandler();
		}

		/// <summary>
		/// This initial text must match the DefaultValue attribute on the Attributes property. If
		/// it does not, the property grid shows an untouched value as changed and serialisation may
		/// write it out.
		/// </summary>
		private string attributesPropertyStorage = "(edit settings)";

		/// <summary>
		/// Gets or sets the value of domain property 'Attributes'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("6bb90a63-0114-49e0-9caa-46b0bcdfa67b")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Attributes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("(edit settings)")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.PropertyBase/Attributes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Editor(typeof(CustomAttributesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.ReadOnly(true)]
		public string Attributes
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.attributesPropertyStorage; }
			// Writes go through the handler even though the grid shows the property read-only, so
			// changes made by the custom editor are still recorded for undo.
			[System.Diagnostics.DebuggerStepThrough]
			set { AttributesPropertyHandler.Instance.SetValue(this, value); }
		}
		#endregion
		#region Property accessors

		/// <summary>
		/// Accesses all instances related as being on the 'many' side for role DomainCustomAttributes.
		/// </summary>
		public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<DomainCustomAttribute> DomainCustomAttributes
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection is a live view over the links for the PropertyBase role. Adding
				// or removing through it creates or deletes links in the store, so it must happen
				// inside a transaction.
				return GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<DomainCustomAttribute>, DomainCustomAttribute>(PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
			}
		}
		#endregion

		#region MergeRelate and MergeDisconnect - DomainCustomAttribute instances

		/// <summary>
		/// Returns a value indicating whether the source element represented by the specified root ProtoElement can be added to this element.
		/// </summary>
		/// <param name="rootElement">First element of sub tree. This is either the element on the $merge directive
		/// or the element matching the ElementGroupPrototype for this subtree. This will always be the source of
		/// any merge operation. Null for the default MergeRelate call.</param>
		/// <param name="elementGroupPrototype">The element group prototype.</param>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// The prototype is required even when the root element is null.
			if (elementGroupPrototype == null)
			{
				throw new System.ArgumentNullException("elementGroupPrototype");
			}
			// A null root element means the default MergeRelate call, which this class does not
			// claim. It goes straight to the base class.
			if (rootElement != null)
			{
				// The class is resolved from the prototype's DomainClassId rather than from a live
				// element, because at this point the source exists only as a prototype.
				// GetDomainClass is expected to find that id in this partition's directory.
				Microsoft.VisualStudio.Modeling.DomainClassInfo elementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// IsDerivedFrom also accepts DomainCustomAttribute itself, so both the exact class
				// and any subclass can be dropped here.
				if (elementClass.IsDerivedFrom(DomainCustomAttribute.DomainClassId))
				{
					return true;
				}
			}
			// Anything other than a custom attribute is accepted only if the base class accepts
			// it.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// MergeRelate notification that source and target are in the same store.
		/// Relates a DomainCustomAttribute source element to this PropertyBase.
		/// </summary>
		/// <param name="sourceElement">Element to merge from.</param>
		/// <param name="elementGroup">Target elements.</param>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// A null source is rejected before the type test, since the base class is never
			// reached with it.
			if (sourceElement == null)
			{
				throw new System.ArgumentNullException("sourceElement");
			}
			// The as-cast yields null for other element types, which then go to the extension
			// check or the base class.
			DomainCustomAttribute typedSourceElement = sourceElement as DomainCustomAttribute;
			if (typedSourceElement != null)
			{
				// Adding to the role collection creates a PropertyBaseHasDomainCustomAttributes
				// link inside the current transaction, so the drop is undone as one step.
				this.DomainCustomAttributes.Add(typedSourceElement);
				// A DomainCustomAttribute is never handed on to the base MergeRelate, which keeps
				// the base class from relating it a second time.
				return;
			}
			else if ((sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement) && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}
			// Any other source element is left to the base class's merge rules.
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// $disconnect target directive
		/// </summary>
		/// <param name="sourceElement">Source of merge action.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// A null source is rejected before any link lookup.
			if (sourceElement == null)
			{
				throw new System.ArgumentNullException("sourceElement");
			}
			// Only custom attributes are disconnected here. Every other type is passed to the base
			// class.
			DomainCustomAttribute typedSourceElement = sourceElement as DomainCustomAttribute;
			if (typedSourceElement != null)
			{
				// The links are looked up by both ends, so only links between this property and
				// the given attribute are removed. If the attribute was never linked here the loop
				// runs zero times and the method still returns without calling the base class. The
				// cast to PropertyBase throws InvalidCastException if a subclass other than
				// PropertyBase derives from this class.
				foreach (Microsoft.VisualStudio.Modeling.ElementLink linkToRemove in PropertyBaseHasDomainCustomAttributes.GetLinks((PropertyBase)this, typedSourceElement))
				{
					// Both role ids are passed to Delete so that deleting the link does not
					// propagate the delete to either the property or the attribute. Only the link
					// goes, and the attribute element stays in the store.
					linkToRemove.Delete(new System.Guid[]{PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId});
				}
				// An attribute is never handed on to the base MergeDisconnect, even when no link
				// was found.
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		#endregion

	}
	#endregion
}
#pragma warning restore 1591
