using System.Drawing;
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The table editor dialog: the table to map (an unmapped one of the model, or a new one), its
    /// name and schema, and OK / Close; its controller adds the column grid below the names.
    /// </summary>
    public class TableEditor : Form
    {
        private readonly ComboBox availableTables = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 6), Size = new Size(370, 21), TabIndex = 0 };
        private readonly TextBox textBoxTableName = new TextBox { Location = new Point(100, 30), Size = new Size(370, 20), TabIndex = 1 };
        private readonly TextBox textBoxSchemaName = new TextBox { Location = new Point(100, 52), Size = new Size(370, 20), TabIndex = 2 };
        private readonly Button buttonOK = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(314, 392), TabIndex = 3 };
        private readonly Button buttonClose = new Button { Text = "Close", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(395, 392), TabIndex = 4 };

        public TableEditor()
        {
            this.Text = "Table Editor";
            this.ClientSize = new Size(482, 424);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.KeyPreview = true;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(new Label { Text = "Table:", Location = new Point(8, 9), AutoSize = true });
            this.Controls.Add(new Label { Text = "Name:", Location = new Point(8, 33), AutoSize = true });
            this.Controls.Add(new Label { Text = "Schema:", Location = new Point(8, 55), AutoSize = true });
            this.Controls.Add(this.availableTables);
            this.Controls.Add(this.textBoxTableName);
            this.Controls.Add(this.textBoxSchemaName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
        }

        internal ComboBox AvailableTables
        {
            get { return this.availableTables; }
        }

        internal TextBox TextBoxTableName
        {
            get { return this.textBoxTableName; }
        }

        internal TextBox TextBoxSchemaName
        {
            get { return this.textBoxSchemaName; }
        }

        internal Button ButtonOK
        {
            get { return this.buttonOK; }
        }

        internal Button ButtonClose
        {
            get { return this.buttonClose; }
        }
    }
}
