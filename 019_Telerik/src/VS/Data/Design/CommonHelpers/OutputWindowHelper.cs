/*
 * Writes lines of text to a named pane of the Visual Studio Output window. The Output window and
 * the pane are looked up on first use and cached in fields, so later writes reuse the same pane.
 * If no pane with that name exists, one is created.
 */
namespace Telerik.VS.Data.Design.CommonHelpers
{
    using System;

    using EnvDTE80;

    using EnvDTE;

    public class OutputWindowHelper
    {
        private DTE2 dte;
        private string paneName;
        private OutputWindowPane pane;
        private OutputWindow outputWindow;

        public OutputWindowHelper(DTE2 dte, string paneName)
        {
            this.dte = dte;
            this.paneName = paneName; 
        }

        private OutputWindowPane Pane
        {
            get
            {
                if (this.pane == null)
                {
                    // Resolved only once; later calls return the cached pane.
                    pane = GetPane(OutputWindow, this.paneName);
                }

                return this.pane;
            }
        }

        private OutputWindow OutputWindow
        {
            get
            {
                if (this.outputWindow == null)
                {
                    this.outputWindow = this.dte.ToolWindows.OutputWindow;
                }

                return this.outputWindow;
            }
        }

        public void WriteMessage(string message)
        {
            // Pending window messages are processed before writing, which lets the IDE redraw
            // during long operations that report here.
            System.Windows.Forms.Application.DoEvents();

            Pane.OutputString(message);
            Pane.OutputString(Environment.NewLine);
        }

        private static OutputWindowPane GetPane(OutputWindow outputWindow, string panelName)
        {
            foreach (OutputWindowPane currentPane in outputWindow.OutputWindowPanes)
            {
                // The match is case-insensitive, so a requested "Build" reuses an existing pane
                // named "build".
                if (currentPane.Name.Equals(panelName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return currentPane;
                }
            }

            // Reached only when no pane matched, so repeated calls never add a second pane with
            // the same name.
            return outputWindow.OutputWindowPanes.Add(panelName);
        }
    }
}
