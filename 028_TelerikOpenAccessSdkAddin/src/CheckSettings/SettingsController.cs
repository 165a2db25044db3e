/*
 * Runs the settings checks in the GUI: execute sets up interactive GUI logging, registers the
 * validators and shows the window. In the text logger the check pass runs first; if the user
 * confirms with OK, the logs are cleared, the fix pass runs and the viewer is shown again with its
 * button relabelled.
 */
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;

namespace Telerik.OpenAccess.Sdk.Addin.CheckSettings
{
    internal class SettingsController : SettingsControllerBase
    {		
        public SettingsController()
            : base(new ProjectController())
        {
        }


        public override void execute()
        {
            initialize(LogMode.GUI, ExecutionMode.Interactive);
            registerValidatorList();
            showGUI();
        }

        public override void showTextLogger()
        {
            ExecuteProjectChecks();
            logViewer.changeFocus();
            if (logViewer.ShowDialog() == DialogResult.OK)
            {
                Logger.clearLog();
                logViewer.clearLog();
                FixProjectChecks();
                logViewer.ChangeEnableFixTitle("&Ok");
                logViewer.changeFocus();
                logViewer.ShowDialog();
            }
        }

        public void ExecuteProjectChecks()
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            bool result = projectController.check();
            // Fix stays disabled when the check passed, including when only manual-fix problems
            // remain.
            logViewer.EnableFix(!result);
            if (result)
            {
                Logger.logStep("Summary: No problems detected.");
            }
            else
            {
                Logger.logStep("Summary: Press 'Fix' button to fix the detected problems.");
            }

            Cursor.Current = cur;            
        }

        public void FixProjectChecks()
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            projectController.fix();

            Cursor.Current = cur;
        }

	}
}
