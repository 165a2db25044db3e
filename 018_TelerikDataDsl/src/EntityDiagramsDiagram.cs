/*
 * Holds the entity diagram for a Visual Studio modeling designer. It keeps the diagram fill in
 * step with the IDE theme read from the registry, decides which model elements and links get
 * shapes on this diagram, and accepts drops of schema tables (`List<MetaItem>`) and model tree
 * nodes (`DragDropLocal`). A drop adds a shape for an existing class, then shapes for its
 * inheritance, association and comment links. The static `isAddingNewShapeForExistingElement` flag
 * is raised only while shapes are being added for existing classes, so `ShouldAddShapeForElement`
 * treats elements already shown elsewhere as new. It also runs a multi-pass auto layout that
 * overrides node fixed-flags and restores them, and collapses or expands class and interface
 * shapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using Microsoft.Win32; 
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl
{
	/// <summary>Entity diagram with theme-aware painting, drag and drop and auto layout.</summary>
	[CLSCompliant(true)]
	public class EntityDiagramsDiagram : EntityDiagramsDiagramBase
	{
		#region Constants
		/// <summary>
		/// Name of the registry value that `GetThemeId` reads under the key built from
		/// `REGISTRY_KEY_CURRENT_THEME`.
		/// </summary>
		private const string PROPERTY_NAME_CURRENT_THEME = "CurrentTheme";
		/// <summary>
		/// The {0} placeholder gets the major.minor host version from `GetVisualStudioVersion`, so
		/// each IDE version reads its own key.
		/// </summary>
		private const string REGISTRY_KEY_CURRENT_THEME = @"HKEY_CURRENT_USER\Software\Microsoft\VisualStudio\{0}\General";
		/// <summary>
		/// These ids are compared with `string.Equals(string, string)`, which is ordinal and
		/// case-sensitive, so the registry value must match exactly.
		/// </summary>
		private const string THEME_LIGHT = "de3dbbcd-f642-433c-8353-8f1df4370aba";
		private const string THEME_DARK = "1ded0138-47ce-435e-84ef-9ec1f439b749";
		private const string THEME_BLUE = "a4d6a176-b948-4b29-8c66-53c97a1ed7d0";
		#endregion
		#region Fields
		/// <summary>
		/// Static, so it is shared by every diagram instance. `AddNewShapeForExistingClass` sets it
		/// and resets it in a finally block, which keeps it false outside that call.
		/// </summary>
		private static bool isAddingNewShapeForExistingElement;
		#endregion
		#region Constructor, domain-specific

		/// <summary>
		/// Constructor for EntityDiagram. This will automatically create the NestedChildShapes, RelativeChildShapes and AllChildShapes
		/// collections.
		/// </summary>
		public EntityDiagramsDiagram(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(EntityDiagramsDiagram.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor for EntityDiagram in the given partition.
		/// </summary>
		public EntityDiagramsDiagram(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		static EntityDiagramsDiagram()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Fallback source for the active diagram, used by `ShouldAddShapeForNewElement` only when
		/// the bridge reports no current diagram.
		/// </summary>
		public Func<EntityDiagramsDiagram> GetActiveDiagramAction { get; set; }
		public Action<string> SetDiagramTitleAction { get; set; }
		#endregion
		#region Constants for Default Colors
		/// <summary>
		/// `OnBeforePaint` only replaces a fill that equals one of these two defaults, so a fill
		/// color the user picked is never overwritten by a theme switch.
		/// </summary>
		readonly Color DefaultLightColor = Color.Gainsboro;
		readonly Color DefaultDarkColor = Color.FromArgb(62, 62, 65);
		#endregion
		#region Paint event handlers

		/// <summary>
		/// Runs before every paint but writes `FillColor` only when the theme and the fill
		/// disagree, so after one switch later paints change nothing. An unknown, empty or null
		/// theme id leaves the fill as it is.
		/// </summary>
		protected override void OnBeforePaint()
		{
			base.OnBeforePaint();
			string currentTheme = GetThemeId();
			// Dark theme while the fill still has the light default: switch to the dark default.
			if (string.Equals(currentTheme, THEME_DARK) && (this.FillColor == DefaultLightColor))
			{
				// Store properties can only be changed inside a transaction, and the change lasts
				// only if the transaction is committed.
				using (var transaction = Store.TransactionManager.BeginTransaction())
				{
					this.FillColor = DefaultDarkColor;
					transaction.Commit();
				}
			}
			else if ((string.Equals(currentTheme, THEME_LIGHT) || string.Equals(currentTheme, THEME_BLUE)) && this.FillColor == DefaultDarkColor)
			{
				using (var transaction = Store.TransactionManager.BeginTransaction())
				{
					this.FillColor = DefaultLightColor;
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// `Registry.GetValue` returns null when the key does not exist, and the given default (an
		/// empty string) when the key exists without the value. The result is therefore null,
		/// empty, or the stored theme id, and only the last can match a theme constant.
		/// </summary>
		string GetThemeId()
		{
			string visualStudioVersion = string.Empty;
			visualStudioVersion = GetVisualStudioVersion();

			var result = Registry.GetValue(string.Format(REGISTRY_KEY_CURRENT_THEME, visualStudioVersion), PROPERTY_NAME_CURRENT_THEME, string.Empty);
			if (result == null)
				return null;

			return result.ToString();
		}

		string GetVisualStudioVersion()
		{
			Version ver = new Version(Application.ProductVersion);
			return ver.ToString(2);
		}

		#endregion
		#region Diagram autolayout
		/// <summary>
		/// Performs diagram auto layout to layout all nested child shapes.
		/// </summary>
		public void AutoLayoutDiagram()
		{
			// Lays out only the top-level shapes of this diagram; nested children are not passed.
			AutoLayoutDiagram(this.NestedChildShapes);
		}
		#endregion
		#region Custom diagram code
		/// <summary>
		/// Links are decided by their ends. An element with no presentation yet, or any element
		/// while a shape is being added for an existing class, is shown only if this is the active
		/// diagram. Otherwise an element already presented elsewhere is accepted only if one of its
		/// shapes is on this diagram.
		/// </summary>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			ElementLink link = element as ElementLink;
			if (link != null)
			{
				return ShouldAddShapeForLink(link as ElementLink);
			}
			//if this diagram is the active diagram and any element was added -> create shape for this element, otherwise the created element would be invisible
			var presentationElements = PresentationViewsSubject.GetPresentation(element);
			if (presentationElements.Count == 0 || isAddingNewShapeForExistingElement)
			{
				return ShouldAddShapeForNewElement(element);
			}

			// The element already has shapes. Return true only when one of them belongs to this
			// diagram, so a new element shown on another diagram does not also appear here.
			foreach (var presentationElement in presentationElements)
			{
				var shapeElement = presentationElement as ShapeElement;
				if (shapeElement != null && shapeElement.Diagram == this)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Priority is the bridge's current diagram, then `GetActiveDiagramAction`, and only when
		/// both give nothing does every diagram accept the element.
		/// </summary>
		private bool ShouldAddShapeForNewElement(ModelElement element)
		{
			if (this.DomainModel.Bridge != null)
			{
				var activeDiagram = this.DomainModel.Bridge.CurrentDiagram;
				if (activeDiagram != null)
				{
					return activeDiagram == this;
				}
			}
			if (this.GetActiveDiagramAction != null)
			{
				var activeDiagram = GetActiveDiagramAction();
				if (activeDiagram != null)
				{
					return activeDiagram == this;
				}
			}
			return true;
		}

		/// <summary>
		/// A link with fewer than two linked elements is always accepted. Otherwise both ends must
		/// already have a shape on this diagram, so a connector is never created with a missing
		/// end.
		/// </summary>
		private bool ShouldAddShapeForLink(ElementLink link)
		{
			if (link.LinkedElements.Count < 2)
				return true;
			bool firstLinkedElementExistsOnDiagram = GetShapeElement(link.LinkedElements[0]) != null;
			bool secondLinkedElementExistsOnDiagram = GetShapeElement(link.LinkedElements[1]) != null;
			return firstLinkedElementExistsOnDiagram && secondLinkedElementExistsOnDiagram;
		}
		/// <summary>
		/// Returns the first presentation of the element that is a `ShapeElement` on this diagram,
		/// or null when it is shown only on other diagrams or nowhere.
		/// </summary>
		internal ShapeElement GetShapeElement(ModelElement modelElement)
		{
			var presentationElements = PresentationViewsSubject.GetPresentation(modelElement);
			foreach (var presentationElement in presentationElements)
			{
				var candidateElement = presentationElement as ShapeElement;
				if (candidateElement != null && candidateElement.Diagram == this)
				{
					return candidateElement;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches the whole partition's element directory rather than this diagram's child
		/// shapes, yielding interface shapes first, then class shapes. Each value is cast with
		/// `as`, so a model element of another type comes through as null.
		/// </summary>
		internal IEnumerable<DomainType> GetDomainClassesOnDiagram()
		{
			var presentationElements = Partition.ElementDirectory.FindElements<InterfaceShape>();
			foreach (var shape in presentationElements)
			{
				if (null != shape.ModelElement)
				{
					yield return shape.ModelElement as DomainType;
				}
			}

			var presentationLinkShapes = Partition.ElementDirectory.FindElements<ClassShape>();
			foreach (var shape in presentationLinkShapes)
			{
				if (null != shape.ModelElement)
				{
					yield return shape.ModelElement as DomainType;
				}
			}
		}

		/// <summary>
		/// Overrides OnChildConfiguring to connect connector to two shapes.
		/// </summary>
		/// <param name="child"></param>
		/// <param name="createdDuringViewFixup"></param>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			// Non-connector children go to the base implementation. Connectors skip the base and
			// are connected only when both a source and a target node are found.
			BinaryLinkShape untypedConnector = child as BinaryLinkShape;
			if (untypedConnector == null)
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
				return;
			}
			NodeShape source;
			NodeShape target;
			GetSourceAndTargetForConnector(untypedConnector, out source, out target);
			if (source != null && target != null)
			{
				untypedConnector.Connect(source, target);
			}
		}

		/// <summary>
		/// Replaces whatever is selected in the diagram's active view with the single item built
		/// from the shape, field and subfield.
		/// </summary>
		public static void UpdateSelection(Diagram diagram, ShapeElement element, ShapeField field, ListItemSubField subField)
		{
			DiagramItem item = new DiagramItem(element, field, subField);

			diagram.ActiveDiagramView.Selection.Clear();

			diagram.ActiveDiagramView.Selection.Add(item);
		}

		/// <summary>
		/// Registers a light gray, horizontally hatched brush in this diagram's style set under the
		/// id ("Diagram", "CustomStyle"), and returns that id for callers to reference.
		/// </summary>
		StyleSetResourceId AddCustomStyle()
		{
			var set = this.StyleSet;

			var brush = new BrushSettings();
			brush.HatchStyle = HatchStyle.LightHorizontal;
			brush.Color = Color.LightGray;

			var brushThemeResourceId = new StyleSetResourceId("Diagram", "CustomStyle");
			
			set.AddBrush(brushThemeResourceId, brushThemeResourceId, brush);
			return brushThemeResourceId;
		}

		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
		}
		#region Drag and Drop
		/// <summary>
		/// The base gets the first chance; if it handled the event, nothing here runs. Each known
		/// payload is validated, and a failing one sets `None` and stops. Otherwise the effect
		/// becomes `Link` when the source allows it, or stays as the base left it.
		/// </summary>
		public override void OnDragOver(DiagramDragEventArgs e)
		{
			base.OnDragOver(e);
			if (e.Handled)
				return;
			if (this.DomainModel == null)
				return;
			if (e.Data.GetDataPresent(typeof(List<MetaItem>)))
			{
				List<MetaItem> items = e.Data.GetData(typeof(List<MetaItem>)) as List<MetaItem>;
				// Schema items are checked against the bridge's metadata container, and at least
				// one must be droppable for the drag to be accepted.
				bool isValid = AreItemsValidForDrop(items, this.DomainModel.Bridge.MetaModel, this);
				if (isValid == false)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
			}
			
			if (e.Data.GetDataPresent(typeof(Telerik.OpenAccess.Util.DragDropLocal)))
			{
				Telerik.OpenAccess.Util.DragDropLocal dndInfo = (Telerik.OpenAccess.Util.DragDropLocal)e.Data.GetData(typeof(Telerik.OpenAccess.Util.DragDropLocal));
				List<Telerik.OpenAccess.Util.IModelTreeNode> items = dndInfo.GetObject() as List<Telerik.OpenAccess.Util.IModelTreeNode>;
				bool isValid = this.AreItemsValidForDrop(items);
				if (isValid == false)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
			}

			// The bitwise test checks that `Link` is among the effects the drag source permits.
			const DragDropEffects linkEffect = DragDropEffects.Link;
			if ((linkEffect == (e.AllowedEffect & linkEffect)))
			{
				e.Effect = DragDropEffects.Link;
			}
		}

		/// <summary>
		/// Null or empty input gives false. One valid node is enough, and the drop handler later
		/// filters nodes individually.
		/// </summary>
		private bool AreItemsValidForDrop(List<Telerik.OpenAccess.Util.IModelTreeNode> items)
		{
			if (items == null)
				return false;
			foreach (var item in items)
			{
				bool isValid = this.IsDomainItemValidForDrop(item);
				if (isValid)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only domain classes or interfaces qualify, and only when they have no shape on this
		/// diagram yet. A class already shown here gives false, so it cannot be dropped twice.
		/// </summary>
		private bool IsDomainItemValidForDrop(Telerik.OpenAccess.Util.IModelTreeNode element)
		{
			DomainType metaItem = element.Item as DomainClass;
			metaItem = metaItem ?? element.Item as Interface;
			if (metaItem == null)
				return false;
			var presentationElement = this.GetShapeElement(metaItem);
			if (presentationElement == null)
			{
				return true;
			}
			return false;
		}

		internal static bool AreItemsValidForDrop(List<MetaItem> items, MetadataContainer container, EntityDiagramsDiagram diagram)
		{
			if (items == null)
				return false;
			foreach (var item in items)
			{
				bool isValid = IsItemValidForDrop(item, container, diagram);
				if (isValid)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// An unmapped item qualifies only if it is a table that is not a join table. A mapped item
		/// qualifies only when a diagram is given, its persistent type and domain class both
		/// resolve, and that class has no shape on the diagram. A mapped item with a null diagram
		/// is therefore always rejected.
		/// </summary>
		internal static bool IsItemValidForDrop(MetaItem item, MetadataContainer container, EntityDiagramsDiagram diagram)
		{
			if (MetadataWorker.IsMapped(item, container) == false)
			{
				Telerik.OpenAccess.Metadata.Relational.MetaTable table = item as Telerik.OpenAccess.Metadata.Relational.MetaTable;
				if (table != null && table.IsJoinTable == false)
					return true;
			}
			else
			{
				if (diagram != null)
				{
					var mpt = MetadataWorker.FindMetaPersistentTypeForTable(container, item as Telerik.OpenAccess.Metadata.Relational.MetaTable);
					if (mpt != null)
					{
						var domainClass = DslBridge.GetClassForPersistentType(mpt, diagram.DomainModel);
						if (domainClass != null)
						{
							var shape = diagram.GetShapeElement(domainClass);
							if (shape == null)
								return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The schema payload is tried first, then the model tree payload, and anything else falls
		/// back to the base handler.
		/// </summary>
		public override void OnDragDrop(DiagramDragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(List<MetaItem>)))
			{
				List<MetaItem> items = (List<MetaItem>)e.Data.GetData(typeof(List<MetaItem>));
				ProcessItemsFromSchemaExplorer(items, this.DomainModel, this);
			}
			else if (e.Data.GetDataPresent(typeof(Telerik.OpenAccess.Util.DragDropLocal)))
			{
				Telerik.OpenAccess.Util.DragDropLocal dndInfo = (Telerik.OpenAccess.Util.DragDropLocal)e.Data.GetData(typeof(Telerik.OpenAccess.Util.DragDropLocal));
				List<Telerik.OpenAccess.Util.IModelTreeNode> items = dndInfo.GetObject() as List<Telerik.OpenAccess.Util.IModelTreeNode>;
				if (items != null)
				{
					ProcessItemsFromObjectExplorer(items);
					// Runs after the shapes are added, so the schema explorer shows the updated
					// state.
					this.DomainModel.Bridge.RefreshSchemaExplorer();
				}
			}
			else
			{
				base.OnDragDrop(e);
			}
		}

		/// <summary>
		/// All accepted nodes are added inside one transaction and committed together. Each node is
		/// checked again with `IsDomainItemValidForDrop` because the drag-over check needed only
		/// one valid node.
		/// </summary>
		void ProcessItemsFromObjectExplorer(List<Telerik.OpenAccess.Util.IModelTreeNode> items)
		{
			using (Transaction t = this.DomainModel.Store.TransactionManager.BeginTransaction())
			{
				foreach (var item in items)
				{
					if (IsDomainItemValidForDrop(item))
					{
						var domainElement = item.Item as DomainElement;
						AddNewShapeForExistingClass(this.DomainModel, domainElement);
					}
				}
				t.Commit();
			}
		}

		/// <summary>
		/// Each item is checked again first. An unmapped table gets a new persistent type in its
		/// own transaction and then skips the explicit shape step. A mapped table is resolved to
		/// its domain class, and a shape is added for it when a diagram is given.
		/// </summary>
		internal static void ProcessItemsFromSchemaExplorer(List<MetaItem> items, DomainModel domainModel, EntityDiagramsDiagram diagram)
		{
			if (domainModel == null || items == null)
				return;
			foreach (var item in items)
			{
				if (IsItemValidForDrop(item, domainModel.OpenAccessMetadata, diagram) == false)
					continue;
				if (MetadataWorker.IsMapped(item, domainModel.OpenAccessMetadata) == false)
				{
					using (Transaction t = domainModel.Store.TransactionManager.BeginTransaction())
					{
						// Key generator member validation is switched off only while the new
						// persistent type is created, and switched back on after the commit.
						domainModel.Bridge.SkipKeyGeneratorMemberValidation = true;
						DslBridge.AddNewPersistentTypeForTable(item as Telerik.OpenAccess.Metadata.Relational.MetaTable, domainModel);
						t.Commit();
						domainModel.Bridge.SkipKeyGeneratorMemberValidation = false;
						continue;
					}
				}
				if (diagram != null)
				{
					var mpt = MetadataWorker.FindMetaPersistentTypeForTable(domainModel.OpenAccessMetadata, item as Telerik.OpenAccess.Metadata.Relational.MetaTable);
					var domainClass = DslBridge.GetClassForPersistentType(mpt, domainModel);
					diagram.AddNewShapeForExistingClass(domainModel, domainClass);
				}
			}
		}

		/// <summary>
		/// The shared flag makes `ShouldAddShapeForElement` accept the element even though it may
		/// already be presented on other diagrams. The element is fixed up before its links because
		/// `ShouldAddShapeForLink` needs both ends to have shapes. The finally block clears the
		/// flag even if the fixup throws.
		/// </summary>
		internal void AddNewShapeForExistingClass(DomainModel domainModel, DomainElement domainElement)
		{
			if (domainModel == null || domainElement == null)
				return;
			try
			{
				isAddingNewShapeForExistingElement = true;
				using (Transaction t = domainModel.Store.TransactionManager.BeginTransaction())
				{
					Diagram.FixUpDiagram(domainModel, domainElement);

					FixUpInheritanceLinks(domainModel, domainElement as DomainType);
					FixUpAssociationLinks(domainModel, domainElement as DomainClass);
					FixUpCommentLinks(domainModel, domainElement);

					t.Commit();
				}
			}
			finally
			{
				isAddingNewShapeForExistingElement = false;
			}
		}

		/// <summary>
		/// Collects associations where the class is the source and where it is the target, so
		/// connectors appear for both directions.
		/// </summary>
		private static void FixUpAssociationLinks(DomainModel domainModel, DomainClass domainClass)
		{
			if (domainModel == null || domainClass == null)
				return;
			List<Association> associations = new List<Association>();
			associations.AddRange(Association.GetLinksToSources(domainClass));
			associations.AddRange(Association.GetLinksToTargets(domainClass));
			foreach (var association in associations)
			{
				Diagram.FixUpDiagram(domainModel, association);
			}
		}

		/// <summary>
		/// Collects the link to the base type, the links to inheritors, and the implementation
		/// links: a class gets the interfaces it implements, an interface gets its implementors.
		/// </summary>
		private static void FixUpInheritanceLinks(DomainModel domainModel, DomainType domainType)
		{
			if (domainModel == null || domainType == null)
				return;
			List<ElementLink> links = new List<ElementLink>();
			var linkToBaseType = Inheritance.GetLinkToBaseType(domainType);
			if (linkToBaseType != null)
			{
				links.Add(linkToBaseType);
			}
			links.AddRange(Inheritance.GetLinksToInheritors(domainType)); // this is needed if base type from other persistence unit
			if (domainType is DomainClass)
			{
				links.AddRange(Implementation.GetLinksToImplements(domainType as DomainClass));
			}
			else if (domainType is Interface)
			{
				links.AddRange(Implementation.GetLinksToImplementors(domainType as Interface));
			}
			foreach (var link in links)
			{
				Diagram.FixUpDiagram(domainModel, link);
			}
		}

		/// <summary>
		/// For a class or interface, collects the links from its comments. For a comment, collects
		/// its links to a class and to an interface, whichever exist.
		/// </summary>
		private static void FixUpCommentLinks(DomainModel domainModel, DomainElement domainElement)
		{
			if (domainModel == null || domainElement == null)
				return;
			List<ElementLink> links = new List<ElementLink>();
			if (domainElement is DomainClass)
			{
				links.AddRange(CommentReferencesMetaClasses.GetLinksToComments(domainElement as DomainClass));
			}
			else if (domainElement is Interface)
			{
				links.AddRange(CommentReferencesInterfaces.GetLinksToComments(domainElement as Interface));
			}
			if (domainElement is Comment)
			{
				var comment = domainElement as Comment;
				ElementLink linkToDomainClass = CommentReferencesMetaClasses.GetLinkToDomainClass(comment);
				if (linkToDomainClass != null)
				{
					links.Add(linkToDomainClass);
				}
				linkToDomainClass = CommentReferencesInterfaces.GetLinkToInterface(comment);
				if (linkToDomainClass != null)
				{
					links.Add(linkToDomainClass);
				}
			}
			foreach (var link in links)
			{
				Diagram.FixUpDiagram(domainModel, link);
			}
		}
		#endregion
		/// <summary>
		/// `this.Diagram` is this diagram itself, so this is its model element cast with `as`, and
		/// null when that element is not a `DomainModel`.
		/// </summary>
		public DomainModel DomainModel
		{
			get
			{
				return this.Diagram.ModelElement as DomainModel;
			}
		}
		#endregion

		#region Element types
		/// <summary>
		/// Maps the three known domain class ids to their types; any other id gives null.
		/// </summary>
		private Type GetElementType(Guid domainClassId)
		{
			if (domainClassId == Property.DomainClassId)
				return typeof(Property);
			if (domainClassId == Interface.DomainClassId)
				return typeof(Interface);
			if (domainClassId == DomainClass.DomainClassId)
				return typeof(DomainClass);
			return null;
		}

		#endregion

		#region Auto-Layout


		/// <summary>
		/// Lays out the given shapes in several passes: first the classes with a base type
		/// and the interfaces, then the remaining shapes, then the connectors, and finally
		/// reroutes the links.
		/// </summary>
		/// <param name="shapes">The shapes to layout.</param>
		public void AutoLayoutDiagram(IList shapes)
		{
			// The wait cursor is shown for the whole layout and restored when the helper is
			// disposed.
			using (new WaitingHelper()) // Perform layout might take a while for some DSLs so make sure to use waiting cursor
			{
				#region Group the shapes into classes
				// Classes with a base type and every interface that has a model element form the
				// first group. Generalization, association and implementation connectors form the
				// connector group. Everything else, such as classes without a base type, goes to
				// `otherShapes`.
				List<ShapeElement>
					connectorsToLayout = new List<ShapeElement>(),
					nodeShapesWithBaseType = new List<ShapeElement>(),
					otherShapes = new List<ShapeElement>();

				foreach (ShapeElement nextElement in shapes)
				{
					ClassShape classShape = nextElement as ClassShape;
					if (classShape != null && classShape.TypedModelElement != null && classShape.TypedModelElement.BaseType != null)
					{
						nodeShapesWithBaseType.Add(nextElement);
					}
					else
					{
						InterfaceShape interfaceShape = nextElement as InterfaceShape;
						if (interfaceShape != null && interfaceShape.TypedModelElement != null)
						{
							nodeShapesWithBaseType.Add(nextElement);
						}
						else if (nextElement is GeneralizationConnector || nextElement is AssociationConnector || nextElement is ImplementationConnector)
						{
							connectorsToLayout.Add(nextElement);
						}
						else
						{
							otherShapes.Add(nextElement);
						}
					}
				}
				#endregion

				// All layout passes share one named transaction, so they are committed together at
				// the end.
				using (Transaction t = this.Store.TransactionManager.BeginTransaction("Layout Diagram Transaction"))
				{
					#region Layout the classes

					// Do the layout
					using (new DiagramAutoLayoutSaveState(nodeShapesWithBaseType, (VGNodeFixedStates)9))
					{
						AutoLayoutShapeElements(shapes, (VGRoutingStyle)0, (PlacementValueStyle)2, false);
					}
					#endregion

					#region LAYOUT INTERFACES AndAnAssociations

					// Do the layout
					using (new DiagramAutoLayoutSaveState(otherShapes, (VGNodeFixedStates)1))
					{
						// Second pass: all shapes again, now with `otherShapes` overridden and
						// different routing and placement values.
						AutoLayoutShapeElements(shapes, (VGRoutingStyle)3, (PlacementValueStyle)3, false);
					}
					#endregion

					#region Layout the underlying base type lines
					// Do the layout
					using (new DiagramAutoLayoutSaveState(shapes, (VGNodeFixedStates)1))
					{
						// Third pass: every node's flags are overridden while only the connectors
						// are laid out.
						AutoLayoutShapeElements(connectorsToLayout, (VGRoutingStyle)1, (PlacementValueStyle)0, false);
					}
					#endregion

					#region LAYOUT THE ASSOCIATIONS
					// do not route the diagram because the autolayout routed it.
					// just do some final adjustement re our links
					Reroute();
					#endregion

					t.Commit();
				}
			}			
		}


		#region WaitingHelper
		/// <summary>
		/// The field initializer captures the current cursor before the constructor sets the wait
		/// cursor, and `Dispose` puts back the captured one, so nested helpers restore in reverse
		/// order.
		/// </summary>
		internal sealed class WaitingHelper : IDisposable
		{
			private Cursor previousCursor = Cursor.Current;

			/// <summary>
			/// Shows the wait cursor until the object is disposed.
			/// </summary>
			public WaitingHelper()
			{
				Cursor.Current = Cursors.WaitCursor;
			}

			public void Dispose()
			{
				Cursor.Current = previousCursor;
			}
		}
		#endregion

		#region DiagramAutoLayoutSaveState
		/// <summary>
		/// This class is used to save and restore info about the 
		/// diagram before and after a layout operation. Use this class 
		/// when layout operations have to be different from their default state.
		/// This way we can restore layout properties after an operation that 
		/// temporarily alters properties.
		/// </summary>
		private sealed class DiagramAutoLayoutSaveState : IDisposable
		{
			/// <summary>
			/// `savedFlags[i]` belongs to `elements[i]`. The list must keep the same order and
			/// count between `Save` and `Restore`, or flags go back to the wrong shapes. Entries
			/// that are not `NodeShape`s keep an unused default slot.
			/// </summary>
			IList elements;
			VGNodeFixedStates[] savedFlags;

			/// <summary>
			/// Constructs a state object an saves the list of the elements.
			/// </summary>
			/// <param name="elements">The elements to perform auto layout.</param>
			public DiagramAutoLayoutSaveState(IList elements)
			{
				this.elements = elements;
				Save();
			}

			/// <summary>
			/// Constructs a state object an saves the list of the elements and sets their flags.
			/// </summary>
			/// <param name="elements">The elements to perform auto layout.</param>
			/// <param name="flags">The value to set the VGNodeFixedStates of each element.</param>
			public DiagramAutoLayoutSaveState(IList elements, VGNodeFixedStates flags)
				: this(elements)
			{
				this.SetFlags(flags);
			}


			#region IDisposable Members.

			/// <summary>
			/// Used to by the using statement to restore the elements after temporarily
			/// changing some layout properties.
			/// </summary>
			public void Dispose()
			{
				this.Restore();
			}

			#endregion

			#region Private methods

			/// <summary>
			/// Restores the layout state of all elements.
			/// </summary>
			private void Restore()
			{
				// Only `NodeShape` entries have fixed flags; connectors in the list are skipped
				// both here and in `Save`.
				for (int i = 0; i < this.elements.Count; i++)
				{
					NodeShape nodeShape = this.elements[i] as NodeShape;
					if (null != nodeShape)
					{
						nodeShape.LayoutObjectFixedFlags = this.savedFlags[i];
					}
				}
			}

			/// <summary>
			/// Saves the layout state of all elements in the element list in the state
			/// object.
			/// </summary>
			private void Save()
			{
				// The array has one slot per element, including non-node entries, so indexes stay
				// aligned with the list.
				this.savedFlags = new VGNodeFixedStates[this.elements.Count];

				for (int i = 0; i < this.elements.Count; i++)
				{
					NodeShape nodeShape = this.elements[i] as NodeShape;
					if (null != nodeShape)
					{
						this.savedFlags[i] = nodeShape.LayoutObjectFixedFlags;
					}
				}
			}


			/// <summary>
			/// Sets flags related to node positions and sizes.  
			/// Use these flags to change the way the
			/// Layout works.
			/// </summary>
			/// <param name="flags">VGNodeFixedStates value</param>
			public void SetFlags(VGNodeFixedStates flags)
			{
				// Skips entries that are not `NodeShape`s, so passing a list with only connectors
				// changes nothing.
				for (int i = 0; i < this.elements.Count; i++)
				{
					NodeShape nodeShape = this.elements[i] as NodeShape;
					if (null != nodeShape)
					{
						nodeShape.LayoutObjectFixedFlags = flags;
					}
				}
			}
			#endregion
		}
		#endregion
		#endregion

		#region Collapse and Expand Shapes

		/// <summary>
		/// Collapse all shapes to only show their title.
		/// </summary>
		public void CollapseAllShapes()
		{
			SetEntityShapesExpanded(this.NestedChildShapes, false);
		}

		/// <summary>
		/// Expand all shapes to show all their compartments.
		/// </summary>
		public void ExpandAllShapes()
		{
			SetEntityShapesExpanded(this.NestedChildShapes, true);
		}

		/// <summary>
		/// Will set the IsExpanded boolean value of each Entity shape to the given value.
		/// </summary>
		/// <param name="shapeElements">The list of shapeElements to set the IsExpanded boolean.</param>
		/// <param name="isExpanded">The value to set the IsExpanded boolean to.</param>
		private void SetEntityShapesExpanded(IList<ShapeElement> shapeElements, bool isExpanded)
		{
			// The transaction is committed only if at least one shape changed. Otherwise it is
			// disposed uncommitted and no change is recorded.
			bool anyChanged = false;
			using (Transaction transaction = this.Store.TransactionManager.BeginTransaction())
			{
				foreach (var shapeElement in shapeElements)
				{
					// Tries `ClassShape` first, then `InterfaceShape`; both are handled through
					// their common `CompartmentShape` base, and any other shape is ignored.
					CompartmentShape entityShape = shapeElement as ClassShape;
					if(entityShape == null)
					{
						entityShape = shapeElement as InterfaceShape;
					}
					if (entityShape != null)
					{
						if (isExpanded != entityShape.IsExpanded)
						{
							entityShape.IsExpanded = isExpanded;
							anyChanged = true;
						}
					}
				}
				if (anyChanged)
				{
					transaction.Commit();
				}
			}
		}
		#endregion

		#region Copy/Paste, Cut methods

		/// <summary>
		/// Reads the drag payload of type `T` and creates a persistent type for it when it is a
		/// `MetaTable`. Other payload types reach the bridge as null.
		/// </summary>
		private void AddTableOrViewToDiagram<T>(DiagramDragEventArgs e)
		{
			T tableOrView = (T)e.Data.GetData(typeof(T));
			DslBridge.AddNewPersistentTypeForTable(tableOrView as Telerik.OpenAccess.Metadata.Relational.MetaTable, this.Diagram.ModelElement as DomainModel);
		}
		#endregion

		#region Background field
		/// <summary>
		/// An `ImageField` subclass that adds only constructors passing the name and optional image
		/// to the base.
		/// </summary>
		class BackgroundField : ImageField
		{
			public BackgroundField(string fieldName)
				: base(fieldName)
			{
			}
			public BackgroundField(string fieldName, Image image)
				: base(fieldName, image)
			{
			}
		}
		#endregion
	}
}
