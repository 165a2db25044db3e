/*
 * Models a method element that records a stored procedure name, a result set sequence marked
 * read-only for designers, and a return value overload flag, and links it to an owning DomainModel
 * and to a DomainMethodReturnShape. Each value property keeps its data in a private field that the
 * getter reads directly. The setter calls a singleton nested handler that ignores equal values and
 * surrounds the write with ValueChanging and ValueChanged. The two role properties read and write
 * links by relationship role id. The store constructor resolves the default partition for
 * DomainClassId and passes a null partition when the store is null.
 */
namespace Telerik.Data.Dsl
{
	#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

	#endregion

	/// <summary>
	/// DomainClass DomainMethod.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("da2ef3b4-a092-407d-bb78-0741471bc485")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainMethod.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainMethod.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class DomainMethod : DomainElement
	{
    
		#region BaseDiagram specific code
		
		#region Constructor, domain class Id
		/// <summary>
		/// DomainMethod domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xda2ef3b4, 0xa092, 0x407d, 0xbb, 0x78, 0x7, 0x41, 0x47, 0x1b, 0xc4, 0x85);
		/// <summary>
		/// Initializes a new instance of the <see cref="DomainMethod"/> class.
		/// </summary>
		/// <param name="store">Store in which DomainMethod instance is to be created.</param>
		/// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
		public DomainMethod(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainMethod.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DomainMethod"/> class.
		/// </summary>
		/// <param name="partition">Partition where DomainMethod instance is to be created.</param>
		/// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
		public DomainMethod(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Custom domain property: StoredProcedureName
		/// <summary>
		/// DomainProperty StoredProcedureName domain property id.
		/// </summary>
		public static readonly global::System.Guid StoredProcedureNameDomainPropertyId = new global::System.Guid(0xdf7f76cb, 0x5801, 0x40bd, 0xa6, 0xbb, 0xdc, 0x7c, 0xea, 0xe2, 0x26, 0x4e);
		/// <summary>
		/// Defaults to string.Empty so an unset name reads as empty; the setter accepts null, so
		/// readers should not assume a non-null value.
		/// </summary>
		private string storedProcedureNamePropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the StoredProcedureName property value.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainMethod/StoredProcedureName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainMethod/StoredProcedureName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("df7f76cb-5801-40bd-a6bb-dc7ceae2264e")]
		public string StoredProcedureName
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the field directly, bypassing the handler, so no hooks run on reads.
				return this.storedProcedureNamePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Goes through the handler so equal values are ignored and the change hooks wrap
				// real changes; assigning the field directly would skip them.
				global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// One shared instance per property, enforced by the private constructor and the static
		/// Instance field.
		/// </summary>
		internal sealed class StoredProcedureNamePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethod, string>
		{
			private StoredProcedureNamePropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// DomainProperty StoredProcedureName domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					// Returns the same id as StoredProcedureNameDomainPropertyId and the
					// DomainObjectId on the property.
					return StoredProcedureNameDomainPropertyId;
				}
			}
			public sealed override string GetValue(global::Telerik.Data.Dsl.DomainMethod element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Returns the raw field after the null check, matching what the property getter
				// gives.
				return element.storedProcedureNamePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainMethod element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Fetches the old value through GetValue so the null check applies before
				// comparing.
				string oldValue = this.GetValue(element);
				// Strings equal by content short-circuit: re-setting "usp_Get" to "usp_Get" raises
				// nothing, while changing "usp_Get" to "usp_List" runs ValueChanging, writes the
				// field, then runs ValueChanged.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.storedProcedureNamePropertyStorage = newValue;
					// ValueChanged runs only after the field holds newValue, so reading the
					// property at that point returns the new name.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Static accessor for this property handler.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler();
		}
		#endregion
		#region Custom domain property: ResultSetSequence
		/// <summary>
		/// DomainProperty ResultSetSequence domain property id.
		/// </summary>
		public static readonly global::System.Guid ResultSetSequenceDomainPropertyId = new global::System.Guid(0xc05f1161, 0x97e7, 0x4d98, 0x97, 0xc5, 0x79, 0xa0, 0xba, 0x3, 0x91, 0x32);
		/// <summary>
		/// Starts at 0 as the int field default. The property carries ReadOnly(true), which only
		/// affects designers such as the property grid; the public setter still accepts any int,
		/// negatives included.
		/// </summary>
		private int resultSetSequencePropertyStorage;

		/// <summary>
		/// Gets or sets the ResultSetSequence property value.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainMethod/ResultSetSequence.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainMethod/ResultSetSequence.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("c05f1161-97e7-4d98-97c5-79a0ba039132")]
		[ReadOnly(true)]
		public int ResultSetSequence
		{
			[DebuggerStepThrough]
			get
			{
				// Returns the stored int with no bounds check; nothing in this class keeps it
				// non-negative.
				return this.resultSetSequencePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Code can still change the sequence here despite ReadOnly(true); the change goes
				// through the handler like the other properties.
				global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed class ResultSetSequencePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethod, int>
		{
			private ResultSetSequencePropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// DomainProperty ResultSetSequence domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					// Ties this handler to ResultSetSequenceDomainPropertyId, matching the
					// property's DomainObjectId.
					return ResultSetSequenceDomainPropertyId;
				}
			}
			public sealed override int GetValue(global::Telerik.Data.Dsl.DomainMethod element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.resultSetSequencePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainMethod element, int newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				int oldValue = this.GetValue(element);
				// Integer equality decides whether anything happens: 0 to 0 is a no-op, while 0 to
				// 2 fires ValueChanging, stores 2, then fires ValueChanged with old 0 and new 2.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.resultSetSequencePropertyStorage = newValue;
					// ValueChanging precedes the write and ValueChanged follows it, so hook code
					// sees the field before and after the change respectively.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Static accessor for this property handler.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler();
		}
		#endregion

		#region Role DomainModel: DomainMethod/DomainModel
		/// <summary>
        /// Get or set the value of the DomainModel role.
        /// </summary>
        public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
        {
			[System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Finds the owner through DomainModelHasDomainMethods from the method side; the as
                // cast gives null when no DomainModel is linked.
                return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
            }
			[System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Sets the owner by writing that same relationship link instead of a field.
                DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, value);
            }
        }
        #endregion
		#region Custom domain property: GenerateReturnValueOverload
		/// <summary>
		/// DomainProperty GenerateReturnValueOverload domain property id.
		/// </summary>
		public static readonly global::System.Guid GenerateReturnValueOverloadDomainPropertyId = new global::System.Guid(0xc7e5f2e2, 0x826a, 0x4e2d, 0x98, 0xba, 0xf, 0x30, 0x5e, 0x44, 0xc9, 0xfe);
		/// <summary>
		/// A bool field with no initializer, so the property reads false on a new element.
		/// </summary>
		private bool generateReturnValueOverloadPropertyStorage;

		/// <summary>
		/// Gets or sets the GenerateReturnValueOverload property value.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainMethod/GenerateReturnValueOverload.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainMethod/GenerateReturnValueOverload.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("c7e5f2e2-826a-4e2d-98ba-0f305e44c9fe")]
		public bool GenerateReturnValueOverload
		{
			[DebuggerStepThrough]
			get
			{
				return this.generateReturnValueOverloadPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Uses the same handler route, so setting the flag to its current value does
				// nothing.
				global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed class GenerateReturnValueOverloadPropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethod, bool>
		{
			private GenerateReturnValueOverloadPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// DomainProperty GenerateReturnValueOverload domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return GenerateReturnValueOverloadDomainPropertyId;
				}
			}
			public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainMethod element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.generateReturnValueOverloadPropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainMethod element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = this.GetValue(element);
				// With only two possible values, only a true/false flip passes this check and
				// reaches the change hooks.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					// The field is written only between the two hooks, mirroring the other
					// handlers in this class.
					element.generateReturnValueOverloadPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Static accessor for this property handler.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler();
		}
		#endregion
		#region Link DomainMethodReferencesDomainMethodReturnShape
		/// <summary>
		/// Link role DomainMethodReturnShape.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainMethodReturnShape DomainMethodReturnShape
		{
			[DebuggerStepThrough]
			get
			{
				// Single-valued from the method side, while DomainMethodReturnShape.DomainMethods
				// lists every method on the other end, so one return shape can be shared by
				// several methods; returns null when none is linked.
				return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId) as global::Telerik.Data.Dsl.DomainMethodReturnShape;
			}
			[DebuggerStepThrough]
			set
			{
				// Writes the DomainMethodReferencesDomainMethodReturnShape link from the method's
				// role, which is the same link the shape's DomainMethods collection reads.
				DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId, value);
			}
		}
		#endregion
		#endregion
    }
}
