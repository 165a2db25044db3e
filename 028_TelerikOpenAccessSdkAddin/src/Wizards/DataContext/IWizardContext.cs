namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    /// <summary>
    /// The values a data context wizard collects across its pages.
    /// </summary>
    internal interface IWizardContext
    {
    }
}
