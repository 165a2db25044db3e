// The IDE metadata layer's value interface (Telerik.OpenAccess.Sdk.IDEMetaData), written from its
// callers. It lives in this part because its members name the workbench's own classes.
namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// An editable metadata value: its text, default text and pick list.
    /// </summary>
    public interface IMdValue
    {
        string getText();
        void setText(string text);
        string getDefText();
        System.Collections.IList getPickList();
        bool isOnlyFromPickList();
        bool isReadOnly();
        bool saveValue();
        void setSaveValue(bool saveValue);
    }
}

namespace Telerik.OpenAccess.Sdk.IDEMetaData.impl
{
}
