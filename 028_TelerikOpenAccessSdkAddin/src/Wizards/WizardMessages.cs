namespace Telerik.OpenAccess.Sdk.Addin.Wizards
{
    /// <summary>
    /// Texts with messages to be used in the plugin wizards
    /// </summary>
    internal class WizardMessages
    {
        /// <summary>
        /// The texts are static fields read through the type, so an instance carries nothing and is
        /// never needed to reach them.
        /// </summary>
        public WizardMessages()
        {
        }

        /// <summary>
        /// Project is not enabled
        /// </summary>
        public static string ProjectNotEnabled = "The project is not enabled for usage of Telerik.OpenAccess API. Please enable and/or compile the project first";

        /// <summary>
        /// Text of the first page's message in ContextProviderWizard
        /// </summary>
        public static string GenerateContextProviderImplementation = "This wizard will generate code for a class that implements the IObjectContextProvider interface.";
    }
}
