using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	#region MetaMember Domain Class

    /// <summary>
    /// DomainClass MetaMember.
    /// Represents a MetaMember in the Domain Specific Language.
    /// </summary>
    [DomainObjectId("2c1a3425-8cd2-48b5-b7a4-1e0f75f35a78")]
    [CLSCompliant(true)]
    [DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [DisplayNameResource("Telerik.Data.Dsl.MetaMember.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DescriptionResource("Telerik.Data.Dsl.MetaMember.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    public abstract partial class MetaMember : global::Telerik.Data.Dsl.DomainElement
    {
        #region Constructor, domain class Id

        /// <summary>
        /// MetaMember domain class Id.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0x2c1a3425, 0x8cd2, 0x48b5, 0xb7, 0xa4, 0x1e, 0x0f, 0x75, 0xf3, 0x5a, 0x78);

        /// <summary>
        /// MetaMember domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where new element is to be created</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to be assigned to the element at creation time</param>
        protected MetaMember(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : 
                base(partition, propertyAssignments)
        {
        }
        #endregion

        #region Custom storage

        /// <summary>
        /// Gets the trimmed type of the member, or an empty string when no type is set.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
        public virtual string GetTypeLabelValue()
        {
            // Type is read twice, once for the check and once for the trim. A type made only of
            // whitespace passes the check and trims to "".
            if (!string.IsNullOrEmpty(Type))
            {
                return Type.Trim();
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the label of the member in the form "name : type".
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
        public virtual string GetLabelValue()
        {
            string name = string.Empty;
            if (!string.IsNullOrEmpty(Name))
            {
                name = Name.Trim();
            }
            // TypeLabel is used here instead of Type so that the label shows the same trimmed type
            // as the type label. A member with no name or no type still gets the separator. For
            // example, an empty name with type "int" gives " : int", and both empty give " : ".
            return string.Format("{0} : {1}", name, TypeLabel);
        }

        /// <summary>
        /// Parses a label in the form "name : type" and assigns the name and the type of the member.
        /// </summary>
        public virtual void SetLabelValue(string newValue)
        {
            // Splitting on every colon means a type that itself contains colons is cut short. For
            // example, "Id : Ns::Type" splits into "Id ", " Ns", "" and "Type", so Type becomes
            // "Ns" and the remaining parts are dropped. A null newValue throws
            // NullReferenceException here, before anything is assigned.
            string[] parts = newValue.Split(new char[] { ':' });
            // Split always returns at least one element, even for an empty string, so this branch
            // always runs. For example, "" sets Name to "" and leaves Type untouched.
            if (parts.Length > 0)
            {
                Name = parts[0].Trim();
            }
            // A label with no colon, such as "Id", renames the member but keeps its current Type.
            // The type is only replaced when a colon is present, so "Id :" sets Type to "".
            if (parts.Length > 1)
            {
                Type = parts[1].Trim();
            }
        }
        #endregion // Custom storage

        #region AccessModifier domain property code

        /// <summary>
        /// AccessModifier domain property id.
        /// </summary>
        public static readonly Guid AccessModifierDomainPropertyId = new Guid(0x6a8791da, 0x711d, 0x431a, 0x94, 0x0a, 0xf5, 0xaa, 0x35, 0x58, 0xa8, 0x77);

        /// <summary>
        /// AccessModifier domain property value handler.
        /// </summary>
        internal sealed class AccessModifierPropertyHandler : DomainPropertyValueHandler<MetaMember, global::Telerik.Data.Dsl.MemberAccessModifier>
        {
            /// <summary>
            /// The private constructor, together with the static Instance field, means every
            /// MetaMember shares this one stateless handler. The per-element value lives in the
            /// element's own backing field.
            /// </summary>
            private AccessModifierPropertyHandler()
            {
            }

            /// <summary>
            /// The singleton instance of the domain property value handler.
            /// </summary>
            public static readonly AccessModifierPropertyHandler Instance = new AccessModifierPropertyHandler();

            /// <summary>
            /// DomainPropertyInfo for AccessModifier domain property.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get 
				{
					return AccessModifierDomainPropertyId; 
				}
            } 

            /// <summary>
            /// Gets value of the AccessModifier domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.MemberAccessModifier GetValue(MetaMember element)
            {
                // The value handler can be called with any element, not only through the property,
                // so null is rejected here explicitly.
                if (null == element) throw new ArgumentNullException("element");
                return element.accessModifierPropertyStorage;
            }

            /// <summary>
            /// Sets value of the AccessModifier domain property.
            /// </summary>
            public sealed override void SetValue(MetaMember element, global::Telerik.Data.Dsl.MemberAccessModifier newValue)
            {
                if (null == element) throw new ArgumentNullException("element");
                global::Telerik.Data.Dsl.MemberAccessModifier oldValue = GetValue(element);
                // Change events are raised only when the value really differs. Assigning the
                // current value again is a no-op, so it raises no ValueChanging or ValueChanged.
                if (newValue != oldValue)
                {
                    // ValueChanging runs before the backing field is written and ValueChanged runs
                    // after it. Handlers see the old value in storage during the first call and
                    // the new value during the second.
                    ValueChanging(element, oldValue, newValue);
                    element.accessModifierPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Backing field for AccessModifier domain property.
        /// </summary>
        private global::Telerik.Data.Dsl.MemberAccessModifier accessModifierPropertyStorage;

        /// <summary>
        /// AccessModifier domain property.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.MetaMember/AccessModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.MetaMember/AccessModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.MetaMember/AccessModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.MemberAccessModifier.Public)]
        [DomainObjectId("6a8791da-711d-431a-940a-f5aa3558a877")]
        public global::Telerik.Data.Dsl.MemberAccessModifier AccessModifier
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // All reads go through the handler, so the property and any code that uses the
                // property id read the same storage.
                return AccessModifierPropertyHandler.Instance.GetValue(this);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // All writes go through the handler, so change notifications are raised for direct
                // assignments as well as for edits made through the domain property id.
                AccessModifierPropertyHandler.Instance.SetValue(this, value);
            }
        }
        #endregion // AccessModifier domain property code

        #region InheritanceModifier domain property code

        /// <summary>
        /// InheritanceModifier domain property id.
        /// </summary>
        public static readonly Guid InheritanceModifierDomainPropertyId = new Guid(0x8023289d, 0x1879, 0x45ca, 0x9d, 0x32, 0x61, 0xf9, 0xcc, 0xdc, 0x10, 0xc0);

        /// <summary>
        /// InheritanceModifier domain property value handler.
        /// </summary>
        internal sealed class InheritanceModifierPropertyHandler : DomainPropertyValueHandler<MetaMember, global::Telerik.Data.Dsl.MemberInheritanceModifier>
        {
            private InheritanceModifierPropertyHandler()
            {
            }

            /// <summary>
            /// The singleton instance of the domain property value handler.
            /// </summary>
            public static readonly InheritanceModifierPropertyHandler Instance = new InheritanceModifierPropertyHandler();

            /// <summary>
            /// DomainPropertyInfo for InheritanceModifier domain property.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get 
				{
					return InheritanceModifierDomainPropertyId; 
				}
            } 

            /// <summary>
            /// Gets value of the InheritanceModifier domain property.
            /// </summary>
            public sealed override global::Telerik.Data.Dsl.MemberInheritanceModifier GetValue(MetaMember element)
            {
                if (null == element) throw new ArgumentNullException("element");
                return element.inheritanceModifierPropertyStorage;
            }

            /// <summary>
            /// Sets value of the InheritanceModifier domain property.
            /// </summary>
            public sealed override void SetValue(MetaMember element, global::Telerik.Data.Dsl.MemberInheritanceModifier newValue)
            {
                if (null == element) throw new ArgumentNullException("element");
                global::Telerik.Data.Dsl.MemberInheritanceModifier oldValue = GetValue(element);
                // Equal values are skipped, so re-assigning the same modifier raises no change
                // events.
                if (newValue != oldValue)
                {
                    // The notification order matches the AccessModifier handler: the changing
                    // event comes before the store and the changed event comes after it.
                    ValueChanging(element, oldValue, newValue);
                    element.inheritanceModifierPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Backing field for InheritanceModifier domain property.
        /// </summary>
        private global::Telerik.Data.Dsl.MemberInheritanceModifier inheritanceModifierPropertyStorage;

        /// <summary>
        /// InheritanceModifier domain property.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.MetaMember/InheritanceModifier.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.MetaMember/InheritanceModifier.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.MetaMember/InheritanceModifier.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.MemberInheritanceModifier.None)]
        [DomainObjectId("8023289d-1879-45ca-9d32-61f9ccdc10c0")]
        public global::Telerik.Data.Dsl.MemberInheritanceModifier InheritanceModifier
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return InheritanceModifierPropertyHandler.Instance.GetValue(this);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes go through the handler so that the no-op check and the change
                // notifications always apply.
                InheritanceModifierPropertyHandler.Instance.SetValue(this, value);
            }
        }
        #endregion // InheritanceModifier domain property code

        #region TypeLabel domain property code

        /// <summary>
        /// TypeLabel domain property id.
        /// </summary>
        public static readonly Guid TypeLabelDomainPropertyId = new Guid(0x7397ff2b, 0xcf91, 0x4739, 0xb7, 0x7c, 0x00, 0xd3, 0xd1, 0xbe, 0x4f, 0x2e);

        /// <summary>
        /// TypeLabel domain property value handler.
        /// </summary>
        internal sealed class TypeLabelPropertyHandler : CalculatedPropertyValueHandler<MetaMember, string>
        {
            private TypeLabelPropertyHandler()
            {
            }

            /// <summary>
            /// The singleton instance of the domain property value handler.
            /// </summary>
            public static readonly TypeLabelPropertyHandler Instance = new TypeLabelPropertyHandler();

            /// <summary>
            /// DomainPropertyInfo for TypeLabel domain property.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get 
				{
					return TypeLabelDomainPropertyId; 
				}
            } 

            /// <summary>
            /// Gets value of the TypeLabel domain property.
            /// </summary>
            public sealed override string GetValue(MetaMember element)
            {
                if (null == element) throw new ArgumentNullException("element");
                // TypeLabel has no storage of its own. It is computed from Type on every read, so
                // it never goes stale and has no setter.
                return element.GetTypeLabelValue();
            }
        }

        /// <summary>
        /// TypeLabel domain property.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.MetaMember/TypeLabel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.MetaMember/TypeLabel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.MetaMember/TypeLabel.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [global::System.ComponentModel.ReadOnly(true)]
        [DomainObjectId("7397ff2b-cf91-4739-b77c-00d3d1be4f2e")]
        [global::System.ComponentModel.Browsable(false)]
        [DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
        public string TypeLabel
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // This property is read-only, because the calculated handler only supplies
                // GetValue.
                return TypeLabelPropertyHandler.Instance.GetValue(this);
            }
        }
        #endregion // TypeLabel domain property code

        #region Label domain property code

        /// <summary>
        /// Label domain property id.
        /// </summary>
        public static readonly Guid LabelDomainPropertyId = new Guid(0x7a97ed63, 0xc254, 0x469b, 0x82, 0x42, 0xa6, 0x76, 0xbf, 0xe8, 0xd3, 0xd3);

        /// <summary>
        /// Label domain property value handler.
        /// </summary>
        internal sealed class LabelPropertyHandler : DomainPropertyValueHandler<MetaMember, string>
        {
            private LabelPropertyHandler()
            {
            }

            /// <summary>
            /// The singleton instance of the domain property value handler.
            /// </summary>
            public static readonly LabelPropertyHandler Instance = new LabelPropertyHandler();

            /// <summary>
            /// DomainPropertyInfo for Label domain property.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                get 
				{
					return LabelDomainPropertyId; 
				}
            } 

            /// <summary>
            /// Gets value of the Label domain property.
            /// </summary>
            public sealed override string GetValue(MetaMember element)
            {
                if (null == element) throw new ArgumentNullException("element");
                return element.GetLabelValue();
            }

            /// <summary>
            /// Sets value of the Label domain property.
            /// </summary>
            public sealed override void SetValue(MetaMember element, string newValue)
            {
                if (null == element) throw new ArgumentNullException("element");
                string oldValue = GetValue(element);
                // This compares the raw input with the formatted label, so an edit that only
                // changes spacing still goes through. For example, "Id:int" against "Id : int"
                // runs SetLabelValue, which then stores the same trimmed parts.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    // Name and Type are assigned one after the other inside SetLabelValue. Each
                    // assignment can raise its own change notifications between ValueChanging and
                    // ValueChanged for Label.
                    element.SetLabelValue(newValue);
                    // The new value is read back rather than passing newValue, because the stored
                    // label is re-derived and normalized. For example, setting "  Id:int" reports
                    // "Id : int" as the new value.
                    ValueChanged(element, oldValue, GetValue(element));
                }
            }
        }

        /// <summary>
        /// Label domain property.
        /// </summary>
        [DisplayNameResource("Telerik.Data.Dsl.MetaMember/Label.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DescriptionResource("Telerik.Data.Dsl.MetaMember/Label.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [CategoryResource("Telerik.Data.Dsl.MetaMember/Label.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
        [DomainObjectId("7a97ed63-c254-469b-8242-a676bfe8d3d3")]
        [global::System.ComponentModel.Browsable(false)]
        [DomainPropertyAttribute(Kind = DomainPropertyKind.CustomStorage)]
        public string Label
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The label is produced by GetLabelValue on every read and is never cached.
                return LabelPropertyHandler.Instance.GetValue(this);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writing the label parses it and changes Name and Type. There is no separate
                // storage for the label itself.
                LabelPropertyHandler.Instance.SetValue(this, value);
            }
        }
        #endregion // Label domain property code
    }
    #endregion // MetaMember
}
