/*
 * Diagnostic window that reports whether the add-in is installed correctly and lets the user
 * install or uninstall it. Check builds a list of CheckGridBinding rows, each with a label, a
 * pass/fail status and an optional detail value, and binds the list to the grid. It builds fresh
 * InstallationPaths every time it runs. The Install and Uninstall buttons repeat the installer
 * steps and then call Check again, even after a failure, so the grid always shows the current
 * state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telerik.OpenAccess.AddinInstaller
{
    public partial class CheckForm : Form
    {
        public CheckForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because Check assigns to dataGridView1.
            Check();
        }

        /// <summary>
        /// Rows appear in the order they are added: three directory rows, the registry row, then
        /// the rows for each installation.
        /// </summary>
        private void Check()
        {
            List<CheckGridBinding> list = new List<CheckGridBinding>();

            InstallationPaths paths = new InstallationPaths();
            paths.Init();

            CheckGridBinding cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access bin directory";
            cgb.Value = paths.BinDirectory;
            if (string.IsNullOrEmpty(paths.BinDirectory))
            {
                cgb.Status = false;
            }
            else
            {
                cgb.Status = true;
            }
            list.Add(cgb);

            cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access sdk directory";
            cgb.Value = paths.SdkDirectory;
            if (string.IsNullOrEmpty(paths.SdkDirectory))
            {
                cgb.Status = false;
            }
            else
            {
                cgb.Status = true;
            }
            list.Add(cgb);

            cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access addin directory";
            cgb.Value = paths.AddinFileDirectory;
            if (string.IsNullOrEmpty(paths.AddinFileDirectory))
            {
                cgb.Status = false;
            }
            else
            {
                cgb.Status = true;
            }
            list.Add(cgb);

            // Passes false where the install path passes true; only the boolean is shown, and the
            // details go to the log.
            RegistryKeyHandling handling = new RegistryKeyHandling(paths);
            handling.Init();

            cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access addin and package registry keys check";
            cgb.Status = handling.CheckKeys(false);
            if (!cgb.Status)
            {
                cgb.Value = "Check log for more info";
            }
            list.Add(cgb);


            foreach (VisualStudioInstallation installation in paths.InstalledVisualStudios)
            {
                Check(paths, installation, list);
            }

            // Binds the list directly in place of the designer's binding source, so each run
            // replaces every row.
            dataGridView1.DataSource = list;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        /// <summary>
        /// If the IDE directory is empty, only one failed row is added and the method returns.
        /// Otherwise it adds rows for descriptor presence, descriptor content (only when present),
        /// the schema file and the DSL file.
        /// </summary>
        private void Check(InstallationPaths paths, VisualStudioInstallation i, List<CheckGridBinding> list)
        {
            CheckGridBinding cgb = new CheckGridBinding();
            cgb.Info = "Visual Studio " + i.DisplayName + " installed";
            cgb.Value = i.VisualStudioDirectory;
            if (string.IsNullOrEmpty(i.VisualStudioDirectory))
            {
                cgb.Status = false;
            }
            else
            {
                cgb.Status = true;
            }
            list.Add(cgb);

            if (!cgb.Status)  // VisualStudio is not found
            {
                return;
            }

            AddinFile addinFile = new AddinFile(paths);

            cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access addin file for Visual Studio " + i.DisplayName + " available";
            cgb.Status = addinFile.IsAvailable(i);
            list.Add(cgb);

            // Content is read only when the file exists, because File.ReadAllText would throw
            // otherwise.
            if (addinFile.IsAvailable(i))
            {
                cgb = new CheckGridBinding();
                cgb.Info = "Telerik Data Access addin file for Visual Studio " + i.DisplayName + " content check";
                cgb.Status = addinFile.IsOk(i);
                if (!cgb.Status)
                {
                    // On a failed content check, the whole descriptor text goes into Value for
                    // inspection.
                    cgb.Value = addinFile.Content(i);
                }
                list.Add(cgb);

            }

            SchemaFile schemaFile = new SchemaFile(paths);

            cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access config schema file for Visual Studio " + i.DisplayName;
            cgb.Status = schemaFile.CheckFile(i);
            if (!cgb.Status)
            {
                cgb.Value = "Check log for more info";
            }
            list.Add(cgb);

            DSLFile dslFile = new DSLFile(paths);

            cgb = new CheckGridBinding();
            cgb.Info = "Telerik Data Access DSL zip file for Visual Studio " + i.DisplayName;
            cgb.Status = dslFile.CheckFile(i);
            if (!cgb.Status)
            {
                cgb.Value = "Check log for more info";
            }
            list.Add(cgb);
        }

        /// <summary>
        /// Same steps and order as the installer's Install; a failure is shown in a message box,
        /// logged, and skips the later steps.
        /// </summary>
        private void buttonInstall_Click(object sender, EventArgs e)
        {
            try
            {
                InstallationPaths paths = new InstallationPaths();
                paths.Init();

                SchemaFile sf = new SchemaFile(paths);
                sf.CopyFile();

                AddinFile af = new AddinFile(paths);
                af.CreateOrPatchFile();

                DSLFile df = new DSLFile(paths);
                df.CopyFile();

                RegistryKeyHandling handling = new RegistryKeyHandling(paths);
                handling.Init();
                handling.CheckKeys(true);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Telerik Data Access addin installer - install failed with:");
                Logger.AddError(GetType(), "Install error: " + ex);
            }
            Check();
        }

        /// <summary>
        /// Unlike the installer's Uninstall, this disables the descriptors first, then removes the
        /// keys, then the schema and DSL files.
        /// </summary>
        private void buttonUninstall_Click(object sender, EventArgs e)
        {
            try
            {
                InstallationPaths paths = new InstallationPaths();
                paths.Init();

                SchemaFile sf = new SchemaFile(paths);

                AddinFile af = new AddinFile(paths);
                af.CreateOrPatchAllFileDisabled();

                RegistryKeyHandling handling = new RegistryKeyHandling(paths);
                handling.Init();
                handling.RemoveKeys();

                SchemaFile sf1 = new SchemaFile(paths);
                sf1.DeleteFile();

                DSLFile df = new DSLFile(paths);
                df.DeleteFile();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Telerik Data Access addin installer - uninstall failed with:");
                Logger.AddError(GetType(), "Install error: " + ex);
            }
            Check();
        }

        /// <summary>
        /// Shown modally, so the check form waits until the log window closes.
        /// </summary>
        private void buttonShowLog_Click(object sender, EventArgs e)
        {
            ShowLog log = new ShowLog();
            log.ShowDialog();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
