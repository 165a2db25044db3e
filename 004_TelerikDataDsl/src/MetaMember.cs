/*
 * MetaMember is an abstract element in a Visual Studio Modeling domain model. It carries two
 * stored enum properties, AccessModifier and InheritanceModifier, and two string properties that
 * are built from the element's Name and Type rather than stored. Each property has a single
 * handler instance. The enum handlers compare the old and new value, then raise ValueChanging,
 * write the backing field and raise ValueChanged. TypeLabel is recomputed from Type on every read.
 * Label formats "Name : TypeLabel" when read and, when written, parses a colon-separated string
 * back into Name and Type, so its value moves with any change to either one.
 */
using System;

namespace Telerik.Data.Dsl {
    /// <summary>
    /// The Guid in this attribute is the same one held by DomainClassId below; both identify this
    /// domain class.
    /// </summary>
    [Microsoft.VisualStudio.Modeling.DomainObjectId("2c1a3425-8cd2-48b5-b7a4-1e0f75f35a78")]
    [System.CLSCompliant(true)]
    [Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(EntityDiagramsDomainModel))]
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaMember.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaMember.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    public abstract class MetaMember : DomainElement {
        
        #region Constructor, domain class id and domain relationship id

        /// <summary>
        /// MetaMember domain class id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid("2c1a3425-8cd2-48b5-b7a4-1e0f75f35a78");
        
        /// <summary>
        /// AccessModifier domain property id.
        /// </summary>
        public static readonly System.Guid AccessModifierDomainPropertyId = new System.Guid("6a8791da-711d-431a-940a-f5aa3558a877");
        
        /// <summary>
        /// InheritanceModifier domain property id.
        /// </summary>
        public static readonly System.Guid InheritanceModifierDomainPropertyId = new System.Guid("8023289d-1879-45ca-9d32-61f9ccdc10c0");
        
        /// <summary>
        /// TypeLabel domain property id.
        /// </summary>
        public static readonly System.Guid TypeLabelDomainPropertyId = new System.Guid("7397ff2b-cf91-4739-b77c-00d3d1be4f2e");
        
        /// <summary>
        /// Label domain property id.
        /// </summary>
        public static readonly System.Guid LabelDomainPropertyId = new System.Guid("7a97ed63-c254-469b-8242-a676bfe8d3d3");
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">Partition where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        protected MetaMember(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments) {
        }
        #endregion
        #region Custom code
        /// <summary>
        /// Backs the calculated TypeLabel property through TypeLabelPropertyHandler.GetValue. The
        /// CA1024 suppression keeps it a method, matching the Get/Set pair the custom-storage Label
        /// property uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
        public virtual string GetTypeLabelValue() {
            // A null or empty Type gives an empty string instead of a null. Otherwise surrounding
            // whitespace is removed: "  int " becomes "int", and a Type of only spaces also ends
            // up as "".
            if (!String.IsNullOrEmpty(Type))
                return Type.Trim();
            return String.Empty;
        }
        /// <summary>
        /// Builds the text that LabelPropertyHandler returns for Label, combining the trimmed Name
        /// with TypeLabel (already trimmed by GetTypeLabelValue).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
        public virtual string GetLabelValue() {
            // Starts empty so a null Name still formats, giving " : int" for a Type of "int".
            string elementName = String.Empty;
            if (!String.IsNullOrEmpty(Name))
                elementName = Name.Trim();
            // Example: Name " Id " and Type "int" produce "Id : int". A null Type produces "Id : "
            // because TypeLabel is then empty.
            return String.Format("{0} : {1}", elementName, TypeLabel);
        }
        /// <summary>
        /// The inverse of GetLabelValue, called by LabelPropertyHandler.SetValue. It writes Name
        /// and Type directly, so each assignment goes through those properties' own change
        /// handling.
        /// </summary>
        public virtual void SetLabelValue(string newValue) {
            // newValue must not be null, since Split is called on it directly. Split always
            // returns at least one element, so Name is assigned on every call, and an empty string
            // sets Name to "".
            string[] parts = newValue.Split(':');
            if (parts.Length > 0)
                Name = parts[0].Trim();
            // Type changes only when a colon is present. "Id" sets Name and leaves Type as it was.
            // "a:b:c" sets Name "a" and Type "b", and drops everything after the second colon.
            if (parts.Length > 1)
                Type = parts[1].Trim();
        }
        #endregion

        #region Domain Properties
        /// <summary>
        /// Backing field for AccessModifier. The property getter reads it directly, and the shown
        /// code writes it only inside AccessModifierPropertyHandler.SetValue, between the change
        /// notifications.
        /// </summary>
        private global::Telerik.Data.Dsl.MemberAccessModifier accessModifierPropertyStorage;
        
        /// <summary>
        /// Backing field for InheritanceModifier, read by the property getter and written only
        /// inside InheritanceModifierPropertyHandler.SetValue.
        /// </summary>
        private global::Telerik.Data.Dsl.MemberInheritanceModifier inheritanceModifierPropertyStorage;
        
        /// <summary>
        /// AccessModifier domain property code.
        /// </summary>
        internal sealed class AccessModifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<MetaMember, MemberAccessModifier> {
            
            /// <summary>
            /// AccessModifier domain property's instance.
            /// </summary>
            public static readonly AccessModifierPropertyHandler Instance = new AccessModifierPropertyHandler();
            
            /// <summary>
            /// The private constructor leaves the static Instance as the only handler object, and
            /// the property setter uses it.
            /// </summary>
            private AccessModifierPropertyHandler() {
            }
            
            #region Helpers
            /// <summary>
            /// Gets the Id of the domain property represented by this property handler.
            /// </summary>
            public sealed override System.Guid DomainPropertyId {
                [System.Diagnostics.DebuggerStepThrough()]
                get {
                    return AccessModifierDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the AccessModifier domain property.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <returns>AccessModifier value.</returns>
            public sealed override global::Telerik.Data.Dsl.MemberAccessModifier GetValue(MetaMember element) {
                // The handler is shared by all elements, so the element comes in as an argument
                // and a null one is rejected before the field is touched.
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                return element.accessModifierPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the AccessModifier domain property.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <param name="newValue">New AccessModifier value.</param>
            public sealed override void SetValue(MetaMember element, global::Telerik.Data.Dsl.MemberAccessModifier newValue) {
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                // The current value is read through GetValue, so this comparison sees exactly what
                // the property getter returns.
                global::Telerik.Data.Dsl.MemberAccessModifier oldValue = this.GetValue(element);
                // Assigning the value already stored raises no events and changes nothing.
                if (newValue != oldValue) {
                    // ValueChanging runs before the write, so anything it notifies still observes
                    // the old stored value. ValueChanged runs after the write and receives both
                    // old and new values.
                    this.ValueChanging(element, oldValue, newValue);
                    element.accessModifierPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
            #endregion
        }
        /// <summary>
        /// InheritanceModifier domain property code.
        /// </summary>
        internal sealed class InheritanceModifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<MetaMember, MemberInheritanceModifier> {
            
            /// <summary>
            /// InheritanceModifier domain property's instance.
            /// </summary>
            public static readonly InheritanceModifierPropertyHandler Instance = new InheritanceModifierPropertyHandler();
            
            /// <summary>
            /// As with the access-modifier handler, only the static Instance can exist.
            /// </summary>
            private InheritanceModifierPropertyHandler() {
            }
            
            #region Helpers
            /// <summary>
            /// Gets the Id of the domain property represented by this property handler.
            /// </summary>
            public sealed override System.Guid DomainPropertyId {
                [System.Diagnostics.DebuggerStepThrough()]
                get {
                    return InheritanceModifierDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the InheritanceModifier domain property.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <returns>InheritanceModifier value.</returns>
            public sealed override global::Telerik.Data.Dsl.MemberInheritanceModifier GetValue(MetaMember element) {
                // Same null guard as the access-modifier handler, since one instance serves every
                // element.
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                return element.inheritanceModifierPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the InheritanceModifier domain property.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <param name="newValue">New InheritanceModifier value.</param>
            public sealed override void SetValue(MetaMember element, global::Telerik.Data.Dsl.MemberInheritanceModifier newValue) {
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                // Same pattern as AccessModifierPropertyHandler.SetValue: events fire only for a
                // real change, with ValueChanging before the write and ValueChanged after it.
                global::Telerik.Data.Dsl.MemberInheritanceModifier oldValue = this.GetValue(element);
                if (newValue != oldValue) {
                    this.ValueChanging(element, oldValue, newValue);
                    element.inheritanceModifierPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
            #endregion
        }
        /// <summary>
        /// AccessModifier property accessor.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaMember/AccessModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaMember/AccessModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.MetaMember/AccessModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.DomainObjectId("6a8791da-711d-431a-940a-f5aa3558a877")]
        [System.ComponentModel.DefaultValue(MemberAccessModifier.Public)]
        public global::Telerik.Data.Dsl.MemberAccessModifier AccessModifier {
            // Reads go straight to the field without passing through the handler, because reading
            // needs no notification.
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return accessModifierPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // Writes go through the handler so the equality check and the
                // ValueChanging/ValueChanged pair always wrap the field update.
                AccessModifierPropertyHandler.Instance.SetValue(this, value);
            }
        }
        
        /// <summary>
        /// InheritanceModifier property accessor.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaMember/InheritanceModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaMember/InheritanceModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.MetaMember/InheritanceModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.DomainObjectId("8023289d-1879-45ca-9d32-61f9ccdc10c0")]
        [System.ComponentModel.DefaultValue(MemberInheritanceModifier.None)]
        public global::Telerik.Data.Dsl.MemberInheritanceModifier InheritanceModifier {
            // Direct field read, mirroring the AccessModifier getter.
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return inheritanceModifierPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // Routed through the handler for the same change notifications as AccessModifier.
                InheritanceModifierPropertyHandler.Instance.SetValue(this, value);
            }
        }
        
        /// <summary>
        /// TypeLabel calculated property code.
        /// </summary>
        internal sealed class TypeLabelPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<MetaMember, string> {
            
            /// <summary>
            /// TypeLabel calculated property's instance.
            /// </summary>
            public static readonly TypeLabelPropertyHandler Instance = new TypeLabelPropertyHandler();
            
            /// <summary>
            /// Only the static Instance exists; the TypeLabel getter uses it.
            /// </summary>
            private TypeLabelPropertyHandler() {
            }
            
            #region Helpers
            /// <summary>
            /// Gets the Id of the domain property represented by this property handler.
            /// </summary>
            public sealed override System.Guid DomainPropertyId {
                [System.Diagnostics.DebuggerStepThrough()]
                get {
                    return TypeLabelDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the TypeLabel calculated property.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <returns>TypeLabel value. Calculated properties do not have a native domain property value.</returns>
            public sealed override string GetValue(MetaMember element) {
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                // Nothing is stored for TypeLabel; every read calls GetTypeLabelValue again. This
                // handler defines no SetValue, so it raises no change events of its own.
                return element.GetTypeLabelValue();
            }
            #endregion
        }
        /// <summary>
        /// TypeLabel property accessor.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaMember/TypeLabel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaMember/TypeLabel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.MetaMember/TypeLabel.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.DomainObjectId("7397ff2b-cf91-4739-b77c-00d3d1be4f2e")]
        [Microsoft.VisualStudio.Modeling.DomainProperty(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public string TypeLabel {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                // The call goes through the base handler type, but GetValue is overridden in
                // TypeLabelPropertyHandler, so it still dispatches to the override that calls
                // GetTypeLabelValue.
                return ((global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<MetaMember, string>)TypeLabelPropertyHandler.Instance).GetValue(this);
            }
        }
        
        /// <summary>
        /// Label custom storage code.
        /// </summary>
        internal sealed class LabelPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<MetaMember, string> {
            
            /// <summary>
            /// Label custom storage's instance.
            /// </summary>
            public static readonly LabelPropertyHandler Instance = new LabelPropertyHandler();
            
            /// <summary>
            /// Only the static Instance exists; the Label accessors use it.
            /// </summary>
            private LabelPropertyHandler() {
            }
            
            #region Helpers
            /// <summary>
            /// Gets the Id of the domain property represented by this property handler.
            /// </summary>
            public sealed override System.Guid DomainPropertyId {
                [System.Diagnostics.DebuggerStepThrough()]
                get {
                    return LabelDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the Label custom storage.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <returns>Label value.</returns>
            public sealed override string GetValue(MetaMember element) {
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                // Label has no field of its own; each read rebuilds the text from Name and Type
                // via GetLabelValue.
                return element.GetLabelValue();
            }
            /// <summary>
            /// Sets the value of the Label custom storage.
            /// </summary>
            /// <param name="element">MetaMember instance.</param>
            /// <param name="newValue">New Label value.</param>
            public sealed override void SetValue(MetaMember element, string newValue) {
                if (element == null) {
                    throw new System.ArgumentNullException("element");
                }
                // oldValue is the formatted label, which GetLabelValue never returns as null.
                string oldValue = this.GetValue(element);
                // The raw input is compared with the formatted label, so "Id:int" counts as a
                // change from "Id : int" even though it parses to the same Name and Type.
                if (newValue != oldValue) {
                    this.ValueChanging(element, oldValue, newValue);
                    // The parse writes Name and Type; Label itself is derived from them and is not
                    // stored.
                    element.SetLabelValue(newValue);
                    // ValueChanged receives the label re-read after parsing, not the input.
                    // Setting "  Id:int " reports "Id : int" as the new value.
                    this.ValueChanged(element, oldValue, this.GetValue(element));
                }
            }
            #endregion
        }
        /// <summary>
        /// Label property accessor.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaMember/Label.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaMember/Label.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.MetaMember/Label.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [Microsoft.VisualStudio.Modeling.DomainObjectId("7a97ed63-c254-469b-8242-a676bfe8d3d3")]
        [Microsoft.VisualStudio.Modeling.DomainProperty(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.CustomStorage)]
        [System.ComponentModel.Browsable(false)]
        public string Label {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                // Every read passes through the handler, which formats the label fresh from the
                // current Name and Type.
                return LabelPropertyHandler.Instance.GetValue(this);
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // Writes go through the handler so the change events surround the parse into Name
                // and Type.
                LabelPropertyHandler.Instance.SetValue(this, value);
            }
        }
        #endregion
    }
}
