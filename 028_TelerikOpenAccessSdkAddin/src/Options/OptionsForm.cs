using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Options
{
    /// <summary>
    /// The add-in's options dialog; OK writes its pages into the solution's options, which the
    /// caller then saves.
    /// </summary>
    internal class OptionsForm : OptionsFormBase
    {
        private readonly SolutionOptions options;

        public OptionsForm(OpenAccessAddin80 addin)
        {
            this.options = addin.Solution.Options;
            InitializeControls(new IOption[] { new GeneralDialogOptionsControl(this.options) });
        }

        public override void GetSettings()
        {
            foreach (System.Windows.Forms.TreeNode node in treeViewCategories.Nodes)
            {
                ((IOption)node.Tag).getSettings(this.options);
            }
        }
    }
}
