/*
 * Wraps one Visual Studio output window pane behind the EnvDTE.OutputWindowPane interface and adds
 * WriteLine and formatted Write helpers. Constructors either take an existing pane or look one up
 * by name through InitPane, which creates the pane when it is absent. Both paths activate the
 * pane. Every member forwards to the wrapped pane, and the Name setter re-runs the lookup.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserOutput
{
    internal class OutputWindowPaneEx : EnvDTE.OutputWindowPane
    {
        private EnvDTE.OutputWindowPane pane = null;
        private EnvDTE.DTE dte = null;

        /// <summary>
        /// Without a name, the pane called "(Default)" is found or created.
        /// </summary>
        public OutputWindowPaneEx(EnvDTE._DTE application)
            : this((EnvDTE.DTE)application, "(Default)")
        {
        }

        public OutputWindowPaneEx(EnvDTE._DTE application, string windowName)
            : this((EnvDTE.DTE)application, windowName)
        {
        }

        public OutputWindowPaneEx(EnvDTE.DTE application)
            : this(application, "(Default)")
        {
        }

        public OutputWindowPaneEx(EnvDTE.DTE application, string windowName)
        {
            dte = application;
            InitPane(windowName);
        }

        /// <summary>
        /// Takes the given pane as is. A null pane is stored without activation, and later members
        /// call it unchecked.
        /// </summary>
        public OutputWindowPaneEx(EnvDTE._DTE dte, EnvDTE.OutputWindowPane pane)
        {
            this.dte = (EnvDTE.DTE)dte;
            this.pane = pane;
            if (this.pane != null)
                this.pane.Activate();
        }

        private void InitPane(string windowName)
        {
            // The window is looked up by its GUID, and its Object is cast to OutputWindow.
            EnvDTE.Window w = dte.Windows.Item("{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}");
            EnvDTE.OutputWindow outWindow = (EnvDTE.OutputWindow)w.Object;

            // Names are compared exactly with ==. When several panes share the name, the last one
            // wins.
            foreach (EnvDTE.OutputWindowPane cpane in outWindow.OutputWindowPanes)
            {
                if (cpane.Name == windowName)
                    pane = cpane;
            }

            // A pane is created only when none matched and no pane was held before.
            if (pane == null)
                pane = outWindow.OutputWindowPanes.Add(windowName);

            if (pane != null)
                pane.Activate();
        }

        #region IOutputWindowPane Members
        public void WriteLine()
        {
            pane.OutputString(Environment.NewLine);
        }

        /// <summary>
        /// Follows String.Format. Example: ("{0} of {1}", 2, 5) writes "2 of 5" followed by a
        /// newline.
        /// </summary>
        public void WriteLine(string format, params object[] args)
        {
            pane.OutputString(String.Format(format, args) + Environment.NewLine);
        }

        public void WriteLine(string text)
        {
            pane.OutputString(text + Environment.NewLine);
        }

        public void WriteLine(object obj)
        {
            pane.OutputString(obj.ToString() + Environment.NewLine);
        }

        public void Write(string format, params object[] args)
        {
            pane.OutputString(String.Format(format, args));
        }
        #endregion IOutputWindowPane Members

        #region OutputWindowPane Members

        public void Write(string text)
        {
            pane.OutputString(text);
        }

        public void Write(object obj)
        {
            pane.OutputString(obj.ToString());
        }

        public void OutputString(string Text)
        {
            pane.OutputString(Text);
        }

        public void ForceItemsToTaskList()
        {
            pane.ForceItemsToTaskList();
        }

        public void Clear()
        {
            pane.Clear();
        }

        public void OutputTaskItemString(string Text, EnvDTE.vsTaskPriority Priority, string SubCategory, EnvDTE.vsTaskIcon Icon,
            string FileName, int Line, string Description, bool Force, int column, string help, string projectParam)
        {
            // When the file name is empty, the project name goes in its place. Example: (null,
            // "MyProj") passes "MyProj" as the file.
            if (string.IsNullOrEmpty(FileName) && !string.IsNullOrEmpty(projectParam))
                FileName = projectParam;
            pane.OutputTaskItemString(Text, Priority, SubCategory, Icon, FileName, Line, Description, Force);
        }

        public void OutputTaskItemString(string Text, EnvDTE.vsTaskPriority Priority, string SubCategory, EnvDTE.vsTaskIcon Icon,
            string FileName, int Line, string Description, bool Force)
        {
            pane.OutputTaskItemString(Text, Priority, SubCategory, Icon, FileName, Line, Description, Force);
        }

        public void Activate()
        {
            pane.Activate();
        }

        public EnvDTE.OutputWindowPanes Collection
        {
            get { return pane.Collection; }
        }

        public EnvDTE.TextDocument TextDocument
        {
            get { return pane.TextDocument; }
        }

        public EnvDTE.DTE DTE
        {
            get { return pane.DTE; }
        }

        public string Guid
        {
            get { return pane.Guid; }
        }

        public string Name
        {
            get { return pane.Name; }
            // The setter runs the name lookup again, with the same matching and creation rules as
            // the constructor.
            set
            {
                InitPane(value);
            }
        }
        #endregion OutputWindowPane Members
    }
}
