namespace Telerik.Data.Dsl.DslPackage
{
    #region Using Directives
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using DomainModel = Telerik.Data.Dsl.DomainModel;
	using Microsoft.VisualStudio.Shell.Interop;

	using Microsoft.Win32;
	#endregion

	/// <summary>
	/// A tool window that displays the mapping details of the selected model element.
	/// </summary>
	[Guid("78E5D19F-7A67-4f8d-A63B-6CA9F20F92C1")]
	internal class ModelMappingDetailsToolWindow : ToolWindow
	{
		#region Constructors
		/// <summary>
		/// Creates a ModelMappingDetailsToolWindow object
		/// </summary>
		/// <param name="serviceProvider">A service provider.</param>
		public ModelMappingDetailsToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion

		#region Fields
		/// <summary>
		/// Internal window title part.
		/// </summary>
		internal const string TitleFormat = @"{0} - {1}";

		/// <summary>
		/// Cleared when the current document closes or when switching to a document with a
		/// different store. Set to the primary selection when focus leaves a supported document.
		/// </summary>
		private object currentBrowseObject;

		/// <summary>
		/// The document whose DocumentClosing event is hooked, or null when none is. At most one
		/// document is hooked at a time.
		/// </summary>
		private ModelingDocData currentDocData;

		/// <summary>
		/// Created in OnToolWindowCreate and nulled in Dispose. Only Window checks it for null; the
		/// other members assume it exists.
		/// </summary>
		private MappingDetailsViewContainer containerControl;
		#endregion

		#region Window extensions, overrides
		/// <summary>
		/// Returns the Window parent for this Control
		/// </summary>
		public override IWin32Window Window
		{
			get
			{
				IWin32Window result = null;
				// The frame can ask for the window before OnToolWindowCreate or after Dispose;
				// null is returned then.
				if (containerControl != null)
				{
					result = containerControl.Window;
				}
				return result;
			}
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Returns a window title part for this window based on type.
		/// </summary>
		public override string WindowTitle
		{
			get { return DslPackageResourceManager.Default.GetString("107"); }
		}

		/// <summary>
		/// Bitmap resource holding the icon strip of this window.
		/// </summary>
		protected override int BitmapResource
		{
			get { return 301; }
		}

		/// <summary>
		/// Parent Bitmap Offset of the icon resource of this window in the bitmap resource strip.
		/// </summary>
		protected override int BitmapIndex
		{
			get { return 40; }
		}

		/// <summary>
		/// Returns the control for this window.
		/// </summary>
		internal Control ContainerControl
		{
			get
			{
				return this.containerControl;
			}
		}

		/// <summary>
		/// Returns the container control for this window.
		/// </summary>
		private MappingDetailsViewContainer MappingDetailsContainer
		{
			get
			{
				return this.containerControl;
			}
		}

        /// <summary>
        /// Returns the accessibility name of the container control for this ToolWindow
        /// </summary>
        protected virtual string AccessibilityName
        {
            get
            {
                // Valid only once the container exists; OnToolWindowCreate reads this after
                // creating it.
                return containerControl.AccessibleName;
            }
        }

		/// <summary>
		/// Returns true if the document passed is of a type handled by this ToolWindow.
		/// </summary>
		/// <param name="document">The document to be evaluated for handling.</param>
		/// <returns>True if the specified document is supported</returns>
		protected virtual bool IsDocumentSupported(DocData document)
		{
			return document is EntityDiagramsDocData;
		}

		/// <summary>
		/// Clears the contents of this window.
		/// </summary>
		private void ClearToolWindowContents()
		{
			UpdateTitleBar(null);

			if (this.MappingDetailsContainer != null)
			{
				this.MappingDetailsContainer.UpdateToolbarAndTitle();
			}
		}

		internal void UpdateTitleBar(string name)
		{
			string title = DslPackageResourceManager.Default.GetString("107");
			if (!String.IsNullOrEmpty(name))
			{
				// For a name "Customer", this gives "<title> - Customer". A null or empty name
				// leaves the bare title.
				title = String.Format(CultureInfo.CurrentCulture, TitleFormat, title, name);
			}
			// Frame is null until the window is sited; the caption is then left unchanged.
			IVsWindowFrame frame = Frame;
			if (frame != null)
			{
				// E_UNEXPECTED is passed as an accepted failure code, so that result is ignored.
				// Any other failing HRESULT throws.
				ErrorHandler.ThrowOnFailure(frame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, title), VSConstants.E_UNEXPECTED);
			}
		}

