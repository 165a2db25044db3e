/*
 * Runs the add-in setup steps as an installer component, which installer tools find through
 * RunInstaller(true). Install, Rollback and Uninstall each call a private method that builds fresh
 * InstallationPaths and calls Init, then works through the schema file, the add-in descriptors,
 * the DSL file and the registry keys. Exceptions are caught and logged there, so the base
 * installer calls always run and these steps never fail the setup. The collected log is passed to
 * the installer context at the end of every run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;


namespace Telerik.OpenAccess.AddinInstaller
{
    [RunInstaller(true)]
    public class AddinMsiInstallerTask : Installer
    {
        public override void Install(IDictionary stateSaver)
        {
            // The private Install swallows its own exceptions, so base.Install is always reached.
            Install();
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            Context.LogMessage("AddMsiInstaller.Commit called");
            base.Commit(savedState);
        }

        /// <summary>
        /// Rollback reuses Uninstall to remove whatever Install may have partly written (the add-in
        /// descriptors are turned off instead).
        /// </summary>
        public override void Rollback(IDictionary savedState)
        {
            Uninstall();
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            Uninstall();
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Steps run in order after paths.Init: schema copy, descriptors enabled, DSL copy, then
        /// the registry check with true. An exception skips the remaining steps.
        /// </summary>
        private void Install()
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
                Logger.AddError(this, "Install Task throws exception [" + ex + "]");
            }
            finally
            {
                // Runs on both success and failure, so the installer log always receives the
                // Logger contents.
                Context.LogMessage(Logger.GetAll());
            }
        }

        /// <summary>
        /// Files and keys are removed before the descriptors are disabled; if an earlier step
        /// throws, the descriptors stay enabled.
        /// </summary>
        private void Uninstall()
        {
            try
            {
                InstallationPaths paths = new InstallationPaths();
                paths.Init();

                SchemaFile sf = new SchemaFile(paths);
                sf.DeleteFile();

                DSLFile df = new DSLFile(paths);
                df.DeleteFile();

                RegistryKeyHandling handling = new RegistryKeyHandling(paths);
                handling.Init();
                handling.RemoveKeys();

                // As the check form's uninstall does, the descriptors stay but are rewritten with
                // LoadBehavior 0, so the IDE no longer loads the removed add-in.
                AddinFile af = new AddinFile(paths);
                af.CreateOrPatchAllFileDisabled();
            }
            catch (Exception ex)
            {
                Logger.AddError(this, "Uninstall Task throws exception [" + ex + "]");
            }
            finally
            {
                Context.LogMessage(Logger.GetAll());
            }
        }
    }
}
