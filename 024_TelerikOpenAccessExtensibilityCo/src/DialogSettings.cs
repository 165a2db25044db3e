/*
 * Settings for showing a dialog: title, text, buttons, icon and an untyped parent. When unset,
 * Options is YesNoCancel and Icon is Asterisk, their zero values.
 */
namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class DialogSettings
    {
        public string Title
        {
            get;
            set;
        }

        public string TextContent
        {
            get;
            set;
        }

        public DialogOptions Options
        {
            get;
            set;
        }

        public DialogIcon Icon
        {
            get;
            set;
        }

        public object Parent
        {
            get;
            set;
        }
    }
}
