namespace Telerik.Data.Dsl.DslPackage
{
    #region Using Directives
	using System;
	using System.ComponentModel.Design;
	using System.Globalization;
	using System.Windows.Forms;

	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	using Microsoft.Win32;
	#endregion

	/// <summary>
	/// Base class for the model tool windows.
	/// </summary>
	internal abstract class ModelToolWindowBase : Microsoft.VisualStudio.Modeling.Shell.ToolWindow
	{
		#region Constructors

		/// <summary>
		/// Creates a ModelToolWindowBase object
		/// </summary>
		/// <param name="serviceProvider">A service provider.</param>
		protected ModelToolWindowBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#endregion

		#region Window extensions, overrides

		/// <summary>
		/// The tool window supports undo operations.
		/// </summary>
		protected override bool EnableUndo
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Fields
		/// <summary>
		/// Internal window title part.
		/// </summary>
		internal const string TitleFormat = @"{0} - {1}";
		#endregion

		#region Public methods
		internal void UpdateTitleBar(string name)
		{
			// Uses the overridable WindowTitle, so each derived window gets its own caption
			// prefix.
			string title = WindowTitle;
			if (!String.IsNullOrEmpty(name))
			{
				title = String.Format(CultureInfo.CurrentCulture, TitleFormat, title, name);
			}
			IVsWindowFrame frame = Frame;
			if (frame != null)
			{
				// E_UNEXPECTED is ignored; any other failing HRESULT throws.
				ErrorHandler.ThrowOnFailure(frame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, title), VSConstants.E_UNEXPECTED);
			}
		}
		#endregion

		#region Virtual protected members

		protected override void OnToolWindowCreate()
		{
			// Removed again in Dispose, because the static event would otherwise keep this window
			// alive.
			SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
			// SetFonts is abstract and runs here. A derived class must therefore have its
			// container ready when this base method executes.
			this.SetFonts();
		}

		/// <summary>
		/// Dispose the windows event handlers and the inner container.
		/// </summary>
		/// <param name="disposing">Whether or not Dispose was called directly by IDispose.</param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;
					// Called only on an explicit Dispose, not from a finalizer.
					this.DisposeEditorContainer();
				}
			}
			finally
			{
				// Always runs, even if the derived container's disposal throws.
				base.Dispose(disposing);
			}
		}
		#endregion

		#region Private methods
		private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			// Only colour changes trigger SetColor; fonts are refreshed for every category.
			if (e.Category == UserPreferenceCategory.Color)
			{
				this.SetColor();
			}
			this.SetFonts();
		}
		#endregion

		#region Virtual public members
		/// <summary>
		/// Returns true if the document passed is of a type handled by this ToolWindow.
		/// </summary>
		/// <param name="document">The document to be evaluated for handling.</param>
		/// <returns>True if the specified document is supported</returns>
		protected virtual bool IsDocumentSupported(DocData document)
		{
			return document is EntityDiagramsDocData;
		}
		#endregion

		#region Abstract protected methods
		/// <summary>
		/// Dispose the inner container.
		/// </summary>
		protected abstract void DisposeEditorContainer();

		/// <summary>
		/// Updates the tool window back color
		/// </summary>
		protected abstract void SetColor();

		/// <summary>
		/// Updates the tool window font
		/// </summary>
		protected abstract void SetFonts();
		#endregion
	}
}
