/*
 * Represents one persistable class as an element in a Visual Studio modeling store. It holds the
 * class's settings, its relationship collections and its rules for taking in pasted or dropped
 * children. Each settable property's setter passes the value to a nested singleton handler. The
 * handler ignores an unchanged value and otherwise brackets the write with ValueChanging and
 * ValueChanged. The two compartment flags are stored only when a ClassShape is found, and the
 * write then shows or hides that shape's compartment. CanMerge, MergeRelate and MergeDisconnect
 * accept, attach and detach Property and DomainCustomAttribute children, and a validation method
 * reports duplicate property names.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
    #region Designer generated code
    /// <summary>
    /// DomainClass domain model element representing metadata for an object that can being persisted in the data repository using an instance of type OpenAccessContext.
    /// </summary>
    [DomainObjectId("1633fc83-9b59-4f8c-8a4b-86ad4e8ec0ea")]
    [DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [CLSCompliant(true)]
    [global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
    [DisplayNameResource("Telerik.Data.Dsl.DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.DomainClassTypeDescriptionProvider))]
    [DescriptionResource("Telerik.Data.Dsl.DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    public class DomainClass : global::Telerik.Data.Dsl.DomainType
    {
        #region Constructor, domain class Id

        /// <summary>
        /// DomainClass domain model element representing metadata for an object that can being persisted in the data repository using an instance of type OpenAccessContext.
        /// </summary>
        public DomainClass(
            global::Microsoft.VisualStudio.Modeling.Store store,
            params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// DomainClass domain model element representing metadata for an object that can being persisted in the data repository using an instance of type OpenAccessContext.
        /// </summary>
        public DomainClass(
            global::Microsoft.VisualStudio.Modeling.Partition partition,
            params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        /// <summary>Domain Class Id.</summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1633fc83,0x9b59,0x4f8c,0x8a,0x4b,0x86,0xad,0x4e,0x8e,0xc0,0xea);

        #endregion
        #region Validation

        /// <summary>
        /// Reports an error for every property whose name is already used by another property of this class.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
        private void ValidateAttributeUniqueName(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // Maps each name seen so far to the first property that used it. The dictionary is new
            // on each call, so the result depends only on the current Properties collection and
            // not on earlier validation runs.
            global::System.Collections.Generic.Dictionary<string, global::Telerik.Data.Dsl.Property> propertiesByName = new global::System.Collections.Generic.Dictionary<string, global::Telerik.Data.Dsl.Property>();
            // Walks Properties in stored order, so the earliest property with a name counts as the
            // original and each later one is reported. Example: properties Id, Name, Id, Id give
            // two errors, one for each of the last two Id entries, and none for the first. An
            // empty collection logs nothing.
            foreach (global::Telerik.Data.Dsl.Property property in this.Properties)
            {
                global::Telerik.Data.Dsl.Property existingProperty;
                // The dictionary uses the default string comparer, which is ordinal and
                // case-sensitive, so Id and ID count as different names. If a property's Name were
                // null, TryGetValue would throw ArgumentNullException instead of logging an error.
                if (propertiesByName.TryGetValue(property.Name, out existingProperty))
                {
                    // Formats the resource text with the class name as the first argument and the
                    // repeated property name as the second. The current UI culture is used, so the
                    // message follows the user's display language.
                    string message = string.Format(global::System.Globalization.CultureInfo.CurrentUICulture, global::Telerik.Data.Dsl.Validation.Resource.DuplicateAttributeError, this.Name, property.Name);
                    // Attaches the error to both this class and the offending property, so the
                    // error can lead to either element. The error code string is passed through
                    // unchanged.
                    context.LogError(message, "ClassDiagramError 02", this, property);
                }
                else
                {
                    // Only the first occurrence is stored. Later duplicates never overwrite it, so
                    // each report is checked against the same first property.
                    propertiesByName[property.Name] = property;
                }
            }
        }

        #endregion
        #region Domain properties

        #region Kind domain property code

        /// <summary>
        /// Kind domain property Id.
        /// </summary>
        public static readonly global::System.Guid KindDomainPropertyId = new global::System.Guid(0xffdd9afe, 0x9ac7, 0x44bd, 0xb5, 0xdc, 0x28, 0xef, 0xa2, 0x48, 0x9e, 0x75);

        /// <summary>
        /// Defines whether the DomainType representes an entity, an interface or a struct.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/Kind.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.ClassBehaviourKind.Default)]
        [DomainObjectId("ffdd9afe-9ac7-44bd-b5dc-28efa2489e75")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/Kind.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/Kind.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public global::Telerik.Data.Dsl.ClassBehaviourKind Kind
        {
            // DebuggerStepThrough makes the debugger step over this accessor instead of into it.
            // The accessors of the other properties below carry the same attribute.
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Reads the backing field directly instead of calling
                // KindPropertyHandler.GetValue. Both return the same field; the handler version
                // only adds a null check on the element, which cannot fail inside an instance
                // member.
                return this.kindPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes made through this setter go to the shared handler, so the unchanged-value
                // check and the change notifications happen in one place. Assigning the field
                // directly would skip both.
                global::Telerik.Data.Dsl.DomainClass.KindPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for Kind => '::Telerik.Data.Dsl.DomainClass::Kind'.</summary>
        internal sealed class KindPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, global::Telerik.Data.Dsl.ClassBehaviourKind>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private KindPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.KindPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.KindPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.KindDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, global::Telerik.Data.Dsl.ClassBehaviourKind newValue)
            {
                // A null element is rejected before any state is read. Code that calls the handler
                // directly instead of going through Kind therefore gets an ArgumentNullException
                // rather than a NullReferenceException.
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Reads the old value through GetValue rather than the field, so the comparison and
              // the notification arguments use the same accessor that other readers of the handler
              // use.
              global::Telerik.Data.Dsl.ClassBehaviourKind oldValue = this.GetValue(element);
                // Enum values compare by their underlying numbers. Setting Kind to the value it
                // already holds returns here without raising ValueChanging or ValueChanged, so
                // nothing is reported for a no-op assignment.
                if (newValue != oldValue)
                {
                    // ValueChanging must run before the field changes, so listeners are told of
                    // the coming value while the stored value is still the old one.
                    this.ValueChanging(element, oldValue, newValue);
                    // The nested handler can write this private field because it is declared
                    // inside DomainClass. The write is placed strictly between the two
                    // notifications.
                    element.kindPropertyStorage = newValue;
                    // Raised after the write, so a listener reading Kind sees the new value. It
                    // receives the same old value captured above and the value just stored.
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.ClassBehaviourKind GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the stored enum value as is. No range check is made, so any value of the
                // enum's underlying type that was stored comes back unchanged.
                return element.kindPropertyStorage;
            }
        }

        /// <summary>
        /// Backing field for Kind. It has no initializer, so a new element starts at the enum's
        /// zero value until the handler writes it.
        /// </summary>
        private global::Telerik.Data.Dsl.ClassBehaviourKind kindPropertyStorage;
        #endregion

        #region HasCustomConstructor domain property code

        /// <summary>
        /// HasCustomConstructor domain property Id.
        /// </summary>
        public static readonly global::System.Guid HasCustomConstructorDomainPropertyId = new global::System.Guid(0x70b7edf2, 0xd448, 0x4a34, 0x85, 0x05, 0x0c, 0x6f, 0x6f, 0x40, 0x86, 0x15);

        /// <summary>
        /// Indicates whether the known properties of the declared type has custom constructors
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [DomainObjectId("70b7edf2-d448-4a34-8505-0c6f6f408615")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/HasCustomConstructor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/HasCustomConstructor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/HasCustomConstructor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public bool HasCustomConstructor
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // A plain field read. The flag is false on a new element because bool fields
                // default to false.
                return this.hasCustomConstructorPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Goes through the handler, so assigning the value the flag already has, such as
                // false on a new element, raises no notifications at all.
                global::Telerik.Data.Dsl.DomainClass.HasCustomConstructorPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for HasCustomConstructor => '::Telerik.Data.Dsl.DomainClass::HasCustomConstructor'.</summary>
        internal sealed class HasCustomConstructorPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, bool>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private HasCustomConstructorPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.HasCustomConstructorPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.HasCustomConstructorPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.HasCustomConstructorDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, bool newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // A bool has only two states, so when the test below passes the flag flips: false to
              // true or true to false.
              bool oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stored between the two notifications, as for the other stored properties, so
                    // listeners see a matching before-and-after pair.
                    element.hasCustomConstructorPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the raw flag. Browsable(false) on the public property hides it from the
                // property grid, but this handler still reads and writes it normally from code.
                return element.hasCustomConstructorPropertyStorage;
            }
        }

        /// <summary>
        /// No initializer, so it starts as false.
        /// </summary>
        private bool hasCustomConstructorPropertyStorage;
        #endregion

        #region DoubleDerived domain property code

        /// <summary>
        /// DoubleDerived domain property Id.
        /// </summary>
        public static readonly global::System.Guid DoubleDerivedDomainPropertyId = new global::System.Guid(0xdf2ed66f, 0x5659, 0x4212, 0x96, 0x3b, 0x17, 0x04, 0x7c, 0x49, 0xaa, 0x86);

        /// <summary>
        /// Indicates whether the derived class has a derived class
        /// </summary>
        [DomainObjectId("df2ed66f-5659-4212-963b-17047c49aa86")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/DoubleDerived.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/DoubleDerived.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/DoubleDerived.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.Browsable(false)]
        public bool DoubleDerived
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // A direct field read. Browsable(false) keeps this flag out of the property grid,
                // so it cannot be edited there.
                return this.doubleDerivedPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Delegates to DoubleDerivedPropertyHandler. Setting true twice in a row raises
                // notifications only for the first assignment.
                global::Telerik.Data.Dsl.DomainClass.DoubleDerivedPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for DoubleDerived => '::Telerik.Data.Dsl.DomainClass::DoubleDerived'.</summary>
        internal sealed class DoubleDerivedPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, bool>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private DoubleDerivedPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.DoubleDerivedPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.DoubleDerivedPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.DoubleDerivedDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, bool newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Reads the current flag through the handler, so the change test and the value
              // reported as old come from one read.
              bool oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Only this one field changes. No other member of the element is touched by
                    // the write.
                    element.doubleDerivedPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Used by SetValue to get the old value. The public getter bypasses it and reads
                // the field itself.
                return element.doubleDerivedPropertyStorage;
            }
        }

        /// <summary>
        /// Starts false because it has no initializer.
        /// </summary>
        private bool doubleDerivedPropertyStorage;
        #endregion

        #region CachePolicy domain property code

        /// <summary>
        /// CachePolicy domain property Id.
        /// </summary>
        public static readonly global::System.Guid CachePolicyDomainPropertyId = new global::System.Guid(0x16ca61cb, 0x7a22, 0x4fad, 0xa7, 0x89, 0x46, 0x64, 0xc6, 0x84, 0xb1, 0x35);

        /// <summary>
        /// Defines the cache policy for the current class
        /// </summary>
        [global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.CachePolicy.Default)]
        [DomainObjectId("16ca61cb-7a22-4fad-a789-4664c684b135")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/CachePolicy.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/CachePolicy.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/CachePolicy.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public global::Telerik.Data.Dsl.CachePolicy CachePolicy
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored policy. The DefaultValue attribute names CachePolicy.Default,
                // and the property grid compares against it to decide whether to show the value in
                // bold and whether to offer Reset.
                return this.cachePolicyPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Routes assignment through CachePolicyPropertyHandler, so changes made from the
                // grid and from code follow the same notification path.
                global::Telerik.Data.Dsl.DomainClass.CachePolicyPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for CachePolicy => '::Telerik.Data.Dsl.DomainClass::CachePolicy'.</summary>
        internal sealed class CachePolicyPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, global::Telerik.Data.Dsl.CachePolicy>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private CachePolicyPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.CachePolicyPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.CachePolicyPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.CachePolicyDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, global::Telerik.Data.Dsl.CachePolicy newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Captures the current policy before the write. It is passed as the old value to
              // both notifications.
              global::Telerik.Data.Dsl.CachePolicy oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // The new policy replaces the old one only after ValueChanging has been
                    // raised.
                    element.cachePolicyPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.CachePolicy GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // A plain read guarded by the element null check.
                return element.cachePolicyPropertyStorage;
            }
        }

        /// <summary>
        /// No initializer, so the field starts at the CachePolicy enum's zero value.
        /// </summary>
        private global::Telerik.Data.Dsl.CachePolicy cachePolicyPropertyStorage;
        #endregion

        #region IdentityMechanism domain property code

        /// <summary>
        /// IdentityMechanism domain property Id.
        /// </summary>
        public static readonly global::System.Guid IdentityMechanismDomainPropertyId = new global::System.Guid(0xa6daa101, 0x6ebf, 0x4bfa, 0x84, 0xcb, 0xfd, 0x31, 0xcf, 0x61, 0x56, 0x3c);

        /// <summary>
        /// Identity mechanism for the given class
        /// </summary>
        [global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.IdentityMechanism.Default)]
        [DomainObjectId("a6daa101-6ebf-4bfa-84cb-fd31cf61563c")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/IdentityMechanism.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/IdentityMechanism.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/IdentityMechanism.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public global::Telerik.Data.Dsl.IdentityMechanism IdentityMechanism
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored mechanism. Reads never raise events; only the handler's
                // SetValue does.
                return this.identityMechanismPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Assigning a mechanism goes through the handler, so assigning the same one twice
                // raises notifications only once.
                global::Telerik.Data.Dsl.DomainClass.IdentityMechanismPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for IdentityMechanism => '::Telerik.Data.Dsl.DomainClass::IdentityMechanism'.</summary>
        internal sealed class IdentityMechanismPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, global::Telerik.Data.Dsl.IdentityMechanism>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private IdentityMechanismPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.IdentityMechanismPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.IdentityMechanismPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.IdentityMechanismDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, global::Telerik.Data.Dsl.IdentityMechanism newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // The old value is read first so that assigning an equal value can return early.
              global::Telerik.Data.Dsl.IdentityMechanism oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stores the mechanism. IdentityMechanismMember is a separate field and keeps
                    // its value.
                    element.identityMechanismPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.IdentityMechanism GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Read used by SetValue to obtain the old value.
                return element.identityMechanismPropertyStorage;
            }
        }

        /// <summary>
        /// Starts at the IdentityMechanism enum's zero value because it has no initializer.
        /// </summary>
        private global::Telerik.Data.Dsl.IdentityMechanism identityMechanismPropertyStorage;
        #endregion

        #region ConcurrencyMode domain property code

        /// <summary>
        /// ConcurrencyMode domain property Id.
        /// </summary>
        public static readonly global::System.Guid ConcurrencyModeDomainPropertyId = new global::System.Guid(0xf30d21d5, 0xce76, 0x4e32, 0x97, 0xc9, 0x4d, 0x56, 0x05, 0xea, 0x1b, 0x1a);

        /// <summary>
        /// Concurrency resolution mechanism for the given class
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/ConcurrencyMode.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.ConcurrencyMode.Default)]
        [DomainObjectId("f30d21d5-ce76-4e32-97c9-4d5605ea1b1a")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/ConcurrencyMode.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/ConcurrencyMode.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public global::Telerik.Data.Dsl.ConcurrencyMode ConcurrencyMode
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored concurrency mode. ConcurrencyMember holds the member name
                // separately and has its own default.
                return this.concurrencyModePropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Delegates to ConcurrencyModePropertyHandler, the only place in this class that
                // writes this field with notifications.
                global::Telerik.Data.Dsl.DomainClass.ConcurrencyModePropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for ConcurrencyMode => '::Telerik.Data.Dsl.DomainClass::ConcurrencyMode'.</summary>
        internal sealed class ConcurrencyModePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, global::Telerik.Data.Dsl.ConcurrencyMode>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private ConcurrencyModePropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.ConcurrencyModePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.ConcurrencyModePropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.ConcurrencyModeDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, global::Telerik.Data.Dsl.ConcurrencyMode newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Captures the current mode for the equality test and for the notification
              // arguments.
              global::Telerik.Data.Dsl.ConcurrencyMode oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Writing the mode does not touch ConcurrencyMember; the two properties change
                    // independently.
                    element.concurrencyModePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.ConcurrencyMode GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the raw enum value for the handler's own comparison.
                return element.concurrencyModePropertyStorage;
            }
        }

        /// <summary>
        /// Starts at the enum's zero value because it has no initializer.
        /// </summary>
        private global::Telerik.Data.Dsl.ConcurrencyMode concurrencyModePropertyStorage;
        #endregion

        #region ConcurrencyMember domain property code

        /// <summary>
        /// ConcurrencyMember domain property Id.
        /// </summary>
        public static readonly global::System.Guid ConcurrencyMemberDomainPropertyId = new global::System.Guid(0xccf368f1, 0xd853, 0x4746, 0x81, 0x2e, 0x2e, 0x4b, 0x60, 0x60, 0x13, 0x4a);

        /// <summary>
        /// Property to use for concurrency checking
        /// </summary>
        [DomainObjectId("ccf368f1-d853-4746-812e-2e4b6060134a")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/ConcurrencyMember.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/ConcurrencyMember.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/ConcurrencyMember.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.DefaultValue("(AUTO)")]
        [global::System.ComponentModel.Editor("Telerik.VS.Data.Design.UI.DropDownPropertyNameEditor, Telerik.OpenAccess.Dsl.Design", typeof(global::System.Drawing.Design.UITypeEditor))]
        public string ConcurrencyMember
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored member name. It starts as the literal (AUTO) rather than an
                // empty string.
                return this.concurrencyMemberPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // String writes go through the handler. The Editor attribute names a drop-down
                // editor for the grid, and whatever that editor returns arrives here as value.
                global::Telerik.Data.Dsl.DomainClass.ConcurrencyMemberPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for ConcurrencyMember => '::Telerik.Data.Dsl.DomainClass::ConcurrencyMember'.</summary>
        internal sealed class ConcurrencyMemberPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, string>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private ConcurrencyMemberPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.ConcurrencyMemberPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.ConcurrencyMemberPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.ConcurrencyMemberDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, string newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Reads the current string before comparing.
              string oldValue = this.GetValue(element);
                // String inequality compares contents, not references, so writing a new string
                // with the same characters as the stored one returns without notifications. Null
                // and the empty string are different values, so replacing (AUTO) with null, or
                // null with an empty string, counts as a change.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Any string, including null, is stored as given. Nothing here checks it
                    // against the class's property names.
                    element.concurrencyMemberPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override string GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the field, which is null if null was assigned.
                return element.concurrencyMemberPropertyStorage;
            }
        }

        /// <summary>
        /// Starts as (AUTO), the same text as the DefaultValue attribute, so the grid shows a new
        /// element as holding its default.
        /// </summary>
        private string concurrencyMemberPropertyStorage = "(AUTO)";
        #endregion

        #region UpdateSchema domain property code

        /// <summary>
        /// UpdateSchema domain property Id.
        /// </summary>
        public static readonly global::System.Guid UpdateSchemaDomainPropertyId = new global::System.Guid(0x2675c926, 0x082a, 0x443e, 0xad, 0x9d, 0x94, 0x53, 0x26, 0x8b, 0xd7, 0xa4);

        /// <summary>
        /// Generated, referenced to a coreesponding ORM column, marked as update schema
        /// </summary>
        [DomainObjectId("2675c926-082a-443e-ad9d-9453268bd7a4")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/UpdateSchema.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/UpdateSchema.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/UpdateSchema.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public bool UpdateSchema
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the flag, which is false on a new element. This property has no
                // DefaultValue attribute.
                return this.updateSchemaPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Assignment goes through the handler, so setting false on a new element does
                // nothing.
                global::Telerik.Data.Dsl.DomainClass.UpdateSchemaPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for UpdateSchema => '::Telerik.Data.Dsl.DomainClass::UpdateSchema'.</summary>
        internal sealed class UpdateSchemaPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, bool>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private UpdateSchemaPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.UpdateSchemaPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.UpdateSchemaPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.UpdateSchemaDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, bool newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Reads the current flag for the comparison.
              bool oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stores the flag between the two notifications.
                    element.updateSchemaPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // A handler read guarded by the element null check.
                return element.updateSchemaPropertyStorage;
            }
        }

        /// <summary>
        /// Starts false because it has no initializer.
        /// </summary>
        private bool updateSchemaPropertyStorage;
        #endregion

        #region ActiveDomainRole domain property code

        /// <summary>
        /// ActiveDomainRole domain property Id.
        /// </summary>
        public static readonly global::System.Guid ActiveDomainRoleDomainPropertyId = new global::System.Guid(0x8ed3c44b, 0x0d01, 0x4bae, 0xa4, 0x74, 0xcc, 0xff, 0x18, 0x56, 0xef, 0xd2);

        /// <summary>
        /// Identifies the currently active domain connectors on the model element.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/ActiveDomainRole.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DomainObjectId("8ed3c44b-0d01-4bae-a474-ccff1856efd2")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/ActiveDomainRole.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.Browsable(false)]
        public string ActiveDomainRole
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored string. On a new element this is an empty string rather than
                // null.
                return this.activeDomainRolePropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes still go through the handler even though Browsable(false) keeps this
                // string out of the property grid.
                global::Telerik.Data.Dsl.DomainClass.ActiveDomainRolePropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for ActiveDomainRole => '::Telerik.Data.Dsl.DomainClass::ActiveDomainRole'.</summary>
        internal sealed class ActiveDomainRolePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, string>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private ActiveDomainRolePropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.ActiveDomainRolePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.ActiveDomainRolePropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.ActiveDomainRoleDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, string newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              string oldValue = this.GetValue(element);
                // Compares by content, so assigning string.Empty to a new element returns early.
                // Assigning null raises both notifications, because null differs from the empty
                // initial value.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Any string is stored unchanged.
                    element.activeDomainRolePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override string GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the stored string, which stays empty until something else is assigned.
                return element.activeDomainRolePropertyStorage;
            }
        }

        /// <summary>
        /// Initialized to string.Empty, so a read before any assignment returns an empty string,
        /// not null.
        /// </summary>
        private string activeDomainRolePropertyStorage = string.Empty;
        #endregion

        #region DomainMoniker domain property code

        /// <summary>
        /// DomainMoniker domain property Id.
        /// </summary>
        public static readonly global::System.Guid DomainMonikerDomainPropertyId = new global::System.Guid(0xd057d2c1, 0xe620, 0x4983, 0x8e, 0x27, 0x37, 0x6a, 0x29, 0x88, 0xd4, 0xa4);

        /// <summary>
        /// Returns the DomainMoniker for this DomainType object
        /// </summary>
        [DomainObjectId("d057d2c1-e620-4983-8e27-376a2988d4a4")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/DomainMoniker.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/DomainMoniker.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.ReadOnly(true)]
        [global::System.ComponentModel.Browsable(false)]
        [DomainPropertyAttribute(Kind=DomainPropertyKind.Calculated)]
        public global::Telerik.Data.Dsl.DomainClassMoniker DomainMoniker
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The property has no setter, and its handler derives from
                // CalculatedPropertyValueHandler, which supplies only GetValue. Each read
                // therefore ends in GetDomainMonikerValue.
                return global::Telerik.Data.Dsl.DomainClass.DomainMonikerPropertyHandler.Instance.GetValue(this);
            }
        }

        /// <summary>Property Handler for DomainMoniker => '::Telerik.Data.Dsl.DomainClass::DomainMoniker'.</summary>
        internal sealed class DomainMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, global::Telerik.Data.Dsl.DomainClassMoniker>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private DomainMonikerPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.DomainMonikerPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.DomainMonikerPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.DomainMonikerDomainPropertyId; } }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.DomainClassMoniker GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                // Same element null check as the other handlers.
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Delegates to the element's own lazy accessor. Reading through the handler and
                // calling GetDomainMonikerValue directly return the same cached instance.
                return element.GetDomainMonikerValue();
            }
        }

        /// <summary>
        /// Returns the moniker of this class, creating it on first use.
        /// </summary>
        public global::Telerik.Data.Dsl.DomainClassMoniker GetDomainMonikerValue()
        {
            // The first call creates the moniker; later calls skip this block.
            if (this.moniker == null)
            {
                // Builds the moniker with this element passed in. The private field is assigned
                // only here, so once created the moniker is never replaced, even if Name or other
                // properties change later.
                this.moniker = new global::Telerik.Data.Dsl.DomainClassMoniker(this);
            }
            // Returns the cached moniker, so repeated calls give the same reference.
            return this.moniker;
        }

        /// <summary>
        /// Cache for the moniker. It is null until the first read.
        /// </summary>
        private global::Telerik.Data.Dsl.DomainClassMoniker moniker;
        #endregion

        #region ShowNavigationCompartment domain property code

        /// <summary>
        /// ShowNavigationCompartment domain property Id.
        /// </summary>
        public static readonly global::System.Guid ShowNavigationCompartmentDomainPropertyId = new global::System.Guid(0x10f36d39, 0xf829, 0x4cbf, 0xbf, 0xb9, 0x97, 0xb3, 0xa8, 0x1a, 0xc9, 0x25);

        /// <summary>
        /// Determines whether the element should hide the navigation compartment
        /// </summary>
        [DomainObjectId("10f36d39-f829-4cbf-bfb9-97b3a81ac925")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/ShowNavigationCompartment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/ShowNavigationCompartment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.ReadOnly(true)]
        [global::System.ComponentModel.Browsable(false)]
        [DomainPropertyAttribute(Kind=DomainPropertyKind.CustomStorage)]
        public bool ShowNavigationCompartment
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // This getter goes through the handler, which calls
                // GetShowNavigationCompartmentValue. Because the property uses custom storage, its
                // value lives in a private field managed by those element methods.
                return global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentPropertyHandler.Instance.GetValue(this);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes pass through the handler to SetShowNavigationCompartmentValue, which also
                // changes the diagram shape.
                global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for ShowNavigationCompartment => '::Telerik.Data.Dsl.DomainClass::ShowNavigationCompartment'.</summary>
        internal sealed class ShowNavigationCompartmentPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, bool>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private ShowNavigationCompartmentPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.ShowNavigationCompartmentDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, bool newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Takes the old value from GetShowNavigationCompartmentValue; it is true on a new
              // element.
              bool oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    // Listeners learn of the intended value before the element and its shape are
                    // updated.
                    this.ValueChanging(element, oldValue, newValue);
                    // The element method decides whether the value is actually stored. It leaves
                    // the field untouched when no ClassShape is found.
                    element.SetShowNavigationCompartmentValue(newValue);
                    // Reads the value back after the write instead of reusing newValue. Example:
                    // old true, newValue false, no shape found: the field stays true, so
                    // ValueChanged receives true and true. With a shape present it receives true
                    // and false.
                    this.ValueChanged(element, oldValue, this.GetValue(element));
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the private flag through the element's getter method.
                return element.GetShowNavigationCompartmentValue();
            }
        }


        /// <summary>
        /// Stores the flag and applies it to the diagram in one step. The diagram object is looked
        /// up on each call rather than cached.
        /// </summary>
        internal void SetShowNavigationCompartmentValue(bool value)
        {
            // The result of GetDiagramObject is cast with as, so anything that is not a
            // ClassShape, including null, becomes null here.
            global::Telerik.Data.Dsl.ClassShape shape = global::Telerik.Data.Dsl.DiagramUtils.GetDiagramObject(this) as global::Telerik.Data.Dsl.ClassShape;
            // Without a ClassShape, both the field write and the compartment update are skipped,
            // and the element keeps its previous value.
            if (shape != null)
            {
                // Updates the field first and then the shape, so the stored flag matches what the
                // compartment was told.
                this.showNavigationCompartment = value;
                // Passes the same flag to the navigation compartment's SetShowHideState.
                shape.NavigationCompartment.SetShowHideState(value);
            }
        }

        internal bool GetShowNavigationCompartmentValue()
        {
            // Returns only the field; the compartment's actual state on the shape is not checked.
            return this.showNavigationCompartment;
        }

        /// <summary>
        /// Starts true, so a new element reports the navigation compartment as shown even before
        /// any shape exists.
        /// </summary>
        private bool showNavigationCompartment = true;
        #endregion

        #region ShowImplementationCompartment domain property code

        /// <summary>
        /// ShowImplementationCompartment domain property Id.
        /// </summary>
        public static readonly global::System.Guid ShowImplementationCompartmentDomainPropertyId = new global::System.Guid(0x8acb65f0, 0x6138, 0x4574, 0xaf, 0xae, 0xf9, 0x5d, 0xe9, 0x60, 0xeb, 0xd8);

        /// <summary>
        /// Determines whether the element should hide the implementaion compartment
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [DomainObjectId("8acb65f0-6138-4574-afae-f95de960ebd8")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/ShowImplementationCompartment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/ShowImplementationCompartment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.ReadOnly(true)]
        [DomainPropertyAttribute(Kind=DomainPropertyKind.CustomStorage)]
        public bool ShowImplementationCompartment
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Reads through the handler to GetShowImplementationCompartmentValue, the same
                // custom-storage route used for the navigation compartment flag.
                return global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentPropertyHandler.Instance.GetValue(this);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The write ends in SetShowImplementationCompartmentValue, which changes the
                // ImplementationsCompartment of the element's ClassShape.
                global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for ShowImplementationCompartment => '::Telerik.Data.Dsl.DomainClass::ShowImplementationCompartment'.</summary>
        internal sealed class ShowImplementationCompartmentPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, bool>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private ShowImplementationCompartmentPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.ShowImplementationCompartmentDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, bool newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Reads the current flag through the element's getter; it is true by default.
              bool oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // May store nothing, because the element method writes only when a ClassShape
                    // is found.
                    element.SetShowImplementationCompartmentValue(newValue);
                    // Reads the flag back so ValueChanged reports the value actually kept. If the
                    // write was skipped, the old and new arguments are equal.
                    this.ValueChanged(element, oldValue, this.GetValue(element));
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // A handler read that delegates to the element's getter method.
                return element.GetShowImplementationCompartmentValue();
            }
        }


        /// <summary>
        /// Uses the same shape-gated write as the navigation compartment setter, applied to the
        /// implementations compartment.
        /// </summary>
        internal void SetShowImplementationCompartmentValue(bool value)
        {
            // Looks up the element's diagram object and keeps it only if it is a ClassShape.
            global::Telerik.Data.Dsl.ClassShape shape = global::Telerik.Data.Dsl.DiagramUtils.GetDiagramObject(this) as global::Telerik.Data.Dsl.ClassShape;
            if (shape != null)
            {
                // The field changes only inside this branch, so an element without a ClassShape
                // keeps its previous flag.
                showImplementationCompartment = value;
                // Shows or hides ImplementationsCompartment on the shape to match the stored flag.
                shape.ImplementationsCompartment.SetShowHideState(value);
            }
        }

        internal bool GetShowImplementationCompartmentValue()
        {
            // Returns the stored flag, not a value read from the shape.
            return this.showImplementationCompartment;
        }

        /// <summary>
        /// Starts true, like the navigation compartment flag.
        /// </summary>
        private bool showImplementationCompartment = true;
        #endregion

        #region UseCascadeDelete domain property code

        /// <summary>
        /// UseCascadeDelete domain property Id.
        /// </summary>
        public static readonly global::System.Guid UseCascadeDeleteDomainPropertyId = new global::System.Guid(0x723b5b72, 0x0440, 0x49ba, 0x8b, 0x5b, 0x74, 0xeb, 0x5e, 0x93, 0xfe, 0xb6);

        /// <summary>
        /// Indicates whether the metadata class will be marked as referenced for cascade delete.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(typeof(global::Telerik.OpenAccess.Metadata.CascadeDeleteOption), "Default")]
        [DomainObjectId("723b5b72-0440-49ba-8b5b-74eb5e93feb6")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/UseCascadeDelete.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/UseCascadeDelete.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/UseCascadeDelete.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public global::Telerik.OpenAccess.Metadata.CascadeDeleteOption UseCascadeDelete
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored CascadeDeleteOption.
                return this.useCascadeDeletePropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Goes through the handler. DefaultValue names Default by type and string,
                // matching the field's initializer, so the grid treats a new element's value as
                // the default.
                global::Telerik.Data.Dsl.DomainClass.UseCascadeDeletePropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for UseCascadeDelete => '::Telerik.Data.Dsl.DomainClass::UseCascadeDelete'.</summary>
        internal sealed class UseCascadeDeletePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, global::Telerik.OpenAccess.Metadata.CascadeDeleteOption>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private UseCascadeDeletePropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.UseCascadeDeletePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.UseCascadeDeletePropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.UseCascadeDeleteDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, global::Telerik.OpenAccess.Metadata.CascadeDeleteOption newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              // Captures the current option for the comparison and the notifications.
              global::Telerik.OpenAccess.Metadata.CascadeDeleteOption oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stores the option between the two notifications.
                    element.useCascadeDeletePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override global::Telerik.OpenAccess.Metadata.CascadeDeleteOption GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the stored option.
                return element.useCascadeDeletePropertyStorage;
            }
        }

        /// <summary>
        /// SerializationUtilities.GetValue converts the text Default into a CascadeDeleteOption
        /// when the element is built. This is the same text and type given to the DefaultValue
        /// attribute, so the starting value and the declared default agree.
        /// </summary>
        private global::Telerik.OpenAccess.Metadata.CascadeDeleteOption useCascadeDeletePropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<global::Telerik.OpenAccess.Metadata.CascadeDeleteOption>("Default");
        #endregion

        #region IdentityMechanismMember domain property code

        /// <summary>
        /// IdentityMechanismMember domain property Id.
        /// </summary>
        public static readonly global::System.Guid IdentityMechanismMemberDomainPropertyId = new global::System.Guid(0x4403f206, 0x06ac, 0x439e, 0xb7, 0xff, 0x58, 0xde, 0x92, 0xd5, 0x58, 0xda);

        /// <summary>
        /// Property to use for uniqueness checking
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [DomainObjectId("4403f206-06ac-439e-b7ff-58de92d558da")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/IdentityMechanismMember.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/IdentityMechanismMember.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.DomainClass/IdentityMechanismMember.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.Editor("Telerik.VS.Data.Design.UI.DropDownIdentityPropertyNameEditor, Telerik.OpenAccess.Dsl.Design", typeof(global::System.Drawing.Design.UITypeEditor))]
        public string IdentityMechanismMember
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored member name, which is empty on a new element.
                return this.identityMechanismMemberPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Goes through the handler. The Editor attribute names a drop-down editor that
                // supplies values chosen in the grid.
                global::Telerik.Data.Dsl.DomainClass.IdentityMechanismMemberPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for IdentityMechanismMember => '::Telerik.Data.Dsl.DomainClass::IdentityMechanismMember'.</summary>
        internal sealed class IdentityMechanismMemberPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, string>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private IdentityMechanismMemberPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.IdentityMechanismMemberPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.IdentityMechanismMemberPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.IdentityMechanismMemberDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, string newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              string oldValue = this.GetValue(element);
                // Compares by content, so assigning an empty string to a new element is ignored.
                // Null counts as a change from the empty starting value.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stored without checking that it names an existing property.
                    element.identityMechanismMemberPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override string GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the field.
                return element.identityMechanismMemberPropertyStorage;
            }
        }

        /// <summary>
        /// string.Empty matches the empty string in the DefaultValue attribute, so a new element
        /// shows as default.
        /// </summary>
        private string identityMechanismMemberPropertyStorage = string.Empty;
        #endregion

        #region Attributes domain property code

        /// <summary>
        /// Attributes domain property Id.
        /// </summary>
        public static readonly global::System.Guid AttributesDomainPropertyId = new global::System.Guid(0xb9613093, 0xbd8e, 0x415b, 0xab, 0x28, 0xd5, 0x1a, 0x09, 0xa8, 0xe8, 0xd7);

        /// <summary>
        /// Attributes for the element
        /// </summary>
        [global::System.ComponentModel.Editor(typeof(global::Telerik.Data.Dsl.CustomAttributesEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
        [global::System.ComponentModel.DefaultValue("(edit settings)")]
        [global::System.ComponentModel.ReadOnly(true)]
        [DomainObjectId("b9613093-bd8e-415b-ab28-d51a09a8e8d7")]
        [DisplayNameResource("Telerik.Data.Dsl.DomainClass/Attributes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.DomainClass/Attributes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        public string Attributes
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the stored text, which starts as the placeholder (edit settings).
                // ReadOnly(true) marks it read-only for the property grid, and
                // CustomAttributesEditor is the editor type attached to it.
                return this.attributesPropertyStorage;
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Code can still assign this through the handler, because the ReadOnly attribute
                // is read only by design-time tools.
                global::Telerik.Data.Dsl.DomainClass.AttributesPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>Property Handler for Attributes => '::Telerik.Data.Dsl.DomainClass::Attributes'.</summary>
        internal sealed class AttributesPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainClass, string>
        {
            /// <summary>
            /// Private constructor.
            /// </summary>
            private AttributesPropertyHandler()
            {
            }

            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly global::Telerik.Data.Dsl.DomainClass.AttributesPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainClass.AttributesPropertyHandler();

            /// <summary>
            /// Gets the Domain Id for this property.
            /// </summary>
            public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough]get { return global::Telerik.Data.Dsl.DomainClass.AttributesDomainPropertyId; } }

            /// <summary>
            /// This method updates the Value Store and notifies the element that the property changed.
            /// </summary>
            public sealed override void SetValue(global::Telerik.Data.Dsl.DomainClass element, string newValue)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
              string oldValue = this.GetValue(element);
                // Compares the strings by content, so assigning (edit settings) again to a new
                // element raises nothing.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Stores the text as given.
                    element.attributesPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// This method returns the actual data store for the domain property.
            /// </summary>
            public sealed override string GetValue(global::Telerik.Data.Dsl.DomainClass element)
            {
                if (element == null)
                    throw new global::System.ArgumentNullException("element");
                // Returns the field.
                return element.attributesPropertyStorage;
            }
        }

        /// <summary>
        /// Starts as the same placeholder text as its DefaultValue attribute.
        /// </summary>
        private string attributesPropertyStorage = "(edit settings)";
        #endregion

        #endregion
        #region Domain Roles

        /// <summary>
        /// Targets domain role collection.
        /// </summary>
        /// <remarks>
        /// This identifies the Entities that the current Entity has references to.
        /// </remarks>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass> Targets
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Passes the source role id, so GetRoleCollection returns the elements at the
                // other end of Association links where this class is the source. These are the
                // classes it points to. Adding to or removing from this collection creates or
                // deletes Association links.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass>, global::Telerik.Data.Dsl.DomainClass>(global::Telerik.Data.Dsl.Association.SourceDomainRoleId);
            }
        }

        /// <summary>
        /// Sources domain role collection.
        /// </summary>
        /// <remarks>
        /// This identifies the Entities that have a reference to the current Entity.
        /// </remarks>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass> Sources
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The mirror of Targets: passing the target role id lists the classes whose
                // Association links end at this one.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass>, global::Telerik.Data.Dsl.DomainClass>(global::Telerik.Data.Dsl.Association.TargetDomainRoleId);
            }
        }

        /// <summary>
        /// Implements domain role collection.
        /// </summary>
        /// <remarks>
        /// This identifies the Interfaces that this Entity implements.
        /// </remarks>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Interface> Implements
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the interfaces linked through Implementation links in which this class
                // plays the implementor role.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Interface>, global::Telerik.Data.Dsl.Interface>(global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId);
            }
        }

        /// <summary>
        /// ImplementedProperties internal domain role collection.
        /// </summary>
        internal virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.ImplementedProperty> ImplementedProperties
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // An internal collection of ImplementedProperty elements, reached through
                // ClassHasImplementedProperties with this class in the DomainClass role.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.ImplementedProperty>, global::Telerik.Data.Dsl.ImplementedProperty>(global::Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId);
            }
        }

        /// <summary>
        /// Comments domain role collection.
        /// </summary>
        /// <remarks>
        /// This identifies the sticky note comments that make reference for this element
        /// </remarks>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment> Comments
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the comments linked through CommentReferencesMetaClasses, with this
                // class on the DomainClass side.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment>, global::Telerik.Data.Dsl.Comment>(global::Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId);
            }
        }

        /// <summary>
        /// NavigationalProperties domain role collection.
        /// </summary>
        /// <remarks>
        /// This identifies the collection of Navigational Properties
        /// </remarks>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.NavigationalProperty> NavigationalProperties
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Returns the NavigationalProperty elements linked through
                // ClassHasNavigationalProperties. This is a different collection from Properties,
                // which is the only one the duplicate-name validation walks.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.NavigationalProperty>, global::Telerik.Data.Dsl.NavigationalProperty>(global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassDomainRoleId);
            }
        }

        /// <summary>
        /// DomainCustomAttributes domain role collection.
        /// </summary>
        /// <remarks>
        /// This identifies the collection of custom attributes defined for this class. It is useful to define Moodel-metadata and model-control attributes.
        /// </remarks>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute> DomainCustomAttributes
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Custom attribute children. MergeRelate adds dropped or pasted attributes here,
                // and MergeDisconnect removes the matching DomainClassHasDomainCustomAttributes
                // links.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute>, global::Telerik.Data.Dsl.DomainCustomAttribute>(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId);
            }
        }

        #endregion
        #region Merge process
        /// <summary>
        /// Override of <see cref="CanMerge"/>.
        /// </summary>
        protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
        {
            // A null prototype throws. A null root element is allowed and falls through to the
            // base decision.
            if (elementGroupPrototype == null)
            {
                throw new global::System.ArgumentNullException("elementGroupPrototype");
            }
            // Without a root element there is nothing to classify, so the type checks are skipped.
            if (rootElement != null)
            {
                // Looks up the root's domain class metadata in this partition's
                // DomainDataDirectory, using the id the prototype carries. The prototype is not
                // yet a store element, so it cannot be tested with is.
                global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementClassInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                // Any root derived from Property can be merged into this class.
                if (rootElementClassInfo.IsDerivedFrom(global::Telerik.Data.Dsl.Property.DomainClassId))
                {
                    return true;
                }
                // Roots derived from DomainCustomAttribute are accepted too. These two accepted
                // kinds must match the branches in MergeRelate, which actually links the accepted
                // elements.
                if (rootElementClassInfo.IsDerivedFrom(global::Telerik.Data.Dsl.DomainCustomAttribute.DomainClassId))
                {
                    return true;
                }
            }
            // Any other root gets whatever the base class decides.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }

        /// <summary>
        /// Implements <see cref="Microsoft.VisualStudio.Modeling.ModelElement.MergeRelate"/>
        /// </summary>
        protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            // A null source is rejected at the start; otherwise every type test below would fail
            // and null would reach the base call.
            if (sourceElement == null)
            {
                throw new global::System.ArgumentNullException("sourceElement");
            }
            // The type tests run in a fixed order, with Property first. The first match links the
            // element and returns, so later branches and the base call are skipped.
            global::Telerik.Data.Dsl.Property source_Property = sourceElement as global::Telerik.Data.Dsl.Property;
            if (source_Property != null)
            {
                // Adding to Properties creates the DomainTypeHasProperties link that
                // MergeDisconnect later deletes.
                this.Properties.Add(source_Property);
                return;
            }
            // The second accepted type, matching the second check in CanMerge.
            global::Telerik.Data.Dsl.DomainCustomAttribute source_DomainCustomAttribute = sourceElement as global::Telerik.Data.Dsl.DomainCustomAttribute;
            if (source_DomainCustomAttribute != null)
            {
                // Adding to DomainCustomAttributes creates the
                // DomainClassHasDomainCustomAttributes link.
                this.DomainCustomAttributes.Add(source_DomainCustomAttribute);
                return;
            }

            // Extension elements are not related while a copy merge is in progress.
            if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement
                && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
            {
                return;
            }

            // Elements of any other type, and extension elements not caught by the check above,
            // are handled by the base implementation.
            base.MergeRelate(sourceElement, elementGroup);
            return;
        }

        /// <summary>
        /// Implements <see cref="M:global::Microsoft.VisualStudio.Modeling.ModelElement.MergeDisconnect" />
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
        {
            // The same null check as MergeRelate.
            if (sourceElement == null)
            {
                throw new global::System.ArgumentNullException("sourceElement");
            }
            // Checks for a Property first, in the same order used when relating.
            global::Telerik.Data.Dsl.Property source_Property = sourceElement as global::Telerik.Data.Dsl.Property;
            if (source_Property != null)
            {
                // GetLinks returns the DomainTypeHasProperties links between this class and that
                // property. There may be none, one or several, and each one is deleted.
                foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Telerik.Data.Dsl.DomainTypeHasProperties.GetLinks(this, source_Property))
                {
                    // Delete does not carry the deletion along the two role ids passed to it, so
                    // only the link is removed. Neither this class nor the property is deleted.
                    link.Delete(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId);
                }
                return;
            }
            // Next, checks whether the element is a custom attribute.
            global::Telerik.Data.Dsl.DomainCustomAttribute source_DomainCustomAttribute = sourceElement as global::Telerik.Data.Dsl.DomainCustomAttribute;
            if (source_DomainCustomAttribute != null)
            {
                foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.GetLinks(this, source_DomainCustomAttribute))
                {
                    // Deletes each link between this class and the attribute without carrying the
                    // deletion to either end, so the attribute element stays in the store.
                    link.Delete(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
                }
                return;
            }
            // Other element types fall back to the base behaviour.
            base.MergeDisconnect(sourceElement);
            return;
        }
        #endregion
    }
    #endregion
}
