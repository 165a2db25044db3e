// Stand-in for the VS DSL modeling framework, shell part: the package, editor factory, document
// data and views, tool windows (each in a frame shown as a window on the screen), command helpers
// and registration attributes, running over the VS shell package types without a real IDE behind them.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	[Flags]
	public enum RelatedFileType { None = 0, FileName = 1, Nestable = 2, Relationship = 4 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideRelatedFileAttribute : RegistrationAttribute
	{
		public ProvideRelatedFileAttribute(string primaryFileExtension, string relatedFileExtension) { }
		public string ProjectSystem { get; set; }
		public RelatedFileType FileOptions { get; set; }
		/// <summary>
		/// Register and Unregister are empty, so nothing is written to the registry and the
		/// constructor's extensions are dropped. The shell's registration attributes write their
		/// keys when the package is registered.
		/// </summary>
		public override void Register(RegistrationContext context) { }
		public override void Unregister(RegistrationContext context) { }

	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RegisterAsDslToolsEditorAttribute : RegistrationAttribute
	{
		public override void Register(RegistrationContext context) { }
		public override void Unregister(RegistrationContext context) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideBindingPathAttribute : RegistrationAttribute
	{
		public override void Register(RegistrationContext context) { }
		public override void Unregister(RegistrationContext context) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute : RegistrationAttribute
	{
		public ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute(string name, Type editorFactoryType) { }
		public override void Register(RegistrationContext context) { }
		public override void Unregister(RegistrationContext context) { }
	}

	public static class PackageUtility
	{
		public static DialogResult ShowMessageBox(IServiceProvider serviceProvider, string message, OLEMSGBUTTON buttons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON icon)
		{
			// The service provider, default button and icon are ignored, and a plain Windows Forms
			// box with an empty caption is shown. The shell's helper shows its own message box
			// with the given icon and default button.
			return MessageBox.Show(message, string.Empty, buttons == OLEMSGBUTTON.OLEMSGBUTTON_YESNO ? MessageBoxButtons.YesNo : buttons == OLEMSGBUTTON.OLEMSGBUTTON_YESNOCANCEL ? MessageBoxButtons.YesNoCancel : buttons == OLEMSGBUTTON.OLEMSGBUTTON_OKCANCEL ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK);
		}
	}

	public static class CommonModelingCommands
	{
		public static readonly Guid CommonModelingGuid = new Guid("2b7a2a3c-7a3b-4f1e-9d7c-1b7f8e9a0c01");
		public static readonly CommandID ValidateModel = new CommandID(CommonModelingGuid, 0x101);
	}

	/// <summary>A menu command whose status handler decides visibility and enabled state.</summary>
	public class DynamicStatusMenuCommand : OleMenuCommand
	{
		public DynamicStatusMenuCommand(EventHandler statusHandler, EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, null, statusHandler, id)
		{
		}
	}

	/// <summary>Base of a designer's command set: the commands it adds to the menu service and
	/// the document view and selection they act on.</summary>
	public abstract class CommandSet
	{
		protected CommandSet(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		protected IMenuCommandService MenuService { get { return this.ServiceProvider.GetService(typeof(IMenuCommandService)) as IMenuCommandService; } }
		protected DiagramDocView CurrentDocView { get { return ModelingDocView.Active as DiagramDocView; } }
		protected ModelingDocData CurrentDocData { get { return this.CurrentDocView == null ? null : this.CurrentDocView.DocData; } }
		protected System.Collections.ICollection CurrentSelection { get { return this.CurrentDocView == null ? new object[0] : this.CurrentDocView.GetSelectedComponents(); } }
		/// <summary>The selection's primary item (its first), however many items are selected.</summary>
		protected object SingleSelection { get { return this.CurrentDocView == null ? null : this.CurrentDocView.PrimarySelection; } }

		public void Initialize()
		{
			IMenuCommandService service = this.MenuService;
			if (service != null)
			{
				foreach (MenuCommand command in this.GetMenuCommands())
				{
					service.AddCommand(command);
				}
			}
		}

		/// <summary>The standard commands that a designer's command set serves through the Process* members:
		/// delete, select all and print preview.</summary>
		protected virtual IList<MenuCommand> GetMenuCommands()
		{
			List<MenuCommand> commands = new List<MenuCommand>();
			commands.Add(new DynamicStatusMenuCommand((sender, e) => this.ProcessOnStatusDeleteCommand((MenuCommand)sender), (sender, e) => this.ProcessOnMenuDeleteCommand(), StandardCommands.Delete));
			commands.Add(new DynamicStatusMenuCommand(this.OnStatusDocView, (sender, e) => this.ProcessOnMenuSelectAllCommand(), StandardCommands.SelectAll));
			commands.Add(new DynamicStatusMenuCommand(this.OnStatusDocView, (sender, e) => this.ProcessOnMenuPrintPreviewCommand(), new CommandID(VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.PrintPreview)));
			return commands;
		}

		private void OnStatusDocView(object sender, EventArgs e)
		{
			MenuCommand command = (MenuCommand)sender;
			command.Enabled = command.Visible = this.CurrentDocView != null;
		}

		protected bool IsDiagramSelected()
		{
			return this.CurrentSelection.OfType<object>().Any(o => o is Diagram);
		}

		/// <summary>Deletes the model elements selected (or presented by the selected shapes).</summary>
		protected virtual void ProcessOnMenuDeleteCommand()
		{
			List<ModelElement> elements = this.CurrentSelection.OfType<ModelElement>().Where(e => !(e is Diagram)).Select(e => e is PresentationElement && ((PresentationElement)e).Subject != null ? ((PresentationElement)e).Subject : e).Distinct().ToList();
			if (elements.Count == 0)
			{
				return;
			}
			using (Transaction t = elements[0].Store.TransactionManager.BeginTransaction("Delete"))
			{
				foreach (ModelElement e in elements)
				{
					e.Delete();
				}
				t.Commit();
			}
		}

		protected virtual void ProcessOnStatusDeleteCommand(MenuCommand command)
		{
			command.Enabled = command.Visible = this.CurrentSelection.OfType<ModelElement>().Any(e => !(e is Diagram));
		}

		protected virtual void ProcessOnStatusEditCompartmentItemCommand(MenuCommand command)
		{
			command.Enabled = command.Visible = this.SingleSelection != null;
		}

		protected virtual void ProcessOnMenuSelectAllCommand()
		{
			SingleDiagramDocView view = this.CurrentDocView as SingleDiagramDocView;
			if (view != null && view.Diagram != null)
			{
				view.SetSelectedComponents(view.Diagram.NestedChildShapes.ToList());
			}
		}

		/// <summary>
		/// Print preview does nothing in this stub, although the command stays enabled whenever a
		/// diagram view is active. The designer's real command opens a print preview of the
		/// diagram.
		/// </summary>
		protected virtual void ProcessOnMenuPrintPreviewCommand() { }
	}

	/// <summary>The package of a DSL designer: creates the tool windows and holds the toolbox items.</summary>
	public abstract partial class ModelingPackage : Package
	{
		private readonly Dictionary<Type, ToolWindow> toolWindows = new Dictionary<Type, ToolWindow>();

		/// <summary>The package offers the service that tells which document view is current.</summary>
		protected override void Initialize()
		{
			base.Initialize();
			((IServiceContainer)this).AddService(typeof(IMonitorSelectionService), new MonitorSelectionService());
		}

		/// <summary>Toolbox items come from CreateToolboxItems; there is no toolbox window to fill.</summary>
		protected void SetupDynamicToolbox() { }

		protected virtual IList<ModelingToolboxItem> CreateToolboxItems() { return new List<ModelingToolboxItem>(); }
		protected virtual object GetToolboxItemData(string itemId, DataFormats.Format format) { return null; }

		protected void AddToolWindow(Type toolWindowType)
		{
			if (!this.toolWindows.ContainsKey(toolWindowType))
			{
				this.toolWindows[toolWindowType] = null;
			}
		}

		public ToolWindow GetToolWindow(Type toolWindowType, bool create)
		{
			ToolWindow w;
			if (this.toolWindows.TryGetValue(toolWindowType, out w) && w != null)
			{
				return w;
			}
			if (!create)
			{
				return null;
			}
			w = (ToolWindow)Activator.CreateInstance(toolWindowType, new object[] { (IServiceProvider)this });
			this.toolWindows[toolWindowType] = w;
			// As the shell does for a new tool window: a frame, hidden until shown, holds the pane.
			((ToolWindowPane)w).Frame = new ToolWindowFrame(w);
			return w;
		}

	}

	public abstract class ToolWindow : ToolWindowPane
	{
		protected ToolWindow(IServiceProvider serviceProvider) : base(serviceProvider) { }
		protected ToolWindow() : base(null) { }

		public virtual string WindowTitle { get { return string.Empty; } }
		protected virtual int BitmapResource { get { return 0; } }
		protected virtual int BitmapIndex { get { return 0; } }
		protected virtual CommandID ContextMenuId { get { return null; } }
		public new IVsWindowFrame Frame { get { return base.Frame as IVsWindowFrame; } }
		public IServiceProvider ServiceProvider { get { return (IServiceProvider)this; } }
		public ModelingDocData DocData { get; private set; }
		protected virtual bool EnableUndo { get { return false; } }
		private System.Collections.ICollection selection = new object[0];
		public virtual void SetSelectedComponents(System.Collections.ICollection components) { this.selection = components ?? new object[0]; this.OnSelectionChanged(EventArgs.Empty); }
		public object PrimarySelection { get { return this.selection.OfType<object>().FirstOrDefault(); } }
		public virtual Control ContainerControl { get { return this.Window as Control; } }
		public bool Zombied { get; private set; }
		protected virtual void OnToolWindowCreate() { }
		protected virtual void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView) { }
		protected virtual void OnSelectionChanged(EventArgs e) { }

		public void Show()
		{
			IVsWindowFrame frame = this.Frame as IVsWindowFrame;
			if (frame != null)
			{
				frame.Show();
			}
		}

		/// <summary>The frame is made: the window creates its control, then hears of the document
		/// view that is active and of its selection, as the shell's selection tracking tells a new window.</summary>
		public override void OnToolWindowCreated()
		{
			this.OnToolWindowCreate();
			ModelingDocView view = ModelingDocView.Active;
			if (view != null)
			{
				this.OnDocumentWindowChanged(null, view);
				view.RaiseSelectionChanged();
			}
		}
	}

	/// <summary>
	/// The shell's frame of a tool window: a window on the screen holding the pane's control under
	/// a bar with the pane's title and the frame's close button. Closing it hides it, as the shell
	/// hides a tool window, so that showing it again shows the same pane.
	/// </summary>
	internal sealed class ToolWindowFrame : IVsWindowFrame
	{
		private readonly ToolWindow pane;
		private Form form;
		private Label caption;

		public ToolWindowFrame(ToolWindow pane)
		{
			this.pane = pane;
		}

		private Form Form
		{
			get
			{
				if (this.form == null)
				{
					this.form = new Form { Text = this.pane.WindowTitle, Width = 640, Height = 600 };
					Control control = this.pane.Window as Control;
					if (control != null)
					{
						control.Dock = DockStyle.Fill;
						this.form.Controls.Add(control);
					}
					Panel bar = new Panel { Dock = DockStyle.Top, Height = 26 };
					Button close = new Button { Text = "Close", Dock = DockStyle.Right };
					close.Click += (sender, e) => this.form.Hide();
					this.caption = new Label { Text = this.form.Text, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
					bar.Controls.Add(this.caption);
					bar.Controls.Add(close);
					this.form.Controls.Add(bar);
					this.form.FormClosing += (sender, e) =>
					{
						if (e.CloseReason == CloseReason.UserClosing)
						{
							e.Cancel = true;
							this.form.Hide();
						}
					};
				}
				return this.form;
			}
		}

		public int Show() { this.Form.Show(); this.Form.Activate(); return VSConstants.S_OK; }
		public int ShowNoActivate() { this.Form.Show(); return VSConstants.S_OK; }
		public int Hide() { this.Form.Hide(); return VSConstants.S_OK; }
		public int IsVisible() { return this.form != null && this.form.Visible ? VSConstants.S_OK : VSConstants.S_FALSE; }
		public int IsOnScreen(out int pfOnScreen) { pfOnScreen = this.IsVisible() == VSConstants.S_OK ? 1 : 0; return VSConstants.S_OK; }
		public int CloseFrame(uint grfSaveOptions) { return this.Hide(); }

		public int SetProperty(int propid, object var)
		{
			if (propid != (int)__VSFPROPID.VSFPROPID_Caption)
			{
				return VSConstants.E_NOTIMPL;
			}
			this.Form.Text = this.caption.Text = (string)var;
			return VSConstants.S_OK;
		}

		public int GetProperty(int propid, out object pvar)
		{
			// Only the caption property is answered here, and any other property id gives
			// E_NOTIMPL. The shell's window frame answers many other frame properties.
			pvar = propid == (int)__VSFPROPID.VSFPROPID_Caption ? this.Form.Text : null;
			return pvar != null ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
		}

		public int SetFramePos(VSSETFRAMEPOS dwSFP, ref Guid rguidRelativeTo, int x, int y, int cx, int cy) { return VSConstants.E_NOTIMPL; }
		public int GetFramePos(VSSETFRAMEPOS[] pdwSFP, out Guid pguidRelativeTo, out int px, out int py, out int pcx, out int pcy) { pguidRelativeTo = Guid.Empty; px = py = pcx = pcy = 0; return VSConstants.E_NOTIMPL; }
		public int GetGuidProperty(int propid, out Guid pguid) { pguid = Guid.Empty; return VSConstants.E_NOTIMPL; }
		public int SetGuidProperty(int propid, ref Guid rguid) { return VSConstants.E_NOTIMPL; }
		public int QueryViewInterface(ref Guid riid, out IntPtr ppv) { ppv = IntPtr.Zero; return VSConstants.E_NOINTERFACE; }
	}

	/// <summary>The tree of model elements shown in a model explorer tool window.</summary>
	public class ModelExplorerTreeContainer : UserControl
	{
		public ModelExplorerTreeContainer(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
			this.ObjectModelBrowser = new TreeView();
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public TreeView ObjectModelBrowser { get; private set; }
		public ModelElement RootElement { get; set; }
		public ModelingDocData ModelingDocData { get; set; }
		/// <summary>
		/// The tree is never filled in this stub, and ObjectModelBrowser is never added to the
		/// control's Controls. The framework's explorer builds its nodes from the root element and
		/// shows the tree in the control.
		/// </summary>
		public virtual void RefreshBrowserView() { }
		public virtual void Clear() { this.ObjectModelBrowser.Nodes.Clear(); }
		public object SelectedNode { get { return this.ObjectModelBrowser.SelectedNode; } }
	}

	/// <summary>Document data of a model file: its store, file name, root element and views.</summary>
	public abstract class DocData : IDisposable
	{
		private readonly List<ModelingDocView> views = new List<ModelingDocView>();

		protected DocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			this.ServiceProvider = serviceProvider;
			this.EditorFactoryId = editorFactoryId;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public Guid EditorFactoryId { get; private set; }
		public uint Cookie { get; set; }
		public string FileName { get; protected set; }
		public IVsHierarchy Hierarchy { get; set; }
		public uint ItemId { get; set; }
		public bool IsDirty { get; protected set; }
		public bool IsReadOnly { get; set; }
		public Encoding Encoding { get; set; }
		public IList<ModelingDocView> DocViews { get { return this.views; } }
		internal void AddView(ModelingDocView view) { this.views.Add(view); }

		public object GetService(Type serviceType) { return this.ServiceProvider == null ? null : this.ServiceProvider.GetService(serviceType); }

		public int SetDocDataDirty(int dirty)
		{
			this.IsDirty = dirty != 0;
			return 0;
		}

		public event EventHandler DocumentClosing;

		/// <summary>
		/// Nothing is read from the file here; only FileName is recorded. Subclasses that override
		/// Load must parse the model themselves, because the real framework's load reads and
		/// deserializes the file.
		/// </summary>
		protected virtual void Load(string fileName, bool isReload)
		{
			this.FileName = fileName;
			if (isReload)
			{
				this.OnDocumentReloaded(EventArgs.Empty);
			}
		}

		public void SaveAs(string fileName)
		{
			this.OnDocumentSaving(EventArgs.Empty);
			string old = this.FileName;
			this.Save(fileName);
			this.FileName = fileName;
			this.IsDirty = false;
			this.OnDocumentSaved(new DocumentSavedEventArgs(old, fileName));
		}

		protected virtual void Save(string fileName) { }
		protected virtual void OnDocumentLoaded(EventArgs e) { }
		protected virtual void OnDocumentReloaded(EventArgs e) { }
		protected virtual void OnDocumentSaving(EventArgs e) { }
		protected virtual void OnDocumentSaved(EventArgs e) { }
		protected virtual void OnDocumentClosing(EventArgs e) { if (this.DocumentClosing != null) this.DocumentClosing(this, e); }
		public void Close() { this.OnDocumentClosing(EventArgs.Empty); }
		/// <summary>Loads the document, then tells it that it is loaded, whatever Load is overridden by.</summary>
		public virtual void LoadFile(string fileName)
		{
			this.FileName = fileName;
			this.Load(fileName, false);
			this.OnDocumentLoaded(EventArgs.Empty);
		}
		protected virtual bool CanSave(bool allowUserInterface) { return true; }
		protected virtual void SaveSubordinateFile(DocData subordinateDocument, string fileName) { }
		public virtual void MarkDocumentChangedForBackup() { }
		protected virtual string FormatList { get { return string.Empty; } }

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}

	/// <summary>The store of a document; the encoding set here is the document's, which its saves write in.</summary>
	public class ModelingDocStore
	{
		private readonly DocData docData;

		internal ModelingDocStore(Store store, DocData docData) { this.Store = store; this.docData = docData; }
		public Store Store { get; private set; }
		public void SetEncoding(Encoding encoding) { this.docData.Encoding = encoding; }
	}

	public abstract class ModelingDocData : DocData
	{
		private Store store;
		private ModelElement rootElement;
		private VsValidationController validationController;

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId) : base(serviceProvider, editorFactoryId) { }

		public Store Store
		{
			get
			{
				if (this.store == null)
				{
					this.store = this.CreateStore();
					this.ModelingDocStore = new ModelingDocStore(this.store, this);
				}
				return this.store;
			}
		}

		public ModelingDocStore ModelingDocStore { get; private set; }
		public ModelElement RootElement { get { return this.rootElement; } }
		protected void SetRootElement(ModelElement element) { this.rootElement = element; }
		protected virtual bool EnableUndo { get { return true; } }
		protected virtual string SerializedModel { get { return string.Empty; } set { } }
		protected virtual IList<Type> GetDomainModels() { return new List<Type>(); }

		protected virtual Store CreateStore()
		{
			return new Store(this.ServiceProvider, this.GetDomainModels().ToArray());
		}

		public VsValidationController ValidationController
		{
			get
			{
				if (this.validationController == null)
				{
					this.validationController = this.CreateValidationController();
				}
				return this.validationController;
			}
		}

		protected virtual VsValidationController CreateValidationController() { return new VsValidationController(this.ServiceProvider); }
		/// <summary>The model is read inside a serializing transaction, as the shell opens one for its load;
		/// the document is told that it is loaded once that is committed.</summary>
		public override void LoadFile(string fileName)
		{
			this.FileName = fileName;
			using (Transaction transaction = this.Store.TransactionManager.BeginTransaction("Load", true))
			{
				this.Load(fileName, false);
				transaction.Commit();
			}
			this.OnDocumentLoaded(EventArgs.Empty);
		}

		internal ModelingEditorFactory EditorFactory { get; set; }
		protected virtual void OnDocumentLoaded() { }

		protected override void OnDocumentLoaded(EventArgs e)
		{
			base.OnDocumentLoaded(e);
			this.OnDocumentLoaded();
		}

		/// <summary>Opens another view of this document through the editor factory that opened it.</summary>
		public virtual void OpenView(Guid logicalView, object viewContext)
		{
			if (this.EditorFactory != null)
			{
				this.EditorFactory.OpenView(this, logicalView, viewContext);
			}
		}
		protected virtual string MapLogicalView(Guid logicalView, object viewContext) { return string.Empty; }

		/// <summary>The document's entries go to the shell's error list, through a task provider of its task list (none where there is no shell).</summary>
		public void AddErrorListItem(ErrorListItem item) { if (this.GetService(typeof(SVsTaskList)) != null) new ErrorListProvider(this.ServiceProvider).Tasks.Add(item); }
		public void SuspendErrorListRefresh() { }
		public void ResumeErrorListRefresh() { }
		/// <summary>
		/// Suspending and resuming file change notifications do nothing in this stub. The real
		/// document data stops and restarts the shell's watch on the file, so a save is not
		/// reported back as an outside change.
		/// </summary>
		public void SuspendFileChangeNotification(string fileName) { }
		public void ResumeFileChangeNotification(string fileName) { }
		public virtual void Initialize(Store sharedStore) { }
	}

	public abstract class ModelingDocView : IDisposable
	{
		protected ModelingDocView(ModelingDocData docData, IServiceProvider serviceProvider)
		{
			this.DocData = docData;
			this.ServiceProvider = serviceProvider;
			if (docData != null)
			{
				docData.AddView(this);
			}
			Active = this;
		}

		public ModelingDocData DocData { get; private set; }
		public IServiceProvider ServiceProvider { get; private set; }
		internal static ModelingDocView Active { get; private set; }
		public virtual IWin32Window Window { get { return null; } }
		public IVsWindowFrame Frame { get; set; }
		public event EventHandler SelectionChanged;
		protected virtual string DefaultToolboxTabName { get { return string.Empty; } }
		protected virtual int DefaultToolboxTabToolboxItemsCount { get { return 0; } }
		protected virtual CommandID ContextMenuId { get { return null; } }
		public object PrimarySelection { get { return this.GetSelectedComponents().OfType<object>().FirstOrDefault(); } }
		public int SelectionCount { get { return this.GetSelectedComponents().Count; } }
		private System.Collections.ICollection selection = new object[0];
		public System.Collections.ICollection GetSelectedComponents() { return this.selection; }
		public virtual void SetSelectedComponents(System.Collections.ICollection components) { this.selection = components ?? new object[0]; this.OnSelectionChanged(EventArgs.Empty); }
		protected virtual void OnSelectionChanged(EventArgs e) { Active = this; if (this.SelectionChanged != null) this.SelectionChanged(this, e); }
		internal void RaiseSelectionChanged() { this.OnSelectionChanged(EventArgs.Empty); }
		protected internal virtual bool LoadView() { return true; }
		public object GetService(Type serviceType) { return this.ServiceProvider == null ? null : this.ServiceProvider.GetService(serviceType); }
		public ISelectionService SelectionService { get { return this.GetService(typeof(ISelectionService)) as ISelectionService; } }
		public IHelpService SelectionHelpService { get { return this.GetService(typeof(IHelpService)) as IHelpService; } }

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (Active == this)
			{
				Active = null;
			}
		}
	}

	public abstract class DiagramDocView : ModelingDocView
	{
		protected DiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider) { }
		public virtual Diagram CurrentDiagram { get { return null; } }
		public PointD ContextMenuMousePosition { get; set; }
	}

	/// <summary>An entry of the error list that a document posts.</summary>
	public abstract class ErrorListItem : ErrorTask
	{
		protected ErrorListItem(string text, string document, TaskPriority priority, TaskErrorCategory category, int line, int column)
		{
			this.Text = text;
			this.Document = document;
			this.Priority = priority;
			this.ErrorCategory = category;
			this.Line = line;
			this.Column = column;
		}
	}

	public class SimpleErrorListItem : ErrorListItem
	{
		public SimpleErrorListItem(string text, string document, TaskPriority priority, TaskErrorCategory category) : base(text, document, priority, category, 0, 0) { }
	}

	/// <summary>An error list entry for a message of a load or save, placed at the message's file and line.</summary>
	public class SerializationErrorListItem : ErrorListItem
	{
		public SerializationErrorListItem(IServiceProvider serviceProvider, SerializationMessage message)
			: base(message.Message, message.Location, TaskPriority.Normal,
				message.Kind == SerializationMessageKind.Error ? TaskErrorCategory.Error : message.Kind == SerializationMessageKind.Warning ? TaskErrorCategory.Warning : TaskErrorCategory.Message,
				Math.Max(message.Line - 1, 0), Math.Max(message.Column - 1, 0))
		{
			this.SerializationMessage = message;
		}

		public SerializationMessage SerializationMessage { get; private set; }
	}

	public abstract class SingleDiagramDocView : DiagramDocView
	{
		private DiagramView designer;

		protected SingleDiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider) { }

		public Diagram Diagram
		{
			get { return this.designer == null ? null : this.designer.Diagram; }
			set { if (this.designer == null) this.designer = new DiagramView(); this.designer.Diagram = value; }
		}

		public override Diagram CurrentDiagram { get { return this.Diagram; } }
		public override IWin32Window Window { get { return this.designer; } }

		/// <summary>The shapes selected are the diagram view's selection too, the first its primary item.</summary>
		public override void SetSelectedComponents(System.Collections.ICollection components)
		{
			if (this.designer != null)
			{
				this.designer.Selection.Clear();
				this.designer.Selection.AddRange((components ?? new object[0]).OfType<ShapeElement>().Select(s => new DiagramItem(s)));
			}
			base.SetSelectedComponents(components);
		}
	}

	public abstract class ModelingEditorFactory : IVsEditorFactory
	{
		protected ModelingEditorFactory(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public virtual ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId) { return null; }
		protected abstract ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption);
		protected virtual string MapLogicalView(Guid logicalView, object viewContext) { return null; }
		public virtual void Initialize(Store sharedStore) { }

		public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting, out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			// There is no COM to hand out pointers: the document is loaded and its view made the
			// active one, which is where the package's commands find them.
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pguidCmdUI = Guid.Empty;
			pgrfCDW = 0;
			ModelingDocData docData = this.CreateDocData(pszMkDocument, pvHier, itemid);
			if (docData == null)
			{
				pbstrEditorCaption = null;
				return VSConstants.E_FAIL;
			}
			docData.EditorFactory = this;
			// As the shell registers the document: with its project's hierarchy and item id.
			docData.Hierarchy = pvHier;
			docData.ItemId = itemid;
			docData.LoadFile(pszMkDocument);
			ModelingDocView view = this.CreateDocView(docData, pszPhysicalView ?? string.Empty, out pbstrEditorCaption);
			view.LoadView();
			return VSConstants.S_OK;
		}

		/// <summary>A view of an open document for the physical view that the logical view maps to.</summary>
		internal void OpenView(ModelingDocData docData, Guid logicalView, object viewContext)
		{
			string caption;
			ModelingDocView view = this.CreateDocView(docData, this.MapLogicalView(logicalView, viewContext) ?? string.Empty, out caption);
			if (view != null)
			{
				view.LoadView();
			}
		}

		/// <summary>
		/// The OLE site is ignored and 0 is returned. The shell's editor factory keeps the site as
		/// its service provider, whereas this one keeps only the provider given to its constructor.
		/// </summary>
		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { return 0; }
		public int Close() { return 0; }

		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = this.MapLogicalView(rguidLogicalView, null);
			return 0;
		}
	}

	public class VsValidationController : ValidationController
	{
		public VsValidationController(IServiceProvider serviceProvider) { this.ServiceProvider = serviceProvider; }
		public IServiceProvider ServiceProvider { get; private set; }
	}

	public class ErrorListObserver : ValidationMessageObserver, IDisposable
	{
		public ErrorListObserver(IServiceProvider serviceProvider) { this.ServiceProvider = serviceProvider; }
		public IServiceProvider ServiceProvider { get; private set; }
		public void Dispose() { }

		/// <summary>A validation message goes to the shell's error list, as the document's entries do (none where there is no shell).</summary>
		protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
		{
			if (this.ServiceProvider != null && this.ServiceProvider.GetService(typeof(SVsTaskList)) != null)
			{
				TaskErrorCategory category = addedMessage.Type == ViolationType.Error ? TaskErrorCategory.Error : addedMessage.Type == ViolationType.Warning ? TaskErrorCategory.Warning : TaskErrorCategory.Message;
				new ErrorListProvider(this.ServiceProvider).Tasks.Add(new SimpleErrorListItem(addedMessage.Description, addedMessage.File, TaskPriority.Normal, category));
			}
		}
	}

	public class ModelingSchemaResolver : ISchemaResolver
	{
		public ModelingSchemaResolver(IServiceProvider serviceProvider) { }

		/// <summary>
		/// An empty list is always returned, whatever the namespace. The framework's resolver looks
		/// up the schema files registered for that target namespace.
		/// </summary>
		public IList<string> ResolveSchema(string targetNamespace)
		{
			return new List<string>();
		}
	}

	public static class ModelingCompositionContainer
	{
		private static System.ComponentModel.Composition.Hosting.CompositionContainer container;

		private static System.ComponentModel.Composition.Hosting.CompositionContainer Container
		{
			// The container has no catalogs, so it supplies no exports. The framework's
			// composition container is backed by the shell's catalog of installed components.
			get { return container ?? (container = new System.ComponentModel.Composition.Hosting.CompositionContainer()); }
		}

		public static System.ComponentModel.Composition.ICompositionService CompositionService { get { return Container; } }
		public static System.ComponentModel.Composition.Hosting.ExportProvider ExportProvider { get { return Container; } }
	}

	/// <summary>Keeps a subordinate document (the diagram file) open while the model is open.</summary>
	public class SubordinateDocumentLockHolder : IDisposable
	{
		public SubordinateDocumentLockHolder(string fileName) { this.FileName = fileName; }
		public DocData SubordinateDocData { get; set; }
		public string FileName { get; private set; }
		public void Dispose() { }
	}

	public static class SubordinateFileHelper
	{
		public static uint GetChildProjectItemId(IVsHierarchy hierarchy, uint parentItemId, string extension)
		{
			// VSITEMID_NIL is always returned, so no child item is ever found. The framework's
			// helper searches the parent's child items in the project for a file with the given
			// extension.
			return VSConstants.VSITEMID_NIL;
		}

		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, DocData parentDocument, string fileName, uint itemId)
		{
			// Nothing is opened or locked here, and SubordinateDocData stays null. The framework's
			// helper opens the subordinate document and holds a lock on it in the running document
			// table until the holder is disposed.
			return new SubordinateDocumentLockHolder(fileName);
		}
	}

	/// <summary>Finds the diagram shape of a model element; there is no editor window to show it in.</summary>
	public class ModelElementLocator
	{
		public ModelElementLocator(IServiceProvider serviceProvider) { this.ServiceProvider = serviceProvider; }
		public IServiceProvider ServiceProvider { get; private set; }

		public bool NavigateTo(Guid logicalView, ModelElement element)
		{
			return element != null && !element.IsDeleted && (element is PresentationElement || PresentationViewsSubject.GetPresentation(element).Count > 0);
		}
	}
}

namespace Microsoft.VisualStudio.Modeling.Validation
{
	/// <summary>Finds the serializers of extension domain models; none are installed here.</summary>
	public class StandardSerializerLocator : ISerializerLocator
	{
		public StandardSerializerLocator(System.ComponentModel.Composition.Hosting.ExportProvider exportProvider) { }
	}

	public class StandardExtensionLocator : IExtensionLocator
	{
		public StandardExtensionLocator(System.ComponentModel.Composition.Hosting.ExportProvider exportProvider) { }
		public IEnumerable<Type> GetExtendingDomainModels(Type domainModelType) { return new Type[0]; }
	}
}

namespace Microsoft.VisualStudio.TextTemplating.VSHost.ModelingExtension
{
	public enum ModelNamespaceOption { UseProjectNamespace, UseCustomDefinedNamespace }
}
