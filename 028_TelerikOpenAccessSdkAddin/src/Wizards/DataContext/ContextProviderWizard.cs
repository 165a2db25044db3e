using System;
using System.Windows.Forms;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm;
using Telerik.OpenAccess.Sdk.Addin.Model;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    /// <summary>
    /// This is the implemetation of the first wizard. It asks the user to select
    /// both the persistable class and the view configurations and generates the
    /// IObjectScopeProvider implementation.
    /// </summary>
    internal class ContextProviderWizard : WizardBase
    {
        #region Ctors/Init Wizard

        public ContextProviderWizard() : base()
        {
        }


        /// <summary>
        /// Page1 is index 0 and Page2 is index 1, matching getPage(null, 1) in RunWork.
        /// </summary>
        public override void Execute(EnvDTE.DTE application)
        {
            Title = "Telerik Data Access IObjectContext Provider Wizard";
            AddPage(new Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm.Page1());
            AddPage(new Page2());
        }
        #endregion
        #region Methods
        public override void RunWork()
        {
            Page2 page2 = null;
            try
            {
                page2 = (Page2)getPage(null, 1);
                if (page2.CreateNewHelper)
                {
                    // A missing "UseContainer" (no web services) counts as false. A missing
                    // WebReferenceName is passed as null.
                    ProjectEnabler.GenerateHelperFile(base.ActiveProject, page2.HelperTypeName, (bool)(this.Context["UseContainer"] ?? false), (string)this.Context["WebReferenceName"]);
                }
            }
            catch (Exception)
            {
            }
            if (addFinalBuild)
            {
                try
                {
                    ProjectEnabler.BuildCurrentProject();
                }
                catch (Exception)
                {
                }
            }
            // Re-enables and releases the wizard even when generation or the build failed.
            base.Enabled = true;
            base.Capture = false;
        }
        #endregion
    }
}