		private void InitializeView()
		{
			this.ClearToolWindowContents();
		}

		private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			// Colours are refreshed only for colour changes; fonts are refreshed for every
			// preference category.
			if (e.Category == UserPreferenceCategory.Color)
			{
				this.SetColor();
			}
			this.SetFonts();
		}
		#endregion

		#region Virtual protected members
		/// <summary>
		/// Creates the inner container control for this ToolWindow.
		/// </summary>
		/// <returns>A MappingDetailsViewContainer that is the tab control for this ToolWindow</returns>
		protected virtual MappingDetailsViewContainer CreateContainer()
		{
			return new MappingDetailsViewContainer(this, null);
		}

		/// <summary>
		/// Dispose the windows event handlers and MappingDetailsContainer.
		/// </summary>
		/// <param name="disposing">Whether or not Dispose was called directly by IDispose.</param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					// SystemEvents is static and keeps a strong reference to the handler. Without
					// this line, the window could never be collected.
					SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;

					if (this.containerControl != null)
					{
						this.containerControl.Dispose();
						this.containerControl = null;
					}
				}
			}
			finally
			{
				// Runs even if disposing the container throws.
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Recieves callback once the DocData is closing
		/// without going through QueryCloseDocument processing.
		/// </summary>
		private void OnDocumentClosing(object sender, EventArgs args)
		{
			if (this.currentDocData != null)
			{
				try
				{
					this.currentBrowseObject = null;
				}
				finally
				{
					// Unhooking and nulling drop the reference to the closed document. A repeated
					// close event then hits the null check and does nothing.
					this.currentDocData.DocumentClosing -= OnDocumentClosing;
					this.currentDocData = null;
				}
			}
		}

		/// <summary>
		/// Processes the active window changes for the document.
		/// </summary>
		/// <param name="oldView">The view that is deactivated</param>
		/// <param name="newView">The view that is activated</param>
		protected override void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView)
		{
			base.OnDocumentWindowChanged(oldView, newView);
			ModelingDocData docData = (newView != null) ? newView.DocData : null;
			if ((docData != null) && (IsDocumentSupported(docData)))
			{
				if (docData.Store != null)
				{
					// A supported document whose Store is null changes nothing here; the previous
					// document stays hooked.
					ModelingDocData previousDocData = this.currentDocData;

					if (previousDocData != null)
					{
						// We are transitioning between two documents of the same type but different stores
						// so need to deal with that here.
						if (docData.Store != previousDocData.Store)
						{
							this.currentBrowseObject = null;
						}

						// Unhook the selection changed event handler from the previous active view.
						if (oldView != null)
						{
							// Unhooking before hooking the new view prevents a double
							// subscription. This holds even when oldView and newView are the same
							// view.
							oldView.SelectionChanged -= this.OnDocumentSelectionChanged;
						}

						// Remove the DocumentClosing event handler when deactivating the
						// previous active view.
						previousDocData.DocumentClosing -= OnDocumentClosing;
					}

					// Hook the selection changed event handler to the new active view.
					newView.SelectionChanged -= this.OnDocumentSelectionChanged;
					newView.SelectionChanged += this.OnDocumentSelectionChanged;

					// Hook the DocumentClosing event handler when activating a new view.
					docData.DocumentClosing += OnDocumentClosing;

					// Assign the new doc data to the current doc data
					this.currentDocData = docData;
					
					containerControl.ResetDetailPagesDSLModels();
				}
			}
			else
			{
				// clear UI on each new document
				ModelingDocData oldDocData = (oldView != null) ? oldView.DocData : null;
				if (oldDocData != null && IsDocumentSupported(oldDocData))
				{
					// The primary selection is saved first, because clearing the selected
					// components replaces it.
					this.currentBrowseObject = PrimarySelection;
					SetSelectedComponents(new object[0]);
				}
			}
		}

		/// <summary>
		/// Change handler for Commands.PrimarySelection here
		/// </summary>
		/// <param name="e">Event parameters</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
		}

		/// <summary>
		/// Handles the document selection changed events.
		/// </summary>
		/// <param name="sender">Object that sends the event.</param>
		/// <param name="e">Events arguments for the change selection event.</param>
		public void OnDocumentSelectionChanged(object sender, EventArgs e)
		{
			// A null sender leaves the window as it is, without clearing it.
			if (sender != null)
			{
				ModelingDocView view = sender as ModelingDocView;
				if (view != null)
				{
					System.Collections.ICollection selectedComponents = view.GetSelectedComponents();
					// Zero or several selected items fall through to the clearing code below.
					if (selectedComponents.Count == 1) // we only support a single selection here -- multiple selections do not produce anything
					{
						System.Collections.IEnumerator enumerator = selectedComponents.GetEnumerator();
						// Count is 1, so MoveNext always succeeds here.
						enumerator.MoveNext();
						ClassShape classShape = enumerator.Current as ClassShape;
						AssociationConnector assocConn = null;
						DomainClass dslClass = null;
						DomainModel dslModel = null;
						
						if (classShape == null)
						{
							// An association connector leaves dslClass null, so it ends in the
							// clearing code.
							assocConn = enumerator.Current as AssociationConnector;
							if (assocConn == null && enumerator.Current is Property)
							{
								Property prop = enumerator.Current as Property;
								if (prop != null)
								{
									// A selected property shows the mapping of its domain type,
									// when that type is a domain class.
									dslClass = prop.DomainType as DomainClass;
								}
							}
						}
						if (dslClass == null && classShape != null)
						{
							dslClass = classShape.ModelElement as DomainClass;
						}
						
						
						if (dslClass != null)
						{
							dslModel = dslClass.DomainModel;
							Telerik.OpenAccess.Metadata.MetaPersistentType persType = dslModel.Bridge.GetPersistentTypeForClass(dslClass);
							MetaClassMappingDetailsEntry classInfo = new MetaClassMappingDetailsEntry(dslModel.Bridge.MetaModel, dslModel, dslClass, persType);
							containerControl.LoadData(classInfo);
							// Returns so the clearing code below is skipped.
							return;
						}
					}
				}
				UpdateTitleBar(null);
				containerControl.Clear();
			}
		}

		protected override void OnToolWindowCreate()
		{
			// Must come first: AccessibilityName, SetFonts and later handlers all read
			// containerControl.
			this.containerControl = CreateContainer();
			this.containerControl.AccessibilityObject.Name = this.AccessibilityName;

			SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;

			this.SetFonts();
		}

		private void SetColor()
		{
			// Forces WM_SYSCOLORCHANGE
			SendMessage(containerControl.Handle, 0x15, IntPtr.Zero, IntPtr.Zero);
		}

		private void SetFonts()
		{
			System.Windows.Forms.Design.IUIService uiService = this.GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;
			if (uiService != null)
			{
				// If IUIService or its "DialogFont" style is missing, the current font is kept.
				System.Drawing.Font font = uiService.Styles["DialogFont"] as System.Drawing.Font;
				if (font != null)
				{
					this.containerControl.Font = font;
				}
			}
		}
		#endregion
	}
}
