/*
 * Builds the options dialog from four option pages that share one Settings object, and writes the
 * edited values back into it. The constructor hands the pages to the base class in the order
 * General, Schemata, Source Generation, Mapping. GetSettings later asks every page to store its
 * values and then checks whether the schemata selection changed.
 */
using System.Collections;
using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options;

using Telerik.OpenAccess.Sdk.Design.Utility;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.Options;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options
{
	internal class OptionsForm : OptionsFormBase
	{
		private GeneralOptionsCtrl generalOptions;
		private SourceGenerationOptionsCtrl sourceGenerationOptions;
		private MappingOptionsCtrl mappingOptions;
		private SchemataCtrl schemataOptions; 
		private Settings settings;

		public OptionsForm(ReverseProperties props, Settings options)
		{
			this.settings = options;

			base.helpProvider1.HelpNamespace = "http://help.example/orm/reverse-engineering-options.html";
 
			ArrayList controlList = new ArrayList();

			generalOptions = new GeneralOptionsCtrl(options);
			controlList.Add(generalOptions);

			this.schemataOptions = new SchemataCtrl(props, options);
			controlList.Add(schemataOptions);

			this.sourceGenerationOptions = new SourceGenerationOptionsCtrl(options);
			controlList.Add(sourceGenerationOptions);
			
			this.mappingOptions = new MappingOptionsCtrl(options);
			controlList.Add(mappingOptions);
 
			//conversion into array
			IOption[] controlArray =
				(IOption[])controlList.ToArray(typeof(IOption));
 
			InitializeControls(controlArray);			 
      
		}

		public override void GetSettings()
		{
			// Relies on each category node's Tag holding an IOption. The schemata page must be
			// visited in this loop before Dirty is read below, because its Dirty flag is only set
			// inside its getSettings.
			foreach (System.Windows.Forms.TreeNode node in base.treeViewCategories.Nodes)
			{
				IOption option = (IOption) node.Tag;
				option.getSettings(settings);
			}

			if (schemataOptions.Dirty)
			{
				MessageBox.Show(this, "To apply the schemata changes you have to execute " +
					"'Merge Schema Changes' or 'Reload Schema' from the Tools menu now.", "Schemata list changed", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
