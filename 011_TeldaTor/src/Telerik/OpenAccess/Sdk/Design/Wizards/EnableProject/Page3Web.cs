/*
 * A wizard page where the user picks or types a database connection, with a backend and a
 * connection id, and hands it to the wizard's Parameters. The connection list holds a "None" entry
 * at index 0, an editable custom entry at index 1, then entries from Parameters. Selecting an
 * entry fills the id, backend and string boxes and decides whether anything will be stored. While
 * executeEvent is true, edits to those boxes flow back into the custom entry. PageLeaved stores
 * the provider and connection string into Parameters and records validity. VerifyNext checks that
 * validity, the id and duplicates, and PerformWork1 writes the config file; while "None" is
 * selected, all three store and check nothing.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.Core;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionSettingsDialog;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
    /// <summary>
    /// This is the page object for the wizard page where the user enters the 
    /// connection properties.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Page3Web : UserControl, IWizardPage
	{
		// Reference to the wizard object.
		private EnableWizardLibrary theWizard;
        private TextBox textBoxConnectionId;
        private ErrorProvider errorProvider1;
        private ComboBox comboBoxDBBackend;
        private GroupBox grbConnnectionSetting;
        private Label labelConnectionId;
        private Label labelBackend;

        private System.ComponentModel.IContainer components;
        private ComboBox comboBoxConnection;

        private TextBox textBoxConnectionString;
        private Label labelConnectionString;
        private Label labelSelectConnection;

        /// <summary>
        /// True once any entry other than None is selected. It gates storing in PageLeaved, the id
        /// checks in VerifyNext and the config write in PerformWork1.
        /// </summary>
        private bool storeConnectionString;
        /// <summary>
        /// The entry chosen in comboBoxConnection, also set for None; PageLeaved reads its
        /// ConnectionString.
        /// </summary>
        private ComboBoxProjectConnectionItem selectedConnection;
        /// <summary>
        /// Set only by PageLeaved. It is false until PageLeaved first runs, so VerifyNext refuses
        /// to continue before that.
        /// </summary>
        private bool isValid;

        public ComboBoxProjectConnectionItem SelectedConnection
        {
            get { return selectedConnection; }
            set { selectedConnection = value; }
        }

        /// <summary>
        /// Cleared while NewConnectionSelected fills the boxes, so the change events this raises
        /// don't copy the values back into the custom entry.
        /// </summary>
        private bool executeEvent = true;

        /// <summary>
		/// The constructor.
		/// </summary>
		public Page3Web()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            // Inputs start disabled to match the None entry that InitializeParam selects.
            textBoxConnectionId.Enabled = false;
            comboBoxDBBackend.Enabled = false;
            textBoxConnectionString.Enabled = false;
            storeConnectionString = false;   

            this.SuspendLayout();

            this.ResumeLayout(false);

            this.HelpRequested += new HelpEventHandler(Page3_HelpRequested);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxDBBackend = new System.Windows.Forms.ComboBox();
            this.textBoxConnectionId = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.grbConnnectionSetting = new System.Windows.Forms.GroupBox();
            this.labelConnectionString = new System.Windows.Forms.Label();
            this.labelSelectConnection = new System.Windows.Forms.Label();
            this.textBoxConnectionString = new System.Windows.Forms.TextBox();
            this.comboBoxConnection = new System.Windows.Forms.ComboBox();
            this.labelConnectionId = new System.Windows.Forms.Label();
            this.labelBackend = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.grbConnnectionSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxDBBackend
            // 
            this.comboBoxDBBackend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDBBackend.Location = new System.Drawing.Point(140, 33);
            this.comboBoxDBBackend.Name = "comboBoxDBBackend";
            this.comboBoxDBBackend.Size = new System.Drawing.Size(224, 21);
            this.comboBoxDBBackend.TabIndex = 1;
            this.comboBoxDBBackend.SelectedIndexChanged += new System.EventHandler(this.comboBoxDBBackend_SelectedIndexChanged);
            // 
            // textBoxConnectionId
            // 
            this.textBoxConnectionId.Location = new System.Drawing.Point(140, 9);
            this.textBoxConnectionId.Name = "textBoxConnectionId";
            this.textBoxConnectionId.Size = new System.Drawing.Size(224, 20);
            this.textBoxConnectionId.TabIndex = 0;
            this.textBoxConnectionId.Text = "DatabaseConnection1";
            this.textBoxConnectionId.TextChanged += new System.EventHandler(this.textBoxConnectionId_TextChanged);
            this.textBoxConnectionId.Validated += new System.EventHandler(this.textBoxConnectionId_Validated);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // grbConnnectionSetting
            // 
            this.grbConnnectionSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grbConnnectionSetting.Controls.Add(this.labelConnectionString);
            this.grbConnnectionSetting.Controls.Add(this.labelSelectConnection);
            this.grbConnnectionSetting.Controls.Add(this.textBoxConnectionString);
            this.grbConnnectionSetting.Controls.Add(this.comboBoxConnection);
            this.grbConnnectionSetting.Location = new System.Drawing.Point(9, 67);
            this.grbConnnectionSetting.Name = "grbConnnectionSetting";
            this.grbConnnectionSetting.Size = new System.Drawing.Size(477, 177);
            this.grbConnnectionSetting.TabIndex = 26;
            this.grbConnnectionSetting.TabStop = false;
            this.grbConnnectionSetting.Text = "Connection Settings";
            // 
            // labelConnectionString
            // 
            this.labelConnectionString.AutoSize = true;
            this.labelConnectionString.Location = new System.Drawing.Point(11, 75);
            this.labelConnectionString.Name = "labelConnectionString";
            this.labelConnectionString.Size = new System.Drawing.Size(89, 13);
            this.labelConnectionString.TabIndex = 2;
            this.labelConnectionString.Text = "Connection string";
            // 
            // labelSelectConnection
            // 
            this.labelSelectConnection.AutoSize = true;
            this.labelSelectConnection.Location = new System.Drawing.Point(11, 26);
            this.labelSelectConnection.Name = "labelSelectConnection";
            this.labelSelectConnection.Size = new System.Drawing.Size(93, 13);
            this.labelSelectConnection.TabIndex = 2;
            this.labelSelectConnection.Text = "Select connection";
            // 
            // textBoxConnectionString
            // 
            this.textBoxConnectionString.Location = new System.Drawing.Point(12, 91);
            this.textBoxConnectionString.Multiline = true;
            this.textBoxConnectionString.Name = "textBoxConnectionString";
            this.textBoxConnectionString.Size = new System.Drawing.Size(449, 75);
            this.textBoxConnectionString.TabIndex = 1;
            this.textBoxConnectionString.TextChanged += new System.EventHandler(this.textBoxConnectionString_TextChanged);
            // 
            // comboBoxConnection
            // 
            this.comboBoxConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConnection.FormattingEnabled = true;
            this.comboBoxConnection.Location = new System.Drawing.Point(12, 42);
            this.comboBoxConnection.Name = "comboBoxConnection";
            this.comboBoxConnection.Size = new System.Drawing.Size(449, 21);
            this.comboBoxConnection.TabIndex = 0;
            this.comboBoxConnection.SelectedIndexChanged += new System.EventHandler(this.comboBoxConnection_SelectedIndexChanged);
            // 
            // labelConnectionId
            // 
            this.labelConnectionId.Location = new System.Drawing.Point(20, 9);
            this.labelConnectionId.Name = "labelConnectionId";
            this.labelConnectionId.Size = new System.Drawing.Size(80, 14);
            this.labelConnectionId.TabIndex = 27;
            this.labelConnectionId.Text = "Connection Id";
            // 
            // labelBackend
            // 
            this.labelBackend.Location = new System.Drawing.Point(20, 33);
            this.labelBackend.Name = "labelBackend";
            this.labelBackend.Size = new System.Drawing.Size(80, 16);
            this.labelBackend.TabIndex = 28;
            this.labelBackend.Text = "Backend";
            // 
            // Page3Web
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.comboBoxDBBackend);
            this.Controls.Add(this.textBoxConnectionId);
            this.Controls.Add(this.labelBackend);
            this.Controls.Add(this.labelConnectionId);
            this.Controls.Add(this.grbConnnectionSetting);
            this.Name = "Page3Web";
            this.Size = new System.Drawing.Size(496, 256);
            this.Load += new System.EventHandler(this.PageLoaded);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.grbConnnectionSetting.ResumeLayout(false);
            this.grbConnnectionSetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
		/// Handles f1 being hit with this page in focus.
		/// </summary>
		/// <param name="sender">Originator of the event</param>
		/// <param name="hlpevent">Help event holder</param>
		private void Page3_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
		}

        /// <summary>
		/// This is called by the toplevel wizard instance to let
		/// us link back.
		/// </summary>
		/// <param name="wizardLibrary"></param>
		public void Initialize(WizardLibrary wizardLibrary)
		{
			// Every other member depends on theWizard, so this must run before the page loads; the
			// cast throws for any other wizard type.
			theWizard = (EnableWizardLibrary)wizardLibrary;
		}

		/// <summary>
		/// This method is called by the toplevel wizard to indicate the parameter
		/// object has now been created and that we can now display the info
		/// with knowing the interactive parameters.
		/// </summary>
		public void InitializeParam()
		{
			Parameters prm = theWizard.parameters;
			textBoxConnectionId.Text = prm.ConnectionName;
            // The index is applied only when backend strings exist, since any index other than -1
            // on an empty list is out of range.
            comboBoxDBBackend.Items.AddRange(prm.BackendStrings);
            if (prm.BackendStrings.Length > 0)
            {
                comboBoxDBBackend.SelectedIndex = prm.BackendIndex;
            }

		    // Index 0: an item with no id, which displays "None".
		    comboBoxConnection.Items.Add(new ComboBoxProjectConnectionItem());

		    // Index 1: an item with an id but no project name, which displays "Custom defined" and
		    // defaults to the mssql backend.
		    ComboBoxProjectConnectionItem custom = new ComboBoxProjectConnectionItem();
		    custom.ConnectionId = "DatabaseConnection1";
		    custom.Backend = "mssql";

		    comboBoxConnection.Items.Add(custom);

            if (theWizard.parameters.ConnectionStringItems != null)
            {
                comboBoxConnection.Items.AddRange(theWizard.parameters.ConnectionStringItems.ToArray());
            }

		    // Changing from -1 to 0 raises SelectedIndexChanged, so NewConnectionSelected runs and
		    // leaves storeConnectionString false.
		    comboBoxConnection.SelectedIndex = 0;



			// Releases mouse capture and re-enables the wizard once the page is filled.
			theWizard.Capture = false;
			theWizard.Enabled = true;

		}


		/// <summary>
		/// This method is called when the panel is opened, it will initialize
		/// the text box and combobox.
		/// </summary>
		/// <param name="sender">Originator of the event</param>
		/// <param name="e">Event arguments</param>
		private void PageLoaded(object sender, System.EventArgs e)
		{
			// Parameters are read on the Load event, so Initialize must have linked theWizard
			// before the page is shown.
			InitializeParam();
		}

		/// <summary>
		/// This method is called from the toplevel wizard object before
		/// moving to the next page but after Next was clicked.
		/// </summary>
		public void PageEntered()
		{
		}


		/// <summary>
		/// Perform any current work necessary on moving on from this page.
		/// This could be validation or any setup work needed for later
		/// pages.
		/// </summary>
		private void SyncToParameters()
		{
			Parameters prm = theWizard.parameters;
			prm.ConnectionName = textBoxConnectionId.Text;	
			prm.BackendIndex = comboBoxDBBackend.SelectedIndex;
            // The connection id is also used as the config property name.
            prm.AppConfigConnectionPropertyName = textBoxConnectionId.Text;
		}

        /// <summary>
        /// Stores the selected connection settings in the parameters and checks the connection string.
        /// </summary>
		public void PageLeaved()
		{
			SyncToParameters();
		    // Reset on each call, so an earlier failure doesn't block a later attempt.
		    isValid = true;

            if (storeConnectionString)
		    {
                try
                {
                    ConnectionManager cm = theWizard.ConnectionManager;
                    // The provider name is derived from the backend kind and the runtime provider
                    // name already held in Parameters.
                    string invariantProviderName = 
                        ConnectionManager.GetProviderNameForBackend(theWizard.parameters.BackendKind, theWizard.parameters.RuntimeProviderInvariantName);
                    string designTimeProvider = string.Empty;

                    string connectionString;
                    // A string carried by the selected item takes priority over the text box. For
                    // the custom item the two match, because typing updates the item.
                    if (!string.IsNullOrEmpty(selectedConnection.ConnectionString))
                    {
                        connectionString = selectedConnection.ConnectionString;
                    }
                    else
                    {
                        connectionString = textBoxConnectionString.Text;
                    }

                    // The same text is passed as both the design-time and the runtime string.
                    theWizard.parameters.SetInvariantNamesAndConnectionStrings(theWizard.parameters.Project, 
                        invariantProviderName, connectionString, connectionString, true);
                }
                catch (System.Exception)
                {
                    // Any exception marks the page invalid, so VerifyNext stops the wizard after
                    // the message is shown.
                    isValid = false;

                    string errorMessage = "The selected connection string is invalid!"; ;
                    ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, errorMessage));
                   
                }
		    }
		}


		/// <summary>
		/// Verify this page before continuing.
		/// </summary>
		public bool VerifyNext()
		{
            if (!isValid)
            {
                return false;
            }

			bool verified = Validate();
            // With None selected there is nothing to check, so the page passes whatever Validate
            // returned.
            if (!storeConnectionString)
            {
                return true;
            }
			
			
			// Check that some value is entered.
			if (textBoxConnectionId.Text.Length == 0)
			{
                // Calls the handler directly to show the required-id error icon.
                textBoxConnectionId_Validated(null, null);
				verified = false;
			}
			
			// check that value is a valid member name.
            string connName = textBoxConnectionId.Text;
            // Which identifiers are valid depends on the project and its application type; an
            // invalid one stops the page with a message.
            if (!ConnectionSettingsPage.IsValidIdentifier(connName, theWizard.parameters.Project, theWizard.parameters.VSApplicationType))
            {
                string errorMessage = "The name '{0}' is not a valid identifier. \n";
                string formattedErrorMessage = string.Format(errorMessage, connName);
                ShowErrorDialog(formattedErrorMessage);
                return false;
            }

			// Check if it is not a duplicate of existing name
			if (theWizard.ConnectionManager.GetExistingConnectionStringNames(theWizard.parameters.Project).Contains(connName))
			{
                // The id already names a connection in the project. No keeps the user on this
                // page; Yes lets the existing entry be updated.
                string formattedErrorMessage = string.Format("A connection with name '{0}' already exists. \nDo you want to update it?", connName);
                DialogResult result = MessageBox.Show(formattedErrorMessage, "Confirm Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    return false;
                }

			}
			return verified;
		}

        public void ShowErrorDialog(string message)
        {
            ConnectionSettingsPage.ShowError(theWizard.parameters.ServiceProvider,message);
        }

        private void textBoxConnectionId_Validated(object sender, System.EventArgs e)
        {
            // Whitespace-only ids count as empty here, whereas VerifyNext's length check does not
            // trim.
            if (textBoxConnectionId.Text.Trim().Length == 0)
            {
                errorProvider1.SetError(textBoxConnectionId, "A connection id is required.");
            }
            else
            {
                // An empty message clears the error icon.
                errorProvider1.SetError(textBoxConnectionId, "");
            }
        }

        private void comboBoxDBBackend_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only a real selection is copied to Parameters; the custom entry is updated either
            // way.
            if (comboBoxDBBackend.SelectedIndex >= 0 && comboBoxDBBackend.SelectedItem != null)
            {
                theWizard.parameters.BackendIndex = comboBoxDBBackend.SelectedIndex;
            }
            UpdateCustomConnectionFromUI();
        }

        /// <summary>
        /// This method handles creation and updating of connection string in the AppConfig/WebConfig.
        /// </summary>
		public void PerformWork1(WizardLibrary baseWizard)
		{
		    // The config file is touched only when an entry other than None was chosen.
		    if (storeConnectionString)
		    {
                theWizard.ConnectionManager.UpdateConfig(theWizard.parameters, theWizard.parameters.Project);
		    }
		}


		/// <summary>
		/// Perform processing at this point.
		/// </summary>
		/// <param name="baseWizard">Base wizard</param>
		public void PerformWork2(WizardLibrary baseWizard)
		{

		}

		/// <summary>
		/// Show the requested help.
		/// </summary>
		public void ShowHelp()
		{
		}


        private void buttonTestConnection_Click(object sender, System.EventArgs e)
        {
            // Runs the page checks first, then syncs the boxes into Parameters and opens a
            // TestConnection window bound to them.
            if (!VerifyNext())
            {
                return;
            }

            Parameters prm = theWizard.parameters;
            try
            {
                SyncToParameters();
                TestConnection test = new TestConnection();
                test.Location = theWizard.Location;

                test.Show();
                test.Parameters = prm;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        private void textBoxConnectionId_TextChanged(object sender, System.EventArgs e)
        {
            UpdateCustomConnectionFromUI();
        }

        public string HeadingLabel
        {
            get { return "Connection and Backend Properties"; }
        }

        public string DescriptionLabel
        {
            get { return "Specify the essential properties for a database connection."; }
        }

        public Image Icon
        {
            get
            {
                Page1 page1;
                try
                {
                    // Borrows the icon of the wizard's first page; any failure in getting it
                    // yields null.
                    page1 = (Page1)theWizard.getPage(null, 0);
                    return page1.Icon;
                }
                catch (System.Exception)
                {
                }

                return null;
            }
        }

        public string ConnectionId
        {
            get
            {
                return textBoxConnectionId.Text;
            }

            set
            {
                textBoxConnectionId.Text = value;
            }
        }

        public bool IsProjectEnabled
        {
            get
            {
                return theWizard.parameters.IsProjectEnabled;
            }
        }

        public void ChangeCurrentBackend(int backend)
        {
            // The index must be non-negative and fit both BackendKinds and the combo's items. With
            // 3 kinds and 3 items, 2 selects the third and 3 does nothing.
            if (backend < 0)
            {
                return;
            }
            if (backend < theWizard.parameters.BackendKinds.Length && comboBoxDBBackend.Items.Count > backend)
            {
                this.comboBoxDBBackend.SelectedIndex = backend;
            }
        }

        /// <summary>
        /// Renders visible and updates values of the connection id, string and backend.
        /// </summary>
        private void NewConnectionSelected()
        {
            // None disables every input, clears the string and turns storing off.
            if (comboBoxConnection.SelectedIndex == 0) //None item
            {
                comboBoxDBBackend.Enabled = false;
                textBoxConnectionId.Enabled = false;
                textBoxConnectionString.Enabled = false;

                textBoxConnectionString.Text = String.Empty;

                this.storeConnectionString = false;
            }
            else 
            {
                // Only the custom entry is editable; entries from Parameters are shown read-only.
                if (comboBoxConnection.SelectedIndex == 1) //Custom item
                {
                    comboBoxDBBackend.Enabled = true;
                    textBoxConnectionId.Enabled = true;
                    textBoxConnectionString.Enabled = true;
                }
                else
                {
                    comboBoxDBBackend.Enabled = false;
                    textBoxConnectionId.Enabled = false;
                    textBoxConnectionString.Enabled = false;

                }

                ComboBoxProjectConnectionItem item = (ComboBoxProjectConnectionItem)comboBoxConnection.SelectedItem;
                if (item != null)
                {

                    this.executeEvent = false;
                    // An unknown backend gives -1, which clears the selection. The change handler
                    // still copies any non-negative index into Parameters, but skips updating the
                    // custom entry.
                    comboBoxDBBackend.SelectedIndex = GetBackendIndexFromKind(item.Backend);

                    // Null fields show as empty text.
                    if (item.ConnectionId == null)
                    {
                        textBoxConnectionId.Text = String.Empty;
                    }
                    else
                    {
                        textBoxConnectionId.Text = item.ConnectionId;
                    }

                    if (item.ConnectionString == null)
                    {
                        textBoxConnectionString.Text = String.Empty;
                    }
                    else
                    {
                        textBoxConnectionString.Text = item.ConnectionString;
                    }
                    this.executeEvent = true;
                }

                // Both the custom entry and entries from Parameters are stored when the page is
                // left.
                this.storeConnectionString = true;
            }

            this.selectedConnection = (ComboBoxProjectConnectionItem)comboBoxConnection.SelectedItem;
        }

        public int GetBackendIndexFromKind(string backend)
        {

            // Searches the wizard's BackendKinds; -1 when nothing matches.
            for (int i = 0; i < theWizard.parameters.BackendKinds.Length; i++)
            {
                if (backend == theWizard.parameters.BackendKinds[i])
                {
                    return i;
                }
            }

            return -1;
        }


        private void comboBoxConnection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewConnectionSelected();
        }

        private void textBoxConnectionString_TextChanged(object sender, System.EventArgs e)
        {
            UpdateCustomConnectionFromUI();
        }

        private void UpdateCustomConnectionFromUI()
        {
            // Only the custom entry at index 1 follows the boxes, and not while
            // NewConnectionSelected is filling them.
            if (comboBoxConnection.SelectedIndex == 1 && this.executeEvent)
            {
                ComboBoxProjectConnectionItem item = (ComboBoxProjectConnectionItem)comboBoxConnection.SelectedItem;
                if (item != null)
                {
                    item.ConnectionId = textBoxConnectionId.Text;
                    item.ConnectionString = textBoxConnectionString.Text;
                    if (comboBoxDBBackend.SelectedIndex >= 0)
                    {
                        // The kind comes from AddinDefs.BackendKinds, while
                        // GetBackendIndexFromKind searches Parameters.BackendKinds. The backend
                        // only round-trips when both lists share the same order.
                        item.Backend = AddinDefs.BackendKinds[comboBoxDBBackend.SelectedIndex];
                    }
                }
            }
        }
	}
}
