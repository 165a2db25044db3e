/*
 * Shows the add-in's dialogs for unexpected errors, user errors, yes/no questions and information.
 * The only state is a static automation object, stored by SetApplicationObject. UnexpectedError
 * needs it to write to the output window's "General" pane, so it must be set before that method
 * runs. The other methods use MessageBox alone.
 */
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserOutput
{ 
    /// <summary>
    /// This class can only be used (hopefully) after Telerik Data Access (formerly DataEdgePlus) Visual Studio Add-in is connected and the Add-in has  set 
    /// the ApplicationObject at startup - all methods must therefore be invoked after this connection is established with Visual Studio.
    /// 
    /// </summary>
    internal class MyMessageBox
    {
        private static  EnvDTE._DTE applicationObject;

        public MyMessageBox()
        {
        }

        public static void SetApplicationObject(EnvDTE._DTE _applicationObject)
        {
            applicationObject = _applicationObject;
        }

        public static void UnexpectedError(string text, Exception ex)
        { 
            string mText;
            // A null exception gives empty detail text, and the dialog is still shown.
            string mex = ex == null ? "" : ex.Message;
                      
            mText = "An unexpected Telerik Data Access Visual Studio Integration error occured." + "\r\n" +
                "You can find the same error information in the Output window, General category." + "\r\n" +
                "Please send this error information to Telerik AD support." + "\r\n" +
                "Please include as much information as possible (source file, database schema, configuration file)." + "\r\n" +
                text + "\r\n" +
                "\r\n" + mex;

            // The modal dialog comes first. The same text is written to the "General" pane after
            // the user closes it.
            MessageBox.Show(mText, "Unexpected Telerik Data Access error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            OutputWindowPaneEx pane = new OutputWindowPaneEx(applicationObject, "General");
            pane.WriteLine(mText);
            if (ex != null)
            {
                // The inner exception's stack trace is preferred when there is one, and its
                // message is written before the trace.
                string stackTrace = ex.InnerException == null ? ex.StackTrace : ex.InnerException.StackTrace;
                if (ex.InnerException != null) pane.WriteLine(ex.InnerException.Message);
                pane.WriteLine(stackTrace);
            }
        }

        public static void UserError(string text)
        { 
            MessageBox.Show(text, "Telerik Data Access Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static bool Question(string text)
        {
            DialogResult res = MessageBox.Show(text, "Telerik Data Access question", MessageBoxButtons.YesNo);
            // Only Yes returns true.
            if (res == DialogResult.Yes)
                return true;
            else
                return false;
        }

        public static void Information(string text)
        {
            MessageBox.Show(text, "Telerik Data Access Message", MessageBoxButtons.OK);
        }

        public static void AddinManager()
        {
            // Shows a fixed message telling the user to enable the add-in in the Add-in Manager.
            MyMessageBox.UserError("Cannot show Telerik Data Access Index Dialog. Make sure that the Telerik Data Access Addin is activated. In the Visual Studio Add-in Manager the Telerik Data Access Addin must be set in Available Add-ins and Startup checkboxes.");
        }
    }
}
