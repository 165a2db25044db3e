/*
 * Lets the user edit the settings in a shared Parameters object through a property grid and four
 * helper-class checkboxes. The constructor builds a PropertyTable, fills each grid property from
 * the matching Parameters field, and shows the table in the grid. sync2Parameters copies the grid
 * and checkbox values back into that same Parameters instance. The Ok, Test Connection, Summary
 * and Enable Wizard handlers all call it first, so each one works on the current edits. Ok also
 * checks the connection string and sets DialogResult.OK only when that check passes. Website
 * projects get a read-only grid and a disabled Test Connection button.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.OpenAccess.Sdk.Design;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.Design.Helper;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Design.Wizards;
using Telerik.OpenAccess.Sdk.Design.Core;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.Expert
{
	public class ExpertEnableForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkboxWebService;
		private System.Windows.Forms.CheckBox checkboxScopeProvider;
		private System.Windows.Forms.CheckBox checkboxContainerProvider;
		private System.Windows.Forms.CheckBox checkboxContainerProviderProxy;
		private System.Windows.Forms.Button testConnection;
		private System.Windows.Forms.Button cmdSummary;
		/// <summary>
		/// Holds the object passed to the constructor; sync2Parameters writes the user's edits into
		/// it.
		/// </summary>
		public Parameters parameters = null;
		private System.Windows.Forms.Button wizardButton;
		private System.Windows.Forms.ToolTip toolTip1;
		private HelpProvider helpProvider1;

		/// <summary>
		/// PropertyTable in the property grid
		/// </summary>
		public Telerik.OpenAccess.Sdk.Design.UIBinding.PropertyTable propTable = null;

		/// <summary>
		/// parameters must be assigned before initializePropertyTable runs, because that method
		/// reads this.parameters for every property.
		/// </summary>
		public ExpertEnableForm(ref Parameters param)
		{
			InitializeComponent();

			this.Icon = ProductImages.Icon;

			this.helpProvider1 = new ExtendedHelpProvider(this);
			this.HelpRequested += new HelpEventHandler(ExpertEnableForm_HelpRequested);
			this.SuspendLayout();
			this.ResumeLayout(false);

			propTable = new PropertyTable(param, null);
			parameters = param;

			initializePropertyTable();
			initializeParam();

			propertyGrid1.SelectedObject = propTable;
			propertyGrid1.Refresh();

			// Finds the grid's inner view by its type name, compared in upper case, and gives it
			// focus so the keyboard goes straight to the rows; the loop stops at the first match.
			foreach(Control c in propertyGrid1.Controls)
			{
				if(c.GetType().Name.ToUpper().Equals("PROPERTYGRIDVIEW"))
				{
					c.Select();
					break;
				}
			}
			if(parameters.IsWebsite)
			{
				testConnection.Enabled = false;
			}		
			
		}

		/// <summary>
		/// The cast is valid because the chained constructor always stores an ExtendedHelpProvider
		/// in helpProvider1.
		/// </summary>
		public ExpertEnableForm(ref Parameters param, Telerik.OpenAccess.Sdk.Design.Helper.IHelp vshelp) : this(ref param)
		{
			((ExtendedHelpProvider)this.helpProvider1).Help = vshelp;
		}

		/// <summary>
		/// F1 handler: loads the help info into the provider and shows the topic by F1 keyword,
		/// whereas cmdHelp_Click shows it by URL.
		/// </summary>
		void ExpertEnableForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ExtendedHelpProvider p = (ExtendedHelpProvider)this.helpProvider1;
			HelpHelper.GetHelpInfo(p);
			p.DisplayTopicFromF1Keyword();
		}
	    
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	    
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkboxWebService = new System.Windows.Forms.CheckBox();
			this.checkboxContainerProviderProxy = new System.Windows.Forms.CheckBox();
			this.checkboxContainerProvider = new System.Windows.Forms.CheckBox();
			this.checkboxScopeProvider = new System.Windows.Forms.CheckBox();
			this.testConnection = new System.Windows.Forms.Button();
			this.wizardButton = new System.Windows.Forms.Button();
			this.cmdSummary = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(9, 12);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGrid1.Size = new System.Drawing.Size(364, 271);
			this.propertyGrid1.TabIndex = 0;
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOk.Location = new System.Drawing.Point(218, 404);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(75, 23);
			this.cmdOk.TabIndex = 4;
			this.cmdOk.Text = "&Ok";
			this.toolTip1.SetToolTip(this.cmdOk, "Enabled project");
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(299, 404);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "&Cancel";
			this.toolTip1.SetToolTip(this.cmdCancel, "Cancel to Enabled project");
			// 
			// cmdHelp
			// 
			this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdHelp.Location = new System.Drawing.Point(9, 404);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(75, 23);
			this.cmdHelp.TabIndex = 6;
			this.cmdHelp.Text = "&Help";
			this.toolTip1.SetToolTip(this.cmdHelp, "Show Help");
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.checkboxWebService);
			this.groupBox1.Controls.Add(this.checkboxContainerProviderProxy);
			this.groupBox1.Controls.Add(this.checkboxContainerProvider);
			this.groupBox1.Controls.Add(this.checkboxScopeProvider);
			this.groupBox1.Location = new System.Drawing.Point(9, 289);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(244, 105);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Generated Helper Classes";
			// 
			// checkboxWebService
			// 
			this.checkboxWebService.Location = new System.Drawing.Point(12, 81);
			this.checkboxWebService.Name = "checkboxWebService";
			this.checkboxWebService.Size = new System.Drawing.Size(148, 17);
			this.checkboxWebService.TabIndex = 4;
			this.checkboxWebService.Text = "ObjectContainerService";
			this.toolTip1.SetToolTip(this.checkboxWebService, "Generate a Telerik Data Access WebService");
			// 
			// checkboxContainerProviderProxy
			// 
			this.checkboxContainerProviderProxy.Location = new System.Drawing.Point(12, 59);
			this.checkboxContainerProviderProxy.Name = "checkboxContainerProviderProxy";
			this.checkboxContainerProviderProxy.Size = new System.Drawing.Size(180, 17);
			this.checkboxContainerProviderProxy.TabIndex = 3;
			this.checkboxContainerProviderProxy.Text = "ObjectContainerProviderProxy";
			this.toolTip1.SetToolTip(this.checkboxContainerProviderProxy, "You want to use a Telerik Data Access WebService");
			// 
			// checkboxContainerProvider
			// 
			this.checkboxContainerProvider.Location = new System.Drawing.Point(12, 37);
			this.checkboxContainerProvider.Name = "checkboxContainerProvider";
			this.checkboxContainerProvider.Size = new System.Drawing.Size(147, 17);
			this.checkboxContainerProvider.TabIndex = 2;
			this.checkboxContainerProvider.Text = "ObjectContainerProvider";
			this.toolTip1.SetToolTip(this.checkboxContainerProvider, "You work disconnected using ObjectContainer");
			// 
			// checkboxScopeProvider
			// 
			this.checkboxScopeProvider.Location = new System.Drawing.Point(12, 15);
			this.checkboxScopeProvider.Name = "checkboxScopeProvider";
			this.checkboxScopeProvider.Size = new System.Drawing.Size(133, 17);
			this.checkboxScopeProvider.TabIndex = 1;
			this.checkboxScopeProvider.Text = "ObjectScopeProvider";
			this.toolTip1.SetToolTip(this.checkboxScopeProvider, "You work directly with a database");
			// 			
			// testConnection
			// 
			this.testConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.testConnection.Location = new System.Drawing.Point(273, 295);
			this.testConnection.Name = "testConnection";
			this.testConnection.Size = new System.Drawing.Size(101, 23);
			this.testConnection.TabIndex = 1;
			this.testConnection.Text = "&Test Connection";
			this.toolTip1.SetToolTip(this.testConnection, "Test the Connection");
			this.testConnection.Click += new System.EventHandler(this.testConnection_Click);
			// 
			// wizardButton
			// 
			this.wizardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.wizardButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.wizardButton.Location = new System.Drawing.Point(88, 404);
			this.wizardButton.Name = "wizardButton";
			this.wizardButton.Size = new System.Drawing.Size(90, 23);
			this.wizardButton.TabIndex = 5;
			this.wizardButton.Text = "&Enable Wizard";
			this.toolTip1.SetToolTip(this.wizardButton, "Show Enable wizard");
			this.wizardButton.Click += new System.EventHandler(this.wizardButton_Click);

			// cmdSummary
			// 
			this.cmdSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdSummary.Location = new System.Drawing.Point(299, 370);
			this.cmdSummary.Name = "cmdSummary";
			this.cmdSummary.Size = new System.Drawing.Size(75, 23);
			this.cmdSummary.TabIndex = 3;
			this.cmdSummary.Text = "&Summary";
			this.toolTip1.SetToolTip(this.cmdSummary, "Show Summary");
			this.cmdSummary.Click += new System.EventHandler(this.cmdSummary_Click);
			// 
			// ExpertEnableForm
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(392, 438);
			this.Controls.Add(this.cmdSummary);
			this.Controls.Add(this.wizardButton);
			this.Controls.Add(this.testConnection);		
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.propertyGrid1);
			this.Controls.Add(this.groupBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(370, 370);
			this.Name = "ExpertEnableForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Telerik Data Access Enable Project (Expert mode)";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The webservice checkbox is checked only when both IsWebservice and GenerateWebservice
		/// are set; it is disabled when IsWebservice is false. The method then refreshes the
		/// driver.
		/// </summary>
		private void initializeParam()
		{

			if(this.parameters.IsWebservice)
			{
				if(this.parameters.GenerateWebservice)
				{
					this.checkboxWebService.Checked = parameters.GenerateWebservice;
				}
				else
				{
					this.checkboxWebService.Enabled = true;
				}
			}
			else
			{
				this.checkboxWebService.Enabled = false;
			}

			if(this.parameters.User != "")
			{
				this.parameters.IntegratedSecurity = false;
			}
			else
			{
				this.parameters.IntegratedSecurity = false;
			}

			this.updateDriver();
		}

		
		/// <summary>
		/// For each name from ExpertPropertiesManager, adds its spec and takes a string value from
		/// the matching Parameters field. That string goes through the TypeConverter of the spec's
		/// type, null or empty values fall back to the spec default, and the result is then
		/// validated.
		/// </summary>
		private void initializePropertyTable()
		{
			// disable for website enable
			if(parameters.IsWebsite)
			{
				this.propTable.ReadOnly = true;
			}
			else
			{
				this.propTable.ReadOnly = false;
			}
			// Add the remaining properties...		

            ICollection props = ExpertPropertiesManager.GetProperties();			
			
			foreach (string prop in props)
			{
				string value = null;
				PropertySpec propSpec = ExpertPropertiesManager.GetPropertySpec(prop);
				this.propTable.Properties.Add(propSpec);
				
				// Names are compared case-sensitively; a name that matches no branch leaves value
				// null, so only the default fallback applies to it.
				if (prop.Equals("backend")) // Backend
				{
					value = this.parameters.BackendString;
				}
				// Logical servername
				else if (prop.Equals("servername"))
				{
					value = this.parameters.LogicalServerName;
				}
				else if (prop.Equals("databasename"))
				{
					value = this.parameters.Basename;
				}
				//Integrated security
				else if (prop.Equals("integratedSecurity"))
				{
					// Websites force true. The four listed backend strings force false. Any other
					// backend gives true unless User is non-empty; for example, such a backend
					// with a user name set ends as "False".
					if(this.parameters.IsWebsite)
					{
						// always true for a website
						this.parameters.IntegratedSecurity = true;
					}
					else if(this.parameters.BackendString == AddinDefs.BackendStrings[3] 
						|| this.parameters.BackendString == AddinDefs.BackendStrings[5] 
						|| this.parameters.BackendString == AddinDefs.BackendStrings[4]
						|| this.parameters.BackendString == AddinDefs.BackendStrings[2])
					{
						this.parameters.IntegratedSecurity = false;
					}
					else
					{
						this.parameters.IntegratedSecurity = true;
						if(this.parameters.User != "")
						{
							this.parameters.IntegratedSecurity = false;
						}
					}
					// bool.ToString yields "True" or "False", which the boolean converter at the
					// bottom of the loop parses back.
					value = this.parameters.IntegratedSecurity.ToString();
				}
				// Username
				else if (prop.Equals("user"))
				{
					value = this.parameters.User;
				}
				// Password
				else if (prop.Equals("password"))
				{
					value = this.parameters.Password;
				}
				// ConnectionParams
				else if (prop.Equals("connectionParams"))
				{
					value = this.parameters.ConnectionParams;
				}
				// ConnectionName
				else if (prop.Equals("ConnectionId"))
				{
					value = this.parameters.ConnectionName;
				}
				// Enhancer
				else if (prop.Equals("Enhancer"))
				{
					value = this.parameters.UseEnhancer.ToString();
				}
				// update DB
				else if (prop.Equals("UpdateDatabase"))
				{
					value = this.parameters.UpdateDB.ToString();
				}
				else if (prop.Equals("useConnectionString"))
				{
					value = this.parameters.UseConnectionString.ToString();	
				}
				else if (prop.Equals("connectionString"))
				{
					value = this.parameters.InitialConnectionString;
				}                
				
				if(value!=null)
				{
					TypeConverter tc2 = System.ComponentModel.TypeDescriptor.GetConverter( Type.GetType(propSpec.TypeName) );
					this.propTable[prop] = tc2.ConvertFrom(value);
				}

                // Only String-typed specs, matched by assembly-qualified name, treat "" as
                // missing, so both null and empty text are replaced by the default.
                if (this.propTable[prop] == null || (propSpec.TypeName == Type.GetType("System.String").AssemblyQualifiedName && this.propTable[prop].ToString() == "")  ) 
                {
                    this.propTable[prop] = propSpec.DefaultValue;
                }	
				propSpec.Validate(this.propTable, this.propTable[prop]);
			}
		}


		/// <summary>
		/// push the informations back and validate
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			// push the propertygrid results in the parameters
			this.sync2Parameters();

			// Runs after sync2Parameters, so on failure the form stays open but parameters already
			// holds the edited values.
			if (!this.ValidateConnectionString())
			{
				MessageBox.Show("The specified connection string is invalid!", "Configuration error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;

		}

        /// <summary>
        /// Returns true when no connection string is used and false when it is null or empty.
        /// Otherwise it derives the provider name from the backend and stores it with the string. A
        /// ConnectionStringConverterServiceException means false; success also writes the project
        /// config through ConnectionManager.
        /// </summary>
        private bool ValidateConnectionString()
        {

			if (this.parameters.UseConnectionString == false)
			{
				return true;
			} //if

			if (string.IsNullOrEmpty(this.parameters.AppConfigConnectionString))
			{
				return false;
			} //if

			string defaultInvariantName = ConnectionManager.GetProviderNameForBackend(this.parameters.BackendKind, this.parameters.RuntimeProviderInvariantName);
			try
			{
				this.parameters.SetInvariantNamesAndConnectionStrings(this.parameters.Project, defaultInvariantName, this.parameters.AppConfigConnectionString, this.parameters.AppConfigConnectionString, true);
			}
			catch (Microsoft.VSDesigner.Data.Local.ConnectionStringConverterServiceException)
			{
				return false;
			} //try
			this.ConnectionManager.UpdateConfig(this.parameters, this.parameters.Project);

        	return true;
        }

		private void sync2Parameters()
		{
			// IsWebservice and GenerateWebservice both follow the one webservice checkbox.
			this.parameters.IsWebservice = checkboxWebService.Checked;
			this.parameters.GenerateProxy = checkboxContainerProviderProxy.Checked;
			this.parameters.GenerateWebservice = checkboxWebService.Checked;
			this.parameters.GenerateOCP = checkboxScopeProvider.Checked;
			this.parameters.UseContainer = this.checkboxContainerProvider.Checked;

			this.parameters.Basename = this.getValue(propTable, propTable.Properties["databasename"]);
			this.parameters.LogicalServerName = this.getValue(propTable, propTable.Properties["servername"]);
			this.parameters.ConnectionParams = this.getValue(propTable, propTable.Properties["connectionParams"]);

			string backend = this.getValue(propTable, propTable.Properties["backend"]);
			// Stays -1 when the chosen backend is not in BackendStrings.
			int idx = -1;
			
			for(int i=0; i< this.parameters.BackendStrings.Length;i++)
			{
				if(backend == this.parameters.BackendStrings[i])
				{
					idx = i;
					break;
				}
			}
			// BackendIndex is reassigned when the backend differs from the default or from the
			// current index. If the backend is not in the list, the inner loop matches nothing and
			// BackendIndex is left unchanged.
			if(!backend.Equals(propTable.Properties["backend"].DefaultValue) || idx != this.parameters.BackendIndex)
			{
				{
				    int c_idx = 0;
    			
				    foreach(string s in parameters.BackendStrings)
				    {
					    if(s.Equals(backend))
					    {
						    parameters.BackendIndex = c_idx;
						    break;
					    }
					    c_idx ++;
				    }
				}
			}
			// ServerName is cleared for the six listed backends; only index 1 copies the logical
			// server name into ServerName.
			if(backend == AddinDefs.BackendStrings[0]
				|| backend == AddinDefs.BackendStrings[4]
				|| backend == AddinDefs.BackendStrings[5]
				|| backend == AddinDefs.BackendStrings[1]
				|| backend == AddinDefs.BackendStrings[3]
				|| backend == AddinDefs.BackendStrings[2]
				)
			{
                this.parameters.ServerName = "";
				if(backend == AddinDefs.BackendStrings[1])
				{
					this.parameters.LogicalServerName = this.getValue(propTable, propTable.Properties["servername"]);;
					this.parameters.ServerName = this.parameters.LogicalServerName;
				}
			}

			this.parameters.User = this.getValue(propTable, propTable.Properties["user"]);
			this.parameters.Password = this.getValue(propTable, propTable.Properties["password"]);

			// A case-insensitive comparison, so "True" and "true" both set integrated security.
			this.parameters.IntegratedSecurity = this.getValue(propTable, propTable.Properties["integratedSecurity"]).ToLower().Equals("true"); 

			this.parameters.ConnectionName = this.getValue(propTable, propTable.Properties["ConnectionId"]);
			// Boolean.Parse throws FormatException when the text is not a boolean literal.
			this.parameters.UseEnhancer = Boolean.Parse(this.getValue(propTable, propTable.Properties["Enhancer"]));
			this.parameters.UpdateDB = Boolean.Parse(this.getValue(propTable, propTable.Properties["UpdateDatabase"]));
            
			this.parameters.UseConnectionString = Boolean.Parse(this.getValue(propTable, propTable.Properties["useConnectionString"]));
            this.parameters.AppConfigConnectionString = this.getValue(propTable, propTable.Properties["connectionString"]);
            this.parameters.DesignTimeConnectionString = this.parameters.AppConfigConnectionString;
            // The runtime provider name is re-derived from the backend kind each time, with the
            // current name passed along to GetProviderNameForBackend.
            this.parameters.RuntimeProviderInvariantName = ConnectionManager.GetProviderNameForBackend(this.parameters.BackendKind, this.parameters.RuntimeProviderInvariantName);

			// Websites always end with the enhancer and database update switched off, whatever the
			// grid shows.
			if(this.parameters.IsWebsite)
			{
				this.parameters.UseEnhancer = false;
				this.parameters.UpdateDB = false;
			}
			// Must come last, because the backend may have changed above.
			this.updateDriver();
		}

		/// <summary>
		/// Converts the table's typed value back to text with the converter for the spec's declared
		/// type, the reverse of the conversion in initializePropertyTable.
		/// </summary>
		private string getValue(PropertyTable propTable, PropertySpec property)
		{		
			string value = (String)TypeDescriptor.GetConverter(Type.GetType(property.TypeName)).ConvertToString(propTable[property.Name]);
			return value;
		}

		/// <summary>
		/// Passes the current driver to AddinDefs.GetDriver together with the backend string and
		/// stores whatever it returns.
		/// </summary>
		private void updateDriver()
		{
			this.parameters.Driver = AddinDefs.GetDriver(this.parameters.BackendString, this.parameters.Driver);
		}

		/// <summary>
		/// Gathers every failing check into one message, so the user sees all the problems in a
		/// single box instead of one at a time.
		/// </summary>
		private bool validSettings()
		{
			string msg = "";
			bool valid = true;

			if (this.getValue(propTable, propTable.Properties["servername"]) == "")
			{
				msg += "Please check server name\n";
				valid = false;
			}

			if (this.getValue(propTable, propTable.Properties["databasename"]) == "")
			{
				msg += "Please check database name\n";
				valid = false;
			}

			// Login and password are required only when integrated security reads "false".
			if(this.getValue(propTable, propTable.Properties["integratedSecurity"]).ToLower().Equals("false"))
			{
				if(this.getValue(propTable, propTable.Properties["user"]) == "" || this.getValue(propTable, propTable.Properties["password"]) == "")
				{
					msg += "Specify login and password\n";
					valid = false;
				}
			}

			if(valid==false)
			{
				MessageBox.Show(this, msg);
			}
			return valid;
		}

		private void testConnection_Click(object sender, System.EventArgs e)
		{
			// Parameters are synced only after the settings pass; the test window opens modeless
			// at this form's location.
			if(validSettings()==true)
			{
				this.sync2Parameters();
				TestConnection tcForm = new TestConnection();
				tcForm.Location = this.Location;
				tcForm.Show();
				tcForm.Parameters = this.parameters;
			}
		}

		private void cmdSummary_Click(object sender, System.EventArgs e)
		{
			// The summary is built from the freshly synced parameters and shown modally, owned by
			// this form.
			this.sync2Parameters();
			SummaryForm summaryForm1 = new SummaryForm();
			
			EnableWizardLibraryBase.GetSummary(this.parameters, summaryForm1.TextCtrl, null);

			summaryForm1.ShowDialog(this);
		}

		/// <summary>
		/// The button's designer DialogResult is Retry, so the form closes with that result after
		/// the edits are synced.
		/// </summary>
		private void wizardButton_Click(object sender, System.EventArgs e)
		{
			this.sync2Parameters();

            this.Close();
		}

		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			ExtendedHelpProvider p = (ExtendedHelpProvider)this.helpProvider1;
			HelpHelper.GetHelpInfo(p);
			p.DisplayTopicFromURL();
		}

		#region Properties 
		/// <summary>
		/// The manager is created lazily from the parameters' ServiceProvider on first read, and it
		/// can be replaced through the setter.
		/// </summary>
		internal ConnectionManager ConnectionManager
		{
			get
			{
				if (this.connectionManager == null)
				{
					this.connectionManager = new ConnectionManager(this.parameters.ServiceProvider);
				} //if
				return this.connectionManager;
			}
			set
			{
				this.connectionManager = value;
			}
		}
		private ConnectionManager connectionManager;
		#endregion
	}
}
