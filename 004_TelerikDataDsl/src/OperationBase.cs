/*
 * OperationBase is the abstract store element for an operation. It holds a signature, a
 * concurrency setting, a partial flag and a return type, and owns MetaParameter elements through
 * OperationHasParameters. Each property follows one pattern: the getter reads a private field and
 * the setter goes through a nested singleton handler that ignores unchanged values and brackets
 * the write with ValueChanging and ValueChanged. The merge overrides set how merged elements
 * attach: CanMerge accepts any MetaParameter-derived root, MergeRelate links such a parameter into
 * Parameters, and MergeDisconnect removes those links again, with other element kinds falling
 * through to the base class.
 */
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// ModelElement OperationBase
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b537f7b0-5f4d-48b4-9cb6-2970aecfb802")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.OperationBase.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.OperationBase.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	public abstract class OperationBase : MetaMember
	{
		/// <summary>
		/// Backing field for Concurrency; only ConcurrencyPropertyHandler writes it.
		/// </summary>
		private    global::Telerik.Data.Dsl.OperationConcurrency concurrencyPropertyStorage;
		/// <summary>
		/// Backing field for Signature, starting as an empty string rather than null.
		/// </summary>
		private    string signaturePropertyStorage = string.Empty;
		/// <summary>
		/// Partial starts as true, matching its DefaultValue(true) attribute.
		/// </summary>
		private    bool partialPropertyStorage = true;
		/// <summary>
		/// Backing field for ReturnType, empty until a value is set.
		/// </summary>
		private    string returnTypePropertyStorage = string.Empty;
		#region Constructor, domain class initialization
		/// <summary>
		/// Constructor.
		/// Required by serialization.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has
		/// been created. Note that initial property values must be specified for properties on the OperationBase
		/// class and all base classes which do not specify a default value. These values are set before the
		/// OperationBase constructors are run.</param>
		protected OperationBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		
		/// <summary>
		/// The method signature as displayed in the DSL interface definition file.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.OperationBase/Signature.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8e5a57e5-76ac-4f77-b17c-1c15770b8929")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.OperationBase/Signature.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		public string Signature
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Browsable(false) hides Signature from the property grid, but code still reads
				// and writes it like any other domain property.
				return this.signaturePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through SignaturePropertyHandler, so assigning the current value produces
				// no change notification.
				global::Telerik.Data.Dsl.OperationBase.SignaturePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Defines when a method will be called.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.OperationBase/Concurrency.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.OperationBase/Concurrency.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.OperationBase/Concurrency.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0f5c228b-6d2b-4115-9452-d0507eb43937")]
		[global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.OperationConcurrency.Sequential)]
		[global::System.ComponentModel.Browsable(false)]
		public global::Telerik.Data.Dsl.OperationConcurrency Concurrency
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored enum value directly, bypassing the handler.
				return this.concurrencyPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through ConcurrencyPropertyHandler so that an actual change is reported
				// to the store.
				global::Telerik.Data.Dsl.OperationBase.ConcurrencyPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Method is generated into a partial class.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f2cb52e0-39eb-4f5c-b22b-ff36429601c9")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.OperationBase/Partial.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.OperationBase/Partial.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.OperationBase/Partial.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool Partial
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the flag as stored; a new element reports true here.
				return this.partialPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting true on an element whose flag is already true does nothing, because the
				// handler compares first.
				global::Telerik.Data.Dsl.OperationBase.PartialPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Method return type
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2b4754c3-9e36-4131-9ef3-cb0a65df9201")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.OperationBase/ReturnType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.OperationBase/ReturnType.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.OperationBase/ReturnType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string ReturnType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored type text without any parsing or checks.
				return this.returnTypePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through ReturnTypePropertyHandler like the other properties.
				global::Telerik.Data.Dsl.OperationBase.ReturnTypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Domain Role Accessors
		/// <summary>
		/// Gets the collection of counterpart linked elements for role 'parameters'
		/// </summary>
		/// <value>This relationship has a PropertyDescriptor.</value>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<MetaParameter> Parameters
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the live collection of parameters linked from this operation's role in
				// OperationHasParameters; adding to or removing from it creates or deletes those
				// links.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<MetaParameter>, MetaParameter>(OperationHasParameters.OperationDomainRoleId);
			}
		}
		#endregion
		/// <summary>
		/// Returns true if rootElement and elementGroupPrototype can be merged.
		/// </summary>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype is rejected before any other check, even when rootElement is also
			// null.
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			// With no root element there is nothing to inspect, so the decision is left to the
			// base class.
			if (rootElement != null)
			{
				// Looks up the root's class metadata from its DomainClassId, so that classes
				// derived from MetaParameter are recognised too.
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any MetaParameter or subclass is accepted without consulting the base class; for
				// example, a prototype whose root is a MetaParameter can be merged onto a Method,
				// since Method derives from OperationBase.
				if (rootElementClass.IsDerivedFrom(MetaParameter.DomainClassId)) return true;
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		#region Merge Overrides
		/// <summary>
		/// Provides an opportunity to relate the sourceElement to the current element.
		/// </summary>
		/// <param name="sourceElement">ModelElement suggested by the Merge method.</param>
		/// <param name="elementGroup">ElementGroup being used by a Merge operation.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// A null source throws; otherwise the branches below choose by the source's runtime
			// type.
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			#pragma warning disable 219
			// A parameter is attached by adding it to Parameters, which creates the
			// OperationHasParameters link with this operation as owner.
			MetaParameter sourceMetaParameter = sourceElement as MetaParameter;
			if (sourceMetaParameter != null)
			{
				Parameters.Add(sourceMetaParameter);
				// Returning here keeps the base class from trying to relate the same parameter a
				// second time.
				return;
			}
			global::Microsoft.VisualStudio.Modeling.ExtensionElement sourceExtensionElement = sourceElement as global::Microsoft.VisualStudio.Modeling.ExtensionElement;
			// An extension element is left unrelated only when the top-level transaction's context
			// info holds this key; without the key it goes on to the base relate.
			if (sourceExtensionElement != null && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				// Must not relate an extension element with its generated source when we see the proto marker key in the transaction context
				return;
			}
			// Every other element, and extension elements without the key, use the base class's
			// relate logic.
			base.MergeRelate(sourceElement, elementGroup);
		}
		#pragma warning restore 219
		/// <summary>
		/// Reverses MergeRelate: for a MetaParameter it removes only the links to this operation;
		/// anything else is passed to the base class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			#pragma warning disable 219
			MetaParameter sourceMetaParameter = sourceElement as MetaParameter;
			if (sourceMetaParameter != null)
			{
				// GetLinks returns every OperationHasParameters link between this operation and
				// the parameter, so duplicate links are removed as well; the loop does nothing
				// when none exist.
				foreach (OperationHasParameters link in global::Telerik.Data.Dsl.OperationHasParameters.GetLinks(this, sourceMetaParameter))
				{
					// Passing both role ids to Delete keeps the deletion from propagating through
					// either end, so only the link goes and both the operation and the parameter
					// remain in the store.
					link.Delete(global::Telerik.Data.Dsl.OperationHasParameters.OperationDomainRoleId, global::Telerik.Data.Dsl.OperationHasParameters.ParameterDomainRoleId);
				}
				// Returning here keeps the base class from disconnecting the parameter again.
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		#pragma warning restore 219
		#endregion
		#region Private member fields
		/// <summary>
		/// Class id under which this abstract class's metadata is registered.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("b537f7b0-5f4d-48b4-9cb6-2970aecfb802");
		/// <summary>
		/// Property ids, one per domain property, each returned by the matching handler's
		/// DomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid SignatureDomainPropertyId = new global::System.Guid("8e5a57e5-76ac-4f77-b17c-1c15770b8929");
		public static readonly global::System.Guid ConcurrencyDomainPropertyId = new global::System.Guid("0f5c228b-6d2b-4115-9452-d0507eb43937");
		public static readonly global::System.Guid PartialDomainPropertyId = new global::System.Guid("f2cb52e0-39eb-4f5c-b22b-ff36429601c9");
		public static readonly global::System.Guid ReturnTypeDomainPropertyId = new global::System.Guid("2b4754c3-9e36-4131-9ef3-cb0a65df9201");
		#endregion
		#region DomainPropertyHandler metadata
		/// <summary>
		/// Singleton handler for Signature; like the three handlers below, it keeps no per-element
		/// state and reaches the private field because it is nested in OperationBase.
		/// </summary>
		internal sealed class SignaturePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, global::System.String>
		{
			private SignaturePropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.OperationBase.SignatureDomainPropertyId; }
			}
			public sealed override global::System.String GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				// A null element throws ArgumentNullException instead of returning a default.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.signaturePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = this.GetValue(element);
				// Ordinal string comparison: an equal string is skipped, while replacing an empty
				// string with null counts as a change.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.signaturePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly global::Telerik.Data.Dsl.OperationBase.SignaturePropertyHandler Instance = new global::Telerik.Data.Dsl.OperationBase.SignaturePropertyHandler();
		}
		/// <summary>
		/// Handler for Concurrency; enum values are compared by their underlying number, so only a
		/// different member triggers the hooks.
		/// </summary>
		internal sealed class ConcurrencyPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, global::Telerik.Data.Dsl.OperationConcurrency>
		{
			private ConcurrencyPropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.OperationBase.ConcurrencyDomainPropertyId; }
			}
			public sealed override global::Telerik.Data.Dsl.OperationConcurrency GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.concurrencyPropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, global::Telerik.Data.Dsl.OperationConcurrency newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::Telerik.Data.Dsl.OperationConcurrency oldValue = this.GetValue(element);
				// The same value assigned twice leaves the field and the store untouched.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.concurrencyPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly global::Telerik.Data.Dsl.OperationBase.ConcurrencyPropertyHandler Instance = new global::Telerik.Data.Dsl.OperationBase.ConcurrencyPropertyHandler();
		}
		/// <summary>
		/// Handler for Partial; on a new element, where the field is already true, setting true
		/// fires no hooks.
		/// </summary>
		internal sealed class PartialPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, global::System.Boolean>
		{
			private PartialPropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.OperationBase.PartialDomainPropertyId; }
			}
			public sealed override global::System.Boolean GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.partialPropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, global::System.Boolean newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.Boolean oldValue = this.GetValue(element);
				// Only a flip between true and false passes this test.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.partialPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly global::Telerik.Data.Dsl.OperationBase.PartialPropertyHandler Instance = new global::Telerik.Data.Dsl.OperationBase.PartialPropertyHandler();
		}
		/// <summary>
		/// Handler for ReturnType, with the same shape as the Signature handler.
		/// </summary>
		internal sealed class ReturnTypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.OperationBase, global::System.String>
		{
			private ReturnTypePropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.OperationBase.ReturnTypeDomainPropertyId; }
			}
			public sealed override global::System.String GetValue(global::Telerik.Data.Dsl.OperationBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.returnTypePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.OperationBase element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = this.GetValue(element);
				// An unchanged type string is skipped; any different text, including null, runs
				// both hooks around the write.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.returnTypePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Created once with the class and reused by every ReturnType setter.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.OperationBase.ReturnTypePropertyHandler Instance = new global::Telerik.Data.Dsl.OperationBase.ReturnTypePropertyHandler();
		}
		#endregion
	}
}
