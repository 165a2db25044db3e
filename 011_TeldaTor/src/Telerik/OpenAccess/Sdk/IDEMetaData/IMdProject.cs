// The IDE metadata layer's project interface (Telerik.OpenAccess.Sdk.IDEMetaData), written from its callers.
using System.Collections;
using TeldaTor.DataObjects.tools.workbench.model;

namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// A project's metadata: its classes, type mappings, compiled metadata and saved form.
    /// </summary>
    public interface IMdProject
    {
        void load(IMappingData[] _mappingData, Telerik.OpenAccess.SPI.PropertySet _configProps);
        System.Xml.XmlElement save(System.Xml.XmlDocument xmlDoc, string namespaceName);
        void saveProps(System.Xml.XmlNode backendConfigNode);
        IList getAllClasses();
        bool addClassOrInterface(string name);
        bool removeClassOrInterface(string name);
        void reloadProjectClasses();
        bool compileMetaData(bool quiet, bool force);
        IList getCompileMetaDataErrors(bool includeReferences);
        IList getCompileMetaDataWarnings();
        IList getMDErrors();
        object getModelMetaData();
        IList getTypeMappings();
        IList getJavaTypeMappings();
    }
}
