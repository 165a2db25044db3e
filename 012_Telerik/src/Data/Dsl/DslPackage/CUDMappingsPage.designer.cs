using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    partial class CUDMappingsPage
    {
        protected TabControl tabControl1;
        protected TabPage createTab;
        protected TabPage deleteTab;
        protected CUDMappingDetailsView cudMappingDetailsView1;
        protected CUDMappingDetailsView cudMappingDetailsView2;
        protected CUDMappingDetailsView cudMappingDetailsView3;
        protected TabPage updateTab;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.createTab = new System.Windows.Forms.TabPage();
            this.updateTab = new System.Windows.Forms.TabPage();
            this.deleteTab = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.createTab.SuspendLayout();
            this.updateTab.SuspendLayout();
            this.deleteTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.createTab);
            this.tabControl1.Controls.Add(this.updateTab);
            this.tabControl1.Controls.Add(this.deleteTab);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1066, 263);
            this.tabControl1.TabIndex = 0;
            // 
            // createTab
            // 
            this.createTab.Location = new System.Drawing.Point(4, 22);
            this.createTab.Name = "createTab";
            this.createTab.Padding = new System.Windows.Forms.Padding(3);
            this.createTab.Size = new System.Drawing.Size(1058, 237);
            this.createTab.TabIndex = 0;
            this.createTab.Text = "Create";
            this.createTab.UseVisualStyleBackColor = true;
            // 
            // updateTab
            // 
            this.updateTab.Location = new System.Drawing.Point(4, 22);
            this.updateTab.Name = "updateTab";
            this.updateTab.Padding = new System.Windows.Forms.Padding(3);
            this.updateTab.Size = new System.Drawing.Size(1058, 237);
            this.updateTab.TabIndex = 1;
            this.updateTab.Text = "Update";
            this.updateTab.UseVisualStyleBackColor = true;
            // 
            // deleteTab
            // 
            this.deleteTab.Location = new System.Drawing.Point(4, 22);
            this.deleteTab.Name = "deleteTab";
            this.deleteTab.Padding = new System.Windows.Forms.Padding(3);
            this.deleteTab.Size = new System.Drawing.Size(1058, 237);
            this.deleteTab.TabIndex = 2;
            this.deleteTab.Text = "Delete";
            this.deleteTab.UseVisualStyleBackColor = true;
            // 
            // CUDMappingsPage
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "CUDMappingsPage";
            this.Size = new System.Drawing.Size(1066, 263);
            this.tabControl1.ResumeLayout(false);
            this.createTab.ResumeLayout(false);
            this.updateTab.ResumeLayout(false);
            this.deleteTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        internal TabControl TabControl
        {
            get
            {
                return this.tabControl1;
            }
        }


        internal CUDMappingDetailsView DetailsViewCreate
        {
            get
            {
                return this.cudMappingDetailsView1;
            }
            set
            {
                if (this.cudMappingDetailsView1 == null)
                {
                    this.cudMappingDetailsView1 = value;
                    this.createTab.Controls.Add(this.cudMappingDetailsView1);
                }
            }
        }

        internal CUDMappingDetailsView DetailsViewUpdate
        {
            get
            {
                return this.cudMappingDetailsView2;
            }
            set
            {
                if (this.cudMappingDetailsView2 == null)
                {
                    this.cudMappingDetailsView2 = value;
                    this.updateTab.Controls.Add(this.cudMappingDetailsView2);
                }
            }
        }

        internal CUDMappingDetailsView DetailsViewDelete
        {
            get
            {
                return this.cudMappingDetailsView3;
            }
            set
            {
                if (this.cudMappingDetailsView3 == null)
                {
                    this.cudMappingDetailsView3 = value;
                    this.deleteTab.Controls.Add(this.cudMappingDetailsView3);
                }
            }
        }
    }
}
