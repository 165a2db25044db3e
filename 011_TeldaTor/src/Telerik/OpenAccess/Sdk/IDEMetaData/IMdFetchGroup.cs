// The IDE metadata layer's fetch group interfaces (Telerik.OpenAccess.Sdk.IDEMetaData), written from their callers.
using System.Collections;

namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// A named fetch group of a class and its fields.
    /// </summary>
    public interface IMdFetchGroup
    {
        string getName();
        void setName(string name);
        IList getFieldList();
        IMdFetchGroupField _getField(string name, bool isHasKey);
        void _addFetchGroupField(IMdField field, string gridNameForMap);
        void _removeFetchGroupField(IMdField field, string gridNameForMap);
        void setSaveElement(bool saveElement);
    }

    /// <summary>
    /// A field of a fetch group with its next fetch groups, depths and paths.
    /// </summary>
    public interface IMdFetchGroupField
    {
        string getName();
        bool isKeySet();
        bool isValueSet();
        void setNextKeyFetchDepth(string v);
        IMdValue _getPath();
        void _setPath(IMdValue v, bool isMapField);
        IMdValue _getKeyPath();
        void _setKeyPath(IMdValue v);
        IMdValue _getNextFetchGroup();
        void _setNextFetchGroup(IMdValue v);
        IMdValue _getNextKeyFetchGroup();
        void _setNextKeyFetchGroup(IMdValue v);
        IMdValue _getNextFetchDepth();
        void _setNextFetchDepth(IMdValue v);
        IMdValue _getNextKeyFetchDepth();
        void _setNextKeyFetchDepth(IMdValue v);
    }
}
