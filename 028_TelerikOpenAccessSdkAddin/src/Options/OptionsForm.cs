using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Options
{
    /// <summary>
    /// The add-in's options dialog: a category tree of option pages; OK writes every page back
    /// into the solution's options, which the caller then saves.
    /// </summary>
    internal class OptionsForm : Form
    {
        private static readonly FormProperties formProperties = new FormProperties();

        private readonly SolutionOptions options;
        private readonly List<IOption> pages = new List<IOption>();
        private TreeView categories;
        private Panel pageHost;
        private Button okButton;
        private Button cancelButton;

        public OptionsForm(OpenAccessAddin80 addin)
        {
            this.options = addin.Solution.Options;
            this.InitializeComponent();
            this.AddPage(new GeneralDialogOptionsControl(this.options));
            this.categories.SelectedNode = this.categories.Nodes[0];
            formProperties.Init(this);
        }

        private void AddPage(IOption page)
        {
            this.pages.Add(page);
            Control control = (Control)page;
            control.Dock = DockStyle.Fill;
            control.Visible = false;
            this.pageHost.Controls.Add(control);
            this.categories.Nodes.Add(new TreeNode(page.Category) { Tag = control });
        }

        private void categories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            foreach (Control control in this.pageHost.Controls)
            {
                control.Visible = control == e.Node.Tag;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            foreach (IOption page in this.pages)
            {
                page.getSettings(this.options);
            }
        }

        private void InitializeComponent()
        {
            this.categories = new TreeView();
            this.pageHost = new Panel();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.categories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.categories.HideSelection = false;
            this.categories.Location = new Point(8, 8);
            this.categories.Size = new Size(140, 220);
            this.categories.AfterSelect += new TreeViewEventHandler(this.categories_AfterSelect);
            this.pageHost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageHost.Location = new Point(156, 8);
            this.pageHost.Size = new Size(420, 220);
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(420, 238);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(501, 238);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(584, 270);
            this.Controls.Add(this.categories);
            this.Controls.Add(this.pageHost);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
        }
    }
}
