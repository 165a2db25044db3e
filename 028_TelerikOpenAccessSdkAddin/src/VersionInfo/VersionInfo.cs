/*
 * Builds a resizable product-info dialog in code: a read-only grid anchored on all sides, a check
 * box at the bottom left and an OK button at the bottom right. The grid is handed out through
 * VersionInfoGrid. Every change of the check box passes the form and the box's new state to
 * VersionInfoManager.Update, so the rows are filled from there and never by the form itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.VersionInfo
{
	/// <summary>
	/// The product information dialog: a grid of the add-in's assemblies (or, when asked, of every
	/// loaded assembly), filled by VersionInfoManager.
	/// </summary>
	class VersionInfo : Form
	{
		private DataGridView versionInfoGrid;
		private CheckBox allAssemblies;
		private Button okButton;

		public VersionInfo()
		{
			this.versionInfoGrid = new DataGridView();
			this.allAssemblies = new CheckBox();
			this.okButton = new Button();
			this.SuspendLayout();
			this.versionInfoGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.versionInfoGrid.Location = new Point(8, 8);
			this.versionInfoGrid.Size = new Size(576, 304);
			this.versionInfoGrid.ReadOnly = true;
			// No blank new-row line appears at the bottom, so the grid shows only the rows that
			// are put in it.
			this.versionInfoGrid.AllowUserToAddRows = false;
			this.versionInfoGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.allAssemblies.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.allAssemblies.Location = new Point(8, 322);
			this.allAssemblies.Size = new Size(200, 24);
			this.allAssemblies.Text = "Show all loaded assemblies";
			// CheckedChanged fires only on a change, so nothing runs for the initial unchecked
			// state.
			this.allAssemblies.CheckedChanged += new EventHandler(this.allAssemblies_CheckedChanged);
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(509, 322);
			this.okButton.Text = "OK";
			this.AcceptButton = this.okButton;
			this.ClientSize = new Size(592, 354);
			this.Controls.Add(this.versionInfoGrid);
			this.Controls.Add(this.allAssemblies);
			this.Controls.Add(this.okButton);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Product Info";
			this.ResumeLayout(false);
		}

		public DataGridView VersionInfoGrid
		{
			get { return this.versionInfoGrid; }
		}

		private void allAssemblies_CheckedChanged(object sender, EventArgs e)
		{
			VersionInfoManager.Update(this, this.allAssemblies.Checked);
		}
	}
}
