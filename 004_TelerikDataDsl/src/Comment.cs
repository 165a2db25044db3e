namespace Telerik.Data.Dsl
{
	/// <summary>
	/// ModelElement Comment
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("74820d4a-bab7-4f81-ad22-c7227861e7eb")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Comment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.CommentTypeDescriptionProvider))]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Comment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	public class Comment : DomainElement
	{
		/// <summary>
		/// Backing field read directly by the getter and by TextPropertyHandler. Assigning it
		/// anywhere else bypasses ValueChanging and ValueChanged, so undo and change notification
		/// never see the change.
		/// </summary>
		private    string textPropertyStorage = string.Empty;
		#region Constructor
		/// <summary>
		/// Creates new instance of Comment.
		/// Required by serialization.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has
		/// been created. Note that initial property values must be specified for properties on the Comment class
		/// and all base classes which do not specify a default value. These values are set before the Comment
		/// constructors are run.</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Creates new instance of Comment in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		
		/// <summary>
		/// Comment Text
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Comment/Text.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.CLSCompliant(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("60801921-2cbb-4137-bfc0-6bfcb2442c58")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.Comment/Text.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		[global::System.ComponentModel.Editor(typeof(global::System.ComponentModel.Design.MultilineStringEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Comment/Text.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public global::System.String Text
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.textPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// All writes go through the shared handler so the store can record the change
				// inside the current transaction. Writing the field here instead would skip undo
				// and rule firing.
				global::Telerik.Data.Dsl.Comment.TextPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Domain Role Accessors
		/// <summary>
		/// Gets or sets the counterpart linked element for role 'container'
		/// </summary>
		/// <value>This relationship has a PropertyDescriptor.</value>
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns null when the comment is not linked through DomainModelHasComments, or
				// when the linked element is not a DomainModel.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, DomainModelHasComments.CommentDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The model is already set up for in place link changes to roles other than the element's roles.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, DomainModelHasComments.CommentDomainRoleId, value);
			}
		}
		#endregion
		#region Private member fields
		/// <summary>
		/// Must match the DomainObjectId on the class. The store looks up this class by this id
		/// when picking a default partition and when resolving serialized elements.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("74820d4a-bab7-4f81-ad22-c7227861e7eb");
		/// <summary>
		/// Must equal the DomainObjectId on Text. TextPropertyHandler reports this id, and the
		/// store maps the change to the property through it.
		/// </summary>
		public static readonly global::System.Guid TextDomainPropertyId = new global::System.Guid("60801921-2cbb-4137-bfc0-6bfcb2442c58");
		#endregion
		#region DomainPropertyHandler metadata
		internal sealed class TextPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Comment, global::System.String>
		{
			private TextPropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.Comment.TextDomainPropertyId; }
			}
			public sealed override global::System.String GetValue(global::Telerik.Data.Dsl.Comment element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.textPropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.Comment element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = this.GetValue(element);
				// Assigning the current value again raises no change events. String comparison is
				// by value, so an equal but separate string counts as no change.
				if (newValue != oldValue)
				{
					// The changing notification must come before the field is written, and the
					// changed notification after. Listeners rely on oldValue still being in
					// storage during ValueChanging.
					this.ValueChanging(element, oldValue, newValue);
					element.textPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Single shared instance. The constructor is private, so every Text write on every
			/// Comment goes through this object.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.Comment.TextPropertyHandler Instance = new global::Telerik.Data.Dsl.Comment.TextPropertyHandler();
		}
		#endregion
	}
}
