/*
 * Common base for the data context wizards: on construction it gets the Visual Studio DTE, the
 * solution and its active project, and seeds a shared WizardContext with web service settings that
 * pages and RunWork read later. Pages added through AddPage are also indexed by order and by
 * control Name. Subclasses add their pages and assemble the result in RunWork.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using EnvDTE;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    public abstract partial class WizardBase : InsideVSNet.WizardLibrary.WizardLibrary
    {
        internal EnvDTE._DTE Application;
        internal Telerik.OpenAccess.Sdk.Addin.Model.VAProject ActiveProject;
        internal Telerik.OpenAccess.Sdk.Addin.VASolution Solution;
        /// <summary>
        /// Header bitmap loaded once by the static constructor; null if the resource is missing or
        /// cannot be read.
        /// </summary>
        private static System.Drawing.Bitmap topImage;

        private WizardContext context;

        private WizardPageContext registeredPages;

        private Dictionary<string, int> registeredPagesMap;

        /// <summary>
        /// Checked by derived RunWork methods to decide whether to build the project at the end;
        /// false unless set.
        /// </summary>
        protected bool addFinalBuild;

        #region Ctors/Init Wizard
        static WizardBase() 
        {
            try
            {
                // The resource is read from the assembly that defines IWizardPage, not from this
                // one; any failure is swallowed so the wizard still opens without a header image.
                System.IO.Stream logo = System.Reflection.Assembly.GetAssembly(typeof(InsideVSNet.WizardLibrary.IWizardPage)).GetManifestResourceStream("Telerik.OpenAccess.Sdk.Design.Wizards.Images.dataform addcontent datasource wizards header.bmp");
                if (logo != null)
                {
                    topImage = new Bitmap(logo);
                }
            }
            catch (Exception) { }
        }
        
        public WizardBase() : base(topImage)
        {
            Application = VSAddin.OpenAccessAddin80.GetDTE();
            Solution = VSAddin.OpenAccessAddin80.TheAddin.Solution;
            ActiveProject = Solution.GetActiveProject();
            context = new WizardContext();
            registeredPages = new WizardPageContext();
            registeredPagesMap = new Dictionary<string, int>();
            // With no active project the context stays empty, so lookups such as UseContainer
            // return null.
            if (ActiveProject != null)
            {
                if (!this.IsWebService)
                {
                    // Called with null, the method returns a list whose first entry is stored as
                    // WebReferenceName.
                    ArrayList webServiceReference = ActiveProject.GetWebServiceHosts(null);
                    if (webServiceReference != null && webServiceReference.Count > 0)
                    {
                        context.Add("WebReferenceName", (string)webServiceReference[0]);
                        context.Add("UsesWebServices", true);
                        context.Add("UseContainer", true);
                    }
                    ArrayList webMethods = new ArrayList();
                    // This call fills the given list instead. Add appends rather than replaces, so
                    // both branches can store UsesWebServices and UseContainer twice; key lookups
                    // then return the first entry.
                    ActiveProject.GetWebServiceHosts(webMethods);
                    if (webMethods.Count > 0)
                    {
                        context.Add("WebMethods", (string[])webMethods.ToArray(typeof(string)));
                        context.Add("UsesWebServices", true);
                        context.Add("UseContainer", true);
                    }
                }
                else
                {
                    // Web service projects set only UseContainer, without a web reference.
                    context.Add("UseContainer", true);
                }
            }
        }
        #endregion

        #region Properties

        internal WizardContext Context
        {
            get { return context; }
            set { context = value; }
        }

        internal bool IsWebProject
        {
            get
            {
                if (this.ActiveProject != null)
                {
                    return this.ActiveProject.IsWebProject();
                }
                return false;
            }
        }

        internal bool IsWebService
        {
            get
            {
                if (this.ActiveProject != null)
                {
                    return this.ActiveProject.IsWebServiceProject();
                }
                return false;
            }
        }

        internal bool IsOpenAccessEnabled
        {
            get
            {
                if (this.ActiveProject != null)
                {
                    return this.ActiveProject.IsEnabled();
                }
                return false;
            }
        }
        #endregion

        #region Methods
        public abstract void RunWork();

        internal override int AddPage(IWizardPage page)
        {
            base.AddPage(page);
            // Indexes follow call order starting at 0, so the first page is 0, the second 1.
            int pageIndex = registeredPages.Count;
            registeredPages.Add(pageIndex, (WizardPage)page);
            // Dictionary.Add throws on a duplicate page Name, after the page is already in the
            // base wizard and in registeredPages.
            registeredPagesMap.Add(((WizardPage)page).Name, pageIndex);
            return pageIndex;
        }
        #endregion
    }
}
