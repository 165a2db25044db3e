/*
 * Drives the dialog that enables a project for Telerik Data Access. The public execute stores the
 * parameters passed in by Visual Studio and collects connection entries from the configuration of
 * every enabled project. It stops, with a warning, if the active project is not enabled but
 * already has a domain model. The protected execute then fills the Parameters from the project
 * type and its config file, and shows the wizard or the expert form. It switches between the two
 * forms each time Retry is returned. On Finish, the ProjectEnabler applies the parameters and the
 * outcome is reported in the status bar or a message box.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Generic;

using EnvDTE;
using EnvDTE80;
using VSLangProj;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Tools;
using Telerik.OpenAccess.Hosting;
using Telerik.OpenAccess.Exceptions;

using Telerik.OpenAccess.Sdk.Design.Wizards; 
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject;
using Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.Expert;
using Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionSettingsDialog;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Design;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.Core;


namespace Telerik.OpenAccess.Sdk.Addin.Wizards.EnableProject
{
    class AddinController : Controller
    {
        /// <summary>
        /// Visual Studio automation object, taken from the add-in in the constructor.
        /// </summary>
        internal _DTE dteObject;
        /// <summary>
        /// Performs the actual enabling in executeActions, using the filled parameters.
        /// </summary>
        internal ProjectEnabler enabler;
        /// <summary>
        /// Project chosen in the public execute; the other steps assume it is not null.
        /// </summary>
        internal VAProject activeProject;

        /// <summary>
        /// The window handle and the context and custom parameter arrays are stored so they can be
        /// passed on to the wizard library in showWizardForm.
        /// </summary>
        internal int hwndOwner;
        internal Object[] contextParams;
        internal Object[] customParams;
        internal wizardResult retval;

        /// <summary>
        /// Connection entries from all enabled projects, offered as choices through
        /// Parameters.ConnectionStringItems. The list is created only in the constructor, so
        /// entries add up if execute runs more than once on the same instance.
        /// </summary>
        private List<ComboBoxProjectConnectionItem> connectionItems;
        private IServiceProvider serviceProvider;

        public AddinController()
        {
            dteObject = OpenAccessAddin80.GetDTE();
            enabler = new ProjectEnabler(this.dteObject);
            // Wraps the DTE's OLE service provider so that ReferenceUpgradeManager can work out
            // the application type.
            this.serviceProvider = new Microsoft.VisualStudio.Data.ServiceProvider(dteObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
            this.connectionItems = new List<ComboBoxProjectConnectionItem>();
        }

        #region VSAddin API

        public void execute(OpenAccessAddin80 addin, int hOwner, 
                            ref object[] cntxParams, 
                            ref object[] custParams, 
                            ref wizardResult rval)
        {
            this.hwndOwner = hOwner;
            this.contextParams = cntxParams;
            this.customParams = custParams;
            this.retval = rval;

            // A project whose config fails to load with an AddinException is skipped, and it adds
            // no connection entries.
            foreach (VAProject project in addin.Solution.GetAllProjectsEnabled())
            {
                XmlDocument config = null;
                try
                {
                    config = project.Config.Load();
                }
                catch (Telerik.OpenAccess.Sdk.Addin.Exceptions.AddinException cx)
                {
                }
                if (config != null)
                {
                    this.connectionItems.AddRange(this.GetConnectionItemsFromXml(config, project.Name));
                }
            }

            this.activeProject = addin.Solution.GetActiveProject();
            if (this.activeProject != null)
            {
                // A project that is not enabled but has a domain model cannot also be enabled this
                // way, so the user is warned and no dialog is shown.
                if (!this.activeProject.IsEnabled() && this.activeProject.IsRLinq())
                {                    
                    MessageBox.Show(
"This project already has a Telerik Data Access Domain Model.\r\nYou cannot use project enabling and Telerik Data Access Domain Model in the same project.", "Telerik Data Access cannot enable project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Runs only when there is an active project; otherwise nothing is shown.
                this.execute();
            }
        }
       
        #endregion

        /// <summary>
        /// For each connection element, reads its id attribute and the text of the first nested
        /// connectionString and backendconfigurationname elements. It then searches the whole
        /// document for a backendconfiguration whose id matches, and takes its backend attribute;
        /// if several match, the last one wins. Example: connection id "A",
        /// backendconfigurationname "cfg", and a backendconfiguration with id "cfg" and backend
        /// "mssql" give the item (project, "mssql", "A", connection string). If any of the four
        /// values is missing or empty, the entry is dropped.
        /// </summary>
        private List<ComboBoxProjectConnectionItem> GetConnectionItemsFromXml(XmlDocument config, string projectName)
        {
            List<ComboBoxProjectConnectionItem> result = new List<ComboBoxProjectConnectionItem>();           

            foreach (XmlElement element in config.GetElementsByTagName("connection"))
            {
                string connectionId = null;
                if (element.Attributes["id"] != null)
                {
                    connectionId = element.Attributes["id"].Value;
                }

                string connectionString = null;
                if (element.GetElementsByTagName("connectionString").Count > 0)
                {
                    connectionString = element.GetElementsByTagName("connectionString")[0].InnerText;
                }

                string backendConfigurationId = null;
                if (element.GetElementsByTagName("backendconfigurationname").Count > 0)
                {
                    backendConfigurationId = element.GetElementsByTagName("backendconfigurationname")[0].InnerText;
                }

                string backendId = null;
                foreach (XmlElement backendElement in config.GetElementsByTagName("backendconfiguration"))
                {
                    if ((backendElement.Attributes["id"] != null) && (backendElement.Attributes["backend"] != null) &&
                        (backendElement.Attributes["id"].Value == backendConfigurationId))
                    {
                        backendId = backendElement.Attributes["backend"].Value;
                    }
                }

                if (!string.IsNullOrEmpty(connectionId) && !string.IsNullOrEmpty(connectionString) && !string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(backendId))
                {
                    result.Add(new ComboBoxProjectConnectionItem(projectName, backendId, connectionId, connectionString));
                }
            }

            return result;
        }

        /// <summary>
        /// The order matters: the parameters must be filled before the form reads them, and actions
        /// run only when the result is Finish.
        /// </summary>
        protected override void execute()
        {
            this.fillParameters();
            WizardResult res = this.showForm();
            if (res == WizardResult.FinishPressed)
            {
                executeActions();
            }
        }

        private void fillParameters()
        {
            // The config file values are read second, so they overwrite the UpdateDB and
            // UseEnhancer defaults chosen from the project type.
            this.initializeFromProject();
            this.initializeFromConfigFile();
        }

        /// <summary>
        /// Chooses defaults from the project type, and only when the parameters support web
        /// services. A project with web service hosts uses the first host as its logical server and
        /// turns off UpdateDB, GenerateOCP and UseContainer. Without hosts (a null list counts as
        /// empty), a web project turns off UpdateDB. A class library turns off UpdateDB and
        /// GenerateOCP and turns on IsClassLibrary and UseEnhancer. Any other project turns on
        /// UpdateDB and UseEnhancer. A web service project only turns off UpdateDB.
        /// </summary>
        private void initializeFromProject()
        {
            parameters = new Parameters(this.activeProject.Name, this.activeProject.GetProjectDir());
            parameters.VSApplicationType = ReferenceUpgradeManager.GetApplicationType(this.serviceProvider, this.activeProject.DteProject);  
            parameters.Project = activeProject.DteProject;
            parameters.ServiceProvider = this.serviceProvider;
            parameters.ConnectionStringItems = this.connectionItems;
            parameters.UseEnhancer = false;
            parameters.IsVs2005 = OpenAccessAddin80.TheAddin.IsVs2005();
            if (parameters.SupportsWebservices)
            {
                parameters.IsWebProject = this.activeProject.IsWebProject();
                parameters.IsWebservice = this.activeProject.IsWebServiceProject();
                parameters.IsWebsite = this.activeProject.IsWebSite();
                if (!parameters.IsWebservice)
                {
                    // looks for web services in the project
                    ArrayList hosts = this.activeProject.GetWebServiceHosts(null);
                    if (hosts != null)
                    {
                        if (hosts.Count > 0)
                        {
                            parameters.UsesWebservices = true;
                            parameters.LogicalServerName = (string)hosts[0];
                            parameters.ProxyClassName = this.activeProject.GetProxyClassName();
                            parameters.UpdateDB = false;
                            parameters.GenerateOCP = false;
                            parameters.UseContainer = false;
                        }
                        else
                        {
                            if (parameters.IsWebProject)
                            {
                                // false for a webproject
                                parameters.UpdateDB = false;
                            }
                            else if (activeProject.IsClassLibrary())
                            {
                                // false for a Class Library
                                parameters.UpdateDB = false;
                                parameters.GenerateOCP = false;
                                parameters.IsClassLibrary = parameters.UseEnhancer = true;
                            }
                            else
                            {
                                parameters.UpdateDB = parameters.UseEnhancer = true;
                            }

                            parameters.GenerateWebservice = false;
                        }
                    }
                    else
                    {
                        if (parameters.IsWebProject)
                        {
                            parameters.UpdateDB = false;
                        }
                        else if (activeProject.IsClassLibrary())
                        {
                            parameters.UpdateDB = false;
                            parameters.GenerateOCP = false;
                            parameters.IsClassLibrary = parameters.UseEnhancer = true;
                        }
                        else
                        {
                            parameters.UpdateDB = parameters.UseEnhancer = true;
                        }

                        parameters.GenerateWebservice = false;
                    }
                }
                else
                {
                    // there is no DB to update if you are a webservice
                    parameters.UpdateDB = false;
                }
            }
            // Set whatever the project type is, because it does not depend on the web service
            // branch.
            parameters.ProjectItemExtension = activeProject.GetProjectItemExtension();
        }

        /// <summary>
        /// A non-empty ConfigFile extender property means the project already has a configuration.
        /// Its database update, enhancing and connection id settings then replace the defaults, and
        /// the config file itself is read into the parameters. When the property is empty, the
        /// server name is reset to a new default.
        /// </summary>
        private void initializeFromConfigFile()
        {
            string configName = this.activeProject.GetProjectExtenderProperty("ConfigFile");
            if (configName.Length > 0)
            {
                parameters.ConfigName = configName;

                parameters.UpdateDB = activeProject.IsDatabaseUpdateTrue();
                parameters.UseEnhancer = activeProject.IsEnhancingTrue();
                string cid = activeProject.GetProjectExtenderProperty("ConnectionId");
                if (cid.Length > 0)
                {
                    parameters.ConnectionName = cid;
                }
                string fileName = null; 
                // A ConfigurationException from reading the file is caught, so the dialog still
                // opens with whatever values were read before it.
                try
                {
                    fileName = activeProject.GetFullyQualifiedConfigFileName();
                    ProjectEnabler.InitializeFromConfigFile(activeProject, parameters, fileName);
                }
                catch (Telerik.OpenAccess.Exceptions.ConfigurationException ex)
                {
                }
                parameters.IsProjectEnabled = activeProject.IsEnabled();
            }
            else
            {
                parameters.SetServerName2NewDefault("");
            }
        }

        /// <summary>
        /// The first custom parameter, when present, asks for the expert form. Each Retry switches
        /// to the other form. For example, the expert form is shown first, Retry opens the wizard,
        /// and Finish or Cancel there ends the loop.
        /// </summary>
        private WizardResult showForm()
        {
            bool expertRequested = false;
            if (customParams != null)
            {
                if (customParams[0] != null)
                {
                    expertRequested = (bool)customParams[0];
                }
            }
            WizardResult result = WizardResult.CancelPressed;
            while (true)
            {
                result = expertRequested ? this.showExpertForm() : this.showWizardForm();
                if (result != WizardResult.RetryPressed)
                {
                    break;
                }
                expertRequested = !expertRequested;
            }
            return result;
        }

        private WizardResult showWizardForm()
        {
            WizardResult result = WizardResult.CancelPressed;
            // The parameters are passed by reference, so the wizard edits the same object that
            // executeActions later uses.
            WizardLibrary wiz = new EnableWizardLibrary(ref this.parameters, OpenAccessAddin80.Help);
            wiz.Execute(dteObject, hwndOwner, ref contextParams, ref customParams, ref result);
            return result;
        }

        private WizardResult showExpertForm()
        {
            DialogResult formRes = DialogResult.Retry;

            // Shows the wait cursor while the expert form is built, and restores the old cursor
            // before the modal dialog opens.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            ExpertEnableForm dlg = new ExpertEnableForm(ref this.parameters, OpenAccessAddin80.Help);
            Cursor.Current = oldCursor;
            formRes = dlg.ShowDialog();

            // Any result other than Cancel or OK counts as Retry, which makes showForm switch to
            // the wizard form.
            switch (formRes)
            {
                case DialogResult.Cancel:
                    return WizardResult.CancelPressed;
                case DialogResult.OK:
                    return WizardResult.FinishPressed;
                case DialogResult.Retry:
                    return WizardResult.RetryPressed;
                default:
                    return WizardResult.RetryPressed;
            }
        }

        /// <summary>
        /// An AddinException shows its message followed by the suggested fix. Any other exception
        /// whose message contains "cancelled" is shown only in the status bar. All other exceptions
        /// open the unexpected-error box with the full exception text.
        /// </summary>
        private void executeActions()
        {
            string msgOut = "";
            try
            {
                enabler.RunWork(parameters);
                string StatusBarMessage = "Project " + this.activeProject.Name + " is now enabled for Telerik.OpenAccess";
                ProjectEnabler.GetDTE().StatusBar.Text = StatusBarMessage;
                msgOut = msgOut + StatusBarMessage + "\n";
            }
            catch (AddinException vax)
            {
                MyMessageBox.UserError(vax.Message + vax.SuggestedFix);
            }
            catch (Exception ex)
            {
                if (ex.Message.IndexOf("cancelled") >= 0)
                {
                    ProjectEnabler.GetDTE().StatusBar.Text = ex.Message;
                }
                else
                {
                    string msg = ex.ToString() + "\n";
                    msgOut += msg;
                    MyMessageBox.UnexpectedError(msgOut, ex);
                }
            }
        }


        /// <summary>
        /// The provider that initializeFromProject hands to the parameters; setting this property
        /// changes what later runs use.
        /// </summary>
        public IServiceProvider ServiceProvider
        {
            get { return serviceProvider; }
            set { serviceProvider = value; }
        }
    }
}
