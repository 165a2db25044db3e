using System;
using System.IO;
using System.Windows.Forms;
using Telerik.OpenAccess.Design.Wizard.Pages;
using Telerik.VS.Data.Design.Wizards;
using Page = Telerik.VS.Data.Design.Wizard.Pages.Page;

namespace Telerik.VS.Data.Design.Wizard
{
	/// <summary>
	/// Represents the page for setting general settings for the model-first wizard.
	/// </summary>
	public partial class Page_Settings_ModelFirst : Page, IGeneralSettings
	{
		#region Construction

		public Page_Settings_ModelFirst()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public string TemplatePath
		{
			get
			{
				// Returns the combo text as entered, with no check that the file exists.
				return comboTemplates.Text;
			}
		}

		public string ModelName
		{
			get
			{
				// Drops the folder and extension, e.g. "Models\Sales.rlinq" gives "Sales".
				string name = Path.GetFileNameWithoutExtension(DesignerSurfaceName);
				return name;
			}
		}

		public string ModelNamespace
		{
			get => txtModelNamespace.Text;
			set => txtModelNamespace.Text = value;
		}

		public string ProjectName
		{
			get
			{
				// The project name is always the same as the model name.
				string name = ModelName;
				return name;
			}
		}

		/// <summary>
		/// The name of the model to create.
		/// </summary>
		public string DesignerSurfaceName
		{
			get
			{
				// Leading backslashes are trimmed after formatting, e.g. a designer name of
				// "\Sales" gives "Sales.rlinq".
				return string.Format(@"{0}.rlinq", m_referenceManager.ModelDesignerName).TrimStart('\\');
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Event handler for the FileChanged event.
		/// </summary>
		protected override void NotifyFileChanged(object sender, ModelFirstFileChangedEventArgs e)
		{
			// The base handler runs first, then the model file name is updated from the event
			// data.
			base.NotifyFileChanged(sender, e);
			UpdateModelFileName(e.ModelFileName, false);
		}


		/// <summary>
		/// Event handler for the DataClassSelectionChanged event.
		/// </summary>
		protected override void NotifyDataClassSelectionListChanged(object sender, EventArgs e)
		{
			base.NotifyDataClassSelectionListChanged(sender, e);
			UpdateSelectedModelClasses();
		}

		#endregion Methods
	}
}
