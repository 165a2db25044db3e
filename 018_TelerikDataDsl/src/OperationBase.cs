using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
namespace Telerik.Data.Dsl
{
	#region Domain Model Definition
	#region Metaclasses
	#region Comment class
	/// <summary>
	/// Comment class.
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.Comment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.Comment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("74820d4a-bab7-4f81-ad22-c7227861e7eb")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.CommentTypeDescriptionProvider))]
	public class Comment : global::Telerik.Data.Dsl.DomainElement
	{
		#region Constructor, domain class Id

		#region Constructor

		/// <summary>
		/// Comment domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			this((store == null) ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.Comment.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// Comment domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// DomainClass id for the 'Comment' domain class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x74820d4a, 0xbab7, 0x4f81, 0xad, 0x22, 0xc7, 0x22, 0x78, 0x61, 0xe7, 0xeb);

		#endregion


		#region Domain properties

		#region Text

		/// <summary>
		/// DomainProperty id for the 'Text' domain property.
		/// </summary>
		public static readonly global::System.Guid TextDomainPropertyId = new global::System.Guid(0x60801921, 0x2cbb, 0x4137, 0xbf, 0xc0, 0x6b, 0xfc, 0xb2, 0x44, 0x2c, 0x58);

		/// <summary>
		/// Property change handler for the 'Text' domain property.
		/// </summary>
		internal sealed class TextPropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.Comment, string>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private TextPropertyHandler()
			{
			}
			#endregion
			
			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'Text' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// DebuggerStepThrough makes the debugger step over this trivial accessor.
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return TextDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override string GetValue(global::Telerik.Data.Dsl.Comment element)
			{
				// A null element throws ArgumentNullException instead of a null-reference failure
				// on the field access.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The stored value is returned as is, and it may be null if null was assigned.
				return element.textPropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.Comment element, string newValue)
			{
				// The element is checked before reading the old value, so a null element never
				// reaches GetValue.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The old value is read through GetValue, so it comes from the same field the
				// getter uses.
				string oldValue = GetValue(element);
				// When the new value equals the stored one, nothing happens and no change events
				// fire. Strings compare by value here, and null is distinct from the empty
				// default.
				if (newValue != oldValue)
				{
					// ValueChanging runs while the old value is still stored and ValueChanged runs
					// after the new value is written. Keep this order so handlers see a consistent
					// before and after state.
					this.ValueChanging(element, oldValue, newValue);
					// This field is written only inside the handler, so every change is routed
					// through the change notifications.
					element.textPropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly TextPropertyHandler Instance = new TextPropertyHandler();
		}

		#region Text domain property code

		/// <summary>
		/// Gets or sets the value of the 'Text' domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.Comment/Text.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.Comment/Text.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.Comment/Text.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue("")]
		[global::System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DomainObjectId("60801921-2cbb-4137-bfc0-6bfcb2442c58")]
		public  string Text
		{
			// DebuggerStepThrough makes the debugger step over this accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.textPropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the singleton handler so that change notifications fire.
				// The getter reads the field directly and raises nothing.
				global::Telerik.Data.Dsl.Comment.TextPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// This starts as the empty string, which matches the declared DefaultValue(""). A value
		/// set later may still be null.
		/// </summary>
		private string textPropertyStorage = string.Empty;
		#endregion
		#endregion

		#endregion

		#region Relationship roles

		#region Comment.DomainModel

		/// <summary>
		/// Gets or sets a related DomainModel
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is null when the comment has no DomainModelHasComments link, or when the
				// linked element is not a DomainModel.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasComments.CommentDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this changes the DomainModelHasComments link on the comment's role
				// rather than any field.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainModelHasComments.CommentDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}
	#endregion
	#region OperationBase class
	/// <summary>
	/// OperationBase class.
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.OperationBase.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.OperationBase.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("b537f7b0-5f4d-48b4-9cb6-2970aecfb802")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[System.CLSCompliant(true)]
	public abstract class OperationBase : global::Telerik.Data.Dsl.MetaMember
	{
		#region Constructor, domain class Id

		#region Constructor

		/// <summary>
		/// OperationBase domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		protected OperationBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// DomainClass id for the 'OperationBase' domain class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xb537f7b0, 0x5f4d, 0x48b4, 0x9c, 0xb6, 0x29, 0x70, 0xae, 0xcf, 0xb8, 0x02);

		#endregion

		 private OperationConcurrency concurrencyPropertyStorage;
		 /// <summary>
		 /// The return type starts as the empty string and can later be set to null through the
		 /// property.
		 /// </summary>
		 private string returnTypePropertyStorage = string.Empty;


		#region Merge meta-data

		#region CanMerge override

		/// <summary>
		/// Returns true if the root element is a parameter, which can be merged into this operation;
		/// otherwise the decision is left to the base implementation.
		/// </summary>
		/// <param name="rootElement">Element to look for merge relationships</param>
		/// <param name="elementGroupPrototype">Prototype describing merge.</param>
		/// <returns></returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// The prototype is checked before the root, so a null prototype throws even when the
			// root is null.
			if (elementGroupPrototype == null)
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			// A null root element skips the parameter test and is left entirely to the base
			// implementation.
			if (rootElement != null)
			{
				// The class is looked up through this element's own partition, so the prototype's
				// class id has to be known to the same domain data directory.
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo classForRoot = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any root whose class derives from MetaParameter is accepted here without asking
				// the base class. This must agree with MergeRelate, which handles exactly the
				// elements that cast to MetaParameter.
				if (classForRoot.IsDerivedFrom(global::Telerik.Data.Dsl.MetaParameter.DomainClassId))
					return true;
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		#endregion

		#region MergeRelate override

		/// <summary>
		/// Adds a merged parameter to the parameters of this operation. Extension elements are
		/// ignored while the top-level transaction context holds the merge key.
		/// </summary>
		/// <param name="sourceElement">The source element to be absorbed in the target element.</param>
		/// <param name="elementGroup">The element group.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// Null is rejected before the type tests, so a null element never reaches the base
			// merge.
			if (sourceElement == null)
				throw new global::System.ArgumentNullException("sourceElement");

			// A MetaParameter, or anything derived from it, is absorbed as a parameter of this
			// operation. The return stops the base implementation from relating the same element a
			// second time.
			global::Telerik.Data.Dsl.MetaParameter sourceAsMetaParameter = sourceElement as global::Telerik.Data.Dsl.MetaParameter;
			if (sourceAsMetaParameter != null)
			{
				// Adding to the role collection creates an OperationHasParameters link, so the
				// parameter's Operation property points back to this operation afterwards.
				this.Parameters.Add(sourceAsMetaParameter);
				return;
			}

			// An extension element is dropped without relating it, but only while the top-level
			// transaction's context carries this exact key. The key is compared as a literal
			// string, so it must stay identical to whatever code puts it into the context. Any
			// other extension element, and every non-parameter element, falls through to the base
			// merge.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
				return;

			base.MergeRelate(sourceElement, elementGroup);
		}
		#endregion

		#region MergeDisconnect override

		/// <summary>
		/// Deletes the links to the element if it is a parameter of this operation.
		/// </summary>
		/// <param name="sourceElement">The element to be disconnected from this operation.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// Null is rejected before the type test, so a null element never reaches the base
			// disconnect.
			if (sourceElement == null)
				throw new global::System.ArgumentNullException("sourceElement");

			// The cast mirrors MergeRelate, so a parameter is disconnected through the same
			// relationship it was merged into.
			global::Telerik.Data.Dsl.MetaParameter sourceAsMetaParameter = sourceElement as global::Telerik.Data.Dsl.MetaParameter;
			if (sourceAsMetaParameter != null)
			{
				// Only links between this operation and this particular parameter are deleted. If
				// there are none, the loop does nothing and the method still returns without
				// calling the base.
				foreach (global::Telerik.Data.Dsl.OperationHasParameters link in global::Telerik.Data.Dsl.OperationHasParameters.GetLinks(this, sourceAsMetaParameter))
				{
					((global::Microsoft.VisualStudio.Modeling.ModelElement)link).Delete(global::Telerik.Data.Dsl.OperationHasParameters.OperationDomainRoleId, global::Telerik.Data.Dsl.OperationHasParameters.ParameterDomainRoleId);
				}
				// Returning here keeps the base implementation from trying to disconnect a
				// parameter that was already handled.
				return;
			}

			// Elements that are not parameters are disconnected by the base implementation.
			base.MergeDisconnect(sourceElement);
		}
		#endregion

		#endregion

		#region Domain properties

		#region Signature

		/// <summary>
		/// DomainProperty id for the 'Signature' domain property.
		/// </summary>
		public static readonly global::System.Guid SignatureDomainPropertyId = new global::System.Guid(0x8e5a57e5, 0x76ac, 0x4f77, 0xb1, 0x7c, 0x1c, 0x15, 0x77, 0x0b, 0x89, 0x29);

		/// <summary>
		/// Property change handler for the 'Signature' domain property.
		/// </summary>
		internal sealed class SignaturePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, string>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private SignaturePropertyHandler()
			{
			}
			#endregion
			
			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'Signature' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return SignatureDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override string GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The stored value is returned as is, and it may be null if null was assigned.
				return element.signaturePropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// Equal strings, compared by value, cause no write and no events. Null and the
				// empty default count as different values.
				if (newValue != oldValue)
				{
					// The order matters: the changing notification comes first, then the store,
					// then the changed notification.
					this.ValueChanging(element, oldValue, newValue);
					element.signaturePropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly SignaturePropertyHandler Instance = new SignaturePropertyHandler();
		}

		#region Signature domain property code

		/// <summary>
		/// Gets or sets the value of the 'Signature' domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.OperationBase/Signature.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.OperationBase/Signature.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]		[DefaultValue("")]
		[global::System.ComponentModel.Browsable(false)]
		[DomainObjectId("8e5a57e5-76ac-4f77-b17c-1c15770b8929")]
		public  string Signature
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.signaturePropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that change notifications fire; reads bypass
				// it.
				global::Telerik.Data.Dsl.OperationBase.SignaturePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// This starts as the empty string, which matches the declared DefaultValue("").
		/// </summary>
		private string signaturePropertyStorage = string.Empty;
		#endregion
		#endregion

		#region Concurrency

		/// <summary>
		/// DomainProperty id for the 'Concurrency' domain property.
		/// </summary>
		public static readonly global::System.Guid ConcurrencyDomainPropertyId = new global::System.Guid(0x0f5c228b, 0x6d2b, 0x4115, 0x94, 0x52, 0xd0, 0x50, 0x7e, 0xb4, 0x39, 0x37);

		/// <summary>
		/// Property change handler for the 'Concurrency' domain property.
		/// </summary>
		internal sealed class ConcurrencyPropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, global::Telerik.Data.Dsl.OperationConcurrency>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private ConcurrencyPropertyHandler()
			{
			}
			#endregion
			
			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'Concurrency' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return ConcurrencyDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override global::Telerik.Data.Dsl.OperationConcurrency GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.concurrencyPropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, global::Telerik.Data.Dsl.OperationConcurrency newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::Telerik.Data.Dsl.OperationConcurrency oldValue = GetValue(element);
				// Enum values that are already equal produce no change events.
				if (newValue != oldValue)
				{
					// ValueChanging sees the old value still in place, and ValueChanged follows
					// the write.
					this.ValueChanging(element, oldValue, newValue);
					element.concurrencyPropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly ConcurrencyPropertyHandler Instance = new ConcurrencyPropertyHandler();
		}

		#region Concurrency domain property code

		/// <summary>
		/// Gets or sets the value of the 'Concurrency' domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.OperationBase/Concurrency.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.OperationBase/Concurrency.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.OperationBase/Concurrency.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]		[DefaultValue(global::Telerik.Data.Dsl.OperationConcurrency.Sequential)]
		[global::System.ComponentModel.Browsable(false)]
		[DomainObjectId("0f5c228b-6d2b-4115-9452-d0507eb43937")]
		public  OperationConcurrency Concurrency
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.concurrencyPropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that change notifications fire; reads bypass
				// it.
				global::Telerik.Data.Dsl.OperationBase.ConcurrencyPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#endregion

		#region Partial

		/// <summary>
		/// DomainProperty id for the 'Partial' domain property.
		/// </summary>
		public static readonly global::System.Guid PartialDomainPropertyId = new global::System.Guid(0xf2cb52e0, 0x39eb, 0x4f5c, 0xb2, 0x2b, 0xff, 0x36, 0x42, 0x96, 0x01, 0xc9);

		/// <summary>
		/// Property change handler for the 'Partial' domain property.
		/// </summary>
		internal sealed class PartialPropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, bool>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private PartialPropertyHandler()
			{
			}
			#endregion
			
			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'Partial' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return PartialDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override bool GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.partialPropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				// Setting Partial to its current value raises no events.
				if (newValue != oldValue)
				{
					// The notification order is changing, then store, then changed.
					this.ValueChanging(element, oldValue, newValue);
					element.partialPropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly PartialPropertyHandler Instance = new PartialPropertyHandler();
		}

		#region Partial domain property code

		/// <summary>
		/// Gets or sets the value of the 'Partial' domain property.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.OperationBase/Partial.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.OperationBase/Partial.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.OperationBase/Partial.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(true)]
		[global::System.ComponentModel.Browsable(false)]
		[DomainObjectId("f2cb52e0-39eb-4f5c-b22b-ff36429601c9")]
		public  bool Partial
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.partialPropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that change notifications fire; reads bypass
				// it.
				global::Telerik.Data.Dsl.OperationBase.PartialPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// This starts as true, which matches DefaultValue(true). A new operation is therefore
		/// partial until changed.
		/// </summary>
		private bool partialPropertyStorage = true;
		#endregion
		#endregion

		#region ReturnType

		/// <summary>
		/// DomainProperty id for the 'ReturnType' domain property.
		/// </summary>
		public static readonly global::System.Guid ReturnTypeDomainPropertyId = new global::System.Guid(0x2b4754c3, 0x9e36, 0x4131, 0x9e, 0xf3, 0xcb, 0x0a, 0x65, 0xdf, 0x92, 0x01);

		/// <summary>
		/// Property change handler for the 'ReturnType' domain property.
		/// </summary>
		internal sealed class ReturnTypePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, string>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private ReturnTypePropertyHandler()
			{
			}
			#endregion
			
			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'ReturnType' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return ReturnTypeDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override string GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The stored value is returned as is, and it may be null if null was assigned.
				return element.returnTypePropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// An unchanged return type string raises no events. Null and the empty string are
				// different values.
				if (newValue != oldValue)
				{
					// The notification order is changing, then store, then changed.
					this.ValueChanging(element, oldValue, newValue);
					element.returnTypePropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly ReturnTypePropertyHandler Instance = new ReturnTypePropertyHandler();
		}

		#region ReturnType domain property code

		/// <summary>
		/// Gets or sets the value of the 'ReturnType' domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.OperationBase/ReturnType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.OperationBase/ReturnType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.OperationBase/ReturnType.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2b4754c3-9e36-4131-9ef3-cb0a65df9201")]
		public  string ReturnType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.returnTypePropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that change notifications fire; reads bypass
				// it.
				global::Telerik.Data.Dsl.OperationBase.ReturnTypePropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion
		#endregion

		#endregion

		#region Relationship roles

		#region OperationBase.Parameters

		/// <summary>
		/// Gets the collection of target links of the 'Parameters' role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.MetaParameter> Parameters
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection reflects the OperationHasParameters links, so adding or removing
				// items creates or deletes links.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.MetaParameter>, global::Telerik.Data.Dsl.MetaParameter>(global::Telerik.Data.Dsl.OperationHasParameters.OperationDomainRoleId);
			}
		}
		#endregion
		#endregion
	}
	#endregion
	#region MetaParameter class
	/// <summary>
	/// MetaParameter class.
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.MetaParameter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.MetaParameter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("fdecc2fe-3580-479b-9279-dbfa07b6c0ff")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[System.CLSCompliant(true)]
	public class MetaParameter : global::Telerik.Data.Dsl.DomainElement
	{
		#region Constructor, domain class Id

		#region Constructor

		/// <summary>
		/// MetaParameter domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public MetaParameter(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			this((store == null) ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.MetaParameter.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// MetaParameter domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public MetaParameter(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// DomainClass id for the 'MetaParameter' domain class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xfdecc2fe, 0x3580, 0x479b, 0x92, 0x79, 0xdb, 0xfa, 0x07, 0xb6, 0xc0, 0xff);

		#endregion


		#region Domain properties

		#region Direction

		/// <summary>
		/// DomainProperty id for the 'Direction' domain property.
		/// </summary>
		public static readonly global::System.Guid DirectionDomainPropertyId = new global::System.Guid(0x5c39604d, 0xd243, 0x40b5, 0x8c, 0x68, 0x19, 0x83, 0xf1, 0xee, 0xa0, 0xb0);

		/// <summary>
		/// Property change handler for the 'Direction' domain property.
		/// </summary>
		internal sealed class DirectionPropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.MetaParameter, global::Telerik.Data.Dsl.ParameterDirection>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private DirectionPropertyHandler()
			{
			}
			#endregion
			
			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'Direction' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return DirectionDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override global::Telerik.Data.Dsl.ParameterDirection GetValue(global::Telerik.Data.Dsl.MetaParameter element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.directionPropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.MetaParameter element, global::Telerik.Data.Dsl.ParameterDirection newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::Telerik.Data.Dsl.ParameterDirection oldValue = GetValue(element);
				// Assigning the same direction again raises no events.
				if (newValue != oldValue)
				{
					// The notification order is changing, then store, then changed.
					this.ValueChanging(element, oldValue, newValue);
					element.directionPropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly DirectionPropertyHandler Instance = new DirectionPropertyHandler();
		}

		#region Direction domain property code

		/// <summary>
		/// Gets or sets the value of the 'Direction' domain property.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.MetaParameter/Direction.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.MetaParameter/Direction.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.MetaParameter/Direction.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(global::Telerik.Data.Dsl.ParameterDirection.In)]
		[DomainObjectId("5c39604d-d243-40b5-8c68-1983f1eea0b0")]
		public  ParameterDirection Direction
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.directionPropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that change notifications fire; reads bypass
				// it.
				global::Telerik.Data.Dsl.MetaParameter.DirectionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		private global::Telerik.Data.Dsl.ParameterDirection directionPropertyStorage;
		#endregion
		#endregion

		#region DefaultValue

		/// <summary>
		/// DomainProperty id for the 'DefaultValue' domain property.
		/// </summary>
		public static readonly global::System.Guid DefaultValueDomainPropertyId = new global::System.Guid(0x294ae23e, 0x07a8, 0x4f2b, 0xa8, 0xf0, 0x9d, 0x90, 0xb8, 0x37, 0x42, 0xf6);

		/// <summary>
		/// Property change handler for the 'DefaultValue' domain property.
		/// </summary>
		internal sealed class DefaultValuePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.MetaParameter, string>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private so that Instance remains the only handler for this
			/// property.
			/// </summary>
			private DefaultValuePropertyHandler()
			{
			}
			#endregion

			#region DomainPropertyId
			/// <summary>
			/// DomainProperty id for the 'DefaultValue' domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return DefaultValueDomainPropertyId; }
			}
			#endregion
			
			#region GetValue
			public sealed override string GetValue(global::Telerik.Data.Dsl.MetaParameter element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The stored value is returned as is, and it may be null if null was assigned.
				return element.defaultValuePropertyStorage;
			}
			#endregion
			
			#region SetValue
			public sealed override void SetValue(global::Telerik.Data.Dsl.MetaParameter element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// An unchanged default-value string raises no events. Null is distinct from the
				// empty initial value.
				if (newValue != oldValue)
				{
					// The notification order is changing, then store, then changed.
					this.ValueChanging(element, oldValue, newValue);
					element.defaultValuePropertyStorage = newValue;
					// Call inherited part of the processing			
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			/// <summary>
			/// Singleton PropertyHandler instance
			/// </summary>
			public static readonly DefaultValuePropertyHandler Instance = new DefaultValuePropertyHandler();
		}

		#region DefaultValue domain property code

		/// <summary>
		/// Gets or sets the value of the 'DefaultValue' domain property.
		/// </summary>
		[CategoryResource("Telerik.Data.Dsl.MetaParameter/DefaultValue.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.MetaParameter/DefaultValue.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.MetaParameter/DefaultValue.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("294ae23e-07a8-4f2b-a8f0-9d90b83742f6")]
		public  string DefaultValue
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 429
				return this.defaultValuePropertyStorage;
#pragma warning restore 429
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so that change notifications fire; reads bypass
				// it.
				global::Telerik.Data.Dsl.MetaParameter.DefaultValuePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// This starts as the empty string. It is a plain string, and its meaning as a default is
		/// left to the code that consumes it.
		/// </summary>
		private string defaultValuePropertyStorage = string.Empty;
		#endregion
		#endregion

		#endregion

		#region Relationship roles

		#region Parameter.Operation

		/// <summary>
		/// Gets or sets a related Operation
		/// </summary>
		public virtual global::Telerik.Data.Dsl.OperationBase Operation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is null when the parameter is not linked to an operation through
				// OperationHasParameters.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.OperationHasParameters.ParameterDomainRoleId) as global::Telerik.Data.Dsl.OperationBase;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this changes the OperationHasParameters link on the parameter's role,
				// which also changes the Parameters collection of the affected operations.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.OperationHasParameters.ParameterDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}
	#endregion
	#region DomainContainer class
	/// <summary>
	/// DomainContainer class.
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.DomainContainer.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainContainer.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("c52ed849-0621-4493-b7db-22909d43be26")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.DomainContainerTypeDescriptionProvider))]
	public sealed class DomainContainer : global::Telerik.Data.Dsl.DomainType
	{
		#region Constructor, domain class Id

		#region Constructor

		/// <summary>
		/// DomainContainer domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public DomainContainer(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			this((store == null) ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainContainer.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// DomainContainer domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public DomainContainer(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// DomainClass id for the 'DomainContainer' domain class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xc52ed849, 0x0621, 0x4493, 0xb7, 0xdb, 0x22, 0x90, 0x9d, 0x43, 0xbe, 0x26);

		#endregion

		#region Relationship roles

		#region DomainContainer.EntitySets

		/// <summary>
		/// Gets the collection of target links of the 'EntitySets' role.
		/// </summary>
		public global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty> EntitySets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// EntitySets is backed by the MetadataContainerHasProperties relationship, seen
				// from the container's role. Changes to it create or delete those links.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty>, global::Telerik.Data.Dsl.EntitySetProperty>(global::Telerik.Data.Dsl.MetadataContainerHasProperties.DomainContainerDomainRoleId);
			}
		}
		#endregion
		#endregion
	}
	#endregion
	#region Method class
	/// <summary>
	/// Method class.
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.Method.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.Method.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("070bc46c-ddc2-4e7c-a9c7-2db23aa263e5")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[System.CLSCompliant(true)]
	public class Method : global::Telerik.Data.Dsl.OperationBase
	{
		#region Constructor, domain class Id

		#region Constructor

		/// <summary>
		/// Method domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public Method(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			this((store == null) ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.Method.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// Method domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created</param>
		public Method(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// DomainClass id for the 'Method' domain class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x070bc46c, 0xddc2, 0x4e7c, 0xa9, 0xc7, 0x2d, 0xb2, 0x3a, 0xa2, 0x63, 0xe5);

		#endregion

		#region Relationship roles

		#region Method.DomainType

		/// <summary>
		/// Gets or sets a related DomainType
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainType DomainType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is null when no DomainTypeHasMethods link exists for this method.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this changes the DomainTypeHasMethods link on the method's role.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}
	#endregion
	#endregion
	#endregion
}
