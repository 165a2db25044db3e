/*
 * Shows a single Persistent check box for a struct or interface and keeps the metadata project in
 * step with it. ActivateUserControl loads the box from the persistent attributes with change
 * events suppressed. Toggling the box writes the flag into the source file, resyncs with the code
 * model, adds or removes the type in the metadata project, saves it and compiles the project
 * metadata. UserControlManager holds one static main view control and forwards activation requests
 * to it while it is visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using EnvDTE;

using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    internal class StructUserControl : System.Windows.Forms.UserControl
    {
        CheckBox persistentCheckBox;
        Container components = null;
        HelpProvider helpProvider;

        VSMetadata metadata;

        /// <summary>
        /// Set while code itself changes the check box, so the handler does not write that change
        /// back to the file.
        /// </summary>
        bool suppressChangeEvent = false;

        public StructUserControl()
        {
            InitializeComponent();
            // After the designer layout, the control switches to DPI scaling with a 96 DPI
            // baseline.
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor
        void InitializeComponent()
        {
            this.persistentCheckBox = new System.Windows.Forms.CheckBox();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            //
            // persistentCheckBox
            //
            this.persistentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.persistentCheckBox.Location = new System.Drawing.Point(8, 8);
            this.persistentCheckBox.Name = "persistentCheckBox";
            this.persistentCheckBox.Size = new System.Drawing.Size(120, 16);
            this.persistentCheckBox.TabIndex = 0;
            this.persistentCheckBox.Text = "Persistent";
            this.persistentCheckBox.CheckedChanged += new System.EventHandler(this.persistentCheckBox_CheckedChanged);
            //
            // StructUserControl
            //
            this.Controls.Add(this.persistentCheckBox);
            this.Name = "StructUserControl";
            this.Size = new System.Drawing.Size(344, 95);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The metadata must be stored before SetControls reads it. Help pages are chosen by
        /// element kind, and any other kind keeps the previous HelpNamespace.
        /// </summary>
        public void ActivateUserControl(VSMetadata metadata)
        {
            this.metadata = metadata;
            this.suppressChangeEvent = true;
            SetControls();
            if (metadata.CodeElement.Kind == vsCMElement.vsCMElementStruct)
            {
                this.helpProvider.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-structure.html";
            }
            else if (metadata.CodeElement.Kind == vsCMElement.vsCMElementInterface)
            {
                this.helpProvider.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-interface.html";
            }
            this.suppressChangeEvent = false;
        }

        /// <summary>
        /// When the attributes cannot be read, the box is disabled and its checked state is left as
        /// it was.
        /// </summary>
        private void SetControls()
        {
            bool isPersistent = false;
            bool isDetachable = false;
            if (PersistentAttributeManager.GetPersistentAttributes(metadata, ref isPersistent, ref isDetachable))
            {
                persistentCheckBox.Checked = isPersistent;
                persistentCheckBox.Enabled = true;
            }
            else
            {
                persistentCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the flags first and then compiles the project metadata; any exception goes to
        /// ExceptionHelper.
        /// </summary>
        private void persistentCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (suppressChangeEvent)
            {
                return;
            }

            try
            {
                WritePersistentFlags();
                MdProjectHelper.CompileProjectMetadata(this.metadata, true, false);                
            }
            catch (Exception error)
            {
                ExceptionHelper.HandleException(error);
            }
        }

        private void WritePersistentFlags()
        {
            bool Ok = true;
            vsCMElement kind = metadata.CodeElement.Kind;
            Ok = PersistentAttributeManager.WritePersistentFlagsToFile(metadata, persistentCheckBox.Checked, false, false, null, null, null);            
            // A failed file write flips the box back under suppression, so the revert does not
            // trigger a second write, and nothing else changes.
            if (!Ok)
            {
                suppressChangeEvent = true;
                persistentCheckBox.Checked = !persistentCheckBox.Checked;
                suppressChangeEvent = false;
                return;
            }

            // get model again since could have changed
            metadata.SyncWithCodeModel();

            bool success = true;
            // Checking reuses an existing class entry, otherwise looks it up by full name and adds
            // it only if absent. So success is false only when the add fails. Unchecking removes
            // the entry and clears MdClass.
            if (persistentCheckBox.Checked)
            {
                if (metadata.MdClass == null)
                {
                    metadata.MdClass =
                        MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
                    if (metadata.MdClass == null)
                    {
                        success = metadata.MdProject.addClassOrInterface(metadata.CodeElement.FullName);
                        metadata.MdClass =
                            MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
                    }
                }
            }
            else
            {
                success = metadata.MdProject.removeClassOrInterface(metadata.CodeElement.FullName);
                metadata.MdClass = null;
            }

            // The project is saved only when the add or remove succeeded; otherwise the user gets
            // an error message.
            if (success)
            {
                MdProjectHelper.SaveMdProject(metadata);
            }
            else
            {
                UserOutput.MyMessageBox.UnexpectedError("Changing configuration file failed. Add/removing struct to file failed.", null);
            }
        }

        public HelpProvider GetHelpProvider()
        {
            return helpProvider;
        }
    }

    /// <summary>
    /// Names which panel the main view control should show.
    /// </summary>
    internal class UserControlDefs
    {
        public enum VisibleUserControl
        {
            Class,
            Struct,
            Variable,
            Interface,
            HelpText
        };
    }

    internal class UserControlManager
    {
        /// <summary>
        /// Shared main view; it stays null until SetMainUserControl is called.
        /// </summary>
        private static ClassViewControl mainUserControl = null;

        internal static ClassViewControl GetControl()
        {
            return mainUserControl;
        }

        public static void SetMainUserControl(ClassViewControl _mainUserControl)
        {
            mainUserControl = _mainUserControl;
        }

        /// <summary>
        /// Does nothing when no main control is set or when it is hidden.
        /// </summary>
        public static void ActivateUserControl(UserControlDefs.VisibleUserControl visibleUserControl, VSMetadata metadata, string helpText)
        {
            if (mainUserControl != null && mainUserControl.Visible)
            {
                mainUserControl.ActivateUserControl(visibleUserControl, metadata, helpText);
            }
        }
    }
}
