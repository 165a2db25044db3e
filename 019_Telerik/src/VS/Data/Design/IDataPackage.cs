namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The designer package as the template wizards see it: the way to its service locator.
    /// </summary>
    public interface IDataPackage
    {
        Telerik.Data.Dsl.IDslServiceLocator DslPackageServiceLocator { get; }
    }
}
