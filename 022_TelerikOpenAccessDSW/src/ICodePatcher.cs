namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Changes the text of a code file, e.g. adds the service registration to Global.asax.
    /// </summary>
    public interface ICodePatcher
    {
        string Patch(string fileContent);
    }
}
