/*
 * Data context wizard that shows Page2 and then Page3, and when the pages are done opens the
 * project item Page2 added in the designer, generates the helper class if Page2 asked for a new
 * one, saves the designer document and may build the project. RunWork looks pages up by the
 * indexes that follow the AddPage order in Execute.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using System.ComponentModel.Design;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm;
using Telerik.OpenAccess.Sdk.Addin.Model;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    /// <summary>
    /// This is the implemetation of the first wizard. It asks the user to select
    /// both the persistable class and the view configurations and generates the
    /// IObjectScopeProvider implementation.
    /// </summary>
    [Guid("0A80F004-1C9D-418c-9E74-0B1AAE1B8455")]
    [ProgId("OpenAccessDataFormWizard80")]
    internal class Wizard : WizardBase
    {
        #region Ctors/Init Wizard

        public Wizard() : base()
        {
        }


        public override void Execute(EnvDTE.DTE application)
        {
            Title = "Telerik Data Access Data Context Wizard";
            // Registration order sets the indexes RunWork passes to getPage: Page2 is 0 and Page3
            // is 1.
            AddPage(new Page2());
            AddPage(new Page3());
        }        
        #endregion
        #region Methods
        public override void RunWork()
        {
            IDesignerHost designerHost = null;
            ProjectItem projectItem = null;
            EnvDTE.Window openedWindow = null;
            Page2 page2 = null;
            // Failures while opening the designer are swallowed; openedWindow and designerHost
            // then stay null and the save step below is skipped.
            try
            {
                page2 = (Page2)getPage(null, 0);
                if (page2 != null)
                {
                    projectItem = page2.AddedProjectItem;
                    if (projectItem != null)
                    {
                        openedWindow = projectItem.Open(EnvDTE.Constants.vsViewKindDesigner);
                        object designObject = openedWindow.Object;
                        designerHost = (IDesignerHost)designObject;
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                Page3 page3 = (Page3)getPage(null, 1);                
                // A null page2 throws here, no helper is generated, and the exception is
                // swallowed. A missing "UseContainer" entry (no web services) counts as false.
                if (page2.CreateNewHelper)
                {
                    // WebReferenceName is null when the base constructor stored no web reference.
                    ProjectEnabler.GenerateHelperFile(base.ActiveProject, page2.HelperTypeName, (bool)(this.Context["UseContainer"] ?? false), (string)this.Context["WebReferenceName"]);
                }
            }
            catch (Exception)
            {
            }
            if (openedWindow != null)
            {
                // The document is saved and activated only when no designer host was obtained or
                // the host has no open transaction.
                if (designerHost == null || !designerHost.InTransaction)
                {
                    openedWindow.Document.Save(openedWindow.Document.FullName);
                    openedWindow.Activate();
                }
            }
            if (this.addFinalBuild)
            {
                // Build errors are swallowed so the wizard still completes.
                try
                {
                    ProjectEnabler.BuildCurrentProject();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
