/*
 * Provides the abstract base of a modeling-store element that describes one member property. It
 * holds ten domain properties and a collection of linked DomainCustomAttribute elements. Each
 * public property reads its private storage field directly. Each property setter goes through a
 * nested singleton DomainPropertyValueHandler, which rejects a null element and compares the old
 * and new values; only on a real change does it bracket the field write between ValueChanging and
 * ValueChanged. The Guid constants pair each handler with its domain property. The merge overrides
 * let a DomainCustomAttribute be merged onto this element, link it through
 * PropertyBaseHasDomainCustomAttributes, and delete those links again on disconnect.
 */
namespace Telerik.Data.Dsl
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Drawing.Design;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using DslModeling = global::Microsoft.VisualStudio.Modeling;
    using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;


    /// <summary>
    /// DomainClass PropertyBase.
    /// </summary>
    [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DslModeling::DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [global::System.CLSCompliant(true)]
    [DslModeling::DomainObjectId("1dc9184b-dd21-40af-994c-62552b9bdd87")]
    public abstract class PropertyBaseBase : MetaMember
    {
        #region Constructor

        /// <summary>
        /// DomainClass PropertyBase. Constructor.
        /// </summary>
        protected PropertyBaseBase(DslModeling::Partition partition, DslModeling::PropertyAssignment[] propertyAssignments) :
                base(partition, propertyAssignments)
        {
        }

        #endregion
        #region Constants

        /// <summary>
        /// DomainClass PropertyBase.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1dc9184b, 0xdd21, 0x40af, 0x99, 0x4c, 0x62, 0x55, 0x2b, 0x9b, 0xdd, 0x87);

        /// <summary>
        /// Nullable domain property Id.
        /// </summary>
        public static readonly global::System.Guid NullableDomainPropertyId = new global::System.Guid(0x6de07779, 0xdf86, 0x48cf, 0x9a, 0xcf, 0x13, 0xdf, 0xdb, 0x97, 0xb1, 0xbc);

        /// <summary>
        /// Kind domain property Id.
        /// </summary>
        public static readonly global::System.Guid KindDomainPropertyId = new global::System.Guid(0x570f19ef, 0x925e, 0x4cab, 0xa9, 0x4c, 0x28, 0x22, 0x37, 0xe5, 0xc9, 0x7d);

        /// <summary>
        /// LoadBehavior domain property Id.
        /// </summary>
        public static readonly global::System.Guid LoadBehaviorDomainPropertyId = new global::System.Guid(0xfc873b32, 0xbb76, 0x4960, 0xaf, 0xa8, 0xae, 0x7f, 0x1c, 0xc2, 0x7b, 0x5a);

        /// <summary>
        /// HasGetter domain property Id.
        /// </summary>
        public static readonly global::System.Guid HasGetterDomainPropertyId = new global::System.Guid(0xfcee5910, 0xc7a6, 0x4f28, 0x86, 0x63, 0x83, 0x2f, 0x02, 0x81, 0xfb, 0x08);

        /// <summary>
        /// HasSetter domain property Id.
        /// </summary>
        public static readonly global::System.Guid HasSetterDomainPropertyId = new global::System.Guid(0x22e910c2, 0x8899, 0x454b, 0xa6, 0xd3, 0x6b, 0x61, 0x76, 0x90, 0x9b, 0x1d);

        /// <summary>
        /// IsNavigable domain property Id.
        /// </summary>
        public static readonly global::System.Guid IsNavigableDomainPropertyId = new global::System.Guid(0xbc065e74, 0xa74f, 0x49f3, 0x90, 0xdc, 0x19, 0x0d, 0x4e, 0x8d, 0x78, 0x55);

        /// <summary>
        /// Identity domain property Id.
        /// </summary>
        public static readonly global::System.Guid IdentityDomainPropertyId = new global::System.Guid(0xdccd6c5e, 0x7537, 0x4f3e, 0xaa, 0x40, 0x37, 0x15, 0xb2, 0x08, 0x72, 0xe3);

        /// <summary>
        /// FieldName domain property Id.
        /// </summary>
        public static readonly global::System.Guid FieldNameDomainPropertyId = new global::System.Guid(0x05d23650, 0x1f69, 0x410b, 0x8e, 0x75, 0xab, 0x95, 0x66, 0x98, 0x70, 0x95);

        /// <summary>
        /// DefaultValue domain property Id.
        /// </summary>
        public static readonly global::System.Guid DefaultValueDomainPropertyId = new global::System.Guid(0x38f1c56f, 0x92f9, 0x4275, 0xa0, 0xb9, 0x7f, 0xf7, 0x56, 0x84, 0x7b, 0xee);

        /// <summary>
        /// Attributes domain property Id.
        /// </summary>
        public static readonly global::System.Guid AttributesDomainPropertyId = new global::System.Guid(0x6bb90a63, 0x0114, 0x49e0, 0x9c, 0xaa, 0x46, 0xb0, 0xbc, 0xdf, 0xa6, 0x7b);

        #endregion
        #region Properties

        /// <summary>
        /// Backing field for Nullable. It starts false, and in this class only
        /// NullablePropertyHandler.SetValue assigns it, so every change made through the Nullable
        /// setter passes the handler's change check and hooks.
        /// </summary>
        private bool nullablePropertyStorage;
        /// <summary>
        /// DomainProperty Nullable.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Nullable.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/Nullable.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/Nullable.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslModeling::DomainObjectId("6de07779-df86-48cf-9acf-13dfdb97b1bc")]
        public bool Nullable
        {
            // The debugger steps over this accessor rather than into it, which keeps stepping
            // through store code focused on the handler logic.
            [DebuggerStepThrough]
            get
            {
                // Reads the field directly without the handler, so a read never calls
                // ValueChanging or ValueChanged and cannot throw.
                return this.nullablePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Hands the write to the shared handler instead of assigning the field. Assigning
                // nullablePropertyStorage here would skip the equality check and both change
                // hooks.
                NullablePropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class NullablePropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, bool>
        {
            /// <summary>
            /// The one shared handler. Its constructor is private, so this field is the only
            /// instance, and it keeps no per-element state because each call receives the element
            /// as an argument.
            /// </summary>
            public static readonly NullablePropertyHandler Instance = new NullablePropertyHandler();
            
            private NullablePropertyHandler() : base()
            {
            }
        
            /// <summary>
            /// Ties this handler to its domain property. The returned Guid has the same value as
            /// the DomainObjectId text on Nullable, so the two must be changed together or the
            /// handler would serve a different property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return NullableDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Returns the raw stored value for the given element; reading goes through here when
            /// the store asks the handler rather than the property.
            /// </summary>
            public sealed override bool GetValue(PropertyBaseBase element)
            {
                // A null element throws ArgumentNullException before any storage is touched.
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.nullablePropertyStorage;
            }
            
            /// <summary>
            /// The single write path for Nullable: it validates the element, skips equal values,
            /// and surrounds the assignment with the two base-class hooks.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, bool newValue)
            {
                // A null element throws here, so neither hook runs for it.
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                // Takes the old value through GetValue, which repeats the null check and returns
                // the current field.
                bool oldValue = this.GetValue(element);
                // Equal values end the call. Setting false when the field is already false calls
                // neither hook and leaves the field as it was.
                if (newValue != oldValue)
                {
                    // Called before the assignment, so at this point the field still holds
                    // oldValue.
                    this.ValueChanging(element, oldValue, newValue);
                    // The only assignment of the field, placed between the two hooks so their
                    // order is always changing, write, changed.
                    element.nullablePropertyStorage = newValue;
                    // Called after the assignment with both values. Changing false to true passes
                    // oldValue false and newValue true.
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Returns a reference to the link to DomainCustomAttribute.
        /// </summary>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute> DomainCustomAttributes
        {
            // Steps over this accessor while debugging.
            [DebuggerStepThrough]
            get
            {
                // Returns the DomainCustomAttribute elements linked to this element where this
                // element plays the PropertyBase role of PropertyBaseHasDomainCustomAttributes.
                // MergeRelate adds to this collection, and MergeDisconnect deletes links of the
                // same relationship.
                return GetRoleCollection<LinkedElementCollection<DomainCustomAttribute>, DomainCustomAttribute>(PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
            }
        }
        
        /// <summary>
        /// Backing field for Kind. It starts at the zero value of PropertyKind, and only
        /// KindPropertyHandler.SetValue assigns it in this class.
        /// </summary>
        private PropertyKind kindPropertyStorage;
        /// <summary>
        /// DomainProperty Kind.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Kind.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/Kind.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/Kind.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DefaultValue(global::Telerik.Data.Dsl.PropertyKind.Default)]
        [DslModeling::DomainObjectId("570f19ef-925e-4cab-a94c-282237e5c97d")]
        public PropertyKind Kind
        {
            [DebuggerStepThrough]
            get
            {
                return this.kindPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Routes the write through KindPropertyHandler, so assigning the member already
                // stored produces no hook calls.
                KindPropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class KindPropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, PropertyKind>
        {
            /// <summary>
            /// Single shared instance; the private constructor keeps it the only one.
            /// </summary>
            public static readonly KindPropertyHandler Instance = new KindPropertyHandler();
            
            private KindPropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on Kind so the handler is bound to that
                    // property.
                    return KindDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Null element throws; otherwise returns the stored enum value.
            /// </summary>
            public sealed override PropertyKind GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.kindPropertyStorage;
            }
            
            /// <summary>
            /// Same sequence as the other handlers: null check, compare, then ValueChanging, write,
            /// ValueChanged.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, PropertyKind newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                // Reads the current member through GetValue for the comparison.
                PropertyKind oldValue = this.GetValue(element);
                // Enum members compare by underlying value, so assigning the same member again
                // returns without hooks.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Assignment sits between the two hooks so ValueChanging sees the old member
                    // still stored.
                    element.kindPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for LoadBehavior. It starts at the zero value of the LoadBehavior enum,
        /// and only its handler assigns it in this class.
        /// </summary>
        private LoadBehavior loadBehaviorPropertyStorage;
        /// <summary>
        /// DomainProperty LoadBehavior.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/LoadBehavior.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/LoadBehavior.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/LoadBehavior.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DefaultValue(global::Telerik.Data.Dsl.LoadBehavior.Default)]
        [DslModeling::DomainObjectId("fc873b32-bb76-4960-afa8-ae7f1cc27b5a")]
        public LoadBehavior LoadBehavior
        {
            [DebuggerStepThrough]
            get
            {
                return this.loadBehaviorPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Delegates the write to LoadBehaviorPropertyHandler so that the change check and
                // both hooks run.
                LoadBehaviorPropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class LoadBehaviorPropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, LoadBehavior>
        {
            /// <summary>
            /// The one instance of this handler; the private constructor prevents others.
            /// </summary>
            public static readonly LoadBehaviorPropertyHandler Instance = new LoadBehaviorPropertyHandler();
            
            private LoadBehaviorPropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Returns the Guid matching the DomainObjectId on LoadBehavior.
                    return LoadBehaviorDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Throws ArgumentNullException for a null element, else returns the stored member.
            /// </summary>
            public sealed override LoadBehavior GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.loadBehaviorPropertyStorage;
            }
            
            /// <summary>
            /// Write path for LoadBehavior; it returns early when the new member equals the stored
            /// one.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, LoadBehavior newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                LoadBehavior oldValue = this.GetValue(element);
                // Only a differing member reaches the hooks and the assignment.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Written after ValueChanging and before ValueChanged, the same order as every
                    // handler here.
                    element.loadBehaviorPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for HasGetter. It starts true, which agrees with the [DefaultValue(true)]
        /// on the property, and [Browsable(false)] keeps the property out of the property grid.
        /// </summary>
        private bool hasGetterPropertyStorage = true;
        /// <summary>
        /// DomainProperty HasGetter.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/HasGetter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/HasGetter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/HasGetter.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [DefaultValue(true)]
        [DslModeling::DomainObjectId("fcee5910-c7a6-4f28-8663-832f0281fb08")]
        public bool HasGetter
        {
            [DebuggerStepThrough]
            get
            {
                return this.hasGetterPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Writes through HasGetterPropertyHandler, so changing true to false calls both
                // hooks, while setting true again calls none.
                HasGetterPropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class HasGetterPropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, bool>
        {
            /// <summary>
            /// Shared single handler instance with no per-element state.
            /// </summary>
            public static readonly HasGetterPropertyHandler Instance = new HasGetterPropertyHandler();
            
            private HasGetterPropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on HasGetter.
                    return HasGetterDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Returns the stored flag after rejecting a null element.
            /// </summary>
            public sealed override bool GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.hasGetterPropertyStorage;
            }
            
            /// <summary>
            /// Null check, compare, then the hook-wrapped assignment.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, bool newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                bool oldValue = this.GetValue(element);
                // Starting from the initial true, assigning true stops here; assigning false
                // continues to the hooks.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // The field changes only between ValueChanging and ValueChanged.
                    element.hasGetterPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for HasSetter. It starts true, matching [DefaultValue(true)], and is
        /// hidden from the property grid by [Browsable(false)].
        /// </summary>
        private bool hasSetterPropertyStorage = true;
        /// <summary>
        /// DomainProperty HasSetter.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/HasSetter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/HasSetter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/HasSetter.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [DefaultValue(true)]
        [DslModeling::DomainObjectId("22e910c2-8899-454b-a6d3-6b6176909b1d")]
        public bool HasSetter
        {
            [DebuggerStepThrough]
            get
            {
                return this.hasSetterPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Routes the write through HasSetterPropertyHandler so that equal values are
                // ignored and real changes call both hooks.
                HasSetterPropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class HasSetterPropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, bool>
        {
            /// <summary>
            /// Sole instance of this handler, reachable only through this field.
            /// </summary>
            public static readonly HasSetterPropertyHandler Instance = new HasSetterPropertyHandler();
            
            private HasSetterPropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on HasSetter.
                    return HasSetterDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Rejects a null element, then returns the stored flag.
            /// </summary>
            public sealed override bool GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.hasSetterPropertyStorage;
            }
            
            /// <summary>
            /// Write path for HasSetter, with the same order of checks and hooks as the other
            /// handlers.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, bool newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                bool oldValue = this.GetValue(element);
                // An unchanged flag returns without calling either hook.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Assigned only after ValueChanging has seen the old value.
                    element.hasSetterPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for IsNavigable. It starts false. The property is marked
        /// [Browsable(false)] and [ReadOnly(true)], and its setter is internal.
        /// </summary>
        private bool isNavigablePropertyStorage;
        /// <summary>
        /// DomainProperty IsNavigable.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/IsNavigable.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/IsNavigable.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/IsNavigable.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [ReadOnly(true)]
        [DslModeling::DomainObjectId("bc065e74-a74f-49f3-90dc-190d4e8d7855")]
        public bool IsNavigable
        {
            [DebuggerStepThrough]
            get
            {
                return this.isNavigablePropertyStorage;
            }
            // The internal setter means only code in this assembly can assign IsNavigable through
            // the property; outside code can only read it.
            [DebuggerStepThrough]
            internal set
            {
                // Even internal writes go through IsNavigablePropertyHandler, so the change check
                // and both hooks still apply.
                IsNavigablePropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class IsNavigablePropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, bool>
        {
            /// <summary>
            /// Single shared handler instance.
            /// </summary>
            public static readonly IsNavigablePropertyHandler Instance = new IsNavigablePropertyHandler();
            
            private IsNavigablePropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on IsNavigable.
                    return IsNavigableDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Null element throws; otherwise returns the stored flag.
            /// </summary>
            public sealed override bool GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.isNavigablePropertyStorage;
            }
            
            /// <summary>
            /// The handler's SetValue is public within the class hierarchy of the handler base,
            /// independent of the property's internal setter, and follows the same
            /// compare-then-hook sequence.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, bool newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                bool oldValue = this.GetValue(element);
                // Equal values end the call with no hooks.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Written between the two hooks.
                    element.isNavigablePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for Identity. It starts false, and only IdentityPropertyHandler assigns it
        /// in this class.
        /// </summary>
        private bool identityPropertyStorage;
        /// <summary>
        /// DomainProperty Identity.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Identity.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/Identity.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/Identity.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslModeling::DomainObjectId("dccd6c5e-7537-4f3e-aa40-3715b20872e3")]
        public bool Identity
        {
            [DebuggerStepThrough]
            get
            {
                return this.identityPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Delegates to IdentityPropertyHandler so that the change check and both hooks
                // run.
                IdentityPropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class IdentityPropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, bool>
        {
            /// <summary>
            /// Single shared instance of this handler.
            /// </summary>
            public static readonly IdentityPropertyHandler Instance = new IdentityPropertyHandler();
            
            private IdentityPropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on Identity.
                    return IdentityDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Rejects a null element and returns the stored flag.
            /// </summary>
            public sealed override bool GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.identityPropertyStorage;
            }
            
            /// <summary>
            /// Write path for Identity: null check, compare, then ValueChanging, write,
            /// ValueChanged.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, bool newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                bool oldValue = this.GetValue(element);
                // Only a flag that actually differs reaches the hooks.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    element.identityPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for FieldName. It starts as an empty string rather than null, so a freshly
        /// created element returns a non-null value.
        /// </summary>
        private string fieldNamePropertyStorage = "";
        /// <summary>
        /// DomainProperty FieldName.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/FieldName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/FieldName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/FieldName.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslModeling::DomainObjectId("05d23650-1f69-410b-8e75-ab9566987095")]
        public string FieldName
        {
            [DebuggerStepThrough]
            get
            {
                return this.fieldNamePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Hands the write to FieldNamePropertyHandler. Null is accepted and stored; the
                // handler checks only the element for null.
                FieldNamePropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class FieldNamePropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, string>
        {
            /// <summary>
            /// Sole instance of this handler.
            /// </summary>
            public static readonly FieldNamePropertyHandler Instance = new FieldNamePropertyHandler();
            
            private FieldNamePropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on FieldName.
                    return FieldNameDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Rejects a null element and returns the stored string, which may be null if null was
            /// assigned.
            /// </summary>
            public sealed override string GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.fieldNamePropertyStorage;
            }
            
            /// <summary>
            /// Write path for FieldName, using string value equality for the change check.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, string newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                string oldValue = this.GetValue(element);
                // String != compares contents. With the initial "", assigning "Id" calls both
                // hooks, assigning "Id" again calls none, and assigning null counts as a change
                // because null and "" differ.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stored between the hooks, so ValueChanging still sees the previous text in
                    // the field.
                    element.fieldNamePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for DefaultValue, starting as an empty string. The property is hidden and
        /// marked read-only for the grid, but the public setter still lets code assign it.
        /// </summary>
        private string defaultValuePropertyStorage = "";
        /// <summary>
        /// DomainProperty DefaultValue.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/DefaultValue.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/DefaultValue.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::CategoryResource("Telerik.Data.Dsl.PropertyBase/DefaultValue.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [ReadOnly(true)]
        [DslModeling::DomainObjectId("38f1c56f-92f9-4275-a0b9-7ff756847bee")]
        public string DefaultValue
        {
            [DebuggerStepThrough]
            get
            {
                return this.defaultValuePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Writes through DefaultValuePropertyHandler so that code-driven changes still
                // call the hooks.
                DefaultValuePropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class DefaultValuePropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, string>
        {
            /// <summary>
            /// Single shared instance of this handler.
            /// </summary>
            public static readonly DefaultValuePropertyHandler Instance = new DefaultValuePropertyHandler();
            
            private DefaultValuePropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on DefaultValue.
                    return DefaultValueDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Null element throws; otherwise returns the stored string.
            /// </summary>
            public sealed override string GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.defaultValuePropertyStorage;
            }
            
            /// <summary>
            /// Same sequence as FieldName: null check, content comparison, then the hook-wrapped
            /// assignment.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, string newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                string oldValue = this.GetValue(element);
                // Content comparison, so "" to "" returns early and "" to null does not.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    element.defaultValuePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        /// <summary>
        /// Backing field for Attributes. It starts as the text "(edit settings)", the same value
        /// named in [DefaultValue], so an untouched element matches its declared default. The
        /// [Editor] attribute names CustomAttributesEditor as the UITypeEditor, and
        /// [ReadOnly(true)] marks the text itself read-only in the grid.
        /// </summary>
        private string attributesPropertyStorage = "(edit settings)";
        /// <summary>
        /// DomainProperty Attributes.
        /// </summary>
        [DslDesign::DisplayNameResource("Telerik.Data.Dsl.PropertyBase/Attributes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DslDesign::DescriptionResource("Telerik.Data.Dsl.PropertyBase/Attributes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Editor(typeof(global::Telerik.Data.Dsl.CustomAttributesEditor), typeof(UITypeEditor))]
        [ReadOnly(true)]
        [DefaultValue("(edit settings)")]
        [DslModeling::DomainObjectId("6bb90a63-0114-49e0-9caa-46b0bcdfa67b")]
        public string Attributes
        {
            [DebuggerStepThrough]
            get
            {
                return this.attributesPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // Writes through AttributesPropertyHandler, so the value stays under the same
                // change check and hooks as the other properties.
                AttributesPropertyHandler.Instance.SetValue(this, value);
            }
        }
        // This property handler contains the implementation of the logic to get and set the value.
        internal sealed class AttributesPropertyHandler : DslModeling::DomainPropertyValueHandler<PropertyBaseBase, string>
        {
            /// <summary>
            /// Sole instance of this handler.
            /// </summary>
            public static readonly AttributesPropertyHandler Instance = new AttributesPropertyHandler();
            
            private AttributesPropertyHandler() : base()
            {
            }
        
            public sealed override global::System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    // Must equal the DomainObjectId on Attributes.
                    return AttributesDomainPropertyId;
                }
            }
            
            /// <summary>
            /// Rejects a null element and returns the stored text.
            /// </summary>
            public sealed override string GetValue(PropertyBaseBase element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
        
                return element.attributesPropertyStorage;
            }
            
            /// <summary>
            /// Write path for Attributes: null check, content comparison, then the hook-wrapped
            /// assignment.
            /// </summary>
            public sealed override void SetValue(PropertyBaseBase element, string newValue)
            {
                if (element == null)
                {
                    throw new ArgumentNullException("element");
                }
                
                string oldValue = this.GetValue(element);
                // Assigning "(edit settings)" to an untouched element returns here without hooks.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // The text is replaced only between ValueChanging and ValueChanged.
                    element.attributesPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        
        #endregion
        #region Methods
        
        /// <summary>
        /// CanMerge Method
        /// <p/>
        /// This virtual method is called during MergeElements processing to determine whether a link or
        /// child element can be merged.
        /// </summary>
        protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
        {
            // A null prototype throws before any decision is made, even when rootElement alone
            // would decide the result.
            if (elementGroupPrototype == null)
            {
                throw new global::System.ArgumentNullException("elementGroupPrototype");
            }
            // if the root element is a DomainCustomAttribute it can be merged into this element
            if (rootElement != null)
            {
                // Looks up the root element's domain class through this element's partition, so
                // the answer depends on the classes registered in that directory.
                global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                // Accepts the merge when the directory reports the root's class as derived from
                // DomainCustomAttribute, without consulting the base class.
                if (domainClass.IsDerivedFrom(DomainCustomAttribute.DomainClassId))
                {
                    return true;
                }
            }
            // A null root, or one of any other class, defers to the base MetaMember rules.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }
        
        /// <summary>
        /// MergeRelate Method
        /// <p/>
        /// This virtual method is called during MergeElements processing to relate a
        /// sourceElement to this element. The ElementGroupPrototype is supplied as
        /// context information.
        /// </summary>
        protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
        {
            // A null source throws ArgumentNullException before any relation is made.
            if (sourceElement == null)
            {
                throw new global::System.ArgumentNullException("sourceElement");
            }
            // The as-cast gives null for anything that is not a DomainCustomAttribute, which
            // selects the branch below.
            DomainCustomAttribute domainCustomAttribute = sourceElement as DomainCustomAttribute;
            if (domainCustomAttribute != null)
            {
                // Adding to the role collection creates a PropertyBaseHasDomainCustomAttributes
                // link with this element in the PropertyBase role; the method then returns so the
                // base class does not relate it a second time.
                this.DomainCustomAttributes.Add(domainCustomAttribute);
                return;
            }
            // extension elements are related from the other end of the link when this merge context is set
            if (sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
            {
                return;
            }
            // Any other source is related by the base MetaMember logic.
            base.MergeRelate(sourceElement, elementGroup);
        }
        
        /// <summary>
        /// MergeDisconnect Method
        /// <p/>
        /// This virtual method is called during MergeElements processing to disconnect a
        /// sourceElement previously related to this element.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void MergeDisconnect(ModelElement sourceElement)
        {
            // A null source throws before any link is touched.
            if (sourceElement == null)
            {
                throw new global::System.ArgumentNullException("sourceElement");
            }
            // Only a DomainCustomAttribute source is handled here; anything else goes to the base
            // class.
            DomainCustomAttribute domainCustomAttribute = sourceElement as DomainCustomAttribute;
            if (domainCustomAttribute != null)
            {
                // The cast to PropertyBase requires the runtime element to be a PropertyBase.
                // GetLinks returns each link between this element and the attribute, so duplicate
                // links are all removed.
                foreach (var link in PropertyBaseHasDomainCustomAttributes.GetLinks((PropertyBase)this, domainCustomAttribute))
                {
                    // Deletes the link, passing both role ids of the relationship to Delete.
                    link.Delete(PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
                }
                // Returns after the loop so the base class does not also disconnect the attribute;
                // with no links, the loop does nothing and the method still returns here.
                return;
            }
            // Sources other than DomainCustomAttribute are disconnected by the base MetaMember
            // logic.
            base.MergeDisconnect(sourceElement);
        }
        
        #endregion 
    }
}
