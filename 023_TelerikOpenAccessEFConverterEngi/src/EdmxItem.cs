namespace Telerik.OpenAccess.EFConverter.Engine
{
    /// <summary>
    /// Base of the items read from the mapping section of an .edmx file; the items that carry a
    /// name in the file (sets, properties, association ends) keep it here.
    /// </summary>
    public abstract class EdmxItem
    {
        public string Name { get; protected set; }
    }
}
