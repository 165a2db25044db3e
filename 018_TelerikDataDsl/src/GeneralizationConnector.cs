using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
    #region GeneralizationConnector : BinaryLinkShape
    /// <summary>
    /// Domain Class GeneralizationConnector.
    /// </summary>
    [Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [global::System.CLSCompliant(true)]
    [Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("35bd02a5-0de7-4c5d-9709-8b8ab65055c4")]
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.GeneralizationConnector.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.GeneralizationConnector.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    public partial class GeneralizationConnector : BinaryLinkShape
    {
        #region Constructor, domain properties
        /// <summary>
        /// A unique identifier for this class.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x35bd02a5, 0xde7, 0x4c5d, 0x97, 0x9, 0x8b, 0x8a, 0xb6, 0x50, 0x55, 0xc4);

        #endregion
        
        #region ClassStyleSet override
        /// <summary>
        /// Styles, fields and decorators are static and built once, then shared by all
        /// generalization connectors.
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
                    // Handlers run only when the shared list is first built, so they must
                    // subscribe before first use.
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
        public static Decorator FindGeneralizationConnectorDecorator(string decoratorName)
        {
            // Returns null until the static decorator list has been built by some instance.
            if (decorators == null)
            {
                return null;
            }
            return FindDecorator(decorators, decoratorName);
        }
        #endregion
        
        #region InitializeResources override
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

            // The shared settings object carries gray colour plus a 0.01 width into the line pen,
            // while the decorator pen keeps its default width.
            targetDecoratorPenSettings.Width = 0.01f;
            classStyleSet.OverridePen(DiagramPens.ConnectionLine, targetDecoratorPenSettings);

			BrushSettings targetDecoratorFillBrushSettings = new BrushSettings();
            targetDecoratorFillBrushSettings.Color = System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
            classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, targetDecoratorFillBrushSettings);
        }
        #endregion
        
        #region Init
        /// <summary>
        /// Initialize instance settings to be used for this shape type.
        /// </summary>
        protected override void InitializeInstanceResources()
        {
            base.InitializeInstanceResources();
			// Puts a hollow arrow of 0.1 by 0.1 diagram units at the To end with nothing at the
			// From end, marking the base type in the inheritance link.
			this.SetDecorators(LinkDecorator.DecoratorHollowArrow, new SizeD(0.1, 0.1), null, new SizeD(0.1, 0.1), false);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// GeneralizationConnector domain class constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="propertyAssignments">New element property assignments.</param>
        public GeneralizationConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
        {
        }
        
        /// <summary>
        /// GeneralizationConnector domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="propertyAssignments">New element property assignments.</param>
        public GeneralizationConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
    }
    #endregion
}
