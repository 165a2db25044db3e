using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
    #region AssociationConnectorBase
    /// <summary>
    /// Domain Class AssociationConnectorBase.
    /// </summary>
    [Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [global::System.CLSCompliant(true)]
    [Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("78b2e4c7-05df-43cf-af5e-4f8713454229")]
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationConnector.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationConnector.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    public abstract partial class AssociationConnectorBase : BinaryLinkShape
    {
        #region Constructor, domain properties
        /// <summary>
        /// A unique identifier for this class.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x78b2e4c7, 0x5df, 0x43cf, 0xaf, 0x5e, 0x4f, 0x87, 0x13, 0x45, 0x42, 0x29);
        #endregion
        
        #region ClassStyleSet override
        /// <summary>
        /// Style set, shape fields and decorators are static and built once per type, then shared
        /// by every connector instance.
        /// </summary>
        private static StyleSet classStyleSet;
        /// <summary>
        /// Class-wide pen and brush definitions to be used when rendering this shape type.
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                if (classStyleSet == null)
                {
                    classStyleSet = CreateClassStyleSet();
                }
                return classStyleSet;
            }
        }
        #endregion
        
        #region ShapeField override
        private static global::System.Collections.Generic.IList<ShapeField> shapeFields;
        /// <summary>
        /// List of custom ShapeField objects owned by this shape type.
        /// </summary>
        public override global::System.Collections.Generic.IList<ShapeField> ShapeFields
        {
            get
            {
                if (shapeFields == null)
                {
                    shapeFields = CreateShapeFields();
                }
                return shapeFields;
            }
        }
        #endregion
        
        #region Decorators override
        private static global::System.Collections.Generic.IList<Decorator> decorators;
        /// <summary>
        /// Event that notifies the class that decorators list has been created.
        /// To be used to put additional custom decorators in the list.
        /// </summary>
        public static event System.EventHandler DecoratorsInitialized;
        /// <summary>
        /// List of custom Decorator objects owned by this shape type.
        /// </summary>
        public override global::System.Collections.Generic.IList<Decorator> Decorators
        {
            get
            {
                if (decorators == null)
                {
                    decorators = CreateDecorators();
                    // Subscribers fire only on the first build of the list, so handlers must be
                    // attached before any connector first reads Decorators.
                    if (DecoratorsInitialized != null)
                    {
						DecoratorsInitialized(this, System.EventArgs.Empty);
                    }
                }
                return decorators;
            }
        }
        
        /// <summary>
        /// Find a specific Decorator by name.
        /// </summary>
        /// <param name="decoratorName">The Decorator name to find.</param>
        /// <returns>Decorator that was found.</returns>
        public static Decorator FindAssociationConnectorDecorator(string decoratorName)
        {
            // Returns null until some instance has read Decorators and built the static list.
            if (decorators == null)
            {
                return null;
            }
            return FindDecorator(decorators, decoratorName);
        }
        #endregion
        
        #region InitializeResources override
        // do any initialization after the shape is instatiated (equiv to OnCreate)
        /// <summary>
        /// Called from constructor for anything that needs to be initialized when the element is constructed.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
			// Decorators that need a host shape must be bound to each new connector instance, even
			// though the list itself is shared.
			foreach(Decorator d in this.Decorators)
			{
				if (d.RequiresHost)
				{
					d.ConfigureHostShape(this);
				}
			}
        }

        /// <summary>
        /// Initialize class styles to be used for this shape type.
        /// </summary>
        /// <param name="classStyleSet"></param>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
            base.InitializeResources(classStyleSet);

            PenSettings targetDecoratorPenSettings = new PenSettings();
            targetDecoratorPenSettings.Color = System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
            classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, targetDecoratorPenSettings);

            // The same settings object is reused, so the connection line gets the gray colour plus
            // the thin width; the decorator pen was already registered with the default width.
            targetDecoratorPenSettings.Width = 0.01f;
            classStyleSet.OverridePen(DiagramPens.ConnectionLine, targetDecoratorPenSettings);

			BrushSettings targetDecoratorFillBrushSettings = new BrushSettings();
            targetDecoratorFillBrushSettings.Color = System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
            classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, targetDecoratorFillBrushSettings);
			
            FontSettings boldFontSettings = new FontSettings();
            boldFontSettings.Style = System.Drawing.FontStyle.Bold;
            // Fonts are given in diagram units (inches); this works out to about 8 points, 8/72 of
            // an inch, matching the resource name.
            boldFontSettings.Size = 0.11111111f;
            // The multiplicity text fields below refer to this font by the same resource id, so
            // both strings must stay in step.
            classStyleSet.AddFont(new StyleSetResourceId("", "ShapeTextBold8"), DiagramFonts.ShapeText, boldFontSettings);
        }

        /// <summary>
        /// Initialize class shape fields to be used for this shape type.
        /// </summary>
        /// <param name="shapeFields"></param>
        protected override void InitializeShapeFields(global::System.Collections.Generic.IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);
        }
        
        /// <summary>
        /// Initialize class Decorators to be used for this shape type.
        /// </summary>
        /// <param name="shapeFields">ShapeFields list to add decorators to.</param>
        /// <param name="decorators">Decorators list to add decorators to.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<ShapeField> shapeFields, global::System.Collections.Generic.IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			
		   	TextField targetMultiplicityDecoratorTextField = new TextField("TargetMultiplicity");
			// The text starts empty and is filled from the association's multiplicity values.
			targetMultiplicityDecoratorTextField.DefaultText = "";
			targetMultiplicityDecoratorTextField.DefaultFocusable = true;
			targetMultiplicityDecoratorTextField.DefaultAutoSize = true;
			targetMultiplicityDecoratorTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			targetMultiplicityDecoratorTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			targetMultiplicityDecoratorTextField.DefaultAccessibleState	= System.Windows.Forms.AccessibleStates.Invisible;
			targetMultiplicityDecoratorTextField.DefaultFontId = new StyleSetResourceId("", "ShapeTextBold8");
            // Target multiplicity is drawn beneath the target end of the line and source
            // multiplicity beneath the source end.
            Decorator targetMultiplicityDecorator = new ConnectorDecorator(targetMultiplicityDecoratorTextField, ConnectorDecoratorPosition.TargetBottom, PointD.Empty);
			decorators.Add(targetMultiplicityDecorator);

			TextField sourceMultiplicityDecoratorTextField = new TextField("SourceMultiplicity");
			sourceMultiplicityDecoratorTextField.DefaultText = "";
			sourceMultiplicityDecoratorTextField.DefaultFocusable = true;
			sourceMultiplicityDecoratorTextField.DefaultAutoSize = true;
			sourceMultiplicityDecoratorTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			sourceMultiplicityDecoratorTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			sourceMultiplicityDecoratorTextField.DefaultAccessibleState	= System.Windows.Forms.AccessibleStates.Invisible;
			sourceMultiplicityDecoratorTextField.DefaultFontId = new StyleSetResourceId("", "ShapeTextBold8");
            Decorator sourceMultiplicityDecorator = new ConnectorDecorator(sourceMultiplicityDecoratorTextField, ConnectorDecoratorPosition.SourceBottom, PointD.Empty);
			decorators.Add(sourceMultiplicityDecorator);
		}
        #endregion
        
        #region Constructor
        /// <summary>
        /// AssociationConnector domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where instance will be created.</param>
        /// <param name="propertyAssignments">New element property assignments.</param>
        protected AssociationConnectorBase(Partition partition, PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
    }
    #endregion
    
    #region AssociationConnector : AssociationConnectorBase
    /// <summary>
    /// Domain Class AssociationConnector.
    /// </summary>
    [global::System.CLSCompliant(true)]
    public partial class AssociationConnector : AssociationConnectorBase
    {
        #region Constructor
        /// <summary>
        /// AssociationConnector domain class constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="propertyAssignments">New element property assignments.</param>
        public AssociationConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
        {
        }
        
        /// <summary>
        /// AssociationConnector domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="propertyAssignments">New element property assignments.</param>
        public AssociationConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
        
        #region ClassStateSet override
        /// <summary>
        /// Initialize class styles to be used for this shape type.
        /// </summary>
        /// <param name="classStyleSet"></param>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
            base.InitializeResources(classStyleSet);
						
			// Subscribing to both multiplicity properties is what causes
			// OnAssociatedPropertyChanged to be raised when they change.
			AssociateValueWith(this.Store, Association.SourceMultiplicityDomainPropertyId);
			AssociateValueWith(this.Store, Association.TargetMultiplicityDomainPropertyId);
        }
		
        /// <summary>
        /// React to property changes.
        /// </summary>
        /// <param name="e">Proprty changed event arguments.</param>
        protected override void OnAssociatedPropertyChanged(PropertyChangedEventArgs e)
        {
			if (e.PropertyName.Equals("SourceMultiplicity") || e.PropertyName.Equals("TargetMultiplicity"))
			{
				// Both watched properties are of type Multiplicity, so this cast holds for either
				// name.
				Multiplicity multiplicity =(Multiplicity)e.NewValue;
				
				// The diamond end depends on whichever multiplicity changed most recently: a
				// "many" value puts it at the From end and any other value puts it at the To end.
				switch ( multiplicity)
				{
					case Multiplicity.ZeroMany:
					case Multiplicity.OneMany:
						this.DecoratorTo = null;
						this.DecoratorFrom = LinkDecorator.DecoratorEmptyDiamond;
						break;
					default:
						this.DecoratorTo = LinkDecorator.DecoratorEmptyDiamond;
						this.DecoratorFrom = null;
						break;
				}
			}
            base.OnAssociatedPropertyChanged(e);
        }

		/// <summary>
		/// Open editor with required type.
		/// </summary>
		/// <param name="e">DiagramPointEventArgs</param>
        public override void OnDoubleClick(DiagramPointEventArgs e)
		{
			// The editor opens before the base handler runs, and the event is then marked handled
			// so no default double-click action follows.
			this.EditDialog();
        	base.OnDoubleClick(e);
			e.Handled = true;
		}
        /// <summary>
        /// React to the key down event on this link shape.
        /// Open appropriate editor for the value enum property.
        /// </summary>
        /// <param name="e">A <see cref="DiagramKeyEventArgs"/> that contains the event data.</param>
        public override void OnKeyDown(DiagramKeyEventArgs e)
        {
		    // A null argument is ignored and is not passed on to the base handler.
		    if (e != null)
		    {
		        // Return opens the editor and is consumed; every other key gets the default
		        // handling.
		        if (e.KeyData == System.Windows.Forms.Keys.Return)
		        {
                    this.EditDialog();
                    e.Handled = true;
		        }
                else
                {
                    base.OnKeyDown(e);
                }
            }
        }
		
		/// <summary>
		/// Gets editor from service.
		/// </summary>
        internal void EditDialog()
        {
            Association link = this.ModelElement as Association;
            if (link != null && link is Association)
            {
                // Without a domain model or bridge there is no service locator, so no editor
                // opens.
                if (link.Target.DomainModel != null && link.Target.DomainModel.Bridge != null)
                {
                    IDslEditorService service = link.Target.DomainModel.Bridge.DslServiceLocator.GetService<IDslEditorService>();
                    // The editor service is used without a null check, so it must be registered
                    // with the locator.
                    service.GetAssociationEditor(link);
                }
            }
        }
        #endregion
    }
    #endregion
}
