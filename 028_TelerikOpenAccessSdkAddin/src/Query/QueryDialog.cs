using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.Query
{
    /// <summary>
    /// The OQL query browser window: the persistent model as a tree, the query text, and on Execute
    /// the generated SQL (or the error) and the result rows.
    /// </summary>
    internal class QueryDialog : Form
    {
        private OQLQueryBrowser browser;
        private TreeView modelTree;
        private TextBox queryText;
        private Button executeButton;
        private TextBox sqlText;
        private DataGrid resultGrid;
        private Button closeButton;

        public QueryDialog()
        {
            this.InitializeComponent();
        }

        public OQLQueryBrowser Browser
        {
            get { return this.browser; }
            set { this.browser = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string error = this.browser.FillTreeView(this.modelTree);
            if (error != null)
            {
                this.sqlText.Text = error;
            }
        }

        private void executeButton_Click(object sender, EventArgs e)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.sqlText.Text = this.browser.GetResult(this.queryText.Text, this.resultGrid);
            Cursor.Current = old;
        }

        private void InitializeComponent()
        {
            this.modelTree = new TreeView();
            this.queryText = new TextBox();
            this.executeButton = new Button();
            this.sqlText = new TextBox();
            this.resultGrid = new DataGrid();
            this.closeButton = new Button();
            ((System.ComponentModel.ISupportInitialize)this.resultGrid).BeginInit();
            this.SuspendLayout();
            this.modelTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.modelTree.Location = new Point(8, 8);
            this.modelTree.Size = new Size(200, 456);
            this.queryText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.queryText.Location = new Point(216, 8);
            this.queryText.Multiline = true;
            this.queryText.ScrollBars = ScrollBars.Vertical;
            this.queryText.Size = new Size(480, 96);
            this.executeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.executeButton.Location = new Point(704, 8);
            this.executeButton.Text = "Execute";
            this.executeButton.Click += new EventHandler(this.executeButton_Click);
            this.sqlText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlText.Location = new Point(216, 112);
            this.sqlText.Multiline = true;
            this.sqlText.ReadOnly = true;
            this.sqlText.ScrollBars = ScrollBars.Both;
            this.sqlText.Size = new Size(563, 96);
            this.resultGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.resultGrid.DataMember = "";
            this.resultGrid.Location = new Point(216, 216);
            this.resultGrid.ReadOnly = true;
            this.resultGrid.Size = new Size(563, 248);
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new Point(704, 472);
            this.closeButton.Text = "Close";
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(787, 504);
            this.Controls.Add(this.modelTree);
            this.Controls.Add(this.queryText);
            this.Controls.Add(this.executeButton);
            this.Controls.Add(this.sqlText);
            this.Controls.Add(this.resultGrid);
            this.Controls.Add(this.closeButton);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "OQL Query Browser";
            ((System.ComponentModel.ISupportInitialize)this.resultGrid).EndInit();
            this.ResumeLayout(false);
        }
    }
}
