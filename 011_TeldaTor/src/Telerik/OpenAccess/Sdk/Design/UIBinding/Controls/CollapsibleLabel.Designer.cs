using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls {
    partial class CollapsibleLabel {

        private IContainer components = null;

        private LinkLabel linkLabelHide;

        private RichTextBox richTextBoxShow;
        private RichTextBox richTextBoxHide;

        private void InitializeComponent() {
            this.linkLabelHide = new LinkLabel();
            this.richTextBoxShow = new RichTextBox();
            this.richTextBoxHide = new RichTextBox();
            this.SuspendLayout();
            // 
            // linkLabelHide
            // 
            this.linkLabelHide.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLabelHide.AutoSize = true;
            this.linkLabelHide.Location = new Point(156, 5);
            this.linkLabelHide.Name = "linkLabelHide";
            this.linkLabelHide.Size = new Size(29, 13);
            this.linkLabelHide.TabIndex = 0;
            this.linkLabelHide.TabStop = true;
            this.linkLabelHide.Text = "Hide";
            this.linkLabelHide.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelHide_LinkClicked);
            // 
            // richTextBoxShow
            // 
            this.richTextBoxShow.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.richTextBoxShow.BackColor = SystemColors.Info;
            this.richTextBoxShow.BorderStyle = BorderStyle.None;
            this.richTextBoxShow.Location = new Point(3, 3);
            this.richTextBoxShow.Name = "richTextBoxShow";
            this.richTextBoxShow.Size = new Size(147, 50);
            this.richTextBoxShow.TabIndex = 1;
            this.richTextBoxShow.Text = "";
            // 
            // richTextBoxHide
            // 
            this.richTextBoxHide.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.richTextBoxHide.BackColor = SystemColors.Info;
            this.richTextBoxHide.BorderStyle = BorderStyle.None;
            this.richTextBoxHide.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxHide.Location = new Point(3, 3);
            this.richTextBoxHide.Name = "richTextBoxHide";
            this.richTextBoxHide.Size = new Size(147, 22);
            this.richTextBoxHide.TabIndex = 2;
            this.richTextBoxHide.Text = "";
            this.richTextBoxHide.Visible = false;
            // 
            // CollapsibleLabel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Info;
            this.Controls.Add(this.richTextBoxShow);
            this.Controls.Add(this.linkLabelHide);
            this.Controls.Add(this.richTextBoxHide);
            this.Name = "CollapsibleLabel";
            this.Size = new Size(192, 56);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
