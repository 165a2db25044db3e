namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The window of the wizards: the dialog window that shows the wizard's pages.
    /// </summary>
    public class WizardView : DialogView
    {
    }
}
