// Stand-in for the VS DSL modeling framework, diagram part: shapes, connectors, diagrams,
// compartments, decorators, fields and style sets as plain values without any rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public struct PointD
	{
		public static readonly PointD Empty = new PointD(0, 0);
		public PointD(double x, double y) : this() { this.X = x; this.Y = y; }
		public double X { get; set; }
		public double Y { get; set; }
		public static PointF ToPointF(PointD p) { return new PointF((float)p.X, (float)p.Y); }
		public static PointD operator +(PointD a, SizeD b) { return new PointD(a.X + b.Width, a.Y + b.Height); }
		public static bool operator ==(PointD a, PointD b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(PointD a, PointD b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is PointD && (PointD)obj == this; }
		public override int GetHashCode() { return this.X.GetHashCode() ^ this.Y.GetHashCode(); }
	}

	public struct SizeD
	{
		public static readonly SizeD Empty = new SizeD(0, 0);
		public SizeD(double width, double height) : this() { this.Width = width; this.Height = height; }
		public double Width { get; set; }
		public double Height { get; set; }
	}

	public struct RectangleD
	{
		public static readonly RectangleD Empty = new RectangleD(0, 0, 0, 0);
		public RectangleD(double x, double y, double width, double height) : this() { this.X = x; this.Y = y; this.Width = width; this.Height = height; }
		public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height) { }
		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public double Left { get { return this.X; } }
		public double Top { get { return this.Y; } }
		public double Right { get { return this.X + this.Width; } }
		public double Bottom { get { return this.Y + this.Height; } }
		public PointD Location { get { return new PointD(this.X, this.Y); } set { this.X = value.X; this.Y = value.Y; } }
		public SizeD Size { get { return new SizeD(this.Width, this.Height); } set { this.Width = value.Width; this.Height = value.Height; } }
		public PointD Center { get { return new PointD(this.X + this.Width / 2, this.Y + this.Height / 2); } }
		public bool IsEmpty { get { return this.Width == 0 && this.Height == 0; } }
		public bool Contains(PointD p) { return p.X >= this.Left && p.X <= this.Right && p.Y >= this.Top && p.Y <= this.Bottom; }
		public void Offset(double x, double y) { this.X += x; this.Y += y; }
		public void Offset(PointD p) { this.Offset(p.X, p.Y); }
		public static RectangleD Union(RectangleD a, RectangleD b)
		{
			if (a.IsEmpty) return b;
			if (b.IsEmpty) return a;
			double l = Math.Min(a.Left, b.Left), t = Math.Min(a.Top, b.Top);
			return new RectangleD(l, t, Math.Max(a.Right, b.Right) - l, Math.Max(a.Bottom, b.Bottom) - t);
		}
	}

	[Flags]
	public enum BrushSettingsFlags { None = 0, Color = 1, HatchStyle = 2, All = 3 }
	[Flags]
	public enum PenSettingsFlags { None = 0, Color = 1, Width = 2, DashStyle = 4, All = 7 }
	public enum BoundsFixupState { ViewFixup, Interactive, NewShape, InitialFixup }
	public enum ShapeDecoratorPosition { InnerTopLeft, InnerTopCenter, InnerTopRight, InnerMiddleLeft, Center, InnerMiddleRight, InnerBottomLeft, InnerBottomCenter, InnerBottomRight, OuterTopLeft, OuterTopCenter, OuterTopRight, OuterMiddleLeft, OuterMiddleRight, OuterBottomLeft, OuterBottomCenter, OuterBottomRight }
	public enum ConnectorDecoratorPosition { SourceTop, SourceBottom, CenterTop, CenterBottom, TargetTop, TargetBottom }

	public class StyleSetResourceId
	{
		public StyleSetResourceId(string nameSpace, string name) { this.Namespace = nameSpace; this.Name = name; }
		public string Namespace { get; private set; }
		public string Name { get; private set; }
		public override string ToString() { return this.Namespace + "." + this.Name; }
	}

	public static class DiagramBrushes
	{
		public static readonly StyleSetResourceId ShapeBackground = new StyleSetResourceId(string.Empty, "ShapeBackground");
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
		public static readonly StyleSetResourceId DiagramText = new StyleSetResourceId(string.Empty, "DiagramText");
		public static readonly StyleSetResourceId DiagramBackground = new StyleSetResourceId(string.Empty, "DiagramBackground");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
		public static readonly StyleSetResourceId Selection = new StyleSetResourceId(string.Empty, "Selection");
	}

	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ShapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId(string.Empty, "ConnectionLine");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
	}

	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	public class BrushSettings
	{
		private BrushSettingsFlags set;
		private Color color;
		private System.Drawing.Drawing2D.HatchStyle hatchStyle;
		public Color Color { get { return this.color; } set { this.color = value; this.set |= BrushSettingsFlags.Color; } }
		public System.Drawing.Drawing2D.HatchStyle HatchStyle { get { return this.hatchStyle; } set { this.hatchStyle = value; this.set |= BrushSettingsFlags.HatchStyle; } }
		public bool IsOverridden(BrushSettingsFlags flags) { return (this.set & flags) == flags; }
	}

	public class PenSettings
	{
		private PenSettingsFlags set;
		private Color color;
		private float width;
		private System.Drawing.Drawing2D.DashStyle dashStyle;
		public Color Color { get { return this.color; } set { this.color = value; this.set |= PenSettingsFlags.Color; } }
		public float Width { get { return this.width; } set { this.width = value; this.set |= PenSettingsFlags.Width; } }
		public System.Drawing.Drawing2D.DashStyle DashStyle { get { return this.dashStyle; } set { this.dashStyle = value; this.set |= PenSettingsFlags.DashStyle; } }
		public bool IsOverridden(PenSettingsFlags flags) { return (this.set & flags) == flags; }
	}

	public class FontSettings
	{
		public string Name { get; set; }
		public float Size { get; set; }
		public FontStyle Style { get; set; }
		public bool Bold { get { return (this.Style & FontStyle.Bold) != 0; } set { this.Style = value ? this.Style | FontStyle.Bold : this.Style & ~FontStyle.Bold; } }
	}

	/// <summary>The brushes, pens and fonts that a shape overrides, by resource id.</summary>
	public class StyleSet
	{
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		public StyleSet() { }
		public StyleSet(StyleSet parent)
		{
			if (parent != null)
			{
				foreach (var kv in parent.brushes) this.brushes[kv.Key] = kv.Value;
				foreach (var kv in parent.pens) this.pens[kv.Key] = kv.Value;
				foreach (var kv in parent.fonts) this.fonts[kv.Key] = kv.Value;
			}
		}

		public void OverrideBrush(StyleSetResourceId id, BrushSettings settings) { this.brushes[id] = settings; }
		public void OverridePen(StyleSetResourceId id, PenSettings settings) { this.pens[id] = settings; }
		/// <summary>
		/// The base id is ignored here, in AddBrush and in AddFont, so the entry is only the given
		/// settings. In the modeling framework, an added brush or font starts from the one under
		/// the base id, and the settings change only what they set.
		/// </summary>
		public void AddBrush(StyleSetResourceId id, StyleSetResourceId baseId, BrushSettings settings) { this.brushes[id] = settings; }
		public void AddFont(StyleSetResourceId id, StyleSetResourceId baseId, FontSettings settings) { this.fonts[id] = settings; }
		public void ClearBrushOverride(StyleSetResourceId id) { this.brushes.Remove(id); }
		public BrushSettings GetOverriddenBrushSettings(StyleSetResourceId id) { BrushSettings s; return this.brushes.TryGetValue(id, out s) ? s : null; }
		public PenSettings GetOverriddenPenSettings(StyleSetResourceId id) { PenSettings s; return this.pens.TryGetValue(id, out s) ? s : null; }
		/// <summary>
		/// Each call makes a new SolidBrush from the override's colour, or black when the id has
		/// none, and the hatch style is dropped. The framework's style set instead gives the brush
		/// it holds for that id, built with all of its settings.
		/// </summary>
		public Brush GetBrush(StyleSetResourceId id) { BrushSettings s = this.GetOverriddenBrushSettings(id); return new SolidBrush(s == null ? Color.Black : s.Color); }
	}

	public class ShapeGeometry
	{
	}

	public static class ShapeGeometries
	{
		public static readonly ShapeGeometry Rectangle = new ShapeGeometry();
		public static readonly ShapeGeometry RoundedRectangle = new ShapeGeometry();
	}

	/// <summary>
	/// Every anchor setter and Clear does nothing here, and the minimum sizes are only stored, so
	/// fields get no position. In the framework, these anchors place a shape field relative to the
	/// shape's edges or to other fields.
	/// </summary>
	public class AnchoringBehavior
	{
		public enum Edge { Left, Top, Right, Bottom }
		public void SetLeftAnchor(ShapeField field, Edge edge, double offset) { }
		public void SetRightAnchor(ShapeField field, Edge edge, double offset) { }
		public void SetTopAnchor(ShapeField field, Edge edge, double offset) { }
		public void SetBottomAnchor(ShapeField field, Edge edge, double offset) { }
		public void SetLeftAnchor(Edge edge, double offset) { }
		public void SetRightAnchor(Edge edge, double offset) { }
		public void SetTopAnchor(Edge edge, double offset) { }
		public void SetBottomAnchor(Edge edge, double offset) { }
		public double MinimumHeightInLines { get; set; }
		public double MinimumWidthInCharacters { get; set; }
		public void SetLeftAnchor(double offset) { }
		public void SetRightAnchor(double offset) { }
		public void SetTopAnchor(double offset) { }
		public void SetBottomAnchor(double offset) { }
		public void Clear() { }
	}

	public abstract class ShapeField
	{
		protected ShapeField(string fieldName)
		{
			this.Name = fieldName;
			this.AnchoringBehavior = new AnchoringBehavior();
		}

		public string Name { get; private set; }
		public AnchoringBehavior AnchoringBehavior { get; private set; }
		public bool DefaultFocusable { get; set; }
		public bool DefaultSelectable { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public virtual object GetValue(ShapeElement parentShape) { return null; }
		public virtual void SetValue(ShapeElement parentShape, object value) { }
	}

	public class TextField : ShapeField
	{
		public TextField(string fieldName) : base(fieldName) { }
		public string DefaultText { get; set; }
		public bool DefaultAutoSize { get; set; }
		public bool DefaultMultipleLine { get; set; }
		public StyleSetResourceId DefaultFontId { get; set; }
		/// <summary>
		/// This always gives the default text here, never a domain property's value. In the
		/// framework, a text field associated with a property shows that property's value.
		/// </summary>
		public override object GetValue(ShapeElement parentShape) { return this.DefaultText; }
	}

	public class ImageField : ShapeField
	{
		public ImageField(string fieldName) : base(fieldName) { }
		public ImageField(string fieldName, Image image) : base(fieldName) { this.DefaultImage = image; }
		public Image DefaultImage { get; set; }
		public override object GetValue(ShapeElement parentShape) { return this.DefaultImage; }
	}

	public class ToggleButtonField : ShapeField
	{
		public ToggleButtonField(string fieldName) : base(fieldName) { }
	}

	public class ChevronButtonField : ToggleButtonField
	{
		public ChevronButtonField(string fieldName) : base(fieldName) { }
	}

	public class ListItemSubField
	{
		public ListItemSubField() { }
		public ListItemSubField(int row) { this.Row = row; }
		public int Row { get; set; }
	}

	public class AssociatedPropertyInfo
	{
		public AssociatedPropertyInfo(Guid propertyId) { }
	}

	public abstract class Decorator
	{
		protected Decorator(ShapeField field) { this.Field = field; }
		public ShapeField Field { get; private set; }

		/// <summary>Shows the value of a domain property in this decorator's field.</summary>
		public void AssociateValueWith(Store store, Guid domainPropertyId) { }
		/// <summary>
		/// Both overloads, and UpdateDecoratorHostShapes, have empty bodies here, so no field ever
		/// shows or edits a property value. In the framework, an associated decorator shows the
		/// element's property in its field.
		/// </summary>
		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo) { }
		public void UpdateDecoratorHostShapes(ModelElement element, Guid domainClassId) { }
		public virtual bool RequiresHost { get { return false; } }
		public virtual void ConfigureHostShape(ShapeElement parentShape) { }
		public virtual ShapeElement GetHostShape(ShapeElement parentShape) { return null; }
		public virtual void RepositionHostShape(ShapeElement hostShape) { }
	}

	public class ShapeDecorator : Decorator
	{
		/// <summary>
		/// The position and offset are dropped here, and the same happens in ConnectorDecorator, so
		/// decorators have no place on their shape or connector. The framework lays the field out
		/// at that position plus the offset.
		/// </summary>
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset) : base(field) { }
	}

	public class ExpandCollapseDecorator : ShapeDecorator
	{
		public ExpandCollapseDecorator(Store store, ToggleButtonField field, ShapeDecoratorPosition position, PointD offset) : base(field, position, offset) { }
	}

	public class ConnectorDecorator : Decorator
	{
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset) : base(field) { }
	}

	public class LinkDecorator
	{
		public static readonly LinkDecorator DecoratorHollowArrow = new LinkDecorator();
		public static readonly LinkDecorator DecoratorEmptyDiamond = new LinkDecorator();
	}

	public class DiagramItem
	{
		public DiagramItem(ShapeElement shape) { this.Shape = shape; }
		public RectangleD AbsoluteBoundingBox { get { return this.Shape == null ? RectangleD.Empty : this.Shape.AbsoluteBoundingBox; } }
		public override bool Equals(object obj) { DiagramItem o = obj as DiagramItem; return o != null && o.Shape == this.Shape && o.Field == this.Field; }
		public override int GetHashCode() { return this.Shape == null ? 0 : this.Shape.GetHashCode(); }
		public DiagramItem(ShapeElement shape, ShapeField field) { this.Shape = shape; this.Field = field; }
		public DiagramItem(ShapeElement shape, ShapeField field, ListItemSubField subField) { this.Shape = shape; this.Field = field; this.SubField = subField; }
		public ShapeElement Shape { get; private set; }
		public ShapeField Field { get; private set; }
		public ListItemSubField SubField { get; private set; }
		public ModelElement RepresentedElement
		{
			get
			{
				ElementListCompartment c = this.Shape as ElementListCompartment;
				if (c != null && this.SubField != null && this.SubField.Row < c.Items.Count)
				{
					return c.Items[this.SubField.Row] as ModelElement;
				}
				return this.Shape == null ? null : this.Shape.ModelElement;
			}
		}
		public IEnumerable<ModelElement> RepresentedElements { get { ModelElement e = this.RepresentedElement; return e == null ? new ModelElement[0] : new[] { e }; } }
	}

	public class DiagramHitTestInfo
	{
		public DiagramHitTestInfo(DiagramClientView view) { this.View = view; }
		public DiagramClientView View { get; private set; }
		public DiagramItem HitDiagramItem { get; set; }
	}

	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(DiagramClientView view) { this.DiagramClientView = view; }
		public DiagramClientView DiagramClientView { get; private set; }
		public bool Handled { get; set; }
		public DiagramItem HitDiagramItem { get; set; }
		public DiagramItem TargetItem { get { return this.HitDiagramItem; } }
	}

	public class DiagramPointEventArgs : DiagramEventArgs
	{
		/// <summary>
		/// The point is dropped here, so handlers get no mouse position; the framework's point
		/// arguments carry it as MousePosition.
		/// </summary>
		public DiagramPointEventArgs(DiagramClientView view, PointD point) : base(view) { }
	}

	public class DiagramKeyEventArgs : DiagramEventArgs
	{
		public DiagramKeyEventArgs(DiagramClientView view, Keys keyCode) : base(view) { this.KeyCode = keyCode; }
		public Keys KeyCode { get; private set; }
		/// <summary>
		/// KeyData here is only the key code, with Control and Alt kept apart, so a test such as
		/// KeyData == (Keys.Control | Keys.C) never matches. In Windows Forms key arguments,
		/// KeyData also holds the modifier flags.
		/// </summary>
		public Keys KeyData { get { return this.KeyCode; } }
		public bool Control { get; set; }
		public bool Alt { get; set; }
	}

	public class PaintFeedbackArgs : EventArgs
	{
		public PaintFeedbackArgs(Graphics graphics, RectangleD bounds) { this.Graphics = graphics; this.Bounds = bounds; }
		public Graphics Graphics { get; private set; }
		public RectangleD Bounds { get; private set; }
	}

	public class DocumentSavedEventArgs : EventArgs
	{
		public DocumentSavedEventArgs(string oldFileName, string newFileName) { this.OldFileName = oldFileName; this.NewFileName = newFileName; }
		public string OldFileName { get; private set; }
		public string NewFileName { get; private set; }
	}

	public abstract class MouseAction : IDisposable
	{
		public event EventHandler<DiagramEventArgs> MouseActionDeactivated;
		protected virtual void OnMouseActionDeactivated(DiagramEventArgs e) { if (this.MouseActionDeactivated != null) this.MouseActionDeactivated(this, e); }
		public void Dispose() { }
		protected MouseAction(Diagram diagram) { this.Diagram = diagram; }
		public Diagram Diagram { get; private set; }
		protected ShapeElement MouseDownHitShape { get; set; }
		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition) { return currentCursor; }
	}

	public abstract class ConnectionType
	{
		public virtual bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement) { return true; }
		public virtual bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning) { return this.IsValidSourceAndTarget(sourceShapeElement, targetShapeElement); }
		public virtual void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs) { }
	}

	public class ConnectAction : MouseAction
	{
		public ConnectAction(Diagram diagram, bool isUsingTool) : base(diagram) { this.IsUsingTool = isUsingTool; }
		public bool IsUsingTool { get; private set; }
		protected virtual ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement) { return new ConnectionType[0]; }

		/// <summary>A press on the source shape and a release on the target, as the mouse draws a connector: the first
		/// connection type that can connect them creates the connection in a transaction, then the action ends.
		/// Returns whether a connection was made; a refusal's warning, if any, in connectionWarning.</summary>
		public bool DrawConnection(DiagramClientView view, ShapeElement source, ShapeElement target, out string connectionWarning)
		{
			string warning = string.Empty;
			this.MouseDownHitShape = source;
			ConnectionType type = this.GetConnectionTypes(source, target).FirstOrDefault(t => t.CanCreateConnection(source, target, ref warning));
			if (type != null)
			{
				using (Transaction t = source.Store.TransactionManager.BeginTransaction("Create connection"))
				{
					type.CreateConnection(source, target, null);
					t.Commit();
				}
			}
			this.MouseDownHitShape = null;
			connectionWarning = warning;
			this.OnMouseActionDeactivated(new DiagramEventArgs(view));
			return type != null;
		}
	}

	public interface IShapeIterator
	{
		void OnShape(ShapeElement shape);
	}

	/// <summary>An element shown on a diagram; linked to the model element it presents.</summary>
	public abstract class PresentationElement : ModelElement
	{
		protected PresentationElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }

		public ModelElement Subject
		{
			get { return DomainRoleInfo.GetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId); }
			set { DomainRoleInfo.SetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId, value); }
		}

		public virtual ModelElement ModelElement { get { return this.Subject; } set { this.Subject = value; } }
	}

	[DomainObjectId("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a10")]
	[DomainRelationship]
	public class PresentationViewsSubject : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a10");
		public static readonly Guid SubjectDomainRoleId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a11");
		public static readonly Guid PresentationDomainRoleId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a12");

		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments) { }
		public PresentationViewsSubject(ModelElement subject, PresentationElement presentation)
			: base(subject.Partition, new[] { new RoleAssignment(SubjectDomainRoleId, subject), new RoleAssignment(PresentationDomainRoleId, presentation) }, null) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany)]
		public ModelElement Subject { get { return DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId); } set { DomainRoleInfo.SetRolePlayer(this, SubjectDomainRoleId, value); } }

		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		public PresentationElement Presentation { get { return (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId); } set { DomainRoleInfo.SetRolePlayer(this, PresentationDomainRoleId, value); } }

		public static System.Collections.ObjectModel.ReadOnlyCollection<PresentationViewsSubject> GetLinksToPresentation(ModelElement element)
		{
			return DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(element, SubjectDomainRoleId);
		}

		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			return new LinkedElementCollection<PresentationElement>(element, SubjectDomainRoleId);
		}
	}

	[DomainObjectId("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a20")]
	[DomainRelationship(IsEmbedding = true)]
	public class ParentShapeContainsNestedChildShapes : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a20");
		public static readonly Guid ParentShapeDomainRoleId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a21");
		public static readonly Guid NestedChildShapesDomainRoleId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a22");

		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		public ShapeElement ParentShape { get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId); } set { DomainRoleInfo.SetRolePlayer(this, ParentShapeDomainRoleId, value); } }

		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		public ShapeElement NestedChildShapes { get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapesDomainRoleId); } set { DomainRoleInfo.SetRolePlayer(this, NestedChildShapesDomainRoleId, value); } }
	}

	[DomainObjectId("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a30")]
	[DomainRelationship]
	public class LinkConnectsToNode : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a30");
		public static readonly Guid LinkDomainRoleId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a31");
		public static readonly Guid NodesDomainRoleId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a32");

		public LinkConnectsToNode(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "Nodes", Multiplicity = Multiplicity.ZeroMany)]
		public LinkShape Link { get { return (LinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); } set { DomainRoleInfo.SetRolePlayer(this, LinkDomainRoleId, value); } }

		[DomainRole(DomainRoleOrder.Target, PropertyName = "Link", Multiplicity = Multiplicity.ZeroMany)]
		public NodeShape Nodes { get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, NodesDomainRoleId); } set { DomainRoleInfo.SetRolePlayer(this, NodesDomainRoleId, value); } }
	}

	/// <summary>A shape: bounds, style, fields and decorators, child shapes; no painting.</summary>
	public abstract class ShapeElement : PresentationElement
	{
		private StyleSet styleSet;

		protected ShapeElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }

		public LinkedElementCollection<ShapeElement> NestedChildShapes { get { return new LinkedElementCollection<ShapeElement>(this, ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId); } }
		public ShapeElement ParentShape
		{
			get { return (ShapeElement)DomainRoleInfo.GetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId); }
			set { DomainRoleInfo.SetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId, value); }
		}

		public virtual Diagram Diagram
		{
			get
			{
				for (ShapeElement s = this; s != null; s = s.ParentShape)
				{
					if (s is Diagram)
					{
						return (Diagram)s;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// This is a plain value here: setting it needs no transaction, cannot be undone and
		/// triggers no rules. In the framework, a shape's bounds are a domain property of the
		/// shape.
		/// </summary>
		public RectangleD AbsoluteBounds { get; set; }
		public PointD Location { get { return this.AbsoluteBounds.Location; } set { RectangleD r = this.AbsoluteBounds; r.Location = value; this.AbsoluteBounds = r; } }
		public SizeD Size { get { return this.AbsoluteBounds.Size; } set { RectangleD r = this.AbsoluteBounds; r.Size = value; this.AbsoluteBounds = r; } }
		public virtual SizeD DefaultSize { get { return new SizeD(1, 1); } }
		public virtual bool IsExpanded { get; set; }
		public bool IsVisible { get { return !this.Hidden; } }
		public bool Hidden { get; set; }
		public virtual bool HasToolTip { get { return false; } }
		public virtual bool HasBackgroundGradient { get { return false; } }
		public virtual ShapeGeometry ShapeGeometry { get { return ShapeGeometries.Rectangle; } }
		/// <summary>
		/// Each read runs InitializeShapeFields again and returns new field objects, and Decorators
		/// builds its own fields once more. A field found in one list is therefore not the object
		/// held by another read. The framework builds the fields and decorators of a shape class
		/// once and shares them.
		/// </summary>
		public virtual IList<ShapeField> ShapeFields { get { return this.CreateShapeFields(); } }
		public virtual IList<Decorator> Decorators { get { return this.CreateDecorators(); } }
		/// <summary>
		/// This is rebuilt on every read here, although StyleSet copies it only once per shape. The
		/// framework keeps one class style set for each shape class.
		/// </summary>
		protected virtual StyleSet ClassStyleSet { get { return this.CreateClassStyleSet(); } }

		protected StyleSet CreateClassStyleSet()
		{
			StyleSet s = new StyleSet();
			this.InitializeResources(s);
			return s;
		}

		public StyleSet StyleSet
		{
			get
			{
				if (this.styleSet == null)
				{
					this.styleSet = new StyleSet(this.ClassStyleSet);
					this.InitializeInstanceResources();
				}
				return this.styleSet;
			}
		}

		protected IList<ShapeField> CreateShapeFields()
		{
			List<ShapeField> fields = new List<ShapeField>();
			this.InitializeShapeFields(fields);
			return fields;
		}

		protected IList<Decorator> CreateDecorators()
		{
			List<Decorator> decorators = new List<Decorator>();
			this.InitializeDecorators(this.ShapeFields, decorators);
			return decorators;
		}

		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields) { }
		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators) { }
		protected virtual void InitializeResources(StyleSet classStyleSet) { }
		protected virtual void InitializeInstanceResources() { }

		public static ShapeField FindShapeField(IList<ShapeField> shapeFields, string shapeFieldName)
		{
			return shapeFields.FirstOrDefault(f => f.Name == shapeFieldName);
		}

		public static Decorator FindDecorator(IList<Decorator> decorators, string decoratorName)
		{
			return decorators.FirstOrDefault(d => d.Field != null && d.Field.Name == decoratorName);
		}

		public virtual void OnInitialize() { }
		public virtual void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup) { }
		protected virtual void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup) { }
		public virtual void OnDoubleClick(DiagramPointEventArgs e) { }
		public virtual void OnKeyDown(DiagramKeyEventArgs e) { }
		public virtual void OnKeyUp(DiagramKeyEventArgs e) { }
		public virtual void OnViewMouseEnter(DiagramPointEventArgs pointArgs) { }
		protected virtual void OnBeforePaint() { }
		public virtual string GetToolTipText(DiagramItem item) { return string.Empty; }
		public virtual void Invalidate() { }
		public virtual void Invalidate(bool refreshBitmap) { }
		public virtual void OnOrphaned(SerializationResult serializationResult) { }
		protected virtual bool ShouldAddShapeForElement(ModelElement element) { return true; }
		protected virtual ShapeElement CreateChildShape(ModelElement element) { return null; }
		public RectangleD AbsoluteBoundingBox { get { return this.AbsoluteBounds; } }
		public double GridSize { get { return 0.125; } }
		public virtual bool HasOutline { get { return true; } }
		public virtual bool ShouldAutoPlaceChildShapes { get { return true; } }
		protected virtual int ModifyLuminosity(int currentLuminosity, DiagramClientView view) { return currentLuminosity; }
		protected virtual void OnAssociatedPropertyChanged(PropertyChangedEventArgs e) { }

		/// <summary>Calls OnAssociatedPropertyChanged when the domain property of the presented element changes.</summary>
		public void AssociateValueWith(Store store, Guid domainPropertyId)
		{
			DomainPropertyInfo property = store.DomainDataDirectory.GetDomainProperty(domainPropertyId);
			store.EventManagerDirectory.ElementPropertyChanged.Add(property, (sender, e) =>
			{
				if (!this.IsDeleted && e.ModelElement == this.ModelElement)
				{
					this.OnAssociatedPropertyChanged(new PropertyChangedEventArgs(this, e.DomainProperty.Name, e.OldValue, e.NewValue));
				}
			});
		}
		public void Show() { this.Hidden = false; }
		public void Hide() { this.Hidden = true; }
		protected virtual void Dispose(bool disposing) { }

		private NodeShape ShapeOf(ModelElement element)
		{
			Diagram diagram = this.Diagram;
			return element == null ? null : PresentationViewsSubject.GetPresentation(element).OfType<NodeShape>().FirstOrDefault(s => s.Diagram == diagram);
		}

		public ShapeElement FixUpChildShapes(ModelElement childElement)
		{
			ShapeElement existing = this.NestedChildShapes.FirstOrDefault(s => s.ModelElement == childElement);
			if (existing != null || !this.ShouldAddShapeForElement(childElement))
			{
				return existing;
			}
			ShapeElement shape = this.CreateChildShape(childElement);
			if (shape != null)
			{
				shape.ModelElement = childElement;
				this.NestedChildShapes.Add(shape);
				ElementLink link = childElement as ElementLink;
				BinaryLinkShape connector = shape as BinaryLinkShape;
				if (link != null && connector != null && link.LinkedElements.Count == 2)
				{
					NodeShape from = this.ShapeOf(link.LinkedElements[0]);
					NodeShape to = this.ShapeOf(link.LinkedElements[1]);
					if (from != null && to != null)
					{
						connector.Connect(from, to);
					}
				}
				shape.OnInitialize();
			}
			return shape;
		}
	}

	public class PropertyChangedEventArgs : EventArgs
	{
		public PropertyChangedEventArgs(ShapeElement shape, string propertyName, object oldValue, object newValue)
		{
			this.ShapeElement = shape;
			this.PropertyName = propertyName;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public ShapeElement ShapeElement { get; private set; }
		public string PropertyName { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}

	public abstract class NodeShape : ShapeElement
	{
		protected NodeShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual bool IsSingleCompartmentHeaderVisible { get { return true; } }
		public GraphObject.VGNodeFixedStates LayoutObjectFixedFlags { get; set; }
	}

	public abstract class LinkShape : ShapeElement
	{
		protected LinkShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual LinkDecorator DecoratorFrom { get; set; }
		public virtual LinkDecorator DecoratorTo { get; set; }
		protected virtual Modeling.GraphObject.VGRoutingStyle DefaultRoutingStyle { get { return Modeling.GraphObject.VGRoutingStyle.VGRouteStraight; } }
	}

	public abstract class BinaryLinkShape : LinkShape
	{
		protected BinaryLinkShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public NodeShape FromShape { get { return this.FromLinkConnectsToNode == null ? null : this.FromLinkConnectsToNode.Nodes; } set { this.Connect(value, this.ToShape); } }
		public NodeShape ToShape { get { return this.ToLinkConnectsToNode == null ? null : this.ToLinkConnectsToNode.Nodes; } set { this.Connect(this.FromShape, value); } }
		public LinkConnectsToNode FromLinkConnectsToNode { get { return DomainRoleInfo.GetElementLinks<LinkConnectsToNode>(this, LinkConnectsToNode.LinkDomainRoleId).FirstOrDefault(); } }
		public LinkConnectsToNode ToLinkConnectsToNode { get { return DomainRoleInfo.GetElementLinks<LinkConnectsToNode>(this, LinkConnectsToNode.LinkDomainRoleId).Skip(1).FirstOrDefault(); } }

		/// <summary>
		/// The two sizes and setCurrent are ignored here; only the decorator kinds are stored,
		/// while the framework also sizes the end decorators.
		/// </summary>
		public void SetDecorators(LinkDecorator decoratorFrom, SizeD fromSize, LinkDecorator decoratorTo, SizeD toSize, bool setCurrent)
		{
			this.DecoratorFrom = decoratorFrom;
			this.DecoratorTo = decoratorTo;
		}

		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			foreach (LinkConnectsToNode l in DomainRoleInfo.GetElementLinks<LinkConnectsToNode>(this, LinkConnectsToNode.LinkDomainRoleId).ToList())
			{
				l.Delete();
			}
			new LinkConnectsToNode(this.Partition, new[] { new RoleAssignment(LinkConnectsToNode.LinkDomainRoleId, this), new RoleAssignment(LinkConnectsToNode.NodesDomainRoleId, fromShape) }, null);
			new LinkConnectsToNode(this.Partition, new[] { new RoleAssignment(LinkConnectsToNode.LinkDomainRoleId, this), new RoleAssignment(LinkConnectsToNode.NodesDomainRoleId, toShape) }, null);
		}
	}

	public class CompartmentDescription
	{
		public CompartmentDescription(string name, string title) { this.Name = name; this.Title = title; }
		public string Name { get; private set; }
		public string Title { get; private set; }
	}

	public delegate IList ElementListGetter(ModelElement element);
	public delegate Image DisplayImageGetter(ModelElement element);

	public class ElementListCompartmentDescription : CompartmentDescription
	{
		/// <summary>
		/// Only the name and title are kept here. The fill colours, fonts and collapsed-by-default
		/// flag, which the framework applies to the compartment, are dropped.
		/// </summary>
		public ElementListCompartmentDescription(string name, string title, Color titleFillColor, bool allowCustomTitleFillColor, Color compartmentFillColor, bool allowCustomCompartmentFillColor, FontSettings titleFont, FontSettings itemFont, bool isDefaultCollapsed)
			: base(name, title)
		{
		}
	}

	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId) { this.CompartmentId = compartmentId; }
		public string CompartmentId { get; private set; }

		public virtual void InitializeCompartmentShape(ShapeElement parentShape)
		{
			ElementListCompartmentMapping m = this as ElementListCompartmentMapping;
			CompartmentShape shape = parentShape as CompartmentShape;
			ElementListCompartment c = shape == null ? null : shape.FindCompartment(this.CompartmentId);
			if (c != null && m != null && m.ElementListGetter != null && shape.ModelElement != null)
			{
				c.Items = m.ElementListGetter(shape.ModelElement);
			}
		}
	}

	public class ElementListCompartmentMapping : CompartmentMapping
	{
		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter)
			: this(compartmentId, displayPropertyId, domainClassId, elementListGetter, null, null, null)
		{
		}

		/// <summary>
		/// The display property, element filter and string getter are dropped here. A compartment
		/// therefore lists every element the getter returns and has no text for each item. In the
		/// framework, the filter picks the listed elements, and the display property or string
		/// getter gives each item's text.
		/// </summary>
		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter, Delegate elementFilter, DisplayImageGetter imageGetter, Delegate stringGetter)
			: base(compartmentId)
		{
			this.ImageGetter = imageGetter;
			this.DomainClassId = domainClassId;
			this.ElementListGetter = elementListGetter;
		}

		public Guid DomainClassId { get; private set; }
		public ElementListGetter ElementListGetter { get; private set; }
		public DisplayImageGetter ImageGetter { get; set; }
	}

	public abstract class Compartment : NodeShape
	{
		protected Compartment(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public string Name { get; set; }
	}

	public class ElementListCompartment : Compartment
	{
		public ElementListCompartment(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public IList Items { get; set; }
		public DomainClassInfo DefaultCreationDomainClass { get; set; }
		public void SetShowHideState(bool hidden) { this.Hidden = hidden; }
	}

	public abstract class CompartmentShape : NodeShape
	{
		protected CompartmentShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual CompartmentDescription[] GetCompartmentDescriptions() { return new CompartmentDescription[0]; }
		protected virtual CompartmentMapping[] GetCompartmentMappings(Type melType) { return new CompartmentMapping[0]; }
		public CompartmentMapping[] GetCompartmentMappings() { return this.GetCompartmentMappings(this.ModelElement == null ? null : this.ModelElement.GetType()); }
		public void SetShowHideState(bool hidden) { foreach (ElementListCompartment c in this.NestedChildShapes.OfType<ElementListCompartment>()) c.SetShowHideState(hidden); }
		public ElementListCompartment FindCompartment(string name) { return this.NestedChildShapes.OfType<ElementListCompartment>().FirstOrDefault(c => c.Name == name); }
	}

	public abstract class SwimlaneShape : NodeShape
	{
		protected SwimlaneShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual bool ForwardDragDropToParent { get { return false; } }
	}

	/// <summary>A diagram: the top shape; its child shapes present the model's elements.</summary>
	public abstract class Diagram : NodeShape
	{
		protected Diagram(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }

		public string Name { get; set; }
		public DiagramView ActiveDiagramView { get; set; }
		public virtual bool ShowGrid { get; set; }
		public virtual bool SnapToGrid { get; set; }
		/// <summary>The order of the nested shapes is their z-order here, so renumbering only clears the flag.</summary>
		public bool NeedsRenumber { get; set; }
		public void Renumber() { this.NeedsRenumber = false; }

		public void IterateShapes(IShapeIterator iterator)
		{
			Stack<ShapeElement> stack = new Stack<ShapeElement>(this.NestedChildShapes);
			while (stack.Count > 0)
			{
				ShapeElement s = stack.Pop();
				iterator.OnShape(s);
				foreach (ShapeElement c in s.NestedChildShapes)
				{
					stack.Push(c);
				}
			}
		}

		public bool IsOrphaned(ShapeElement shape)
		{
			return !(shape is Compartment) && shape.ModelElement == null;
		}

		public virtual void PostDeserialization(bool successfulLoad) { }
		/// <summary>Routes every connector of the diagram straight between the edges of its two shapes:
		/// its bounds run from where the line between their centres leaves the one to where it meets the other.</summary>
		public void Reroute()
		{
			foreach (BinaryLinkShape connector in this.NestedChildShapes.OfType<BinaryLinkShape>())
			{
				if (connector.FromShape != null && connector.ToShape != null)
				{
					RectangleD from = connector.FromShape.AbsoluteBounds, to = connector.ToShape.AbsoluteBounds;
					PointD start = EdgePoint(from, to.Center), end = EdgePoint(to, from.Center);
					connector.AbsoluteBounds = new RectangleD(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Abs(end.X - start.X), Math.Abs(end.Y - start.Y));
				}
			}
		}

		// the point where the line from the centre of bounds towards target crosses the edge of bounds
		private static PointD EdgePoint(RectangleD bounds, PointD target)
		{
			PointD c = bounds.Center;
			double dx = target.X - c.X, dy = target.Y - c.Y;
			double scale = Math.Min(dx == 0 ? double.MaxValue : bounds.Width / 2 / Math.Abs(dx), dy == 0 ? double.MaxValue : bounds.Height / 2 / Math.Abs(dy));
			return scale >= 1 || (dx == 0 && dy == 0) ? c : new PointD(c.X + dx * scale, c.Y + dy * scale);
		}
		public virtual ICollection TargetToolboxItemFilterAttributes { get { return new object[0]; } }
		public DesignSurfaceElementOperations ElementOperations { get { return new DesignSurfaceElementOperations(this); } }
		protected virtual ModelElement GetSourceRolePlayerForLinkMappedByConnector(BinaryLinkShape connector) { return connector.FromShape == null ? null : connector.FromShape.ModelElement; }
		protected virtual ModelElement GetTargetRolePlayerForLinkMappedByConnector(BinaryLinkShape connector) { return connector.ToShape == null ? null : connector.ToShape.ModelElement; }
		/// <summary>
		/// Both overloads report no hit for any point here. The framework's hit test finds the
		/// shape, field or connector under the point and fills hitTestInfo.
		/// </summary>
		public virtual bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo) { return false; }
		public virtual bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo, bool includeTolerance) { return false; }
		/// <summary>Data that the diagram's element can merge, such as a toolbox item's prototype, is copied onto it.</summary>
		public virtual void OnDragOver(GraphObject.DiagramDragEventArgs e)
		{
			e.Effect = this.ElementOperations.CanMerge(this, e.Data) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>Merges the dropped prototype into the diagram's element in a transaction.</summary>
		public virtual void OnDragDrop(GraphObject.DiagramDragEventArgs e)
		{
			if (this.ElementOperations.CanMerge(this, e.Data))
			{
				using (Transaction t = this.Store.TransactionManager.BeginTransaction("Drop"))
				{
					// The drop point is not passed on; the framework merges at the position of the
					// drop, so the new shapes are placed there.
					this.ElementOperations.Merge(this, e.Data, PointF.Empty);
					t.Commit();
				}
			}
		}
		public virtual void AutoLayoutShapeElements(ICollection shapeElementCollection)
		{
			this.AutoLayoutShapeElements(shapeElementCollection, GraphObject.VGRoutingStyle.VGRouteStraight, GraphObject.PlacementValueStyle.VGPlaceWE, true);
		}

		/// <summary>Places the given node shapes whose placement is not fixed in a grid, row by row, each in
		/// the next cell that overlaps no fixed shape; a cell is as large as the largest shape and a gap.
		/// A shape without a size takes its default size. Connectors are rerouted when route is set.</summary>
		public virtual void AutoLayoutShapeElements(ICollection shapeElementCollection, GraphObject.VGRoutingStyle routingStyle, GraphObject.PlacementValueStyle placementStyle, bool route)
		{
			// routingStyle and placementStyle are ignored here. Nodes always go into the grid
			// described above, and connectors are only ever routed straight by Reroute, while the
			// framework's layout engine follows both styles.
			const double Gap = 0.5;
			List<NodeShape> nodes = shapeElementCollection.OfType<NodeShape>().ToList();
			foreach (NodeShape node in nodes.Where(n => n.Size.Width <= 0 || n.Size.Height <= 0))
			{
				node.Size = node.DefaultSize;
			}
			List<RectangleD> taken = nodes.Where(n => (n.LayoutObjectFixedFlags & GraphObject.VGNodeFixedStates.FixedPlacement) != 0).Select(n => n.AbsoluteBounds).ToList();
			List<NodeShape> free = nodes.Where(n => (n.LayoutObjectFixedFlags & GraphObject.VGNodeFixedStates.FixedPlacement) == 0).ToList();
			if (free.Count > 0)
			{
				double width = nodes.Max(n => n.Size.Width) + Gap, height = nodes.Max(n => n.Size.Height) + Gap;
				int columns = (int)Math.Ceiling(Math.Sqrt(nodes.Count));
				int cell = 0;
				foreach (NodeShape node in free)
				{
					RectangleD r;
					do
					{
						r = new RectangleD(Gap + (cell % columns) * width, Gap + (cell / columns) * height, width - Gap, height - Gap);
						cell++;
					}
					while (taken.Any(t => t.Left < r.Right && r.Left < t.Right && t.Top < r.Bottom && r.Top < t.Bottom));
					node.Location = r.Location;
				}
			}
			if (route)
			{
				this.Reroute();
			}
		}
		public enum CreateBitmapPreference { FavorClarityOverSmallSize, FavorSmallSizeOverClarity }

		/// <summary>A blank picture of the shapes' extent: nothing is painted here.</summary>
		public Bitmap CreateBitmap(ICollection shapes, CreateBitmapPreference preference)
		{
			RectangleD r = shapes.OfType<ShapeElement>().Aggregate(RectangleD.Empty, (a, e) => RectangleD.Union(a, e.AbsoluteBounds));
			return new Bitmap(Math.Max(1, (int)(r.Width * 96)), Math.Max(1, (int)(r.Height * 96)));
		}
		/// <summary>Gives newChild a shape (or connector) in every diagram shape that presents existingParent.</summary>
		public static void FixUpDiagram(ModelElement existingParent, ModelElement newChild)
		{
			if (existingParent == null || newChild == null || newChild.IsDeleted)
			{
				return;
			}
			foreach (ShapeElement parentShape in PresentationViewsSubject.GetPresentation(existingParent).OfType<ShapeElement>().ToList())
			{
				parentShape.FixUpChildShapes(newChild);
			}
		}
	}

	/// <summary>Merges dropped prototypes into a diagram's model.</summary>
	public class DesignSurfaceElementOperations
	{
		public DesignSurfaceElementOperations(Diagram diagram) { this.Diagram = diagram; }
		public Diagram Diagram { get; private set; }
		/// <summary>Whether the target's element (a shape's subject) takes every root of the dropped prototype.</summary>
		public bool CanMerge(ModelElement targetElement, IDataObject data)
		{
			ElementGroupPrototype prototype = data == null ? null : data.GetData(ElementGroupPrototype.DefaultDataFormatName) as ElementGroupPrototype;
			ModelElement target = MergeTarget(targetElement);
			return prototype != null && prototype.ProtoElements.All(p => target.CanMergeRoot(p, prototype));
		}

		/// <summary>Creates the elements of the dropped prototype in the target's partition and relates each root to the target's element.</summary>
		public ElementGroup Merge(ModelElement targetElement, IDataObject data, PointF point)
		{
			ElementGroupPrototype prototype = data == null ? null : data.GetData(ElementGroupPrototype.DefaultDataFormatName) as ElementGroupPrototype;
			if (prototype == null)
			{
				return null;
			}
			ModelElement target = MergeTarget(targetElement);
			ElementGroup group = prototype.CreateElementGroup(target.Partition);
			foreach (ModelElement root in group.RootElements)
			{
				target.MergeRelateRoot(root, group);
				// A merged element without a name gets one that its siblings do not have.
				string name;
				if (DomainClassInfo.TryGetName(root, out name) && string.IsNullOrEmpty(name))
				{
					DomainClassInfo.SetUniqueName(root);
				}
			}
			return group;
		}

		private static ModelElement MergeTarget(ModelElement targetElement)
		{
			PresentationElement shape = targetElement as PresentationElement;
			return shape != null && shape.Subject != null ? shape.Subject : targetElement;
		}
	}

	/// <summary>The control that shows a diagram; a plain control here.</summary>
	public class DiagramView : UserControl
	{
		private Diagram diagram;

		/// <summary>No window frame sizes the view here: it has the size of a document window.</summary>
		public DiagramView() { this.DiagramClientView = new DiagramClientView(this); this.Size = new System.Drawing.Size(1024, 768); }

		/// <summary>The diagram shown; this view becomes its active view.</summary>
		public Diagram Diagram
		{
			get { return this.diagram; }
			set
			{
				this.diagram = value;
				if (value != null)
				{
					value.ActiveDiagramView = this;
				}
			}
		}
		public DiagramClientView DiagramClientView { get; private set; }
		/// <summary>
		/// This is always null here; in the framework, the view gives the toolbox service it works
		/// with.
		/// </summary>
		public System.Drawing.Design.IToolboxService Toolbox { get { return null; } }
		/// <summary>The item selected in the toolbox, which a click on it sets; there is no toolbox window here.</summary>
		public System.Drawing.Design.ToolboxItem SelectedToolboxItem { get; set; }
		public bool SelectedToolboxItemSupportsFilterString(string filter)
		{
			return this.SelectedToolboxItem != null && this.SelectedToolboxItem.Filter.OfType<System.ComponentModel.ToolboxItemFilterAttribute>().Any(f => f.FilterString == filter);
		}
		public Diagram0Selection Selection { get { return this.DiagramClientView.Selection; } }
	}

	public class Diagram0Selection : List<DiagramItem>
	{
		public DiagramItem PrimaryItem { get { return this.Count == 0 ? null : this[0]; } }
		public void Set(DiagramItem item) { this.Clear(); this.Add(item); }
	}

	public class DiagramClientView : Control
	{
		public DiagramClientView(DiagramView view) { this.DiagramView = view; this.Selection = new Diagram0Selection(); this.ZoomFactor = 1; }
		public DiagramView DiagramView { get; private set; }
		public Diagram Diagram { get { return this.DiagramView.Diagram; } }
		public Diagram0Selection Selection { get; private set; }
		public float ZoomFactor { get; set; }
		/// <summary>The diagram's area visible in the view: from the origin (the view does not scroll
		/// here), the view's client size in inches (96 pixels each) at the zoom factor.</summary>
		public RectangleD ViewBounds { get { return new RectangleD(0, 0, this.DiagramView.ClientSize.Width / (96.0 * this.ZoomFactor), this.DiagramView.ClientSize.Height / (96.0 * this.ZoomFactor)); } }
		public MouseAction ActiveMouseAction { get; set; }
		public Diagram0Selection HighlightedShapes { get; private set; } = new Diagram0Selection();
		/// <summary>
		/// This only resets the zoom to 1 rather than fitting the whole diagram into the view as
		/// the framework does, and Invalidate(RectangleD) below repaints nothing.
		/// </summary>
		public void ZoomToFit() { this.ZoomFactor = 1; }
		public void ZoomIn() { this.ZoomFactor *= 1.25f; }
		public void ZoomOut() { this.ZoomFactor /= 1.25f; }
		public void ZoomAtViewCenter(float zoomFactor) { this.ZoomFactor = zoomFactor; }
		public void Invalidate(RectangleD bounds) { }
	}

	public static class ImageHelper
	{
		public static Image GetImage(object resource)
		{
			return resource as Image;
		}
	}

	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("9b5c3d61-7e42-4f2a-a1d8-2c7f4e3b6a00");

		public CoreDesignSurfaceDomainModel(Store store) : base(store, DomainModelId) { }

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[] { typeof(PresentationViewsSubject), typeof(ParentShapeContainsNestedChildShapes), typeof(LinkConnectsToNode) };
		}

		protected override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			return new DomainRolePlayerInfo[]
			{
				new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Subject", PresentationViewsSubject.SubjectDomainRoleId),
				new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Presentation", PresentationViewsSubject.PresentationDomainRoleId),
				new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "ParentShape", ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId),
				new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "NestedChildShapes", ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId),
				new DomainRolePlayerInfo(typeof(LinkConnectsToNode), "Link", LinkConnectsToNode.LinkDomainRoleId),
				new DomainRolePlayerInfo(typeof(LinkConnectsToNode), "Nodes", LinkConnectsToNode.NodesDomainRoleId),
			};
		}
	}

	/// <summary>Writes a shape's bounds and expanded state, and a diagram's name, as attributes and reads them back.</summary>
	public abstract class ShapeElementXmlSerializer : DomainClassXmlSerializer
	{
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			ShapeElement shape = (ShapeElement)element;
			string bounds = reader.GetAttribute("absoluteBounds");
			if (!string.IsNullOrEmpty(bounds))
			{
				double[] v = bounds.Split(',').Select(p => double.Parse(p.Trim(), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				if (v.Length == 4)
				{
					shape.AbsoluteBounds = new RectangleD(v[0], v[1], v[2], v[3]);
				}
			}
			string name = reader.GetAttribute("name");
			if (shape is Diagram && name != null)
			{
				((Diagram)shape).Name = name;
			}
			string expanded = reader.GetAttribute("isExpanded");
			if (!string.IsNullOrEmpty(expanded))
			{
				shape.IsExpanded = System.Xml.XmlConvert.ToBoolean(expanded);
			}
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			ShapeElement shape = (ShapeElement)element;
			RectangleD r = shape.AbsoluteBounds;
			writer.WriteAttributeString("absoluteBounds", string.Join(", ", new[] { r.X, r.Y, r.Width, r.Height }.Select(d => d.ToString(System.Globalization.CultureInfo.InvariantCulture))));
			writer.WriteAttributeString("isExpanded", System.Xml.XmlConvert.ToString(shape.IsExpanded));
			if (shape is Diagram && !string.IsNullOrEmpty(((Diagram)shape).Name))
			{
				writer.WriteAttributeString("name", ((Diagram)shape).Name);
			}
		}

		// the subject is written as its moniker, the nested shapes inside a nestedChildShapes element,
		// a connector's two ends as shape monikers inside a nodes element
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			ShapeElement shape = (ShapeElement)element;
			DomainXmlSerializerDirectory directory = serializationContext.Directory;
			WriteMonikerOf(directory, shape.ModelElement, writer);
			List<ShapeElement> children = shape.NestedChildShapes.Where(c => directory.GetSerializer(c.GetDomainClass().Id) != null).ToList();
			if (children.Count > 0)
			{
				writer.WriteStartElement("nestedChildShapes");
				foreach (ShapeElement child in children)
				{
					directory.GetSerializer(child.GetDomainClass().Id).Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
			BinaryLinkShape link = shape as BinaryLinkShape;
			if (link != null && link.FromShape != null && link.ToShape != null)
			{
				writer.WriteStartElement("nodes");
				WriteMonikerOf(directory, link.FromShape, writer);
				WriteMonikerOf(directory, link.ToShape, writer);
				writer.WriteEndElement();
			}
		}

		private static void WriteMonikerOf(DomainXmlSerializerDirectory directory, ModelElement element, System.Xml.XmlWriter writer)
		{
			DomainClassXmlSerializer s = element == null ? null : directory.GetSerializer(element.GetDomainClass().Id);
			if (s != null && s.MonikerTagName.Length > 0)
			{
				writer.WriteStartElement(s.MonikerTagName);
				writer.WriteAttributeString(s.MonikerAttributeName, s.CalculateQualifiedName(directory, element));
				writer.WriteEndElement();
			}
		}

		// reads what WriteElements wrote; monikers are resolved when the load commits
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			ShapeElement shape = (ShapeElement)element;
			List<DomainClassXmlSerializer> all = serializationContext.Directory.AllSerializers.ToList();
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (name == "nestedChildShapes" || name == "nodes")
				{
					bool empty = reader.IsEmptyElement;
					SerializationUtilities.SkipToFirstChild(reader);
					while (!empty && !serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						if (name == "nodes")
						{
							Moniker node = ReadMoniker(serializationContext, reader, shape, LinkConnectsToNode.DomainClassId, all);
							if (node != null)
							{
								new LinkConnectsToNode(shape.Partition, new[] { new RoleAssignment(LinkConnectsToNode.LinkDomainRoleId, shape), new RoleAssignment(LinkConnectsToNode.NodesDomainRoleId, node) }, null);
							}
							SerializationUtilities.Skip(reader);
							continue;
						}
						ShapeElement child = all.Select(c => c.TryCreateInstance(serializationContext, reader, shape.Partition)).FirstOrDefault(c => c != null) as ShapeElement;
						if (child == null)
						{
							SerializationUtilities.Skip(reader);
							continue;
						}
						serializationContext.Directory.GetSerializer(child.GetDomainClass().Id).Read(serializationContext, child, reader);
						shape.NestedChildShapes.Add(child);
					}
					if (!empty)
					{
						SerializationUtilities.Skip(reader);
					}
					continue;
				}
				Moniker moniker = shape.Subject != null ? null : ReadMoniker(serializationContext, reader, shape, PresentationViewsSubject.DomainClassId, all);
				if (moniker == null)
				{
					return;
				}
				new PresentationViewsSubject(shape.Partition, new[] { new RoleAssignment(PresentationViewsSubject.SubjectDomainRoleId, moniker), new RoleAssignment(PresentationViewsSubject.PresentationDomainRoleId, shape) }, null);
				SerializationUtilities.Skip(reader);
			}
		}

		private static Moniker ReadMoniker(SerializationContext serializationContext, System.Xml.XmlReader reader, ShapeElement shape, Guid relationshipId, List<DomainClassXmlSerializer> all)
		{
			return all.Select(c => c.TryCreateMonikerInstance(serializationContext, reader, shape, relationshipId, shape.Partition)).FirstOrDefault(m => m != null);
		}
	}

	// makes the monikers of a shape's subject and of a connector's ends
	internal sealed class ShapeReferenceSerializer : DomainRelationshipXmlSerializer { }

	public class NodeShapeSerializer : ShapeElementXmlSerializer { }
	public class CompartmentShapeSerializer : NodeShapeSerializer { }
	public class DiagramSerializer : NodeShapeSerializer { }
	public class LinkShapeSerializer : ShapeElementXmlSerializer { }
	public class BinaryLinkShapeSerializer : LinkShapeSerializer { }

	public class CoreDesignSurfaceCopyClosure : CopyClosureFilter { }
	public class CoreDesignSurfaceDeleteClosure : CoreDeleteClosure { }
}

