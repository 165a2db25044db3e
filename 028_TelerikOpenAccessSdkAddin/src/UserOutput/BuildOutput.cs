/*
 * Routes the add-in's messages to the Visual Studio build output pane, the task list and the error
 * list. The constructor looks the windows up once through the automation object. When that object
 * is null or has at most one window, every window field stays null, and the write methods fall
 * back to the console or do nothing. WriteEnhancerMessages and WriteMessageList read message
 * objects by reflection through GetPropertyDynamic, so any type with properties of the expected
 * names is accepted. Errors and warnings go to the error list as task items of the build pane.
 * Info messages go to the pane only.
 */
using System;
using System.Collections;
using System.Reflection;
using Telerik.OpenAccess.Sdk.Addin.Model;

namespace Telerik.OpenAccess.Sdk.Addin.UserOutput
{
    internal partial class BuildOutput
    {
        /// <summary>
        /// Subcategory given to every item that WriteOneItemToTaskList adds. TaskNavigated handles
        /// only items that carry it.
        /// </summary>
        const string subCategory = "Telerik.OpenAccess";

        private readonly EnvDTE._DTE applicationObject;
        private readonly EnvDTE.Window taskListWindow;
        private readonly EnvDTE.TaskList taskList;
        private readonly EnvDTE.TaskItems taskItems;
        private readonly EnvDTE80.Window2 errorListWindow;
        private EnvDTE.TaskListEvents taskListEvents;
        private readonly OutputWindowPaneEx outputWindowBuild;

        public BuildOutput(EnvDTE._DTE _applicationObject)
        {
            applicationObject = _applicationObject;            
            // All window fields are set together in this block, so later null checks on
            // outputWindowBuild or taskList stand for the whole group.
            if (applicationObject != null && applicationObject.Windows.Count > 1)
            {
                taskListWindow = applicationObject.Windows.Item("{4A9B7E51-AA16-11D0-A8C5-00A0C921A4D2}");
                // The window's Object is cast to TaskList, and its item collection is kept for
                // adding and deleting items.
                taskList = (EnvDTE.TaskList)taskListWindow.Object;
                taskItems = taskList.TaskItems;
                
                EnvDTE.Window w = _applicationObject.Windows.Item("{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}");
                EnvDTE.OutputWindow objOutputWindow = (EnvDTE.OutputWindow)w.Object;
                // The build pane is wrapped with the constructor that takes an existing pane,
                // which also activates it.
                outputWindowBuild = new OutputWindowPaneEx(applicationObject, objOutputWindow.OutputWindowPanes.Item("{1BD8A850-02D1-11d1-bee7-00a0c913d1f8}"));

                errorListWindow = (EnvDTE80.Window2)applicationObject.Windows.Item("{D78612C7-9962-4B83-95D9-268046DAD23A}");
            }
        }

        #region Clear build window, status bar, message/error/task list

        /// <summary>
        /// Runs only when a build pane exists. It clears the pane and then deletes every task item.
        /// </summary>
        public void ClearEnhanceMessages()
        {
            if (outputWindowBuild != null)
            {
                outputWindowBuild.Clear();
                foreach (EnvDTE.TaskItem taskItem in taskItems)
                {
                    // An error on one item is swallowed so the remaining items are still deleted.
                    // GC.KeepAlive only references the exception.
                    try
                    {
                        if (taskItem != null)
                            taskItem.Delete();
                    }
                    catch (Exception ex)
                    {
                        GC.KeepAlive(ex);
                    }
                }
            }

        }

        /// <summary>
        /// Deletes task items the same way as ClearEnhanceMessages, but leaves the build pane
        /// untouched and checks taskItems instead.
        /// </summary>
        public void ClearTaskList()
        {
            if (taskItems == null)
                return;
            foreach (EnvDTE.TaskItem taskItem in taskItems)
            {
                try
                {
                    if (taskItem != null)
                        taskItem.Delete();
                }
                catch (Exception ex)
                {
                    GC.KeepAlive(ex);
                }
            }
        }

