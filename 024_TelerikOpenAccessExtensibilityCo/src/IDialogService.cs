namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract that allows showing dialogs.
    /// </summary>
    public interface IDialogService
    {
        //Methods
        /// <summary>
        /// Shows a dialog based on the specified dialog settings.
        /// </summary>
        /// <param name="dialogSettings">The settings for the dialog.</param>
        /// <returns>The result of the dialog.</returns>
        DialogResult ShowDialog(DialogSettings dialogSettings);
    }
}
