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
		public bool IsEmpty { get { return this.X == 0 && this.Y == 0; } }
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
		public bool IsEmpty { get { return this.Width == 0 && this.Height == 0; } }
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
		public bool IntersectsWith(RectangleD r) { return r.Left < this.Right && this.Left < r.Right && r.Top < this.Bottom && this.Top < r.Bottom; }
		public void Inflate(double x, double y) { this.X -= x; this.Y -= y; this.Width += 2 * x; this.Height += 2 * y; }
		public void Offset(double x, double y) { this.X += x; this.Y += y; }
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
	public enum LinkDecoratorKind { None, EmptyArrow, FilledArrow, EmptyTriangle, FilledTriangle, EmptyDiamond, FilledDiamond, Circle }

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
		public static readonly StyleSetResourceId ShapeBackgroundSelected = new StyleSetResourceId(string.Empty, "ShapeBackgroundSelected");
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
		public static readonly StyleSetResourceId ShapeTitleBackground = new StyleSetResourceId(string.Empty, "ShapeTitleBackground");
		public static readonly StyleSetResourceId DiagramBackground = new StyleSetResourceId(string.Empty, "DiagramBackground");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
		public static readonly StyleSetResourceId CommentText = new StyleSetResourceId(string.Empty, "CommentText");
		public static readonly StyleSetResourceId CompartmentBackground = new StyleSetResourceId(string.Empty, "CompartmentBackground");
		public static readonly StyleSetResourceId Selection = new StyleSetResourceId(string.Empty, "Selection");
	}

	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ShapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId(string.Empty, "ConnectionLine");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
		public static readonly StyleSetResourceId DiagramOutline = new StyleSetResourceId(string.Empty, "DiagramOutline");
		public static readonly StyleSetResourceId CompartmentOutline = new StyleSetResourceId(string.Empty, "CompartmentOutline");
	}

	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
		public static readonly StyleSetResourceId ShapeTitle = new StyleSetResourceId(string.Empty, "ShapeTitle");
		public static readonly StyleSetResourceId CommentText = new StyleSetResourceId(string.Empty, "CommentText");
	}

	public class BrushSettings
	{
		private BrushSettingsFlags set;
		private Color color;
		public Color Color { get { return this.color; } set { this.color = value; this.set |= BrushSettingsFlags.Color; } }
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
		public bool Italic { get { return (this.Style & FontStyle.Italic) != 0; } set { this.Style = value ? this.Style | FontStyle.Italic : this.Style & ~FontStyle.Italic; } }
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
		public void OverrideFont(StyleSetResourceId id, FontSettings settings) { this.fonts[id] = settings; }
		public void AddBrush(StyleSetResourceId id, StyleSetResourceId baseId, BrushSettings settings) { this.brushes[id] = settings; }
		public void AddPen(StyleSetResourceId id, StyleSetResourceId baseId, PenSettings settings) { this.pens[id] = settings; }
		public void AddFont(StyleSetResourceId id, StyleSetResourceId baseId, FontSettings settings) { this.fonts[id] = settings; }
		public BrushSettings GetOverriddenBrushSettings(StyleSetResourceId id) { BrushSettings s; return this.brushes.TryGetValue(id, out s) ? s : null; }
		public PenSettings GetOverriddenPenSettings(StyleSetResourceId id) { PenSettings s; return this.pens.TryGetValue(id, out s) ? s : null; }
		public FontSettings GetOverriddenFontSettings(StyleSetResourceId id) { FontSettings s; return this.fonts.TryGetValue(id, out s) ? s : null; }
		public Brush GetBrush(StyleSetResourceId id) { BrushSettings s = this.GetOverriddenBrushSettings(id); return new SolidBrush(s == null ? Color.Black : s.Color); }
		public Pen GetPen(StyleSetResourceId id) { PenSettings s = this.GetOverriddenPenSettings(id); return new Pen(s == null ? Color.Black : s.Color); }
		public Font GetFont(StyleSetResourceId id) { return SystemFonts.DefaultFont; }
	}

	public class ShapeGeometry
	{
		public virtual RectangleD GetPerimeterBoundingBox(RectangleD bounds) { return bounds; }
	}

	public static class ShapeGeometries
	{
		public static readonly ShapeGeometry Rectangle = new ShapeGeometry();
		public static readonly ShapeGeometry RoundedRectangle = new ShapeGeometry();
		public static readonly ShapeGeometry Circle = new ShapeGeometry();
		public static readonly ShapeGeometry Ellipse = new ShapeGeometry();
	}

	public class AnchoringBehavior
	{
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
			this.DefaultVisibility = true;
		}

		public string Name { get; private set; }
		public AnchoringBehavior AnchoringBehavior { get; private set; }
		public bool DefaultFocusable { get; set; }
		public bool DefaultSelectable { get; set; }
		public bool DefaultVisibility { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public virtual bool GetVisible(ShapeElement parentShape) { return this.DefaultVisibility; }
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
		public StyleSetResourceId DefaultTextBrushId { get; set; }
		public StringFormat DefaultStringFormat { get; set; }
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
		public int Row { get; set; }
	}

	public abstract class Decorator
	{
		protected Decorator(ShapeField field) { this.Field = field; }
		public ShapeField Field { get; private set; }
		public virtual bool RequiresHost { get { return false; } }
		public virtual void ConfigureHostShape(ShapeElement parentShape) { }
		public virtual ShapeElement GetHostShape(ShapeElement parentShape) { return null; }
		public virtual void RepositionHostShape(ShapeElement hostShape) { }
	}

	public class ShapeDecorator : Decorator
	{
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset) : base(field) { this.Position = position; this.Offset = offset; }
		public ShapeDecoratorPosition Position { get; private set; }
		public PointD Offset { get; private set; }
	}

	public class ExpandCollapseDecorator : ShapeDecorator
	{
		public ExpandCollapseDecorator(Store store, ToggleButtonField field, ShapeDecoratorPosition position, PointD offset) : base(field, position, offset) { }
	}

	public class ConnectorDecorator : Decorator
	{
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset) : base(field) { this.Position = position; this.Offset = offset; }
		public ConnectorDecoratorPosition Position { get; private set; }
		public PointD Offset { get; private set; }
	}

	public class LinkDecorator
	{
		public static readonly LinkDecorator DecoratorNone = new LinkDecorator();
		public static readonly LinkDecorator DecoratorEmptyArrow = new LinkDecorator();
		public static readonly LinkDecorator DecoratorFilledArrow = new LinkDecorator();
		public static readonly LinkDecorator DecoratorEmptyTriangle = new LinkDecorator();
		public static readonly LinkDecorator DecoratorFilledTriangle = new LinkDecorator();
		public static readonly LinkDecorator DecoratorEmptyDiamond = new LinkDecorator();
		public static readonly LinkDecorator DecoratorFilledDiamond = new LinkDecorator();
	}

	public class DiagramItem
	{
		public DiagramItem(ShapeElement shape) { this.Shape = shape; }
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
		public ShapeElement HitShape { get { return this.HitDiagramItem == null ? null : this.HitDiagramItem.Shape; } }
	}

	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(DiagramClientView view) { this.DiagramClientView = view; }
		public DiagramClientView DiagramClientView { get; private set; }
		public bool Handled { get; set; }
		public DiagramItem HitDiagramItem { get; set; }
	}

	public class DiagramPointEventArgs : DiagramEventArgs
	{
		public DiagramPointEventArgs(DiagramClientView view, PointD point) : base(view) { this.MousePosition = point; }
		public PointD MousePosition { get; private set; }
	}

	public class DiagramKeyEventArgs : DiagramEventArgs
	{
		public DiagramKeyEventArgs(DiagramClientView view, Keys keyCode) : base(view) { this.KeyCode = keyCode; }
		public Keys KeyCode { get; private set; }
		public bool Control { get; set; }
		public bool Shift { get; set; }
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

	public abstract class MouseAction
	{
		protected MouseAction(Diagram diagram) { this.Diagram = diagram; }
		public Diagram Diagram { get; private set; }
		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition) { return currentCursor; }
	}

	public interface IConnectionType { }

	public abstract class ConnectionType : IConnectionType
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

		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			return new LinkedElementCollection<PresentationElement>(element, SubjectDomainRoleId);
		}

		public static ModelElement GetSubject(PresentationElement element)
		{
			return DomainRoleInfo.GetLinkedElement(element, PresentationDomainRoleId);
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
		public LinkedElementCollection<ShapeElement> RelativeChildShapes { get { return this.NestedChildShapes; } }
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

		public RectangleD AbsoluteBounds { get; set; }
		public RectangleD BoundingBox { get { return this.AbsoluteBounds; } }
		public PointD Location { get { return this.AbsoluteBounds.Location; } set { RectangleD r = this.AbsoluteBounds; r.Location = value; this.AbsoluteBounds = r; } }
		public SizeD Size { get { return this.AbsoluteBounds.Size; } set { RectangleD r = this.AbsoluteBounds; r.Size = value; this.AbsoluteBounds = r; } }
		public virtual SizeD DefaultSize { get { return new SizeD(1, 1); } }
		public virtual bool IsExpanded { get; set; }
		public bool IsVisible { get { return !this.Hidden; } }
		public bool Hidden { get; set; }
		public virtual bool CanFocus { get { return true; } }
		public virtual bool CanSelect { get { return true; } }
		public virtual bool HasToolTip { get { return false; } }
		public virtual bool HasBackgroundGradient { get { return false; } }
		public virtual ShapeGeometry ShapeGeometry { get { return ShapeGeometries.Rectangle; } }
		public virtual IList<ShapeField> ShapeFields { get { return this.CreateShapeFields(); } }
		public virtual IList<Decorator> Decorators { get { return this.CreateDecorators(); } }
		protected virtual StyleSet ClassStyleSet { get { StyleSet s = new StyleSet(); this.InitializeResources(s); return s; } }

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
		public virtual void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup) { }
		public virtual void OnChildConfigured(ShapeElement child, bool childWasPlaced, bool createdDuringViewFixup) { }
		public virtual void OnDoubleClick(DiagramPointEventArgs e) { }
		public virtual void OnKeyDown(DiagramKeyEventArgs e) { }
		public virtual void OnKeyUp(DiagramKeyEventArgs e) { }
		public virtual void OnViewMouseEnter(DiagramPointEventArgs pointArgs) { }
		public virtual void OnBeforePaint() { }
		public virtual void OnPaintShape(DiagramPaintEventArgs e) { }
		public virtual string GetToolTipText(DiagramItem item) { return string.Empty; }
		public virtual void Invalidate() { }
		public virtual void Invalidate(bool refreshBitmap) { }
		public virtual void OnOrphaned(SerializationResult serializationResult) { }
		public virtual bool ShouldAddShapeForElement(ModelElement element) { return true; }
		public virtual ShapeElement CreateChildShape(ModelElement element) { return null; }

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
				shape.OnInitialize();
			}
			return shape;
		}
	}

	public class DiagramPaintEventArgs : EventArgs
	{
		public DiagramPaintEventArgs(Graphics graphics, RectangleD clipRectangle, DiagramClientView view) { this.Graphics = graphics; this.ClipRectangle = clipRectangle; this.View = view; }
		public Graphics Graphics { get; private set; }
		public RectangleD ClipRectangle { get; private set; }
		public DiagramClientView View { get; private set; }
	}

	public abstract class NodeShape : ShapeElement
	{
		protected NodeShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual NodeSides ResizableSides { get { return NodeSides.All; } }
		public virtual bool IsSingleCompartmentHeaderVisible { get { return true; } }
		public LinkedElementCollection<LinkShape> FromRoleLinkShapes { get { return new LinkedElementCollection<LinkShape>(this, LinkConnectsToNode.NodesDomainRoleId); } }
		public LinkedElementCollection<LinkShape> ToRoleLinkShapes { get { return this.FromRoleLinkShapes; } }
	}

	[Flags]
	public enum NodeSides { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }

	public abstract class LinkShape : ShapeElement
	{
		protected LinkShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual LinkDecorator DecoratorFrom { get; set; }
		public virtual LinkDecorator DecoratorTo { get; set; }
		protected virtual GraphObject.VGRoutingStyle DefaultRoutingStyle { get { return GraphObject.VGRoutingStyle.VGRouteStraight; } }
		public GraphObject.VGRoutingStyle RoutingStyle { get; set; }
	}

	public abstract class BinaryLinkShape : LinkShape
	{
		protected BinaryLinkShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public NodeShape FromShape { get; set; }
		public NodeShape ToShape { get; set; }

		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			this.FromShape = fromShape;
			this.ToShape = toShape;
		}
	}

	public class CompartmentDescription
	{
		public CompartmentDescription(string name, string title) { this.Name = name; this.Title = title; }
		public string Name { get; private set; }
		public string Title { get; private set; }
		public bool IsDefaultCollapsed { get; set; }
	}

	public delegate IList ElementListGetter(ModelElement element);
	public delegate string DisplayImageGetter(ModelElement element);

	public class ElementListCompartmentDescription : CompartmentDescription
	{
		public ElementListCompartmentDescription(string name, string title, Color titleFillColor, bool allowCustomTitleFillColor, Color compartmentFillColor, bool allowCustomCompartmentFillColor, Font titleFont, Font itemFont, bool isDefaultCollapsed)
			: base(name, title)
		{
			this.IsDefaultCollapsed = isDefaultCollapsed;
		}
	}

	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId) { this.CompartmentId = compartmentId; }
		public string CompartmentId { get; private set; }
	}

	public class ElementListCompartmentMapping : CompartmentMapping
	{
		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter)
			: base(compartmentId)
		{
			this.DisplayPropertyId = displayPropertyId;
			this.DomainClassId = domainClassId;
			this.ElementListGetter = elementListGetter;
		}

		public Guid DisplayPropertyId { get; private set; }
		public Guid DomainClassId { get; private set; }
		public ElementListGetter ElementListGetter { get; private set; }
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
	}

	public abstract class CompartmentShape : NodeShape
	{
		protected CompartmentShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		public virtual CompartmentDescription[] GetCompartmentDescriptions() { return new CompartmentDescription[0]; }
		protected virtual CompartmentMapping[] GetCompartmentMappings(Type melType) { return new CompartmentMapping[0]; }
		public ReadOnlyCollection<Compartment> Compartments { get { return this.NestedChildShapes.OfType<Compartment>().ToList().AsReadOnly(); } }
		public ElementListCompartment FindCompartment(string name) { return this.NestedChildShapes.OfType<ElementListCompartment>().FirstOrDefault(c => c.Name == name); }
	}

	public abstract class SwimlaneShape : NodeShape
	{
		protected SwimlaneShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
	}

	/// <summary>A diagram: the top shape; its child shapes present the model's elements.</summary>
	public abstract class Diagram : NodeShape
	{
		protected Diagram(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }

		public string Name { get; set; }
		public DiagramView ActiveDiagramView { get; set; }
		public IList<DiagramView> ClientViews { get { return this.ActiveDiagramView == null ? new List<DiagramView>() : new List<DiagramView> { this.ActiveDiagramView }; } }
		public virtual bool ShowGrid { get; set; }
		public virtual bool SnapToGrid { get; set; }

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
		public virtual bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo) { return false; }
		public virtual bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo, bool includeTolerance) { return false; }
		public virtual void OnDragOver(GraphObject.DiagramDragEventArgs e) { }
		public virtual void OnDragDrop(GraphObject.DiagramDragEventArgs e) { }
		public virtual void AutoLayoutShapeElements(ICollection shapeElementCollection) { }
		public virtual void AutoLayoutShapeElements(ICollection shapeElementCollection, GraphObject.VGRoutingStyle routingStyle, GraphObject.PlacementValueStyle placementStyle, bool route) { }
		public Bitmap CreateBitmap(ICollection selection, DiagramClientView.BitmapPreference preference) { return new Bitmap(1, 1); }
		public Type CreateBitmapPreference { get { return typeof(DiagramClientView.BitmapPreference); } }
		public static void FixUpDiagram(ModelElement existingParent, ModelElement newChild) { }
	}

	/// <summary>The control that shows a diagram; a plain control here.</summary>
	public class DiagramView : UserControl
	{
		public DiagramView() { this.DiagramClientView = new DiagramClientView(this); }
		public Diagram Diagram { get; set; }
		public DiagramClientView DiagramClientView { get; private set; }
		public virtual bool HasWatermark { get; set; }
		public string Watermark { get; set; }
		public Diagram0Selection Selection { get { return this.DiagramClientView.Selection; } }
	}

	public class Diagram0Selection : List<DiagramItem>
	{
		public DiagramItem PrimaryItem { get { return this.Count == 0 ? null : this[0]; } }
		public DiagramItem FocusedItem { get { return this.PrimaryItem; } }
		public void Set(DiagramItem item) { this.Clear(); this.Add(item); }
		public DiagramItem[] TopLevelItems { get { return this.ToArray(); } }
	}

	public class DiagramClientView : Control
	{
		public enum BitmapPreference { Default, Bitmap, Metafile }

		public DiagramClientView(DiagramView view) { this.DiagramView = view; this.Selection = new Diagram0Selection(); this.ZoomFactor = 1; }
		public DiagramView DiagramView { get; private set; }
		public Diagram Diagram { get { return this.DiagramView.Diagram; } }
		public Diagram0Selection Selection { get; private set; }
		public float ZoomFactor { get; set; }
		public RectangleD ViewBounds { get; set; }
		public MouseAction ActiveMouseAction { get; set; }
		public void ZoomToFit() { this.ZoomFactor = 1; }
		public void ZoomIn() { this.ZoomFactor *= 1.25f; }
		public void ZoomOut() { this.ZoomFactor /= 1.25f; }
		public void ZoomAtViewCenter(float zoomFactor) { this.ZoomFactor = zoomFactor; }
		public void EnsureVisible(RectangleD bounds) { }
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
	}
}