namespace Microsoft.VisualStudio.Modeling.Diagrams.GraphObject
{
	public enum VGRoutingStyle { VGRouteNone, VGRouteStraight, VGRouteRightAngle, VGRouteCenterToCenter, VGRouteOrgChartNS, VGRouteTreeNS, VGRouteNetwork }
	public enum PlacementValueStyle { VGPlaceSN, VGPlaceNS, VGPlaceEW, VGPlaceWE, VGPlaceUndirected, VGPlaceCircular }
	[Flags]
	public enum VGNodeFixedStates { FixedNone = 0, FixedPlacement = 1, PermeablePlacement = 2, FixedRouting = 4 }

	public class DiagramDragEventArgs : DiagramPointEventArgs
	{
		public DiagramDragEventArgs(DiagramClientView view, PointD point, IDataObject data) : base(view, point) { this.Data = data; }
		public IDataObject Data { get; private set; }
		public DragDropEffects Effect { get; set; }
		public DragDropEffects AllowedEffect { get; set; }
	}
}

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Holds the routing style that connectors name as GraphObject.VGRoutingStyle.</summary>
	public static class GraphObject
	{
		public enum VGRoutingStyle { VGRouteNone, VGRouteStraight, VGRouteRightAngle, VGRouteCenterToCenter, VGRouteOrgChartNS, VGRouteTreeNS, VGRouteNetwork }
	}
}
