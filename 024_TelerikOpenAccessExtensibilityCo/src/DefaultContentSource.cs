namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Where default content comes from.
    /// </summary>
    public enum DefaultContentSource
    {
        BytesContent,
        StringContent,
        Model
    }
}
