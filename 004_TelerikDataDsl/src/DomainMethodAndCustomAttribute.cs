namespace Telerik.Data.Dsl
{
	using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
	
	
	/// <summary>
	/// DomainClass DomainRole.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("d0aa6781-539b-4115-b532-b59e75791061")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainRole.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainRole.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public sealed class DomainRole : global::Telerik.Data.Dsl.DomainElement
	{
		#region Constructors, domain class id
		
		/// <summary>
		/// DomainRole domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xd0aa6781, 0x539b, 0x4115, 0xb5, 0x32, 0xb5, 0x9e, 0x75, 0x79, 0x10, 0x61);
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainRole(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainRole.DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainRole(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	
		#region Role getters.
	
		/// <summary>
		/// Role DomainTypes.
		/// </summary>
		public global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> DomainTypes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection is live: adding to or removing from it creates or deletes links
				// in the store.
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId);
			}
		
		}
		#endregion
	}
}
namespace Telerik.Data.Dsl
{
	using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
	
	
	/// <summary>
	/// DomainClass DomainMethod.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("da2ef3b4-a092-407d-bb78-0741471bc485")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethod.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethod.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public class DomainMethod : global::Telerik.Data.Dsl.DomainElement
	{
		#region Constructors, domain class id
		
		/// <summary>
		/// DomainMethod domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xda2ef3b4, 0xa092, 0x407d, 0xbb, 0x78, 0x07, 0x41, 0x47, 0x1b, 0xc4, 0x85);
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainMethod(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainMethod.DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainMethod(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	
		#region Role getters.
	
		/// <summary>
		/// Role DomainModel.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A linked element of another type yields null through the "as" cast instead of
				// throwing; no link also yields null.
				return (global::Telerik.Data.Dsl.DomainModel)((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId) as global::Telerik.Data.Dsl.DomainModel));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning null removes the link to the domain model.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, value);
			}
		}
		/// <summary>
		/// Role DomainMethodReturnShape.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainMethodReturnShape DomainMethodReturnShape
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// No link, or a link to another type, yields null rather than an exception.
				return (global::Telerik.Data.Dsl.DomainMethodReturnShape)((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId) as global::Telerik.Data.Dsl.DomainMethodReturnShape));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning null removes the link to the return shape.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId, value);
			}
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// DomainProperty StoredProcedureName storage.
		/// </summary>
		private string storedProcedureNamePropertyStorage = string.Empty;
		
		/// <summary>
		/// DomainProperty StoredProcedureName.
		/// Storage procedure name.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("df7f76cb-5801-40bd-a6bb-dc7ceae2264e")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethod/StoredProcedureName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethod/StoredProcedureName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string StoredProcedureName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The field starts as an empty string, so a new method reads empty rather than
				// null until set.
				return this.storedProcedureNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler singleton so equality check and notifications
				// always apply; only the handler writes the field directly.
				global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty StoredProcedureNameDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid StoredProcedureNameDomainPropertyId = new global::System.Guid(0xdf7f76cb, 0x5801, 0x40bd, 0xa6, 0xbb, 0xdc, 0x7c, 0xea, 0xe2, 0x26, 0x4e);
		
		#region StoredProcedureNamePropertyHandler
	
		/// <summary>
		/// StoredProcedureName domain property code.
		/// </summary>
		internal sealed class StoredProcedureNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethod, string>
		{
	
			#region Constructor, domain property id
			
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private StoredProcedureNamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// StoredProcedureName domain property id.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNameDomainPropertyId;
				}
				
			}
			
			#endregion
			#region Value handling methods
			/// <summary>
			/// Gets value of StoredProcedureName domain property.
			/// </summary>
			/// <param name="element">DomainMethod instance whose property value is to be retrieved.</param>
			/// <returns>string containing property value.</returns>
			public override sealed string GetValue(global::Telerik.Data.Dsl.DomainMethod element)
			{
				// A null element throws rather than returning a default name.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.storedProcedureNamePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for StoredProcedureName domain property.  Performs validation, value pre and post change notifications.
			/// </summary>
			/// <param name="element">DomainMethod instance whose property value is to be set.</param>
			/// <param name="newValue">string containing the new value for the property.</param>
			public override sealed void SetValue(global::Telerik.Data.Dsl.DomainMethod element, string newValue)
			{
				// A null element throws before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// The changing and changed notifications fire only when the value really differs;
				// setting the same string again raises no events. The comparison is by string
				// value, so a null and an empty string count as different.
				if (newValue != oldValue)
				{
					// The changing notification runs before storage is written, so handlers still
					// see the old value on the element; moving the write above it would hide the
					// old value from them.
					this.ValueChanging(element, oldValue, newValue);
					element.storedProcedureNamePropertyStorage = newValue;
					// The changed notification runs after the write, so handlers read the new
					// value from the element.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			/// <summary>
			/// StoredProcedureName domain property handler singleton.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethod.StoredProcedureNamePropertyHandler();
		}
		
		#endregion
		
		/// <summary>
		/// DomainProperty ResultSetSequence storage.
		/// </summary>
		private int resultSetSequencePropertyStorage;
		
		/// <summary>
		/// DomainProperty ResultSetSequence.
		/// Set this value if you return more than one result set and wish to define the sequence in which they are returned.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c05f1161-97e7-4d98-97c5-79a0ba039132")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethod/ResultSetSequence.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethod/ResultSetSequence.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		public int ResultSetSequence
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The field starts at zero, so a new method reads sequence zero until set.
				return this.resultSetSequencePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler even though the property is marked read-only in
				// the designer, so code can still change the sequence and raise notifications.
				global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty ResultSetSequenceDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid ResultSetSequenceDomainPropertyId = new global::System.Guid(0xc05f1161, 0x97e7, 0x4d98, 0x97, 0xc5, 0x79, 0xa0, 0xba, 0x03, 0x91, 0x32);
		
		#region ResultSetSequencePropertyHandler
	
		/// <summary>
		/// ResultSetSequence domain property code.
		/// </summary>
		internal sealed class ResultSetSequencePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethod, int>
		{
	
			#region Constructor, domain property id
			
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private ResultSetSequencePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// ResultSetSequence domain property id.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainMethod.ResultSetSequenceDomainPropertyId;
				}
				
			}
			
			#endregion
			#region Value handling methods
			/// <summary>
			/// Gets value of ResultSetSequence domain property.
			/// </summary>
			/// <param name="element">DomainMethod instance whose property value is to be retrieved.</param>
			/// <returns>int containing property value.</returns>
			public override sealed int GetValue(global::Telerik.Data.Dsl.DomainMethod element)
			{
				// A null element throws rather than returning zero.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.resultSetSequencePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for ResultSetSequence domain property.  Performs validation, value pre and post change notifications.
			/// </summary>
			/// <param name="element">DomainMethod instance whose property value is to be set.</param>
			/// <param name="newValue">int containing the new value for the property.</param>
			public override sealed void SetValue(global::Telerik.Data.Dsl.DomainMethod element, int newValue)
			{
				// A null element throws before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				int oldValue = this.GetValue(element);
				// Setting the same sequence number again raises no notifications.
				if (newValue != oldValue)
				{
					// Notifications bracket the write in this order so handlers see the old value
					// first and the new value after.
					this.ValueChanging(element, oldValue, newValue);
					element.resultSetSequencePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			/// <summary>
			/// ResultSetSequence domain property handler singleton.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethod.ResultSetSequencePropertyHandler();
		}
		
		#endregion
		
		/// <summary>
		/// DomainProperty GenerateReturnValueOverload storage.
		/// </summary>
		private bool generateReturnValueOverloadPropertyStorage;
		
		/// <summary>
		/// DomainProperty GenerateReturnValueOverload.
		/// If true generates an additional overload with a return value parameter.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c7e5f2e2-826a-4e2d-98ba-0f305e44c9fe")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethod/GenerateReturnValueOverload.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethod/GenerateReturnValueOverload.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool GenerateReturnValueOverload
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The field starts false, so no return-value overload is requested until set.
				return this.generateReturnValueOverloadPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler singleton so equality check and notifications
				// always apply.
				global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty GenerateReturnValueOverloadDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid GenerateReturnValueOverloadDomainPropertyId = new global::System.Guid(0xc7e5f2e2, 0x826a, 0x4e2d, 0x98, 0xba, 0x0f, 0x30, 0x5e, 0x44, 0xc9, 0xfe);
		
		#region GenerateReturnValueOverloadPropertyHandler
	
		/// <summary>
		/// GenerateReturnValueOverload domain property code.
		/// </summary>
		internal sealed class GenerateReturnValueOverloadPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethod, bool>
		{
	
			#region Constructor, domain property id
			
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private GenerateReturnValueOverloadPropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// GenerateReturnValueOverload domain property id.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadDomainPropertyId;
				}
				
			}
			
			#endregion
			#region Value handling methods
			/// <summary>
			/// Gets value of GenerateReturnValueOverload domain property.
			/// </summary>
			/// <param name="element">DomainMethod instance whose property value is to be retrieved.</param>
			/// <returns>bool containing property value.</returns>
			public override sealed bool GetValue(global::Telerik.Data.Dsl.DomainMethod element)
			{
				// A null element throws rather than returning false.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.generateReturnValueOverloadPropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for GenerateReturnValueOverload domain property.  Performs validation, value pre and post change notifications.
			/// </summary>
			/// <param name="element">DomainMethod instance whose property value is to be set.</param>
			/// <param name="newValue">bool containing the new value for the property.</param>
			public override sealed void SetValue(global::Telerik.Data.Dsl.DomainMethod element, bool newValue)
			{
				// A null element throws before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = this.GetValue(element);
				// Only a real flip between true and false raises notifications.
				if (newValue != oldValue)
				{
					// Notifications bracket the write so handlers see the old value first and the
					// new value after.
					this.ValueChanging(element, oldValue, newValue);
					element.generateReturnValueOverloadPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			/// <summary>
			/// GenerateReturnValueOverload domain property handler singleton.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethod.GenerateReturnValueOverloadPropertyHandler();
		}
		
		#endregion
		#endregion
	}
}
namespace Telerik.Data.Dsl
{
	using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
	
	
	/// <summary>
	/// DomainClass DomainMethodReturnShape.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("d8bdaa83-f928-4c07-82c4-62d38af33d2b")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.DomainMethodReturnShapeTypeDescriptionProvider))]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public class DomainMethodReturnShape : global::Telerik.Data.Dsl.DomainType
	{
		#region Constructors, domain class id
		
		/// <summary>
		/// DomainMethodReturnShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xd8bdaa83, 0xf928, 0x4c07, 0x82, 0xc4, 0x62, 0xd3, 0x8a, 0xf3, 0x3d, 0x2b);
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainMethodReturnShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainMethodReturnShape.DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainMethodReturnShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	
		#region Role getters.
	
		/// <summary>
		/// Role DomainMethods.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod> DomainMethods
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection is live: changes to it create or delete links, so one shape can
				// be shared by many methods.
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod>, global::Telerik.Data.Dsl.DomainMethod>(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodReturnShapeDomainRoleId);
			}
		
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// DomainProperty DomainMethodType storage.
		/// </summary>
		private global::Telerik.Data.Dsl.DomainFunctionType domainMethodTypePropertyStorage;
		
		/// <summary>
		/// DomainProperty DomainMethodType.
		/// Indicates the type of the method returned element
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("03a117d3-9642-431d-8b0e-23d1382a59ee")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethodReturnShape/DomainMethodType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethodReturnShape/DomainMethodType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		public global::Telerik.Data.Dsl.DomainFunctionType DomainMethodType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.domainMethodTypePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler even though the property is marked read-only in
				// the designer, so code can still change the type and raise notifications.
				global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty DomainMethodTypeDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid DomainMethodTypeDomainPropertyId = new global::System.Guid(0x03a117d3, 0x9642, 0x431d, 0x8b, 0x0e, 0x23, 0xd1, 0x38, 0x2a, 0x59, 0xee);
		
		#region DomainMethodTypePropertyHandler
	
		/// <summary>
		/// DomainMethodType domain property code.
		/// </summary>
		internal sealed class DomainMethodTypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethodReturnShape, global::Telerik.Data.Dsl.DomainFunctionType>
		{
	
			#region Constructor, domain property id
			
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private DomainMethodTypePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// DomainMethodType domain property id.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypeDomainPropertyId;
				}
				
			}
			
			#endregion
			#region Value handling methods
			/// <summary>
			/// Gets value of DomainMethodType domain property.
			/// </summary>
			/// <param name="element">DomainMethodReturnShape instance whose property value is to be retrieved.</param>
			/// <returns>DomainFunctionType containing property value.</returns>
			public override sealed global::Telerik.Data.Dsl.DomainFunctionType GetValue(global::Telerik.Data.Dsl.DomainMethodReturnShape element)
			{
				// A null element throws rather than returning the default enum value.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.domainMethodTypePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for DomainMethodType domain property.  Performs validation, value pre and post change notifications.
			/// </summary>
			/// <param name="element">DomainMethodReturnShape instance whose property value is to be set.</param>
			/// <param name="newValue">DomainFunctionType containing the new value for the property.</param>
			public override sealed void SetValue(global::Telerik.Data.Dsl.DomainMethodReturnShape element, global::Telerik.Data.Dsl.DomainFunctionType newValue)
			{
				// A null element throws before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::Telerik.Data.Dsl.DomainFunctionType oldValue = this.GetValue(element);
				// Enum values are compared numerically, so assigning the same DomainFunctionType
				// raises no notifications.
				if (newValue != oldValue)
				{
					// Notifications bracket the write so handlers see the old value first and the
					// new value after.
					this.ValueChanging(element, oldValue, newValue);
					element.domainMethodTypePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			/// <summary>
			/// DomainMethodType domain property handler singleton.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler();
		}
		
		#endregion
		#endregion
	}
}
namespace Telerik.Data.Dsl
{
	using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
	
	
	/// <summary>
	/// DomainClass DomainCustomAttribute
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("86b0423c-b5a0-461b-80e7-4d90b2c3b021")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttribute.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttribute.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public class DomainCustomAttribute : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors, domain class id
		
		/// <summary>
		/// DomainCustomAttribute domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x86b0423c, 0xb5a0, 0x461b, 0x80, 0xe7, 0x4d, 0x90, 0xb2, 0xc3, 0xb0, 0x21);
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainCustomAttribute(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainCustomAttribute.DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainCustomAttribute(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	
		#region Role getters.
	
		/// <summary>
		/// Role DomainCustomAttributeParameters.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter> DomainCustomAttributeParameters
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection is live: adding a parameter creates the embedding link that the
				// merge code relies on.
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter>, global::Telerik.Data.Dsl.DomainCustomAttributeParameter>(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId);
			}
		
		}
		/// <summary>
		/// Role DomainClass.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// No link, or a link to another type, yields null rather than an exception.
				return (global::Telerik.Data.Dsl.DomainClass)((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.DomainClass));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning null removes the link to the owning class.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Role PropertyBase.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.PropertyBase PropertyBase
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// No link, or a link to another type, yields null rather than an exception.
				return (global::Telerik.Data.Dsl.PropertyBase)((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.PropertyBase));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning null removes the link to the owning property.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, value);
			}
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// DomainProperty Name storage.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		
		/// <summary>
		/// DomainProperty Name.
		/// The name of this instance of the custom attribute.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b099c37e-fda2-44ee-a0f1-7613c4baf4d6")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttribute/Name.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttribute/Name.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The field starts as an empty string, so a new attribute reads an empty name
				// until set.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler singleton so equality check and notifications
				// always apply.
				global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty NameDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xb099c37e, 0xfda2, 0x44ee, 0xa0, 0xf1, 0x76, 0x13, 0xc4, 0xba, 0xf4, 0xd6);
		
		#region NamePropertyHandler
	
		/// <summary>
		/// Name domain property code.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttribute, string>
		{
	
			#region Constructor, domain property id
			
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private NamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Name domain property id.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainCustomAttribute.NameDomainPropertyId;
				}
				
			}
			
			#endregion
			#region Value handling methods
			/// <summary>
			/// Gets value of Name domain property.
			/// </summary>
			/// <param name="element">DomainCustomAttribute instance whose property value is to be retrieved.</param>
			/// <returns>string containing property value.</returns>
			public override sealed string GetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element)
			{
				// A null element throws rather than returning an empty name.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for Name domain property.  Performs validation, value pre and post change notifications.
			/// </summary>
			/// <param name="element">DomainCustomAttribute instance whose property value is to be set.</param>
			/// <param name="newValue">string containing the new value for the property.</param>
			public override sealed void SetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element, string newValue)
			{
				// A null element throws before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// An equal name raises no notifications; null and an empty string count as
				// different.
				if (newValue != oldValue)
				{
					// Notifications bracket the write so handlers see the old name first and the
					// new one after.
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			/// <summary>
			/// Name domain property handler singleton.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttribute.NamePropertyHandler();
		}
		
		#endregion
		
		/// <summary>
		/// DomainProperty Namespace storage.
		/// </summary>
		private string namespacePropertyStorage = string.Empty;
		
		/// <summary>
		/// DomainProperty Namespace.
		/// The namespace of the custom attribute that must be in the targeting project.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("378a5a44-0c4f-4a22-b6c8-9fc810a52cc5")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttribute/Namespace.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttribute/Namespace.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string Namespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The field starts as an empty string, so a new attribute reads an empty namespace
				// until set.
				return this.namespacePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler singleton so equality check and notifications
				// always apply.
				global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty NamespaceDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid NamespaceDomainPropertyId = new global::System.Guid(0x378a5a44, 0x0c4f, 0x4a22, 0xb6, 0xc8, 0x9f, 0xc8, 0x10, 0xa5, 0x2c, 0xc5);
		
		#region NamespacePropertyHandler
	
		/// <summary>
		/// Namespace domain property code.
		/// </summary>
		internal sealed class NamespacePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttribute, string>
		{
	
			#region Constructor, domain property id
			
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private NamespacePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Namespace domain property id.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::Telerik.Data.Dsl.DomainCustomAttribute.NamespaceDomainPropertyId;
				}
				
			}
			
			#endregion
			#region Value handling methods
			/// <summary>
			/// Gets value of Namespace domain property.
			/// </summary>
			/// <param name="element">DomainCustomAttribute instance whose property value is to be retrieved.</param>
			/// <returns>string containing property value.</returns>
			public override sealed string GetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element)
			{
				// A null element throws rather than returning an empty namespace.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namespacePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for Namespace domain property.  Performs validation, value pre and post change notifications.
			/// </summary>
			/// <param name="element">DomainCustomAttribute instance whose property value is to be set.</param>
			/// <param name="newValue">string containing the new value for the property.</param>
			public override sealed void SetValue(global::Telerik.Data.Dsl.DomainCustomAttribute element, string newValue)
			{
				// A null element throws before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// An equal namespace raises no notifications; null and an empty string count as
				// different.
				if (newValue != oldValue)
				{
					// Notifications bracket the write so handlers see the old namespace first and
					// the new one after.
					this.ValueChanging(element, oldValue, newValue);
					element.namespacePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			/// <summary>
			/// Namespace domain property handler singleton.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttribute.NamespacePropertyHandler();
		}
		
		#endregion
		#endregion
		#region Merge
		#region IMergeConfigurationOwner Methods
		
		/// <summary>
		/// Determines whether the generated code can merge an instance of a given element type as part of merging an instance of this type.
		/// </summary>
		/// <param name="rootElement">The merge root instance of a type between the current and merged models. Can be <c>null</c>.</param>
		/// <param name="elementGroupPrototype">The group containing a prototype of this instance and prototypes of the related instances linked by composition.</param>
		/// <returns><c>true</c> if the merge algorithm can merge; <c>false</c> otherwise.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// The prototype group is required even when the root alone would decide the answer; a
			// null group throws before any lookup.
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}
			// A null root skips the parameter test entirely and leaves the decision to the base
			// class.
			if (rootElement != null)
			{
				// The class info is looked up through this element's partition, so the root's
				// class must be registered in the same domain data directory or the lookup result
				// cannot be used.
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// IsDerivedFrom also matches the class itself, so a parameter root or any subclass
				// of it is accepted here without consulting the base rule.
				if (rootClass.IsDerivedFrom(global::Telerik.Data.Dsl.DomainCustomAttributeParameter.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		#endregion
		/// <summary>
		/// Sets an embedded element element to within the merged element group.
		/// </summary>
		/// <param name="sourceElement">The source element being merged from.</param>
		/// <param name="elementGroup">The elementGroup containing the source and target elements being merged.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// A null source throws before any cast, so the checks below never see null.
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			// A cast with "as" lets any non-parameter element fall through to the later checks
			// instead of throwing.
			global::Telerik.Data.Dsl.DomainCustomAttributeParameter domainCustomAttributeParameterSource = sourceElement as global::Telerik.Data.Dsl.DomainCustomAttributeParameter;
			if (domainCustomAttributeParameterSource != null)
			{
				// Adding to the role collection creates the embedding link that makes this
				// attribute own the parameter.
				this.DomainCustomAttributeParameters.Add(domainCustomAttributeParameterSource);
				// Returning here keeps a parameter from also being related by the base merge.
				return;
			}
			// An extension element is skipped rather than related when the top-level transaction's
			// context carries this key; without the key it falls through to the base merge. The
			// key is matched as an exact string, so changing its text or case stops the skip.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}
			// Elements that are neither parameters nor skipped extension elements go to the base
			// merge.
			base.MergeRelate(sourceElement, elementGroup);
		}
		/// <summary>
		/// Disconnects embedded elements from this element during the merge process prior to the element group being merged into the target element.
		/// </summary>
		/// <param name="sourceElement">The source element being merged from.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// A null source throws before the type test.
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			if (sourceElement is global::Telerik.Data.Dsl.DomainCustomAttributeParameter)
			{
				// Every link between this attribute and the parameter is deleted, so duplicate
				// links to the same parameter are all cleared.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink currentLink in global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.GetLinks(this, (global::Telerik.Data.Dsl.DomainCustomAttributeParameter)sourceElement))
				{
					// Passing both role ids to Delete keeps the deletion from propagating to the
					// attribute or to the parameter, so only the link is removed and the parameter
					// stays alive to be re-related during the merge. Dropping the array would let
					// delete propagation remove the parameter itself.
					currentLink.Delete(new global::System.Guid[] {global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId});
				}
				// Returning here keeps a parameter from also reaching the base disconnect.
				return;
			}
			// Only elements that are not parameters reach the base disconnect.
			base.MergeDisconnect(sourceElement);
		}
		#endregion
	}
}
