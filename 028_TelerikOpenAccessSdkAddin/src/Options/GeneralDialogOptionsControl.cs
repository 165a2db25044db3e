using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.Options
{
    /// <summary>
    /// The Options General page.
    /// </summary>
    internal partial class GeneralDialogOptionsControl : UserControl, IOption
    {

        /// <summary>
        /// Constructs a new instance with the Options General page controls.
        /// </summary>
        /// <param name="options">The <see cref="SolutionOptions"/>.</param>
        public GeneralDialogOptionsControl(SolutionOptions options)
        {
            this.InitializeComponent();

            // Both buttons mirror one flag, so exactly one of them starts checked.
            this.radioButtonDomainModel.Checked = !options.saveShowOldMenu;
            this.radioButtonOldWizards.Checked = options.saveShowOldMenu;
        }

        /// <summary>
        /// Get the update settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public void getSettings(Object settings)
        {
            // Settings must be a SolutionOptions, otherwise the cast throws; only the old-menu
            // choice is written back.
            SolutionOptions toStore = (SolutionOptions) settings;
            toStore.saveShowOldMenu = this.radioButtonOldWizards.Checked;
        }

        /// <summary>
        /// Returns the Category of the Options page.
        /// </summary>
        public string Category
        {
            get { return "General"; }
        }



    }
}