        /// <summary>
        /// Clears only the build output pane; no task item is deleted here.
        /// </summary>
        public void ClearErrorList()
        {
            if (outputWindowBuild != null)
            {
                outputWindowBuild.Clear();
            }
        }
        #endregion
        
        /// <summary>
        /// Write messages to multiple windows depending on soucre and type of messages
        /// </summary>
        /// <param name="enhancerMessages">Array of errors and warnings</param>
        /// <param name="assemblyFastObjects">Metadata assembly FastObjects.dll</param>
        /// <param name="project">Project</param>
        internal void WriteEnhancerMessages(VSMetadata metadata, ArrayList enhancerMessages, Assembly assemblyFastObjects, VAProject project, ref int numErrors, ref int numWarnings, string productName)
        {
            // Info messages are counted in neither total.
            int iContOfEnhanceErrors = 0;
            int iContOfEnhanceWarnings = 0;

            foreach (object messageObject in enhancerMessages)
            { 
                
                         // IsWarning is read first, so a message flagged as both warning and info
                         // is treated as a warning.
                         bool isWarning = (bool)GetPropertyDynamic(messageObject, "IsWarning");

                  if (isWarning)
                  {
                      WriteEnhancerMessage(metadata, messageObject, assemblyFastObjects, project, false, productName, true);
                      iContOfEnhanceWarnings++;
                  }
                  else
                  {
                bool isInfo = (bool)GetPropertyDynamic(messageObject, "IsInfo");

                    if (isInfo)
                      WriteEnhancerMessage(metadata, messageObject, assemblyFastObjects, project, false, productName, false);
                                    else
                     {
                      // A message that is neither a warning nor info is written and counted as an
                      // error.
                      WriteEnhancerMessage(metadata, messageObject, assemblyFastObjects, project, true, productName, false);
                      iContOfEnhanceErrors++;
                     }
            }
            }

            // Example: a warning, an info and an error give numErrors 1 and numWarnings 1. The
            // task list is configured and the error list is activated. With warnings only, the
            // output pane is activated instead.
            if (outputWindowBuild != null)
            {
                if (iContOfEnhanceErrors > 0 || iContOfEnhanceWarnings > 0)
                    ConfigTaskListAfterAddingItems();

                if (iContOfEnhanceErrors > 0)
                    errorListWindow.Activate();
                else
                    outputWindowBuild.Activate();
            }
            
            // The totals overwrite whatever the caller passed in through the ref parameters.
            numErrors = iContOfEnhanceErrors;
            numWarnings = iContOfEnhanceWarnings;
        }

        private void WriteEnhancerMessage(VSMetadata metadata, object enhancerMsg, Assembly assemblyFastObjects, VAProject project, bool errorMessage, string productName, bool warningMessage)
        {
            // A missing Line or Column property yields 0.
            int line = GetPropertyDynamicInt(enhancerMsg, "Line");
            int column = GetPropertyDynamicInt(enhancerMsg, "Column");
            string projectMsg = GetPropertyDynamic(enhancerMsg, "Project") as string;
            // Falls back to the name of the VAProject when the message names no project.
            if (projectMsg == null && project != null)
                projectMsg = project.Name;
            string txt = (string)GetPropertyDynamic(enhancerMsg, "DetailedErrorMessage") + "\n";
            string fileName = (string)GetPropertyDynamic(enhancerMsg, "FileName");
            if (fileName == null)
                fileName = string.Empty;
            string className = (string)GetPropertyDynamic(enhancerMsg, "ClassName");
            string methodName = (string)GetPropertyDynamic(enhancerMsg, "MethodName");
            string helpKeyword = (string)GetPropertyDynamic(enhancerMsg, "HelpKeyword");
            
            // When a message names a class but no method, the line is recomputed from the class or
            // attribute location, and it can become -1 when neither is found.
            if (methodName == null && !string.IsNullOrEmpty(className))
                line = GetLineNumberFromElementName(metadata, className, enhancerMsg, assemblyFastObjects);
            
            // The file is derived from the class name when the message carries none.
            if (string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(className))
                fileName = metadata.Project.GetFileNameFromElementName(className);

            // Example: with productName "P", an error whose text is "Bad key\n" becomes "P Error:
            // Bad key\n". Text that already starts with the product name is left as is.
            if(!txt.StartsWith(productName))
            {
                if(errorMessage)
                txt = productName + " Error: " + txt;
                else if (warningMessage)
                    txt = productName + " Warning: " + txt;
                else
                    txt = productName + " Info: " + txt;
            }

            if (errorMessage || warningMessage)
            {
                // Errors get high priority in the error list, and warnings get medium.
                EnvDTE.vsTaskPriority priority = EnvDTE.vsTaskPriority.vsTaskPriorityHigh;
                if (warningMessage)
                    priority = EnvDTE.vsTaskPriority.vsTaskPriorityMedium;
                // The output line for an error or warning is written only when a file is known. It
                // always shows column 1, while the real column goes to the error list.
                if (!string.IsNullOrEmpty( fileName) )
                    WriteOutputWindow(fileName + "(" + line + ", 1): " + (errorMessage ? "error:" : "warning:") + txt);
                WriteItemToErrorList(txt, priority, fileName, line, column, helpKeyword, projectMsg);
            }
            else
            {
                // Info messages go only to the pane, through the three-argument overload. That
                // overload labels any text that has a file name with "error:".
                WriteOutputWindow(txt, fileName, line);
            }
        }

