/*
 * A Visual Studio wizard page in which the user picks a database connection for a project, and
 * which writes that choice into the wizard's shared parameters. Init fills the combo box once. Its
 * entries are connections from the project settings, Server Explorer connections whose provider is
 * in the supported list, and possibly a "Custom defined" entry. It preselects the entry that
 * matches the initial connection string. Selecting an entry, or creating one with New Connection,
 * shows its connection string and may ask the parent page to switch backend. PageLeaved and
 * OnWizardFinish store the choice through UpdateFromUI, and IsDataValid gates Next; Initialize
 * must run first because it sets theWizard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Shell.Interop;
using System.Globalization;
using System.Data.Common;
using Microsoft.VisualStudio.Data.Services.SupportEntities;
using System.Xml;
using Microsoft.VisualStudio.Data.Core;
using Microsoft.VisualStudio;
using System.Drawing;
using System.Text;
using Telerik.OpenAccess.Sdk.Design.Wizards;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Tools.Utilities;
using Microsoft.VisualStudio.Data;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Data.Framework;
using Microsoft.VisualStudio.DataTools.Interop;
using VisualStudioProjectSystem = Telerik.VS.Data.Design.VisualStudioProjectSystem;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
    internal class ConnectionSettingsPage : UserControl
    {
        #region Fields (6)
        /// <summary>
        /// Cleared only by UpdateFromUI when the Azure connection string fails conversion, and set
        /// again when it succeeds. While false, IsDataValid returns false at once and shows no
        /// dialog.
        /// </summary>
        bool isValid = true;
        /// <summary>
        /// Set by NewDataSourceSelected from the selected DataSourceComboBoxItem. UpdateFromUI
        /// reads its decrypted string, and OnWizardFinish closes it if it is open. Selecting a
        /// custom item does not reset it.
        /// </summary>
        IVsDataConnection dataConnection;
        /// <summary>
        /// Looked up in Init and used to resolve combo items into connections; null until Init has
        /// run.
        /// </summary>
        IVsDataConnectionManager dataConnectionManager;
        /// <summary>
        /// Source of the Server Explorer connections listed by Init, and the place where the New
        /// Connection button registers new ones.
        /// </summary>
        IVsDataExplorerConnectionManager dataExplorerConnectionManager;
        /// <summary>
        /// Needed by GetProviderInvariantName and GetVsProvider, so neither can be called before
        /// Init.
        /// </summary>
        IVsDataProviderManager dataProviderManager;
        /// <summary>
        /// When true, the next PageEntered skips focusing the combo box once and clears the flag.
        /// </summary>
        bool isFocusSet;

        /// <summary>
        /// Keeps Init from running twice, which would add every combo box entry again.
        /// </summary>
        bool isInitialized;
        /// <summary>
        /// Set by InitializeUIForAzure, and cleared by the other two InitializeUI methods;
        /// UpdateFromUI then takes the connection string from the editable text box.
        /// </summary>
        bool useAzureSettings;
        /// <summary>
        /// Set by InitializeUIForPostgreSql and cleared by the other two InitializeUI methods; at
        /// most one of the two mode flags is true after any of them runs.
        /// </summary>
        bool usePostgreSettings;

        private System.Windows.Forms.ComboBox dataSourceComboBox;
        private System.Windows.Forms.Label lblConnectionString;
        private System.Windows.Forms.Button newDBConnectionButton;
        private System.Windows.Forms.TextBox textBoxConnectionString;
        private System.Windows.Forms.Label lblPagePrompt;
        #endregion Fields

        #region Constructors (1)
        /// <summary>
        /// Builds only the controls; the wizard reference comes later from Initialize, and the data
        /// services come from Init.
        /// </summary>
        internal ConnectionSettingsPage()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Event Handling (2)
        /// <summary>
        /// F1 help on this page goes to the wizard's own help handler.
        /// </summary>
        private void ConnectionSettingsPage_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
        }

        /// <summary>
        /// Passes true so that a user's choice may switch the wizard's backend to match the
        /// connection's provider; InitializeUIStandard passes false to refresh without switching.
        /// </summary>
        private void dataSourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            NewDataSourceSelected(true);
        }
        #endregion Event Handling

        #region Methods (20)

        // Public Methods (11) 
        internal static string DecryptConnectionString(IVsDataConnection dataConnection)
        {
            // A null connection yields an empty string rather than throwing, so callers can use
            // the result directly as a lookup key or parse input.
            if (dataConnection == null)
            {
                return string.Empty;
            }
            else
            {
                return Microsoft.VisualStudio.Data.DataProtection.DecryptString(dataConnection.EncryptedConnectionString);
            }

        }

        /// <summary>
        /// Creates the provider-specific properties object for the connection's data source and
        /// parses the decrypted string into it, so that keys such as Database can be read by name.
        /// It returns null when the provider is not registered or supplies no such object for that
        /// source, and it throws for a null connection.
        /// </summary>
        private IVsDataConnectionProperties GetConnectionProperties(IVsDataConnection dataConnection)
        {
            if (dataConnection == null)
            {
                throw new ArgumentNullException("dataConnection");
            }
            IVsDataConnectionProperties properties = null;

            IVsDataProvider provider = GetVsProvider(dataConnection);

            if (provider != null)
            {
                Guid vsDataSource = GetVsDataSource(dataConnection);
                // A null result is returned unparsed; GetDefaultAppConfigEntryName then falls back
                // to an empty name.
                properties = provider.TryCreateObject<IVsDataConnectionProperties>(vsDataSource);

                if (properties == null)
                {
                    return properties;
                }

                string connString = DecryptConnectionString(dataConnection);
                // Parse always receives a string, even when decryption gives nothing.
                if (connString == null)
                {
                    connString = string.Empty;
                }

                properties.Parse(connString);
            }

            return properties;
        }

        /// <summary>
        /// Derives the default config entry name from the database the connection points at, and as
        /// a side effect stores the raw database name in InitialCatalog. An attached file name
        /// wins, then the Data Source file for SQL CE 3.5, then the Database key. For example,
        /// AttachDbFileName "C:\Data\Shop.mdf" gives "Shop", which GetUniqueConnectionStringName
        /// turns into "Shop" plus DefaultModelName.
        /// </summary>
        private string GetDefaultAppConfigEntryName(IVsDataConnection dataConnection)
        {
            string result = null;
            // The name comes back normalized, so the CE 3.5 check below compares against the
            // System.Data form and not the client form.
            string providerName = GetProviderInvariantName(dataConnection.Provider);
            IVsDataConnectionProperties properties = GetConnectionProperties(dataConnection);

            if (properties != null)
            {
                // An empty AttachDbFileName counts as absent and falls through to the other
                // branches.
                if (properties.ContainsKey("AttachDbFileName") && !string.IsNullOrEmpty(properties["AttachDbFileName"] as string))
                {
                    object value = null;
                    properties.TryGetValue("AttachDbFileName", out value);
                    result = value as string;

                    if (result != null)
                    {
                        result = System.IO.Path.GetFileNameWithoutExtension(result);
                    }
                }
                else if (@"System.Data.SqlServerCe.3.5".Equals(providerName))
                {
                    object value = null;
                    properties.TryGetValue("Data Source", out value);
                    result = value as string;

                    if (result != null)
                    {
                        result = System.IO.Path.GetFileNameWithoutExtension(result);
                    }
                }
                else
                {
                    object value = null;
                    properties.TryGetValue("Database", out value);
                    result = value as string;
                }
            }

            // No database name found becomes empty, which makes GetUniqueConnectionStringName use
            // DefaultModelName alone.
            if (result == null)
            {
                result = string.Empty;
            }

            // InitialCatalog receives the name before the suffix and the numbering are added.
            theWizard.parameters.InitialCatalog = result;

            return GetUniqueConnectionStringName(result);
        }

        /// <summary>
        /// Turns a base name into a connection string name that is unused in the project. A null or
        /// empty base becomes DefaultModelName. Otherwise spaces and tabs become underscores and
        /// DefaultModelName is appended. A result that is not a valid identifier falls back to
        /// DefaultModelName. If the name is taken, 1, 2 and so on are appended: with base "My
        /// Shop", a taken "My_Shop" plus suffix is retried with 1, then 2.
        /// </summary>
        internal string GetUniqueConnectionStringName(string baseConnectionStringName)
        {
            if (string.IsNullOrEmpty(baseConnectionStringName))
            {
                baseConnectionStringName = Parameters.DefaultModelName;
            }
            else
            {
                baseConnectionStringName = baseConnectionStringName.Replace(" ", "_");
                baseConnectionStringName = baseConnectionStringName.Replace("\t", "_");
                baseConnectionStringName += Parameters.DefaultModelName;
            }

            if (!IsValidIdentifier(baseConnectionStringName, theWizard.parameters.Project, theWizard.parameters.VSApplicationType))
            {
                baseConnectionStringName = Parameters.DefaultModelName;
            }

            List<string> connectionStringNames = theWizard.ConnectionManager.GetExistingConnectionStringNames(theWizard.parameters.Project);
            int numConnections = 1;
            string name = baseConnectionStringName;
            // Each pass tries the next number, so the loop ends once a number is not in the finite
            // list of existing names.
            while (connectionStringNames.Contains(name))
            {
                // Post-increment makes the first retry end in 1.
                name = baseConnectionStringName + (numConnections++);
            }
            return name;
        }

        /// <summary>
        /// Checks whether id can be used as an identifier in the project's language. When the
        /// language cannot be read (web site, no project, no code model, or a miscellaneous
        /// project), the id must be valid in both C# and VB. Otherwise VB projects use the VB rules
        /// and every other language uses the C# rules.
        /// </summary>
        public static bool IsValidIdentifier(string id, EnvDTE.Project project, VisualStudioProjectSystem appType)
        {
            if (appType == VisualStudioProjectSystem.WebSite || project == null || project.CodeModel == null || ConnectionManager.IsMiscellaneousProject(project))
            {
                System.CodeDom.Compiler.CodeDomProvider csProvider = new Microsoft.CSharp.CSharpCodeProvider();

                if (csProvider.IsValidIdentifier(id))
                {
                    System.CodeDom.Compiler.CodeDomProvider vbProvider = new Microsoft.VisualBasic.VBCodeProvider();
                    return vbProvider.IsValidIdentifier(id);
                }
                return false;
            }

            string language = project.CodeModel.Language;
            System.CodeDom.Compiler.CodeDomProvider provider = null;
            if (EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB == language)
            {
                provider = new Microsoft.VisualBasic.VBCodeProvider();
            }
            else
            {
                provider = new Microsoft.CSharp.CSharpCodeProvider();
            }

            return provider.IsValidIdentifier(id);
        }

        /// <summary>
        /// Maps a provider GUID to its ADO.NET invariant name through the registered provider's
        /// InvariantName property. The SQL CE 3.5 and 4.0 client names are rewritten to their
        /// System.Data.SqlServerCe forms, so they compare equal to the names used in the supported
        /// list and in the CE 3.5 check. The GUID must belong to a registered provider, because
        /// vsProvider is used without a null check.
        /// </summary>
        private string GetProviderInvariantName(Guid provider)
        {
            IVsDataProvider vsProvider = null;
            dataProviderManager.Providers.TryGetValue(provider, out vsProvider);
            string invariantName = (string)vsProvider.GetProperty("InvariantName");

            if (invariantName == "Microsoft.SqlServerCe.Client.3.5")
            {
                invariantName = "System.Data.SqlServerCe.3.5";
            }
            else if (invariantName == "Microsoft.SqlServerCe.Client.4.0")
            {
                invariantName = "System.Data.SqlServerCe.4.0";
            }
            return invariantName;
        }

        /// <summary>
        /// Builds the text shown in the read-only text box. The invariant name and the masked
        /// string are passed to ConnectionManager in two forms, one from TranslateInvariantName and
        /// one from TranslateConnectionString. For web application projects it also passes the
        /// active configuration's OutputPath, and an empty string for every other project type. It
        /// returns the Text of the resulting ConnectionString object.
        /// </summary>
        private string GetTextBoxConnectionStringValue(Guid providerGuid, string maskedConnectionString)
        {
            string invariantName = GetProviderInvariantName(providerGuid);
            string unmaskedConnectionString = ConnectionManager.TranslateInvariantName(invariantName, maskedConnectionString, true);

            string type = (VisualStudioProjectSystem.WebApplication == theWizard.parameters.VSApplicationType) ? (theWizard.parameters.Project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value as string) : (System.String.Empty);

            // ConnectionManager's static ServiceProvider is set from this wizard's parameters on
            // every call, before the object is built.
            ConnectionManager.ServiceProvider = theWizard.parameters.ServiceProvider;
            ConnectionString builder = ConnectionManager.ConstructConnectionStringObject(ConnectionManager.TranslateConnectionString(theWizard.parameters.Project, invariantName, maskedConnectionString, true), unmaskedConnectionString, theWizard.parameters.Project, type);
            return builder.Text;
        }

        /// <summary>
        /// The provider derives the data source GUID from the decrypted string, and
        /// GetConnectionProperties uses that GUID to choose which properties object to create. It
        /// is only called there after the provider was found.
        /// </summary>
        private Guid GetVsDataSource(IVsDataConnection dataConnection)
        {
            if (dataConnection == null)
            {
                throw new ArgumentNullException("dataConnection");
            }

            return GetVsProvider(dataConnection).DeriveSource(Microsoft.VisualStudio.Data.Services.DataProtection.DecryptString(dataConnection.EncryptedConnectionString));
        }

        /// <summary>
        /// Unknown provider GUIDs give null here instead of an exception, and
        /// GetConnectionProperties checks for that.
        /// </summary>
        private IVsDataProvider GetVsProvider(IVsDataConnection dataConnection)
        {
            if (dataConnection == null)
            {
                throw new ArgumentNullException("dataConnection");
            }

            IVsDataProvider result = null;
            dataProviderManager.Providers.TryGetValue(dataConnection.Provider, out result);
            return result;
        }

        // Private Methods (9) 
        private void Init()
        {
            // PageEntered calls Init on every visit; only the first call does any work.
            if (isInitialized)
                return;

            // All loading below happens inside one WaitingHelper scope, which the using block
            // disposes even if something throws.
            using (new WaitingHelper())
            {
                // The services are fetched with as-casts, but dataExplorerConnectionManager and
                // dataProviderManager are used below without null checks.
                dataConnectionManager = theWizard.parameters.ServiceProvider.GetService(typeof(IVsDataConnectionManager)) as IVsDataConnectionManager;
                dataExplorerConnectionManager = theWizard.parameters.ServiceProvider.GetService(typeof(IVsDataExplorerConnectionManager)) as IVsDataExplorerConnectionManager;
                dataProviderManager = theWizard.parameters.ServiceProvider.GetService(typeof(IVsDataProviderManager)) as IVsDataProviderManager;
                IDTAdoDotNetProviderMapper providerMapper = theWizard.parameters.ServiceProvider.GetService(typeof(IDTAdoDotNetProviderMapper)) as IDTAdoDotNetProviderMapper;
                Microsoft.VSDesigner.VSDesignerPackage.IGlobalConnectionService globCS = theWizard.parameters.ServiceProvider.GetService(typeof(Microsoft.VSDesigner.VSDesignerPackage.IGlobalConnectionService)) as Microsoft.VSDesigner.VSDesignerPackage.IGlobalConnectionService;

                // Keyed by design-time connection string, so the Server Explorer loop can skip
                // connections already listed from the settings.
                IDictionary<string, Microsoft.VSDesigner.VSDesignerPackage.DataConnection> globPrjConnections = new Dictionary<string, Microsoft.VSDesigner.VSDesignerPackage.DataConnection>();

                if (globCS != null)
                {

                    try
                    {
                        // Only connections stored in the project settings or the project data
                        // sources folder, and only those of a supported provider, are listed. Each
                        // is labelled "(Settings)" and holds an unencrypted string (false). A
                        // repeated connection string makes Add throw, and the empty catch then
                        // ends this loop for the remaining settings.
                        foreach (Microsoft.VSDesigner.VSDesignerPackage.DataConnection dtSettingsConnection in globCS.GetConnections(theWizard.parameters.ServiceProvider, theWizard.parameters.Project))
                        {
                            if (dtSettingsConnection.Location == Microsoft.VSDesigner.VSDesignerPackage.ConnectionLocation.ProjectDataSourcesFolder || dtSettingsConnection.Location == Microsoft.VSDesigner.VSDesignerPackage.ConnectionLocation.ProjectSettings)
                            {
                                Guid providerGuid = providerMapper.MapInvariantNameToGuid(dtSettingsConnection.ProviderName, dtSettingsConnection.DesignTimeConnectionString, false);

                                if (IsOpenAccessSupportedProvider(providerGuid))
                                {
                                    dataSourceComboBox.Items.Add(new DataSourceComboBoxItem(dtSettingsConnection.Name + " (Settings)", providerGuid, dtSettingsConnection.DesignTimeConnectionString, false));
                                    globPrjConnections.Add(dtSettingsConnection.DesignTimeConnectionString, dtSettingsConnection);
                                }
                            }
                        }
                    }
                    //to avoid null reference exceptions if the "Settings" item does not exist or App.config is not present
                    catch { }
                }

                // An existing config entry named ConnectionName fills AppConfigConnectionString,
                // and fills InitialConnectionString only if that is unset. It also sets the
                // design-time provider name and backend kind. Without an entry, the provider name
                // comes from BackendKind with an empty runtime name, and is copied to runtime. The
                // initial string is then also used as the design-time string.
                ConnectionString connString = ConnectionManager.GetConnectionStringObject(theWizard.parameters.Project, theWizard.parameters.ConnectionName, theWizard.ConnectionManager);
                if (connString != null)
                {
                    theWizard.parameters.AppConfigConnectionString = connString.Text;

                    if (theWizard.parameters.InitialConnectionString == null)
                    {
                        theWizard.parameters.InitialConnectionString = connString.Text;
                    }

                    theWizard.parameters.DesignTimeProviderInvariantName = connString.DesignTimeProviderInvariantName;
                    theWizard.parameters.ConnectionStringBackendKind = ConnectionManager.GetBackendForProviderName(connString.DesignTimeProviderInvariantName);
                }
                else
                {
                    theWizard.parameters.DesignTimeProviderInvariantName = ConnectionManager.GetProviderNameForBackend(theWizard.parameters.BackendKind, "");
                    theWizard.parameters.RuntimeProviderInvariantName = theWizard.parameters.DesignTimeProviderInvariantName;
                    theWizard.parameters.DesignTimeConnectionString = theWizard.parameters.InitialConnectionString;
                    theWizard.parameters.ConnectionStringBackendKind = theWizard.parameters.BackendKind;
                }

                // When both strings exist and differ, ignoring case, the config file wins. "Data
                // Source=A" and "data source=a" count as equal and change nothing, while a
                // different server name replaces both the initial and the design-time string.
                if (theWizard.parameters.AppConfigConnectionString != null && theWizard.parameters.InitialConnectionString != null)
                {
                    if (!theWizard.parameters.AppConfigConnectionString.Equals(theWizard.parameters.InitialConnectionString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        theWizard.parameters.InitialConnectionString = theWizard.parameters.AppConfigConnectionString;
                        theWizard.parameters.DesignTimeConnectionString = theWizard.parameters.AppConfigConnectionString;
                    }
                }

                bool found = false;
                // Server Explorer connections are added when their provider is supported and they
                // are not already listed from the settings. The last one whose display string
                // matches InitialConnectionString, ignoring case, becomes selected, which raises
                // SelectedIndexChanged during Init. An exception skips only the item that caused
                // it.
                foreach (IVsDataExplorerConnection item in dataExplorerConnectionManager.Connections.Values)
                {
                    try
                    {
                        if (IsOpenAccessSupportedProvider(item.Provider))
                        {
                            if (!globPrjConnections.ContainsKey(DecryptConnectionString(item.Connection)))
                            {
                                DataSourceComboBoxItem comboItem = new DataSourceComboBoxItem(item.DisplayName, item.Connection);

                                dataSourceComboBox.Items.Add(comboItem);
                                if (item.Connection.DisplayConnectionString.Equals(theWizard.parameters.InitialConnectionString, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    dataSourceComboBox.SelectedItem = comboItem;
                                    found = true;
                                }
                            }
                        }
                    }
                    catch (Exception) { }


                }

                // Runs only when no listed connection matched and the project is already enabled.
                // A "Custom defined" entry keeps the initial string and BackendIndex, so that
                // selecting it can restore that backend.
                if (!found && theWizard.parameters.IsProjectEnabled)
                {
                    if (theWizard.parameters.UseConnectionString && theWizard.parameters.InitialConnectionString != null)
                    {
                        ComboBoxConnectionItem comboItem = new ComboBoxConnectionItem("Custom defined", theWizard.parameters.InitialConnectionString, theWizard.parameters.BackendIndex);
                        dataSourceComboBox.Items.Add(comboItem);
                        dataSourceComboBox.SelectedItem = comboItem;
                    }
                }

                // Falls back to the first entry so that something is selected. An empty list
                // leaves the index at -1, which IsDataValid rejects.
                if (dataSourceComboBox.Items.Count > 0 && dataSourceComboBox.SelectedIndex < 0)
                {
                    dataSourceComboBox.SelectedIndex = 0;
                }

                // workaround necessary - some Windows XP computers (maybe depending on installed canvas style) don't seem to round
                // up textbox heights when the font size changes, which will result in the text box showing zero text. We try to
                // work around it by setting a minimum height.

                if (textBoxConnectionString.Height < textBoxConnectionString.Font.Height)
                {
                    textBoxConnectionString.Height = textBoxConnectionString.Font.Height;
                }

                // Set only at the very end, so if an exception escapes earlier, the next
                // PageEntered runs Init again over the entries already added.
                isInitialized = true;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConnectionString = new System.Windows.Forms.Label();
            this.textBoxConnectionString = new System.Windows.Forms.TextBox();
            this.newDBConnectionButton = new System.Windows.Forms.Button();
            this.dataSourceComboBox = new System.Windows.Forms.ComboBox();
            this.lblPagePrompt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblConnectionString
            // 
            this.lblConnectionString.AutoSize = true;
            this.lblConnectionString.Location = new System.Drawing.Point(10, 52);
            this.lblConnectionString.Name = "lblConnectionString";
            this.lblConnectionString.Size = new System.Drawing.Size(89, 13);
            this.lblConnectionString.TabIndex = 6;
            this.lblConnectionString.Text = "Connection string";
            // 
            // textBoxConnectionString
            // 
            this.textBoxConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxConnectionString.Location = new System.Drawing.Point(11, 68);
            this.textBoxConnectionString.Multiline = true;
            this.textBoxConnectionString.Name = "textBoxConnectionString";
            this.textBoxConnectionString.ReadOnly = true;
            this.textBoxConnectionString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxConnectionString.Size = new System.Drawing.Size(449, 66);
            this.textBoxConnectionString.TabIndex = 8;
            this.textBoxConnectionString.TabStop = false;
            // 
            // newDBConnectionButton
            // 
            this.newDBConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newDBConnectionButton.AutoSize = true;
            this.newDBConnectionButton.Location = new System.Drawing.Point(350, 24);
            this.newDBConnectionButton.Name = "newDBConnectionButton";
            this.newDBConnectionButton.Size = new System.Drawing.Size(110, 23);
            this.newDBConnectionButton.TabIndex = 2;
            this.newDBConnectionButton.Text = "New Connection";
            this.newDBConnectionButton.UseVisualStyleBackColor = true;
            this.newDBConnectionButton.Click += new System.EventHandler(this.newDBConnectionButton_Click);
            // 
            // dataSourceComboBox
            // 
            this.dataSourceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataSourceComboBox.FormattingEnabled = true;
            this.dataSourceComboBox.Location = new System.Drawing.Point(11, 26);
            this.dataSourceComboBox.Name = "dataSourceComboBox";
            this.dataSourceComboBox.Size = new System.Drawing.Size(327, 21);
            this.dataSourceComboBox.TabIndex = 1;
            this.dataSourceComboBox.SelectedIndexChanged += new System.EventHandler(this.dataSourceComboBox_SelectedIndexChanged);
            // 
            // lblPagePrompt
            // 
            this.lblPagePrompt.AutoSize = true;
            this.lblPagePrompt.Location = new System.Drawing.Point(10, 12);
            this.lblPagePrompt.Name = "lblPagePrompt";
            this.lblPagePrompt.Size = new System.Drawing.Size(93, 13);
            this.lblPagePrompt.TabIndex = 0;
            this.lblPagePrompt.Text = "Select connection";
            // 
            // ConnectionSettingsPage
            // 
            this.Controls.Add(this.lblConnectionString);
            this.Controls.Add(this.textBoxConnectionString);
            this.Controls.Add(this.lblPagePrompt);
            this.Controls.Add(this.newDBConnectionButton);
            this.Controls.Add(this.dataSourceComboBox);
            this.Name = "ConnectionSettingsPage";
            this.Size = new System.Drawing.Size(470, 137);
            this.Resize += new System.EventHandler(this.WizardPageDbConfig_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// A provider counts as supported only when its normalized invariant name exactly matches,
        /// case-sensitively, one of ConfigManager.SupportedProviderNames.
        /// </summary>
        private bool IsOpenAccessSupportedProvider(Guid provider)
        {
            string invariantName = GetProviderInvariantName(provider);
            foreach (string supported in Telerik.OpenAccess.Config.ConfigManager.SupportedProviderNames)
            {
                if (invariantName == supported)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the filter callback passed to AddSources in the New Connection handler. It
        /// decides by provider alone, so every data source of a supported provider is offered.
        /// </summary>
        private bool IsOpenAccessSupportedProvider(Guid source, Guid provider)
        {
            return IsOpenAccessSupportedProvider(provider);
        }

        /// <summary>
        /// Syncs the text box and backend with the current selection. A DataSourceComboBoxItem
        /// resolves its connection, shows the translated string and records the backend kind of its
        /// provider. A backend switch is requested only when changeCurrentBackend and
        /// UseConnectionString are both true and the provider differs from the current backend's. A
        /// custom item shows its trimmed string and requests its stored index under the same two
        /// flags. With nothing selected, no text or parameter changes.
        /// </summary>
        public void NewDataSourceSelected(bool changeCurrentBackend)
        {
            DataSourceComboBoxItem comboItem = dataSourceComboBox.SelectedItem as DataSourceComboBoxItem;
            // The page must sit two levels inside a Page3. The cast runs before the selection is
            // checked, so it happens even when nothing is selected.
            Page3 parent = (Page3)this.Parent.Parent;

            if (comboItem != null)
            {
                dataConnection = comboItem.GetDataConnection(dataConnectionManager);
                textBoxConnectionString.Text = GetTextBoxConnectionStringValue(dataConnection.Provider, dataConnection.DisplayConnectionString);

                theWizard.parameters.ConnectionStringBackendKind = ConnectionManager.GetBackendForProviderName(GetProviderInvariantName(dataConnection.Provider));

                string dataConnectionInvariantName = GetProviderInvariantName(dataConnection.Provider);

                if (ConnectionManager.GetProviderNameForBackend(theWizard.parameters.BackendKind, theWizard.parameters.RuntimeProviderInvariantName) != dataConnectionInvariantName && theWizard.parameters.UseConnectionString)
                {
                    if (changeCurrentBackend)
                    {
                        // GetBackendIndexFromKind returns -1 for an unknown kind, and that value
                        // is passed on unchanged.
                        parent.ChangeCurrentBackend(GetBackendIndexFromKind(theWizard.parameters.ConnectionStringBackendKind));
                    }
                }
            }
            else
            {
                ComboBoxConnectionItem connection = dataSourceComboBox.SelectedItem as ComboBoxConnectionItem;
                if (connection != null)
                {
                    textBoxConnectionString.Text = connection.ConnectionString.Trim();
                    if (theWizard.parameters.UseConnectionString)
                    {
                        if (changeCurrentBackend)
                            parent.ChangeCurrentBackend(connection.BackendIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the Visual Studio add-connection dialog, limited to supported providers. A
        /// confirmed connection is registered in Server Explorer, added to the combo box and
        /// selected, which also runs NewDataSourceSelected(true) through the event. Any exception
        /// is reported with its message in an error dialog.
        /// </summary>
        private void newDBConnectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                IVsDataConnectionDialogFactory dialogFactory = theWizard.parameters.ServiceProvider.GetService(typeof(IVsDataConnectionDialogFactory)) as IVsDataConnectionDialogFactory;
                if (dialogFactory == null)
                {
                    ShowErrorDialog("Unable to find Data Connection Dialog Factory Service.");
                    return;
                }

                IVsDataConnectionDialog connectionDialog = dialogFactory.CreateConnectionDialog();
                if (connectionDialog == null)
                {
                    ShowErrorDialog("Unable to find Data Connection Dialog.");
                    return;
                }

                connectionDialog.AddSources(new DataConnectionDialogFilterCallback(IsOpenAccessSupportedProvider));

                connectionDialog.LoadSourceSelection();
                IVsDataConnection connection = connectionDialog.ShowDialog(true);

                // Provider and source choices are saved only when the user asked for it and
                // actually created a connection.
                if (connectionDialog.SaveSelection && connection != null)
                {
                    connectionDialog.SaveProviderSelections();
                    connectionDialog.SaveSourceSelection();
                }

                if (connection != null)
                {
                    try
                    {
                        // The new Server Explorer entry's DisplayName labels the combo item, while
                        // the item keeps the connection object returned by the dialog.
                        IVsDataExplorerConnection dxConnection = dataExplorerConnectionManager.AddConnection(null, connection.Provider, connection.EncryptedConnectionString, true);
                        int index = dataSourceComboBox.Items.Add(new DataSourceComboBoxItem(dxConnection.DisplayName, connection));
                        dataSourceComboBox.SelectedIndex = index;

                        string dataConnectionInvariantName = GetProviderInvariantName(connection.Provider);

                        // Unlike NewDataSourceSelected, this switch does not depend on
                        // UseConnectionString or on a flag.
                        if (ConnectionManager.GetProviderNameForBackend(theWizard.parameters.BackendKind, theWizard.parameters.RuntimeProviderInvariantName) != dataConnectionInvariantName)
                        {
                            Page3 parent = (Page3)this.Parent.Parent;
                            parent.ChangeCurrentBackend(GetBackendIndexFromKind(ConnectionManager.GetBackendForProviderName(GetProviderInvariantName(connection.Provider))));
                        }
                    }
                    catch (XmlException e1)
                    {
                        // An XmlException from this block is reported as an invalid connection;
                        // every other exception reaches the outer handler.
                        ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, "Data Connection is invalid. {0}", new object[] { e1.Message }));
                    }
                }
            }
            catch (Exception e2)
            {
                ShowErrorDialog(e2.Message);
            }
        }

        /// <summary>
        /// Shows errorText as a critical message box with a single OK button.
        /// </summary>
        public static void ShowError(IServiceProvider serviceProvider, string errorText)
        {
            ConnectionSettingsPage.ShowMessageBox(serviceProvider, errorText, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_CRITICAL);
        }

        public void ShowErrorDialog(string message)
        {
            ConnectionSettingsPage.ShowError(theWizard.parameters.ServiceProvider, message);
        }

        public static DialogResult ShowMessageBox(IServiceProvider serviceProvider, string messageText, OLEMSGBUTTON messageButtons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON messageIcon)
        {
            return ConnectionSettingsPage.ShowMessageBox(serviceProvider, messageText, null, messageButtons, defaultButton, messageIcon);
        }

        /// <summary>
        /// With a service provider, uses the Visual Studio shell's message box and casts the
        /// pressed button's id to DialogResult; a failing HRESULT becomes an exception. If the
        /// shell service is missing, nothing is shown and the result is 0, which is
        /// DialogResult.None. Without a service provider, a WinForms box is shown instead, and the
        /// result is still 0, because that path never sets it.
        /// </summary>
        public static DialogResult ShowMessageBox(IServiceProvider serviceProvider, string messageText, string f1Keyword, OLEMSGBUTTON messageButtons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON messageIcon)
        {
            int result = 0;
            if (serviceProvider != null)
            {
                IVsUIShell vsUiShell = (IVsUIShell)serviceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsUIShell));
                if (vsUiShell != null)
                {
                    Guid rclsidComp = Guid.Empty;
                    ErrorHandler.ThrowOnFailure(vsUiShell.ShowMessageBox(0U, ref rclsidComp, null, messageText, f1Keyword, 0U, messageButtons, defaultButton, messageIcon, 0, out result));
                }
            }
            else
            {
                MessageBoxOptions options = 0;
                // Right-to-left UI cultures get right-aligned, RTL-reading text.
                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    options = (MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);

                MessageBox.Show(null, messageText, "TESTING", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, options);
            }

            return (DialogResult)result;
        }

        /// <summary>
        /// The final step stores the UI state, writes the project configuration from the shared
        /// parameters, and then closes the chosen connection if it is open. It returns true even
        /// when UpdateFromUI cleared isValid.
        /// </summary>
        public bool OnWizardFinish()
        {
            using (new WaitingHelper())
            {
                UpdateFromUI();
            }

            theWizard.ConnectionManager.UpdateConfig(theWizard.parameters, theWizard.parameters.Project);

            if (this.dataConnection != null && this.dataConnection.State != DataConnectionState.Closed)
            {
                this.dataConnection.Close();
            }

            return true;
        }

        /// <summary>
        /// Copies the chosen provider and connection strings into the wizard parameters. In Azure
        /// mode the typed text is the connection string, and a conversion failure shows an error
        /// and clears isValid. In PostgreSQL mode the same provider name is used for both invariant
        /// names. Otherwise the decrypted connection replaces the displayed text, whose transformed
        /// form is only for display. When dataConnection is null, nothing is written.
        /// </summary>
        protected void UpdateFromUI()
        {
            // Used by the Azure and PostgreSQL branches; the standard branch replaces it with the
            // connection's own provider.
            string providerName = ConnectionManager.GetProviderNameForBackend(theWizard.parameters.BackendKind, theWizard.parameters.RuntimeProviderInvariantName);
            string connectionString = string.Empty;
            // Both strings start as the text box content; only the standard branch replaces them.
            string maskedConnectionString = connectionString = this.textBoxConnectionString.Text;

            if (this.useAzureSettings)
            {
                try
                {
                    theWizard.parameters.SetInvariantNamesAndConnectionStrings(theWizard.parameters.Project, providerName, connectionString, maskedConnectionString, true);
                    isValid = true;
                }
                catch (Microsoft.VSDesigner.Data.Local.ConnectionStringConverterServiceException)
                {
                    string errorMessage = @"The selected connection string is invalid!";
                    // The message has no placeholders, so formatting it with no arguments leaves
                    // it unchanged.
                    ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, @errorMessage, new object[0]));

                    isValid = false;
                    return;
                }
            }
            else if (this.usePostgreSettings)
            {
                theWizard.parameters.SetInvariantNamesAndConnectionStrings(providerName, providerName, connectionString, maskedConnectionString);
            }
            else
            {
                if (dataConnection != null)
                {
                    connectionString = DecryptConnectionString(dataConnection);
                    maskedConnectionString = connectionString;
                    providerName = GetProviderInvariantName(dataConnection.Provider);

                    // The provider GUID is stored as well, but only in the standard branch.
                    theWizard.parameters.RuntimeProviderGuid = dataConnection.Provider;

                    theWizard.parameters.SetInvariantNamesAndConnectionStrings(theWizard.parameters.Project, providerName, connectionString, maskedConnectionString, true);
                }
            }
        }

        private void WizardPageDbConfig_Resize(object sender, EventArgs e)
        {
            // Keeps the combo box 7 pixels left of the button, but never narrower than 200. With
            // the button at 350 and the combo box at 11, the width becomes 350 - 11 - 7 = 332.
            dataSourceComboBox.Width = Math.Max(newDBConnectionButton.Left - dataSourceComboBox.Left - 7, 200);
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Builds one message from the outer exception's type and message plus a line for each
        /// inner exception, shows it in an error dialog and returns it. A null exception returns
        /// null and shows nothing. For example, an exception with one inner exception gives the
        /// outer message followed by one "InnerException..." line.
        /// </summary>
        internal string ShowDatabaseConnectionErrorDialog(Exception e)
        {
            if (e == null)
            {
                return null;
            }

            StringBuilder errors = new StringBuilder();
            errors.Append(e.Message);

            for (Exception ie = e.InnerException; ie != null; ie = ie.InnerException)
            {
                errors.Append(Environment.NewLine);
                errors.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "InnerException{0}, Message:{1}", ie.GetType().FullName, ie.Message));
            }

            string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, "Connection error, Exception{0}, Details:{1}", e.GetType().FullName, errors.ToString());
            ShowErrorDialog(message);
            return message;
        }

        /// <summary>
        /// Runs its checks in order, and the first one that fails returns false, showing a dialog
        /// for every check but the first. The checks are: an earlier Azure conversion failure, no
        /// selection, a backend mismatch, an invalid ConnectionName, and an existing name with a
        /// changed string that the user declines to update. Because it shows dialogs, each read can
        /// prompt the user.
        /// </summary>
        public bool IsDataValid
        {
            get
            {
                if (!isValid)
                {
                    return false;
                }

                if (dataSourceComboBox.SelectedIndex < 0)
                {
                    string warningMessage = "No connection selected. \nPlease select or create a connection first. ";
                    ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, warningMessage, new object[0]));
                    return false;
                }

                // Compares the provider names the two backend kinds map to, not the kinds
                // themselves, so two kinds that map to the same provider pass. The azure and
                // postgresql kinds skip this check.
                if (!(ConnectionManager.GetProviderNameForBackend(theWizard.parameters.ConnectionStringBackendKind, theWizard.parameters.RuntimeProviderInvariantName) == ConnectionManager.GetProviderNameForBackend(theWizard.parameters.BackendKind, theWizard.parameters.RuntimeProviderInvariantName))
                    && theWizard.parameters.BackendKind != "azure" && theWizard.parameters.BackendKind != "postgresql")
                {
                    string warningMessage = "The selected connection does not match the selected backend. \nPlease resolve the problem prior to continuing. ";
                    ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, warningMessage, new object[0]));
                    return false;
                }


                string name = theWizard.parameters.ConnectionName;
                if (!IsValidIdentifier(name, theWizard.parameters.Project, theWizard.parameters.VSApplicationType))
                {
                    string warningMessage = "The name '{0}' is not a valid identifier. \n";
                    string errorMessage = string.Format(warningMessage, name);
                    ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, errorMessage, new object[] { name }));
                    return false;
                }

                // Asks only when the name already exists in the project and the design-time string
                // differs from the initial one; only Yes lets the wizard continue. This dialog is
                // a plain WinForms box, not the Visual Studio shell one.
                if (theWizard.ConnectionManager.GetExistingConnectionStringNames(theWizard.parameters.Project).Contains(name) && theWizard.parameters.InitialConnectionString != theWizard.parameters.DesignTimeConnectionString)
                {
                    string message = string.Format("A connection with name '{0}' already exists. \nDo you want to update it?", theWizard.parameters.ConnectionName);
                    DialogResult result = MessageBox.Show(
                        message,
                        "Confirm Update",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question
                        );
                    if (result != DialogResult.Yes)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        #endregion

        #region Implementation of IWizardPage

        /// <summary>
        /// Init must come first, because it loads the services and the combo box entries.
        /// </summary>
        public void PageEntered()
        {
            Init();

            if (isFocusSet)
            {
                isFocusSet = false;
            }
            else
            {
                dataSourceComboBox.Focus();
            }
        }

        /// <summary>
        /// Every time the user leaves the page, the UI state is written into the shared parameters.
        /// </summary>
        public void PageLeaved()
        {
            UpdateFromUI();
        }

        public bool VerifyNext()
        {
            // Reading IsDataValid may show dialogs, so every Next press can prompt the user.
            return IsDataValid;
        }

        public void PerformWork1(WizardLibrary wizardLibrary)
        {
            // The first work pass runs the finish logic; the second pass does nothing on this
            // page.
            OnWizardFinish();
        }

        public void PerformWork2(WizardLibrary wizardLibrary)
        { }

        public string HeadingLabel
        {
            get { return "This is title"; }
        }

        public string DescriptionLabel
        {
            get { return "This is description"; }
        }

        public Image Icon
        {
            get { return null; }
        }

        public void ShowHelp()
        {
        }

        /// <summary>
        /// Must run before any member that reads theWizard. The cast requires the wizard to be an
        /// EnableWizardLibrary. The label texts are changed while the wizard's layout is suspended,
        /// and the wizard is then repainted.
        /// </summary>
        public void Initialize(WizardLibrary wizardLibrary)
        {
            theWizard = (EnableWizardLibrary)wizardLibrary;
            this.HelpRequested += new HelpEventHandler(ConnectionSettingsPage_HelpRequested);

            theWizard.SuspendLayout();
            newDBConnectionButton.Text = "New Connection";
            lblConnectionString.Text = "Connection String";
            lblPagePrompt.Text = "Select Connection Settings";
            theWizard.ResumeLayout();
            theWizard.Invalidate();
        }

        /// <summary>
        /// Assigned only in Initialize.
        /// </summary>
        private EnableWizardLibrary theWizard;
        #endregion

        #region Private types

        /// <summary>
        /// A combo box entry that either wraps an existing connection (Server Explorer or newly
        /// created) or holds a provider and connection string (project settings) to be resolved
        /// into a connection later. ToString supplies the text the combo box shows.
        /// </summary>
        private class DataSourceComboBoxItem
        {
            private IVsDataConnection _dataConnection;
            private readonly string _displayName;
            private bool _isConnectionStringEncrypted;
            private Guid _provider;
            private string connectionString;

            public DataSourceComboBoxItem(string displayName, IVsDataConnection connection)
            {
                _displayName = displayName;
                _dataConnection = connection;
            }

            public DataSourceComboBoxItem(string displayName, Guid provider, string connectionString, bool encrypted)
            {
                _displayName = displayName;
                _provider = provider;
                this.connectionString = connectionString;
                _isConnectionStringEncrypted = encrypted;
            }

            /// <summary>
            /// Resolves the connection on the first call through the connection manager and caches
            /// it, so later calls return the same object. Entries built with a connection return
            /// that connection directly.
            /// </summary>
            public IVsDataConnection GetDataConnection(IVsDataConnectionManager dataConnectionManager)
            {
                if (_dataConnection == null)
                {
                    _dataConnection = dataConnectionManager.GetConnection(
                        _provider,
                        connectionString,
                        _isConnectionStringEncrypted);
                }
                return _dataConnection;
            }

            public override string ToString()
            {
                return _displayName;
            }
        }
        #endregion

        /// <summary>
        /// Returns the position of an exact match in BackendKinds, or -1 if there is none. A kind
        /// stored at index 2 returns 2.
        /// </summary>
        public int GetBackendIndexFromKind(string backend)
        {
            for (int i = 0; i < theWizard.parameters.BackendKinds.Length; i++)
            {
                if (backend == theWizard.parameters.BackendKinds[i])
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Azure mode: the text box becomes an empty editable field and the picker and New
        /// Connection button are disabled, so UpdateFromUI takes the typed text. dataConnection
        /// keeps whatever it held before.
        /// </summary>
        internal void InitializeUIForAzure()
        {
            useAzureSettings = true;
            usePostgreSettings = false;

            textBoxConnectionString.ReadOnly = false;
            textBoxConnectionString.Text = string.Empty;

            newDBConnectionButton.Enabled = false;
            dataSourceComboBox.Enabled = false;
        }

        /// <summary>
        /// PostgreSQL mode, which works like Azure mode but sets the other flag.
        /// </summary>
        internal void InitializeUIForPostgreSql()
        {
            useAzureSettings = false;
            usePostgreSettings = true;

            textBoxConnectionString.ReadOnly = false;
            textBoxConnectionString.Text = string.Empty;

            newDBConnectionButton.Enabled = false;
            dataSourceComboBox.Enabled = false;
        }

        /// <summary>
        /// Back to standard mode: the text is read-only again and the picker is enabled.
        /// NewDataSourceSelected(false) refreshes the text from the current selection without
        /// asking the parent page to change backend.
        /// </summary>
        internal void InitializeUIStandard()
        {
            usePostgreSettings = false;
            useAzureSettings = false;

            textBoxConnectionString.ReadOnly = true;

            newDBConnectionButton.Enabled = true;
            dataSourceComboBox.Enabled = true;

            NewDataSourceSelected(false);
        }
    }
}
