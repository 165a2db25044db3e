namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Telerik.OpenAccess.Tools.MappingMigration;

    /// <summary>
    /// The upgrade view: every item of the migration tree, indented under its parent, with a check
    /// box for its IsForUpdate and the description of the selected item below. OK keeps the checks.
    /// </summary>
    internal class UpdateModelForm : Form
    {
        private readonly List<UpdateItem> items = new List<UpdateItem>();
        private CheckedListBox itemsList;
        private TextBox descriptionBox;
        private Button okButton;
        private Button cancelButton;

        public UpdateModelForm(IList<UpdateItem> rootItems)
        {
            this.InitializeComponent();
            foreach (UpdateItem item in rootItems)
            {
                this.AddItem(item, 0);
            }
            if (this.itemsList.Items.Count > 0)
            {
                this.itemsList.SelectedIndex = 0;
            }
        }

        private void AddItem(UpdateItem item, int depth)
        {
            this.items.Add(item);
            this.itemsList.Items.Add(new string(' ', 4 * depth) + (item.FileName ?? item.GetType().Name), item.IsForUpdate);
            foreach (UpdateItem child in item.ChildItems)
            {
                this.AddItem(child, depth + 1);
            }
        }

        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            int index = this.itemsList.SelectedIndex;
            this.descriptionBox.Text = index < 0 ? string.Empty : this.items[index].Description.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        private void OnOk(object sender, EventArgs e)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                this.items[i].IsForUpdate = this.itemsList.GetItemChecked(i);
            }
        }

        private void InitializeComponent()
        {
            this.itemsList = new CheckedListBox();
            this.descriptionBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            Panel buttons = new Panel();

            this.itemsList.Dock = DockStyle.Top;
            this.itemsList.Height = 200;
            this.itemsList.CheckOnClick = true;
            this.itemsList.IntegralHeight = false;
            this.itemsList.SelectedIndexChanged += new EventHandler(this.OnSelectedItemChanged);

            this.descriptionBox.Dock = DockStyle.Fill;
            this.descriptionBox.Multiline = true;
            this.descriptionBox.ReadOnly = true;
            this.descriptionBox.ScrollBars = ScrollBars.Vertical;

            this.okButton.Text = "OK";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.SetBounds(420, 8, 80, 26);
            this.okButton.Click += new EventHandler(this.OnOk);

            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.SetBounds(510, 8, 80, 26);

            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 42;
            buttons.Controls.Add(this.okButton);
            buttons.Controls.Add(this.cancelButton);

            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.itemsList);
            this.Controls.Add(buttons);
            this.ActiveControl = this.itemsList;
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(600, 460);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Convert Classic Model";
        }
    }
}
