/*
 * Lets the user choose which database schemata are reverse engineered, using a sorted checked list
 * built from the used and available schema names in Settings. getSettings turns the checked names
 * into settings.usedSchemata and raises a dirty flag when that array differs from the previous
 * one, which OptionsForm reads afterwards. The Refresh and Databases buttons run a ModelLoader
 * against the same properties and options and then rebuild the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.OpenAccess.Sdk.Design.Utility;
using TeldaTor.DataObjects.tools.workbench.classgeneration;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options
{
	public class SchemataCtrl : System.Windows.Forms.UserControl, Telerik.OpenAccess.Sdk.Addin.Options.IOption
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonRefresh;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.CheckBox checkBoxDefault;
		private Settings options;
		private ReverseProperties properties;
		private System.Windows.Forms.Button buttonDatabases;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Nothing in this class resets it to false, so once set it stays true for the lifetime of
		/// the control.
		/// </summary>
		private bool dirty = false;

		internal SchemataCtrl(ReverseProperties props, Settings options)
		{
			InitializeComponent();
			this.options = options;
			this.properties = props;

			// The Databases button stays visible only when the backend string is exactly "mssql".
			if (!props.Backend.Equals("mssql")) 
			{
				this.buttonDatabases.Hide();
			}

			FillComboboxes();
		}
		
		private void FillComboboxes()
		{
			checkedListBox1.Items.Clear();
			checkedListBox1.Sorted = true;

			// Used schemata are added checked before the available ones, so a name in both lists
			// stays checked. For example, used {hr} and all {hr, sales} give hr checked and sales
			// unchecked.
			foreach (string usedSchema in options.getUsedSchemata())
			{
				checkedListBox1.Items.Add(usedSchema, true);
			}
			foreach (string availableSchema in options.getAllSchemata())
			{
				if (!checkedListBox1.Items.Contains(availableSchema))
				{
					checkedListBox1.Items.Add(availableSchema, false);
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxDefault = new System.Windows.Forms.CheckBox();
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.buttonDatabases = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonDatabases);
			this.groupBox1.Controls.Add(this.checkBoxDefault);
			this.groupBox1.Controls.Add(this.checkedListBox1);
			this.groupBox1.Controls.Add(this.buttonRefresh);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 256);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Choose Schemata to Reverse Engineer";
			// 
			// checkBoxDefault
			// 
			this.checkBoxDefault.Location = new System.Drawing.Point(16, 16);
			this.checkBoxDefault.Name = "checkBoxDefault";
			this.checkBoxDefault.Size = new System.Drawing.Size(160, 24);
			this.checkBoxDefault.TabIndex = 2;
			this.checkBoxDefault.Text = "Default Schema Only";
			this.toolTip1.SetToolTip(this.checkBoxDefault, "Ignore all schemata except the default.");
			this.checkBoxDefault.CheckedChanged += new System.EventHandler(this.checkBoxDefault_CheckedChanged);
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Location = new System.Drawing.Point(8, 48);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(408, 199);
			this.checkedListBox1.TabIndex = 1;
			this.toolTip1.SetToolTip(this.checkedListBox1, "Select the amount of schemata you want to reverse engineer.");
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Location = new System.Drawing.Point(336, 16);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(80, 23);
			this.buttonRefresh.TabIndex = 0;
			this.buttonRefresh.Text = "Refresh";
			this.toolTip1.SetToolTip(this.buttonRefresh, "Reload the schemata list from the server.");
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// buttonDatabases
			// 
			this.buttonDatabases.Location = new System.Drawing.Point(256, 16);
			this.buttonDatabases.Name = "buttonDatabases";
			this.buttonDatabases.TabIndex = 3;
			this.buttonDatabases.Text = "Databases";
			this.toolTip1.SetToolTip(this.buttonDatabases, "Add additional databases to reverse engineer.");
			this.buttonDatabases.Click += new System.EventHandler(this.buttonDatabases_Click);
			// 
			// SchemataCtrl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "SchemataCtrl";
			this.Size = new System.Drawing.Size(424, 256);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region IOption interface implementation
		void Telerik.OpenAccess.Sdk.Addin.Options.IOption.getSettings(object _settings)
		{
			TeldaTor.DataObjects.tools.workbench.classgeneration.Settings settings = (TeldaTor.DataObjects.tools.workbench.classgeneration.Settings) _settings;
			
			string[] usedSchemata;

			// Falls back to the single entry "(default)" when the default-only box is ticked or
			// nothing is checked, so usedSchemata is never empty.
			if (checkBoxDefault.Checked || checkedListBox1.CheckedItems.Count == 0)
			{
				usedSchemata = new string[1] { "(default)" };
			}
			else
			{
				usedSchemata = new string[checkedListBox1.CheckedItems.Count];
				for (int i = 0; i < usedSchemata.Length; i++)
				{
					usedSchemata[i] = (string) checkedListBox1.CheckedItems[i];
				}
			}

			// The comparison is positional, so the same names in another order count as a change.
			// For example, old {hr} against new {hr, sales} differ in length and set dirty.
			if (settings.usedSchemata == null || usedSchemata.Length != settings.usedSchemata.Length)
			{
				dirty = true;
			}
			else 
			{
				for (int i = 0; i < usedSchemata.Length; i++)
				{
					if (usedSchemata[i] != settings.usedSchemata[i])
					{
						dirty = true;
					}
				}
			}

			settings.usedSchemata = usedSchemata;
		}

		public string Category
		{
			get { return  "Schemata"; }
		}

		#endregion

		private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			using (new WaitCursor(this))
			{
				try 
				{
					// FillComboboxes re-reads the schema lists from options, so the list shows
					// whatever the loader left there. Any exception goes to ExceptionHelper
					// instead of propagating.
					ModelLoader loader = new ModelLoader(properties, options);
					loader.GetDBSchemataList();
					FillComboboxes();
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}
			}
		}


		private void checkBoxDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxDefault.Checked)
			{
				checkedListBox1.Enabled = false;
			} 
			else
			{
				checkedListBox1.Enabled = true;
			}
		}

		private void buttonDatabases_Click(object sender, System.EventArgs e)
		{
			// Any answer other than Yes cancels, and No is the default button.
			if (MessageBox.Show(this, "Do you really want to reverse engineer tables from other databases " +
					"through the same connection?", "Database Proxies",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
			{
				return;
			}

			using (new WaitCursor(this))
			{
				try 
				{
					this.Cursor = Cursors.WaitCursor;
					ModelLoader loader = new ModelLoader(properties, options);
					loader.GetDatabaseList();
					FillComboboxes();
				}
				catch (Exception ex) 
				{
					ExceptionHelper.HandleException(ex);
				}
			}
		}

		public bool Dirty
		{
			get { return dirty;}
		}
	}
}
