/*
 * A property-grid editor that opens Visual Studio's data connection dialog and turns the chosen
 * connection into the wizard's connection-string settings. EditValue acts only when the edited
 * object is a PropertyTable whose useConnectionString entry is true and whose Tag holds
 * Parameters; otherwise the value is returned untouched. The dialog lists only sources whose
 * provider's invariant name appears in the supported provider names. After a connection is chosen,
 * its connection string is decrypted and the provider's invariant name is looked up. Both go into
 * Parameters, whose AppConfigConnectionString then becomes the edited value. Failures are shown in
 * an error dialog and the previous value is kept.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.VisualStudio.Data.Services;
using System.Data.SqlClient;
using EnvDTE;
using System.Xml;
using Microsoft.VisualStudio.TextManager.Interop;
using Telerik.OpenAccess.Sdk.Design.Core;
using System.Globalization;
using Diagnostics = System.Diagnostics;
using System.Resources;
using Microsoft.VSDesigner.VSDesignerPackage;
using Microsoft.Win32;

using System.Reflection;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Microsoft.VisualStudio.Data.Core;
using Microsoft.VisualStudio;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.Expert
{
    internal class ConnectionStringEditor : UITypeEditor
    {

        /// <summary>
        /// Filled in EditValue from the Parameters' service provider and read by
        /// GetProviderInvariantName, so provider lookups only work after EditValue has run.
        /// </summary>
        private IVsDataProviderManager dataProviderManager;

        public ConnectionStringEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the grid show an ellipsis button that calls EditValue; without a
            // context the base style is returned.
            if (context != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService srvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            PropertyTable propTable = (PropertyTable)context.Instance;

            // The editor does nothing unless the table's useConnectionString flag is true.
            if (propTable == null || !(bool)propTable["useConnectionString"])
            {
                return value;
            }

            Parameters parameters = propTable.Tag as Parameters;

            if (parameters == null)
            {
                return value;
            }
            IServiceProvider serviceProvider = parameters.ServiceProvider;

            if (serviceProvider != null)
            {
                dataProviderManager = serviceProvider.GetService(typeof(IVsDataProviderManager)) as IVsDataProviderManager;
            }

            if (srvc != null)
            {
                try
                {

                    // Data services come from the Parameters' service provider; the provider
                    // passed to EditValue only supplies the editor service and the error display.
                    IVsDataConnectionDialogFactory vsDataConnectionDialogFactory = serviceProvider.GetService(typeof(IVsDataConnectionDialogFactory)) as IVsDataConnectionDialogFactory;
                    if (vsDataConnectionDialogFactory == null)
                    {
                        ShowErrorDialog(provider, "Unable to find Data Connection Dialog Factory Service.");
                    }
                    else
                    {
                        // Create Data Connection Dialog
                        IVsDataConnectionDialog Dialog = vsDataConnectionDialogFactory.CreateConnectionDialog();
                        if (Dialog == null)
                        {
                            ShowErrorDialog(provider, "Unable to find Data Connection Dialog.");
                        }
                        else
                        {
                            // The method-group name resolves to whichever overload matches the
                            // filter delegate; both reduce to the supported-provider check.
                            Dialog.AddSources(IsOpenAccessSupportedProvider);

                            Dialog.LoadSourceSelection(); // Load the default source selection.

                            // With a null connection nothing is saved or stored, and the previous
                            // value is returned.
                            IVsDataConnection vsDataConnection = Dialog.ShowDialog(true);

                            // Source and provider choices are remembered only when the dialog's
                            // save option is set and a connection came back.
                            if (Dialog.SaveSelection && vsDataConnection != null)
                            {
                                // Save last used source and provider selection
                                Dialog.SaveProviderSelections();
                                Dialog.SaveSourceSelection();
                            }

                            if (vsDataConnection != null)
                            {
                                try
                                {
                                    String connectionString = ConnectionSettingsPage.DecryptConnectionString(vsDataConnection);
                                    String designTimeConnectionString = connectionString;
                                    // The design-time and runtime strings are the same text; only
                                    // the provider guid's invariant name is passed as the
                                    // design-time provider.
                                    String designTimeProviderInvariantName = GetProviderInvariantName(vsDataConnection.Provider);
                                    parameters.RuntimeProviderGuid = vsDataConnection.Provider; 
                                    // Points the static ConnectionManager.ServiceProvider, shared
                                    // by all its users, at this wizard's service provider.
                                    ConnectionManager.ServiceProvider = parameters.ServiceProvider;
                                    
                                    parameters.SetInvariantNamesAndConnectionStrings(
                                        parameters.Project,
                                         designTimeProviderInvariantName,
                                        designTimeConnectionString,
                                        connectionString,
                                        true);

                                    // The result is the string Parameters derived, not the raw
                                    // text returned by the dialog.
                                    value = parameters.AppConfigConnectionString;
                                }
                                catch (XmlException e)
                                {
                                    // An XmlException during storing is reported as an invalid
                                    // connection, and the old value is kept.
                                    ShowErrorDialog(provider, String.Format(CultureInfo.CurrentCulture, "Data Connection is invalid. {0}", e.Message));
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any other failure, such as an exception from the dialog, is reported and the
                    // previous value is returned.
                    ShowErrorDialog(provider, exc.Message);
                }
            }

            return value;
        }

        /// <summary>
        /// Show error dialog.
        /// </summary>
        /// <param name="serviceProvider">Service Provider</param>
        /// <param name="message">Error message</param>
        public void ShowErrorDialog(IServiceProvider serviceProvider,string message)
        {
            ConnectionSettingsPage.ShowError(serviceProvider,message);
        }

        /// <summary>
        /// Checks if provider is supported by OpenAccess.
        /// </summary>
        /// <param name="provider">Provider guid. </param>
        /// <returns>True if supported provider; otherwise false.</returns>
        private bool IsOpenAccessSupportedProvider(Guid provider)
        {
            String invariantProviderName = GetProviderInvariantName(provider);
            // Exact, case-sensitive comparison against each supported name; no match returns
            // false.
            foreach (String supportedProviderName in Config.ConfigManager.SupportedProviderNames)
            {
                if (invariantProviderName == supportedProviderName)
                    return true;
            }
            return false;
        }

        private bool IsOpenAccessSupportedProvider(Guid source, Guid provider)
        {
            bool isProvider = IsOpenAccessSupportedProvider(provider);
            return isProvider;
        }

        private String GetProviderInvariantName(Guid provider)
        {
            IVsDataProvider dataProvider = null;
            dataProviderManager.Providers.TryGetValue(provider, out dataProvider);
            // Reads the InvariantName property of the provider registered under the guid in Visual
            // Studio's provider registry.
            return (String)(dataProvider.GetProperty("InvariantName"));
        }

        public int GetBackendIndexFromKind(String backend, Parameters parameters)
        {

            // Linear search: with kinds {"mssql","mysql"}, "mysql" gives 1; no match gives -1.
            for (int i = 0; i < parameters.BackendKinds.Length; i++)
            {
                if (backend == parameters.BackendKinds[i])
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
