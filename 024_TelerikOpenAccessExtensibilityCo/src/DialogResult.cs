namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Button the user chose when closing a dialog.
    /// </summary>
    public enum DialogResult
    {
        Yes,
        No,
        Ok,
        Cancel,
        None
    }
}
