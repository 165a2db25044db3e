namespace Telerik.OpenAccess.Sdk.Addin.UserControls {
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using Telerik.OpenAccess.Sdk.Addin.Model;
    using Telerik.OpenAccess.Sdk.CodeModelWrapper;

    /// <summary>
    /// Lists the project's transient classes and structs; checking one marks it persistent by
    /// writing the persistent attribute into its source, then raises PersistentStatusChanged.
    /// </summary>
    internal class NonPersistentUserControl : UserControl {
        private VAProject project;
        private CheckedListBox listBoxClasses;
        private bool executeEvent = true;

        public event EventHandler PersistentStatusChanged;

        public NonPersistentUserControl() {
            GroupBox groupBox = new GroupBox();
            groupBox.Text = "Non-Persistent classes: check a class to make it persistent";
            groupBox.Dock = DockStyle.Fill;
            this.listBoxClasses = new CheckedListBox();
            this.listBoxClasses.Dock = DockStyle.Fill;
            this.listBoxClasses.CheckOnClick = true;
            this.listBoxClasses.Sorted = true;
            this.listBoxClasses.ItemCheck += new ItemCheckEventHandler(this.listBoxClasses_ItemCheck);
            groupBox.Controls.Add(this.listBoxClasses);
            this.Controls.Add(groupBox);
        }

        internal void ActivateUserControl(VAProject actualProject) {
            this.project = actualProject;
            this.executeEvent = false;
            try {
                this.listBoxClasses.Items.Clear();
                foreach (ProjectClass pc in this.project.GetProjectContent(true).Values) {
                    if (pc.ClassType == ProjectClass.ClassTypes.TransientClass || pc.ClassType == ProjectClass.ClassTypes.TransientStruct)
                        this.listBoxClasses.Items.Add(pc);
                }
            } finally {
                this.executeEvent = true;
            }
        }

        private void listBoxClasses_ItemCheck(object sender, ItemCheckEventArgs e) {
            if (!this.executeEvent || e.NewValue != CheckState.Checked)
                return;
            ProjectClass pc = (ProjectClass)this.listBoxClasses.Items[e.Index];
            try {
                CMWClass.enableCaching();
                VSMetadata vsmd = new VSMetadata();
                vsmd.Project = this.project;
                vsmd.MdProject = MdProjectHelper.GetMdProject(this.project);
                vsmd.CodeElement = this.project.GetCodeElement(pc.FullName);
                // The box stays unchecked when the attribute could not be written.
                if (vsmd.CodeElement == null || !vsmd.WritePersistentAttribute(true, "", "", "")) {
                    e.NewValue = CheckState.Unchecked;
                    return;
                }
            } finally {
                CMWClass.disableCaching();
            }
            if (this.PersistentStatusChanged != null)
                this.PersistentStatusChanged(this, EventArgs.Empty);
        }
    }
}