        /// <summary>
        /// This methods returns the position/offset from the start of the class declaration, - Code DOM suitable.
        /// </summary>
        /// <param name="metadata"></param>
        /// <param name="elementName"></param>
        /// <param name="enhancerErrorOrWarning">This is the error or warning from OpenAccess SDK Enhaner assembly.</param>
        /// <param name="assemblyFastObjects">OpenAccess Meta data assembly</param>
        /// <returns>line offset from the start of the class declaration</returns>
        internal static int GetLineNumberFromElementName(VSMetadata metadata, string elementName,
            object enhancerErrorOrWarning, Assembly assemblyFastObjects)
        {
            // Both values stay -1 when nothing is found. GetLineOfAttribute may fill lineVS.
            int line = -1;
            int lineVS = -1;
            VSCodeElement element = null;
            try
            {
                element = metadata.Project.GetCodeTypeFromFullNameWithLocation(elementName);
                string indexName = (string)GetPropertyDynamic(enhancerErrorOrWarning, "IndexName");
                // The attribute line, located by the message's IndexName, is tried first. Any
                // result other than -1 is returned as is.
                line = metadata.GetLineOfAttribute(element, indexName, ref lineVS);
                if (line != -1)
                    return line;

                if (element != null)
                { 
                // Otherwise the start line of the type declaration is used.
                line = element.DteCodeElement.StartPoint.Line;
                // Res. Designer C# hack - file line count starts at zero
                if (metadata.Project.IsCSharp() && lineVS != -1)
                    line = line + lineVS;
            }
            }
            catch (Exception ex) 
            {
                // Exceptions are swallowed, and the line reached so far is returned. That is -1 if
                // the exception came before any assignment.
                GC.KeepAlive(ex);
            }

            return line;
        }


        /// Dynamic counterparts statics
        /// 

        static int GetPropertyDynamicInt(object enhancerError, string propertyName)
        {
            // A missing or unreadable property gives 0. A value that is present is unboxed to int.
            object dynRes = GetPropertyDynamic(enhancerError, propertyName);
            return dynRes == null ? 0 : (int)dynRes;
        }

        static object GetPropertyDynamic(object enhancerError, string propertyName)
        {
            object enhanceError = null;
            try
            {
                
                // Looks up a public instance property by its exact name. A missing property, or
                // any exception during lookup or read, returns null.
                System.Reflection.PropertyInfo prop = enhancerError.GetType().GetProperty(propertyName);
                if(prop != null)
                    enhanceError  = prop.GetValue(enhancerError, null);
            }
            catch (Exception ex) 
            {
                GC.KeepAlive(ex);
            }
            return enhanceError;
        }

