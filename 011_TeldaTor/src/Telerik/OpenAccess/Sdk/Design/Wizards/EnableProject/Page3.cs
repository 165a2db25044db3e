/*
 * Collects a database connection's id, backend, server, database name and credentials, and keeps
 * them in the wizard's shared `parameters` object. When `UseConnectionString` is on and the host
 * is not VS2005, it hands that work to an embedded `ConnectionSettingsPage`. `Initialize` must run
 * first because it stores the wizard that every later call reads. The control's Load event fills
 * the fields from the parameters, `PageEntered` refreshes them, `VerifyNext` checks them, and
 * `PageLeaved` writes them back through `SyncToParameters`. A per-backend table of server names
 * supplies the server box each time the backend changes and records what the user types there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Sdk.Design.Core;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	[ComVisible(false)]
	internal class Page3 : System.Windows.Forms.UserControl, IWizardPage
	{
		/// <summary>
		/// Stays null until `Initialize` runs. The Load handler, the validators and the help
		/// handler all dereference it, so `Initialize` must come before the control is loaded.
		/// </summary>
		private EnableWizardLibrary theWizard;
		private ToolTip toolTip1;
		private ErrorProvider errorProvider1;
		private TextBox textBoxServerLogical;
		private Label labelServerLogical;
		private TextBox textBoxDataBaseName;
		private Label labelDataBaseName;
		private TextBox textBoxConnectionId;
		private ComboBox comboBoxDBBackend;
		private GroupBox grbConnnectionSetting;
		private System.Windows.Forms.Label labelConnectionId;
		private System.Windows.Forms.Label labelBackend;
		private System.Windows.Forms.TextBox textBoxPassword_mssql;
		private System.Windows.Forms.Label labelSQLPassword;
		private System.Windows.Forms.CheckBox checkBoxIntegratedSecurity_mssql;
		private System.Windows.Forms.Button buttonTestConnection;
		private System.ComponentModel.IContainer components;
		private ConnectionSettingsRadioButtons connectionSettingsRadioButtons;
		private ConnectionSettingsPage connectionStringSettings;
		private System.Windows.Forms.Label labelSQLUser;
		private System.Windows.Forms.TextBox textBoxUser_mssql;
		/// <summary>
		/// Keyed by backend combo index. `ActivateBox` copies the entry into the server box, and
		/// `textBoxServerLogical_TextChanged` writes edits back. Switching away from a backend and
		/// back therefore restores the last server text for it. Indexes with no key (8, 9) leave
		/// the box unchanged.
		/// </summary>
		System.Collections.Generic.Dictionary<int, string> defaultServerNames; 

		public Page3()
		{
			this.InitializeComponent();
			// Positioned at y=62 inside the group box, which overlaps the server, user, password
			// and database fields. `BringToFront` makes it draw over them while it is visible.
			this.connectionStringSettings = new Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.ConnectionSettingsPage();
			grbConnnectionSetting.Controls.Add(connectionStringSettings);
			connectionStringSettings.Location = new Point(0, 62);
			connectionStringSettings.BringToFront();

            defaultServerNames = new System.Collections.Generic.Dictionary<int, string>();
            // These entries must exist before the combo gets a selection, because selecting runs
            // `ActivateBox`, which reads this table.
            defaultServerNames.Add(0, "(local)\\SQLEXPRESS");
            defaultServerNames.Add(1, "<servername>");
            defaultServerNames.Add(2, "localhost");
            defaultServerNames.Add(3,System.Environment.MachineName);
            defaultServerNames.Add(4, "localhost");
            defaultServerNames.Add(5, "localhost");
            defaultServerNames.Add(6, "tcp:<sqlazureid>.database.windows.net");
            defaultServerNames.Add(7, "<servername>");
            defaultServerNames.Add(10, "localhost");

			this.SuspendLayout();

			this.ResumeLayout(false);

			// context help
			this.HelpRequested += new HelpEventHandler(Page3_HelpRequested);
		}
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// `components` owns `toolTip1` and `errorProvider1`, since both were constructed
				// with it, so this disposes them too.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.textBoxServerLogical = new System.Windows.Forms.TextBox();
            this.textBoxDataBaseName = new System.Windows.Forms.TextBox();
            this.textBoxPassword_mssql = new System.Windows.Forms.TextBox();
            this.checkBoxIntegratedSecurity_mssql = new System.Windows.Forms.CheckBox();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.comboBoxDBBackend = new System.Windows.Forms.ComboBox();
            this.textBoxConnectionId = new System.Windows.Forms.TextBox();
            this.textBoxUser_mssql = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.grbConnnectionSetting = new System.Windows.Forms.GroupBox();
            this.connectionSettingsRadioButtons = new Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.ConnectionSettingsRadioButtons();
            this.labelSQLUser = new System.Windows.Forms.Label();
            this.labelSQLPassword = new System.Windows.Forms.Label();
            this.labelServerLogical = new System.Windows.Forms.Label();
            this.labelDataBaseName = new System.Windows.Forms.Label();
            this.labelConnectionId = new System.Windows.Forms.Label();
            this.labelBackend = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.grbConnnectionSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxServerLogical
            // 
            this.textBoxServerLogical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)); 
            this.errorProvider1.SetIconAlignment(this.textBoxServerLogical, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxServerLogical.Location = new System.Drawing.Point(115, 72);
            this.textBoxServerLogical.Name = "textBoxServerLogical";
            this.textBoxServerLogical.Size = new System.Drawing.Size(224, 20);
            this.textBoxServerLogical.TabIndex = 2;
            this.textBoxServerLogical.Text = "(ProjectDefault)Server";
            this.toolTip1.SetToolTip(this.textBoxServerLogical, "A logical Server Name");
            this.textBoxServerLogical.TextChanged += new System.EventHandler(this.textBoxServerLogical_TextChanged);
            this.textBoxServerLogical.Validated += new System.EventHandler(this.textBoxServerLogical_Validated);
            // 
            // textBoxDataBaseName
            // 
            this.textBoxDataBaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.errorProvider1.SetIconAlignment(this.textBoxDataBaseName, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxDataBaseName.Location = new System.Drawing.Point(115, 172);
            this.textBoxDataBaseName.Name = "textBoxDataBaseName";
            this.textBoxDataBaseName.Size = new System.Drawing.Size(228, 20);
            this.textBoxDataBaseName.TabIndex = 6;
            this.textBoxDataBaseName.Text = "(ProjectDefault)Base";
            this.toolTip1.SetToolTip(this.textBoxDataBaseName, "The logical Name of the Database");
            this.textBoxDataBaseName.Validated += new System.EventHandler(this.textBoxDataBaseName_Validated);
            // 
            // textBoxPassword_mssql
            // 
            this.textBoxPassword_mssql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxPassword_mssql.Enabled = false;
            this.errorProvider1.SetIconAlignment(this.textBoxPassword_mssql, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxPassword_mssql.Location = new System.Drawing.Point(115, 145);
            this.textBoxPassword_mssql.Name = "textBoxPassword_mssql";
            this.textBoxPassword_mssql.Size = new System.Drawing.Size(224, 20);
            this.textBoxPassword_mssql.TabIndex = 5;
            this.toolTip1.SetToolTip(this.textBoxPassword_mssql, "The password of the SQL connection");
            this.textBoxPassword_mssql.Validated += new System.EventHandler(this.textBoxUserPassword_mssql_Validated);
            // 
            // checkBoxIntegratedSecurity_mssql
            // 
            this.checkBoxIntegratedSecurity_mssql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIntegratedSecurity_mssql.Location = new System.Drawing.Point(14, 96);
            this.checkBoxIntegratedSecurity_mssql.Name = "checkBoxIntegratedSecurity_mssql";
            this.checkBoxIntegratedSecurity_mssql.Size = new System.Drawing.Size(168, 18);
            this.checkBoxIntegratedSecurity_mssql.TabIndex = 3;
            this.checkBoxIntegratedSecurity_mssql.Text = "Use integrated security";
            this.toolTip1.SetToolTip(this.checkBoxIntegratedSecurity_mssql, "Check to use integrated security.");
            this.checkBoxIntegratedSecurity_mssql.CheckedChanged += new System.EventHandler(this.checkBoxIntegratedSecurity_mssql_CheckedChanged);
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.buttonTestConnection.Location = new System.Drawing.Point(357, 170);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(101, 22);
            this.buttonTestConnection.TabIndex = 7;
            this.buttonTestConnection.Text = "Test Connection";
            this.toolTip1.SetToolTip(this.buttonTestConnection, "Test the Connection");
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // comboBoxDBBackend
            // 
            this.comboBoxDBBackend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDBBackend.Location = new System.Drawing.Point(130, 25);
            this.comboBoxDBBackend.Name = "comboBoxDBBackend";
            this.comboBoxDBBackend.Size = new System.Drawing.Size(224, 21);
            this.comboBoxDBBackend.TabIndex = 1;
            this.toolTip1.SetToolTip(this.comboBoxDBBackend, "Choose a database backend");
            this.comboBoxDBBackend.SelectedIndexChanged += new System.EventHandler(this.comboBoxDBBackend_SelectedIndexChanged);
            // 
            // textBoxConnectionId
            // 
            this.errorProvider1.SetIconAlignment(this.textBoxConnectionId, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxConnectionId.Location = new System.Drawing.Point(130, 1);
            this.textBoxConnectionId.Name = "textBoxConnectionId";
            this.textBoxConnectionId.Size = new System.Drawing.Size(224, 20);
            this.textBoxConnectionId.TabIndex = 0;
            this.textBoxConnectionId.Text = "DatabaseConnection1";
            this.toolTip1.SetToolTip(this.textBoxConnectionId, "A connection identifier");
            this.textBoxConnectionId.TextChanged += new System.EventHandler(this.textBoxConnectionId_TextChanged);
            this.textBoxConnectionId.Validated += new System.EventHandler(this.textBoxConnectionId_Validated);
            // 
            // textBoxUser_mssql
            // 
            this.textBoxUser_mssql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))); 
            this.textBoxUser_mssql.Enabled = false;
            this.errorProvider1.SetIconAlignment(this.textBoxUser_mssql, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxUser_mssql.Location = new System.Drawing.Point(115, 118);
            this.textBoxUser_mssql.Name = "textBoxUser_mssql";
            this.textBoxUser_mssql.Size = new System.Drawing.Size(224, 20);
            this.textBoxUser_mssql.TabIndex = 4;
            this.toolTip1.SetToolTip(this.textBoxUser_mssql, "The User of the SQL connection");
            this.textBoxUser_mssql.Validated += new System.EventHandler(this.textBoxUserPassword_mssql_Validated);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // grbConnnectionSetting
            // 
            this.grbConnnectionSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbConnnectionSetting.Controls.Add(this.connectionSettingsRadioButtons);
            this.grbConnnectionSetting.Controls.Add(this.buttonTestConnection);
            this.grbConnnectionSetting.Controls.Add(this.labelSQLUser);
            this.grbConnnectionSetting.Controls.Add(this.textBoxUser_mssql);
            this.grbConnnectionSetting.Controls.Add(this.textBoxPassword_mssql);
            this.grbConnnectionSetting.Controls.Add(this.labelSQLPassword);
            this.grbConnnectionSetting.Controls.Add(this.checkBoxIntegratedSecurity_mssql);
            this.grbConnnectionSetting.Controls.Add(this.textBoxServerLogical);
            this.grbConnnectionSetting.Controls.Add(this.labelServerLogical);
            this.grbConnnectionSetting.Controls.Add(this.textBoxDataBaseName);
            this.grbConnnectionSetting.Controls.Add(this.labelDataBaseName);
            this.grbConnnectionSetting.Location = new System.Drawing.Point(2, 50);
            this.grbConnnectionSetting.Name = "grbConnnectionSetting";
            this.grbConnnectionSetting.Size = new System.Drawing.Size(477, 203);
            this.grbConnnectionSetting.TabIndex = 26;
            this.grbConnnectionSetting.TabStop = false;
            this.grbConnnectionSetting.Text = "Connection Settings";
            // 
            // connectionSettingsRadioButtons
            // 
            this.connectionSettingsRadioButtons.Location = new System.Drawing.Point(10, 19);
            this.connectionSettingsRadioButtons.Name = "connectionSettingsRadioButtons";
            this.connectionSettingsRadioButtons.Size = new System.Drawing.Size(384, 37);
            this.connectionSettingsRadioButtons.TabIndex = 36;
            // 
            // labelSQLUser
            // 
            this.labelSQLUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSQLUser.Location = new System.Drawing.Point(10, 118);
            this.labelSQLUser.Name = "labelSQLUser";
            this.labelSQLUser.Size = new System.Drawing.Size(96, 28);
            this.labelSQLUser.TabIndex = 34;
            this.labelSQLUser.Text = "SQL User";
            // 
            // labelSQLPassword
            // 
            this.labelSQLPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSQLPassword.Location = new System.Drawing.Point(10, 146);
            this.labelSQLPassword.Name = "labelSQLPassword";
            this.labelSQLPassword.Size = new System.Drawing.Size(96, 28);
            this.labelSQLPassword.TabIndex = 33;
            this.labelSQLPassword.Text = "SQL Password";
            // 
            // labelServerLogical
            // 
            this.labelServerLogical.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))); 
            this.labelServerLogical.Location = new System.Drawing.Point(10, 74);
            this.labelServerLogical.Name = "labelServerLogical";
            this.labelServerLogical.Size = new System.Drawing.Size(88, 28);
            this.labelServerLogical.TabIndex = 29;
            this.labelServerLogical.Text = "Server Name";
            // 
            // labelDataBaseName
            // 
            this.labelDataBaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))); 
            this.labelDataBaseName.Location = new System.Drawing.Point(10, 174);
            this.labelDataBaseName.Name = "labelDataBaseName";
            this.labelDataBaseName.Size = new System.Drawing.Size(96, 28);
            this.labelDataBaseName.TabIndex = 28;
            this.labelDataBaseName.Text = "Database Name";
            // 
            // labelConnectionId
            // 
            this.labelConnectionId.Location = new System.Drawing.Point(10, 1);
            this.labelConnectionId.Name = "labelConnectionId";
            this.labelConnectionId.Size = new System.Drawing.Size(80, 14);
            this.labelConnectionId.TabIndex = 27;
            this.labelConnectionId.Text = "Connection Id";
            // 
            // labelBackend
            // 
            this.labelBackend.Location = new System.Drawing.Point(10, 25);
            this.labelBackend.Name = "labelBackend";
            this.labelBackend.Size = new System.Drawing.Size(80, 16);
            this.labelBackend.TabIndex = 28;
            this.labelBackend.Text = "Backend";
            // 
            // Page3
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.comboBoxDBBackend);
            this.Controls.Add(this.textBoxConnectionId);
            this.Controls.Add(this.labelBackend);
            this.Controls.Add(this.labelConnectionId);
            this.Controls.Add(this.grbConnnectionSetting);
            this.Name = "Page3";
            this.Size = new System.Drawing.Size(496, 256);
            this.Load += new System.EventHandler(this.PageLoaded);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.grbConnnectionSetting.ResumeLayout(false);
            this.grbConnnectionSetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	
		/// <summary>
		/// Forwards F1 help to the wizard, which requires `Initialize` to have run.
		/// </summary>
		private void Page3_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
		}
	
		public void Initialize(WizardLibrary wizardLibrary)
		{
			// The cast throws if the page is hosted by any other wizard type.
			theWizard = (EnableWizardLibrary)wizardLibrary;

            if (theWizard.parameters.IsVs2005)
            {
                this.theWizard.parameters.UseConnectionString = false;
                // Besides hiding the embedded page, this re-runs the validators, so the error
                // icons follow the classic fields that are now required.
                ChangeConnectionStringSettingsVisibility(false);
            }
            else
            {
                this.connectionStringSettings.Initialize(wizardLibrary);
            }            
		}

		/// <summary>
		/// Runs from the Load handler. The server box is not filled here: it gets its text from
		/// `defaultServerNames` when selecting a backend triggers `ActivateBox`.
		/// </summary>
		public void InitializeParam()
		{
			Parameters theParameters = this.theWizard.parameters;

			this.textBoxConnectionId.Text = theParameters.ConnectionName;
			this.textBoxDataBaseName.Text = theParameters.Basename;
			this.textBoxUser_mssql.Text = theParameters.User;
			this.textBoxPassword_mssql.Text = theParameters.Password;

			// `AddRange` appends, so the combo holds the backend list only once as long as this
			// runs once per control.
			this.comboBoxDBBackend.Items.AddRange(theParameters.BackendStrings);
			// Setting `SelectedIndex` raises `SelectedIndexChanged`, which runs `ActivateBox`. For
			// example, with `BackendIndex` 2 the server box becomes "localhost" from
			// `defaultServerNames[2]`.
			if (theParameters.BackendStrings.Length > 0)
				comboBoxDBBackend.SelectedIndex = theParameters.BackendIndex;

			// Refreshes the user and password error icons now that the stored values are in the
			// boxes.
			textBoxUserPassword_mssql_Validated(null, null);

            if (theWizard.parameters.IsVs2005)
            {                
                this.connectionSettingsRadioButtons.RadioButtonOldConnectionSettings.Checked = true;
                this.connectionSettingsRadioButtons.Enabled = false;
            }
            else
            {
                this.connectionStringSettings.NewDataSourceSelected(true);
            }

			// Releases the wizard window, which this method leaves enabled and without mouse
			// capture.
			this.theWizard.Capture = false;
			this.theWizard.Enabled = true;
		}

		private void PageLoaded(object sender, System.EventArgs e)
		{
			this.InitializeParam();			
		}
	
		public void PageEntered()
		{
			// Re-applies the labels, the security checkbox and the server default for the current
			// backend.
			ActivateBox();

			Parameters theParameters = this.theWizard.parameters;

			this.toolTip1.SetToolTip(this.textBoxServerLogical, "The Host Name where the Relational Database is");
			this.toolTip1.SetToolTip(this.textBoxDataBaseName, "The Name of the Relational Database");

            // A server name already stored in the parameters replaces the default for the current
            // backend. The box shows it the next time `ActivateBox` reads that entry.
            if (!string.IsNullOrEmpty(theParameters.LogicalServerName) 
                && defaultServerNames.ContainsKey(this.theWizard.parameters.BackendIndex))
            {
                this.defaultServerNames[this.theWizard.parameters.BackendIndex] = theParameters.LogicalServerName;
            }

			this.textBoxConnectionId.Focus();
            
            if (!theWizard.parameters.IsVs2005)
            {
                this.connectionStringSettings.PageEntered();
            }

            // In classic mode the embedded page stays hidden and the radio buttons select the
            // OpenAccess settings option.
            if (!theWizard.parameters.UseConnectionString)
            {
                this.connectionStringSettings.Visible = false;
                this.connectionSettingsRadioButtons.ActivateOpenAccessConnectionSettings();                
            }
		}

		/// <summary>
		/// Copies the classic fields into the parameters. `ServerName` is set only for the backend
		/// at `BackendStrings[1]` and is empty otherwise. Credentials are kept only as a pair: user
		/// "sa" with an empty password stores User "" and Password "" with `IntegratedSecurity`
		/// false.
		/// </summary>
		private void SyncToParameters()
		{
			
			Parameters theParameters = this.theWizard.parameters;

			theParameters.ConnectionName = this.textBoxConnectionId.Text;
			// The same database name goes into both `Basename` and `PhysicalBasename`.
			theParameters.PhysicalBasename = theParameters.Basename = this.textBoxDataBaseName.Text;
			theParameters.LogicalServerName = this.textBoxServerLogical.Text;
			theParameters.ServerName = "";
			if (theParameters.BackendString == AddinDefs.BackendStrings[1])
				theParameters.ServerName = this.textBoxServerLogical.Text;
			if (this.checkBoxIntegratedSecurity_mssql.Checked)
			{
				theParameters.IntegratedSecurity = true;
				theParameters.User = "";
				theParameters.Password = "";
			}
			else
			{
				if (this.textBoxUser_mssql.Text.Length > 0 && this.textBoxPassword_mssql.Text.Length > 0)
				{
					theParameters.IntegratedSecurity = false;
					theParameters.User = this.textBoxUser_mssql.Text;
					theParameters.Password = this.textBoxPassword_mssql.Text;
				}
				else
				{
					theParameters.IntegratedSecurity = false;
					theParameters.User = "";
					theParameters.Password = "";
				}
			}
		}

		public void PageLeaved()
		{
			// The classic fields are always synced, even in connection-string mode, before the
			// embedded page syncs its own values.
			SyncToParameters();

            // sync old connectionsettings parameters
            if (theWizard.parameters.UseConnectionString && !theWizard.parameters.IsVs2005)
            {
                this.connectionStringSettings.PageLeaved();
            }
		}
	
		public bool VerifyNext()
		{
			// `Validate` raises Validating and Validated for the control losing focus, so its
			// error icon is current before the checks below run.
			bool verify = this.Validate();

            // verify new connectionsettings parameters
            if (theWizard.parameters.UseConnectionString && !theWizard.parameters.IsVs2005)
            {
                // `&&` skips the embedded page's checks once `verify` is already false.
                verify = verify && this.connectionStringSettings.VerifyNext();
            }
			
			if (!verify)
				return verify;

			// This checks the raw length, while the validators check the trimmed text. Text of
			// only spaces passes here but still shows an error icon. The connection id is required
			// in both modes.
			if (this.textBoxConnectionId.Text.Length == 0)
			{
				this.textBoxConnectionId_Validated(null, null);
				verify = false;
			}
			if(this.textBoxDataBaseName.Text.Length == 0)
			{
                // The validator runs in both modes to refresh the icon, but an empty value blocks
                // Next only in classic mode. The same pattern applies to the server and credential
                // checks below.
                this.textBoxDataBaseName_Validated(null, null);
                if (!theWizard.parameters.UseConnectionString)
                {
                    verify = false;
                }				
			}
			if(this.textBoxServerLogical.Text.Length == 0)
			{
				this.textBoxServerLogical_Validated(null, null);
                if (!theWizard.parameters.UseConnectionString)
                {
				    verify = false;
                }
			}
			if (!this.checkBoxIntegratedSecurity_mssql.Checked)
			{
				if (this.textBoxUser_mssql.Text.Length == 0 || this.textBoxPassword_mssql.Text.Length == 0)
				{
                    textBoxUserPassword_mssql_Validated(null, null);
                    if (!theWizard.parameters.UseConnectionString)
                    {
					    verify = false;
                    }
				}
			}

			return verify;
		}
	
		/// <summary>
		/// Called from code with null arguments as well as from the Validated event. An empty
		/// `SetError` message clears the icon.
		/// </summary>
		private void textBoxConnectionId_Validated(object sender, System.EventArgs e)
		{
			if (this.textBoxConnectionId.Text.Trim().Length == 0)
				this.errorProvider1.SetError(this.textBoxConnectionId, "A connection id is required.");
			else
				this.errorProvider1.SetError(this.textBoxConnectionId, "");
		}

		private void textBoxDataBaseName_Validated(object sender, System.EventArgs e)
		{
			// In connection-string mode the icon is always cleared, because the embedded page
			// supplies the database.
			if (this.textBoxDataBaseName.Text.Trim().Length == 0 && !theWizard.parameters.UseConnectionString)
				this.errorProvider1.SetError(this.textBoxDataBaseName, "A database name is required.");
			else
				this.errorProvider1.SetError(this.textBoxDataBaseName, "");
		}

		private void textBoxServerLogical_Validated(object sender, System.EventArgs e)
		{
			if (this.textBoxServerLogical.Text.Trim().Length == 0 && !theWizard.parameters.UseConnectionString)
				this.errorProvider1.SetError(this.textBoxServerLogical, "A server name is required.");
			else
				this.errorProvider1.SetError(this.textBoxServerLogical, "");
		}
	
		/// <summary>
		/// Clears both icons first, so an icon left from an earlier state disappears when
		/// integrated security or connection-string mode makes the credentials optional.
		/// </summary>
		private void textBoxUserPassword_mssql_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(this.textBoxUser_mssql,"");
			this.errorProvider1.SetError(this.textBoxPassword_mssql,"");
			if (!this.checkBoxIntegratedSecurity_mssql.Checked && !theWizard.parameters.UseConnectionString)
			{
				// check SQL Server
				if (this.textBoxUser_mssql.Text.Trim().Length == 0)
					this.errorProvider1.SetError(this.textBoxUser_mssql, "A user is required for this connection.");

				if (this.textBoxPassword_mssql.Text.Trim().Length == 0)
					this.errorProvider1.SetError(this.textBoxPassword_mssql, "A password is required for this connection.");
			}
		}
		
		private void comboBoxDBBackend_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignores -1, so `BackendIndex` keeps its last value when the selection is cleared.
			// `ActivateBox` still runs either way.
			if (comboBoxDBBackend.SelectedIndex >= 0 && (comboBoxDBBackend.SelectedItem != null))
				theWizard.parameters.BackendIndex = comboBoxDBBackend.SelectedIndex;
			ActivateBox();

            if (!theWizard.parameters.IsVs2005)
            {
                ProcessAzureBackend();
            }
		}

        /// <summary>
        /// Acts only when the embedded page is in use, meaning the radio buttons are enabled, the
        /// connection-strings option is checked and the page is visible. It then picks the UI
        /// variant from the backend string: indexes 6 and 10 get their own layouts, and every other
        /// backend gets the standard one.
        /// </summary>
        private void ProcessAzureBackend()
        {
            if (connectionSettingsRadioButtons.Enabled
                && connectionSettingsRadioButtons.RadioButtonConnectionStrings.Checked
                && connectionStringSettings.Visible)
            {
                // if azure is choiced, build up special settings
                if (theWizard.parameters.BackendString == AddinDefs.BackendStrings[6])
                {                    
                    this.connectionStringSettings.InitializeUIForAzure();
                }
                else if (theWizard.parameters.BackendString == AddinDefs.BackendStrings[10])
                {
                    this.connectionStringSettings.InitializeUIForPostgreSql();
                }
                else
                {                    
                    this.connectionStringSettings.InitializeUIStandard();
                }
            }
        }
	
		/// <summary>
		/// Does nothing in classic mode or on VS2005.
		/// </summary>
		public void PerformWork1(WizardLibrary baseWizard)
		{
            // perform work for new connectionsettings page
			if (theWizard.parameters.UseConnectionString && !theWizard.parameters.IsVs2005)
			{
				this.connectionStringSettings.PerformWork1(baseWizard);
			}
		}
	
		/// <summary>
		/// Same condition as `PerformWork1`.
		/// </summary>
		public void PerformWork2(WizardLibrary baseWizard)
		{
            // perform work for new connectionsettings page
            if (theWizard.parameters.UseConnectionString && !theWizard.parameters.IsVs2005)
            {
                this.connectionStringSettings.PerformWork2(baseWizard);
            }   
		}

		public void ShowHelp()
		{
		}

		/// <summary>
		/// Adapts the credential fields to the selected backend. Changing `Checked` raises
		/// `CheckedChanged`, which enables or disables the user and password boxes and revalidates
		/// them.
		/// </summary>
		private void ActivateBox()
		{
			Parameters theParameters = this.theWizard.parameters;

			this.labelSQLUser.Text = "SQL User";
			this.labelSQLPassword.Text = "SQL Password";

			if (theParameters.BackendString == AddinDefs.BackendStrings[0])
			{
				// SQL Server
				this.checkBoxIntegratedSecurity_mssql.Enabled = true;
				// For this backend an empty user means integrated security is checked; any user
				// name unchecks it.
				if (this.textBoxUser_mssql.Text.Equals(""))
				{
					this.checkBoxIntegratedSecurity_mssql.Checked = true;
				}
				else
				{
					this.checkBoxIntegratedSecurity_mssql.Checked = false;
				}
			}
			else if (theParameters.BackendString == AddinDefs.BackendStrings[1])
			{
				// Oracle
				this.labelSQLUser.Text = "Oracle User";
				this.labelSQLPassword.Text = "Oracle Password";
				// The checkbox follows the stored setting here. Its Enabled state is set in the
				// final branch below.
				this.checkBoxIntegratedSecurity_mssql.Checked = theParameters.IntegratedSecurity;
			}
			else if (theParameters.BackendString == AddinDefs.BackendStrings[2])
			{
				// MySQL
				this.labelSQLUser.Text = "MySql User";
				this.labelSQLPassword.Text = "MySql Password";
			}
			else if (theParameters.BackendString == AddinDefs.BackendStrings[3])
			{
				// ADS
				this.labelSQLUser.Text = "ADS User";
				this.labelSQLPassword.Text = "ADS Password";
			}
			else if (theParameters.BackendString == AddinDefs.BackendStrings[5])
			{
				// FireBird
                this.labelSQLUser.Text = "Firebird User";
                this.labelSQLPassword.Text = "Firebird Password";
			}
            else if (theParameters.BackendString == AddinDefs.BackendStrings[10])
            {
                // PostgreSQL
                this.labelSQLUser.Text = "PostgreSql User";
                this.labelSQLPassword.Text = "PostgreSql Password";
            }

            // Assigning the text raises `TextChanged`, which writes the same value back into the
            // table.
            if (this.defaultServerNames.ContainsKey(this.comboBoxDBBackend.SelectedIndex))
            {
                this.textBoxServerLogical.Text = this.defaultServerNames[this.comboBoxDBBackend.SelectedIndex];
            }

			// Backend indexes 2, 3, 4, 5 and 10 disable integrated security and force the user and
			// password boxes on. Every other backend enables the checkbox.
			if (theParameters.BackendString == AddinDefs.BackendStrings[3] || theParameters.BackendString == AddinDefs.BackendStrings[2] ||
				theParameters.BackendString == AddinDefs.BackendStrings[4] || theParameters.BackendString == AddinDefs.BackendStrings[5] || 
				theParameters.BackendString == AddinDefs.BackendStrings[10])
			{
				// MYSQL, ADS, SQLSERVERCE must use user
				this.checkBoxIntegratedSecurity_mssql.Enabled = false;
				this.checkBoxIntegratedSecurity_mssql.Checked = false;
				this.textBoxUser_mssql.Enabled = true;
				this.textBoxPassword_mssql.Enabled = true;
			}
			else
				this.checkBoxIntegratedSecurity_mssql.Enabled = true;
			// Derives the driver from the backend string, with the current driver passed in.
			theParameters.Driver = AddinDefs.GetDriver(theParameters.BackendString, theParameters.Driver);
		}
		
		private void checkBoxSavingPassword_mssql_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxUserPassword_mssql_Validated(null, null);
		}

		private void checkBoxIntegratedSecurity_mssql_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both boxes are editable only while integrated security is unchecked.
			textBoxUser_mssql.Enabled = !checkBoxIntegratedSecurity_mssql.Checked;
			textBoxPassword_mssql.Enabled = !checkBoxIntegratedSecurity_mssql.Checked;
			textBoxUserPassword_mssql_Validated(null, null);
		}
		private void buttonTestConnection_Click(object sender, System.EventArgs e)
		{
			// The same checks as Next, with the same error icons, run before any test.
			if (!VerifyNext())
				return;
			Parameters theParameters = this.theWizard.parameters;
			try
			{
				// Syncs first so the dialog receives the values currently on screen. The dialog is
				// modeless and gets the parameters after `Show`.
				SyncToParameters();
				TestConnection dlg = new TestConnection();
				dlg.Location = theWizard.Location;
				dlg.Show();
				dlg.Parameters = theParameters;
			}
			catch(Exception)
			{
				throw;
			}
		}

		private void textBoxConnectionId_TextChanged(object sender, System.EventArgs e)
		{
		
		}
		public string HeadingLabel
		{
			get
			{
				return "Connection and Backend Properties";
			}
		}
		public string DescriptionLabel
		{
			get
			{
				return "Specify the essential properties for a database connection.";
			}
		}
		/// <summary>
		/// Borrows the icon of the wizard's first page. Any failure, such as page 0 not being a
		/// `Page1`, gives null.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get
			{
				try 
				{
					Page1 p1 = null;
					p1 = (Page1)theWizard.getPage(null, 0);
					return (p1.Icon);
				} 
				catch(Exception)
				{
				}
				return null;
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if (!VerifyNext())
				return;
			Parameters theParameters = this.theWizard.parameters;
			try
			{
				SyncToParameters();

				ConnectionSettingsPage connectionSettings = new ConnectionSettingsPage();
				connectionSettings.Location = theWizard.Location;
				connectionSettings.Show();
			}
			catch(Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The flag is set before the validators run because each of them reads
		/// `UseConnectionString` to decide whether its field is required.
		/// </summary>
		public void ChangeConnectionStringSettingsVisibility(bool enable)
		{
			this.connectionStringSettings.Visible = enable;
			this.theWizard.parameters.UseConnectionString = enable;

			textBoxUserPassword_mssql_Validated(null, null);
			textBoxServerLogical_Validated(null, null);
			textBoxDataBaseName_Validated(null, null);
		}

        /// <summary>
        /// Setting this raises `TextChanged`, not `Validated`, so the error icon is not refreshed.
        /// </summary>
        public string ConnectionId
        {
            get { return this.textBoxConnectionId.Text; }
            set { this.textBoxConnectionId.Text = value; }
        }

        public bool IsProjectEnabled
        {
            get { return theWizard.parameters.IsProjectEnabled; }
        }

        /// <summary>
        /// Negative and out-of-range values are ignored. The bound is both `BackendKinds.Length`
        /// and the combo's item count, because the items are added only at Load. For example,
        /// backend 3 with two items loaded does nothing.
        /// </summary>
        public void ChangeCurrentBackend(int backend)
        {
            if (backend < 0)
            {
                return;
            }

            if (backend < this.theWizard.parameters.BackendKinds.Length
                && this.comboBoxDBBackend.Items.Count > backend)
            {
                // Raises `SelectedIndexChanged`, which updates `BackendIndex` and runs
                // `ActivateBox`.
                this.comboBoxDBBackend.SelectedIndex = backend;
            }
        }

        private void textBoxServerLogical_TextChanged(object sender, System.EventArgs e)
        {
            // Text is stored only for indexes that have a key, so typing under backend 8, 9 or no
            // selection is not remembered.
            if (this.defaultServerNames.ContainsKey(this.comboBoxDBBackend.SelectedIndex))
            {
                this.defaultServerNames[this.comboBoxDBBackend.SelectedIndex] = this.textBoxServerLogical.Text;
            }
        }
	}
}
