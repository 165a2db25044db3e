using System;
using Microsoft.VisualStudio.CommandBars;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu
{
    public partial class MenuOperations
    {
        /// <summary>
        /// The host's top-level menu or tool bar of that name, or null when the host has none.
        /// </summary>
        CommandBar FindCommandBar(string name)
        {
            try
            {
                return ((CommandBars)dte.CommandBars)[name];
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