        private void WriteOneItemToTaskList(string text, string fileName, int lineNumber, bool errorMessage)
        {
            if (taskList != null)
            {
                // Items that are not errors get medium priority.
                EnvDTE.vsTaskPriority tpriority = EnvDTE.vsTaskPriority.vsTaskPriorityHigh;
                if (!errorMessage)
                    tpriority = EnvDTE.vsTaskPriority.vsTaskPriorityMedium;

                // The item carries the add-in subcategory, is not checkable, can be deleted by the
                // user and is not flushed.
                taskItems.Add("BuildCompile", subCategory, text, tpriority, EnvDTE.vsTaskIcon.vsTaskIconCompile,
                              false, fileName, lineNumber, true, false);
            }
        }

        #region OutputWindow methods
        public void ActivateOutputWindow()
        {
            if (outputWindowBuild != null)
                outputWindowBuild.Activate();
        }

        /// <summary>
        /// Example: "A.cs", 12 and "msg" give "A.cs(12): error:\nmsg". A line of 0 drops the
        /// parentheses, and an empty file name leaves the text unchanged.
        /// </summary>
        public void WriteOutputWindow(string text, string fileName, int lineNumber)
        {
            string compleateText;
            if (!string.IsNullOrEmpty(fileName))
            {
                if (lineNumber != 0)
                    compleateText = fileName + "(" + lineNumber + "): error:\n" + text;
                else
                    compleateText = fileName + ": error:\n" + text;
            }
            else
                compleateText = text;

            WriteOutputWindow(compleateText);
        }

        public void WriteOutputWindow(string text)
        {
            // When the constructor found no windows, the text goes to the console.
            if (outputWindowBuild != null)
                outputWindowBuild.WriteLine(text);
            else
                Console.WriteLine(text);

        }

        public void WriteOutputWindow(string text, int verbose)
        {
            // Text is written only at verbosity 2 or higher.
            if (verbose >= 2)
                WriteOutputWindow(text);
        }

        #endregion

        #region Task list methods

        public void WriteOutputWindowAndTaskList(string text)
        {
            WriteOutputWindow(text);

            // Adds a high-priority task item with no file, then shows the task list and switches
            // it to the named category.
            if (taskList != null)
            {
                WriteOneItemToTaskList(text, string.Empty, 0, true);
                ConfigTaskListAfterAddingItems();
                taskListWindow.Activate();
                ActivateCategoryInTaskListWindow("Add-ins and Macros");
            }
        }

        public void WriteTaskList(ArrayList textMsgs)
        {
            // An empty list does nothing. Null entries are skipped, and every element is cast to
            // string.
            if (taskList != null && textMsgs.Count > 0)
            {
                foreach (string txt in textMsgs)
                {
                    if (txt != null)
                        WriteOneItemToTaskList(txt, string.Empty, 0, true);
                }
                ConfigTaskListAfterAddingItems();
                taskListWindow.Activate();
                ActivateCategoryInTaskListWindow("Add-ins and Macros");
            }
        }


        #endregion

        public void WriteErrorList(ArrayList msgs)
        {
            // Every entry is treated as an error.
            WriteMessageList(msgs, true);
        }

        /// <summary>
        /// Write msgs to the error list
        /// </summary>
        /// <param name="msgs"></param>
        /// <param name="error">True for errors, false for warnings</param>
        /// <returns>Number of errors</returns>

