/*
 * Installs a WH_GETMESSAGE hook through WindowsHookBase and raises RefreshWindow when a message
 * with one specific id passes. The constructor subscribes the handler to the base class's
 * HookInvoked event. Exceptions thrown by subscribers are written to the add-in's output window
 * when it exists and are otherwise dropped.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Addin.Utility
{
    /// <summary>
    /// This class intercepts messages from class view before they are processed
    /// when moving, adding, deleting files in the project
    /// </summary>
    internal class ClassViewHooks : WindowsHookBase
    {
        internal delegate void HookDelegate();
        internal event HookDelegate RefreshWindow;

        public ClassViewHooks()
            : base(HookType.WH_GETMESSAGE)
        {
            HookInvoked += new HookEventHandler(MessageHookInvoked);
        }

        private void MessageHookInvoked(Object sender, HookEventArgs e)
        {
            GetMessage_Message lParam = e.lParam;

            uint m = lParam.message;

            // Every other message id returns at once, so subscribers are raised only for this one.
            if (m != 0x1081)
            {
                return;
            }
            
            if (RefreshWindow != null)
            {
                try
                {
                    RefreshWindow();
                }
                catch (Exception ex)
                {
                    if (VSAddin.OpenAccessAddin80.Output != null)
                        VSAddin.OpenAccessAddin80.Output.WriteOutputWindow(ex.ToString());
                }
            }
        }

    }
}
