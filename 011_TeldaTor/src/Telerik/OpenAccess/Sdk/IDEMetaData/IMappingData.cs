// The mapping data a project's metadata is loaded from (Telerik.OpenAccess.Sdk.IDEMetaData), written from its callers.
namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// The mapping sections of one project file and the code model of its project, as a
    /// metadata project is loaded from them.
    /// </summary>
    public interface IMappingData
    {
        System.Xml.XmlElement[] getMappings();

        EnvDTE.CodeModel getCodeModel();
    }
}