        public int WriteMessageList(IList msgs, bool error)
        {
            // Counts high-priority messages that have text. They are counted even when no build
            // pane exists to write them to.
            int iErrorCount = 0;

            if (msgs.Count > 0)
            {
                foreach (object msgObject in msgs)
                {
                    if (msgObject == null)
                        continue;
                    EnvDTE.vsTaskPriority tpriority = error ? EnvDTE.vsTaskPriority.vsTaskPriorityHigh : EnvDTE.vsTaskPriority.vsTaskPriorityMedium;
                    string project = null;
                    string fileName = null;
                    string help = null;
                    int col = 0;
                    int line = 0;

                    //NOTE: Extra info will be lost if msg is a string and not an exception.
                    string msg = msgObject as string;
                    if (msg == null)
                    {
                        // Any entry that is not a string is cast to Exception.
                        Exception ex = (Exception)msgObject;
                        msg = ex.Message;
                        // Example: "Mapping failed --> inner" becomes "Mapping failed ". A marker
                        // at position 0 keeps the whole message.
                        int indIX = msg.IndexOf("-->");
                        if (indIX > 0)
                            msg = msg.Substring(0, indIX);
                        project = GetPropertyDynamic(ex, "Project") as string;
                        fileName = GetPropertyDynamic(ex, "FileName") as string;
                        line = GetPropertyDynamicInt(ex, "Line");
                        col = GetPropertyDynamicInt(ex, "Column");
                        help = GetPropertyDynamic(ex, "HelpKeyword") as string;

                        // A bool IsWarning property on the exception overrides the error argument
                        // for that entry.
                        object bWarning = GetPropertyDynamic(ex, "IsWarning");
                        if (bWarning != null && bWarning is bool)
                        {
                            if ((bool)bWarning)
                                tpriority = EnvDTE.vsTaskPriority.vsTaskPriorityMedium;
                            else
                                tpriority = EnvDTE.vsTaskPriority.vsTaskPriorityHigh;
                        }
                    }
                    // An empty message is neither counted nor written.
                    if (!string.IsNullOrEmpty(msg))
                    {
                        if (tpriority == EnvDTE.vsTaskPriority.vsTaskPriorityHigh)
                        {
                            iErrorCount++;
                        }

                        if (outputWindowBuild != null)
                        {
                            WriteItemToErrorList(msg, tpriority, fileName, line, col, help, project);
                        }
                    }
                }
                // The error list is activated once after the loop whenever the list was non-empty,
                // even if every entry was skipped.
                if (errorListWindow != null)
                    errorListWindow.Activate();
            }
            return iErrorCount;
        }

        /// <summary>
        /// Handles only items with this add-in's subcategory and a file name. It opens the file in
        /// text view, moves to the item's line at column 1 and selects that line. Setting
        /// navigateHandled to true reports the item as handled; other items are left alone.
        /// </summary>
        void TaskNavigated(EnvDTE.TaskItem taskItem, ref bool navigateHandled)
        {
            if (taskItem.SubCategory != null && subCategory.Equals(taskItem.SubCategory) && taskItem.FileName != "")
            {
                EnvDTE.Window w = applicationObject.ItemOperations.OpenFile(taskItem.FileName, EnvDTE.Constants.vsViewKindTextView);
                EnvDTE.TextWindow txtWindow = (EnvDTE.TextWindow)w.Object;
                EnvDTE.TextPane activePane = txtWindow.ActivePane;
                activePane.Selection.MoveTo(taskItem.Line, 1, false);
                activePane.Selection.SelectLine();
                navigateHandled = true;
            }
        }


        /// <summary>
        /// Prefixes the fixed product name unless the text already starts with it. The text is then
        /// used as both the item text and its description.
        /// </summary>
        private void WriteItemToErrorList(string errorText, EnvDTE.vsTaskPriority priority, string fileName, int lineNumber, int column, string help, string project)
        {
            if (outputWindowBuild != null)
            {
                if(!errorText.StartsWith("Telerik Data Access"))
                errorText = string.Format("{0}: {1}", "Telerik Data Access", errorText);
                outputWindowBuild.OutputTaskItemString(errorText, priority, "BuildCompile", EnvDTE.vsTaskIcon.vsTaskIconCompile,
                    fileName, lineNumber, errorText, true, column, help, project);
            }
            else
            {
                Console.WriteLine(errorText);
            }
        }

    #region Automation Methods - WORKAROUNDS!!!!

            /// <summary>
             /// Activates the given category in the task list window
             /// </summary>
         private void ActivateCategoryInTaskListWindow(string categoryName)
        {
             object pvaIn = null;
             
             // The category name is passed in the input-argument position of Commands.Raise, and
             // the other variable fills the output position.
             object pvaOut = categoryName;

             applicationObject.Commands.Raise("{1496A755-94DE-11D0-8C3F-00C04FC2AAE2}"/*EnvDTE.Constants.vsStandardCommandSet97*/, 2200 /*EnvDTE.vsStandardCommands.vsStandardCommandsTaskListView*/, ref pvaOut, ref pvaIn);
        }

        
        #endregion Automation Methods - WORKAROUNDS - END
    }
}
