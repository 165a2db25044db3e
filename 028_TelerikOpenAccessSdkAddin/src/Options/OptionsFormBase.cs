using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.Options
{
    /// <summary>
    /// An options dialog: a category tree whose nodes carry the option pages (IOption controls),
    /// the selected page beside it, and OK/Cancel. OK lets the subclass read the pages
    /// (GetSettings) and then raises OnOptionsChanged.
    /// </summary>
    internal abstract class OptionsFormBase : Form
    {
        private static readonly FormProperties formProperties = new FormProperties();

        protected HelpProvider helpProvider1;
        protected TreeView treeViewCategories;
        private Panel panelPages;
        private Button buttonOk;
        private Button buttonCancel;

        public event OptionsChangedHandler OnOptionsChanged;

        protected OptionsFormBase()
        {
            this.InitializeComponent();
            formProperties.Init(this);
        }

        /// <summary>
        /// Reads every page into the settings object the dialog edits.
        /// </summary>
        public abstract void GetSettings();

        /// <summary>
        /// One tree node per page, in the given order; the first page is shown.
        /// </summary>
        protected void InitializeControls(IOption[] pages)
        {
            foreach (IOption page in pages)
            {
                Control control = (Control)page;
                control.Dock = DockStyle.Fill;
                control.Visible = false;
                this.panelPages.Controls.Add(control);
                this.treeViewCategories.Nodes.Add(new TreeNode(page.Category) { Tag = page });
            }
            if (this.treeViewCategories.Nodes.Count > 0)
            {
                this.treeViewCategories.SelectedNode = this.treeViewCategories.Nodes[0];
            }
        }

        private void treeViewCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            foreach (Control control in this.panelPages.Controls)
            {
                control.Visible = control == e.Node.Tag;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.GetSettings();
            if (this.OnOptionsChanged != null)
            {
                this.OnOptionsChanged(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.helpProvider1 = new HelpProvider();
            this.treeViewCategories = new TreeView();
            this.panelPages = new Panel();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.treeViewCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.treeViewCategories.HideSelection = false;
            this.treeViewCategories.Location = new Point(8, 8);
            this.treeViewCategories.Size = new Size(150, 320);
            this.treeViewCategories.AfterSelect += new TreeViewEventHandler(this.treeViewCategories_AfterSelect);
            this.panelPages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelPages.Location = new Point(166, 8);
            this.panelPages.Size = new Size(450, 320);
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(460, 338);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(541, 338);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(624, 370);
            this.Controls.Add(this.treeViewCategories);
            this.Controls.Add(this.panelPages);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
        }
    }
}
