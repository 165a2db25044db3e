/*
 * Describes one menu item or submenu: its caption and the command name derived from it, tooltip,
 * icon, separator flag, child entries, and the handlers MenuOperations calls to query and execute
 * it.
 */
namespace Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using EnvDTE;

	public class MenuEntry
	{
        public string Caption { get; private set; }
		
		string name;
        public string Name
        {
            get
            {
                return name;
            }

            // Setting Name also sets Caption to the raw text. It then replaces spaces, ampersands,
            // dots, apostrophes and parentheses with underscores and trims spaces and underscores
            // from both ends; e.g. "&Add Class (Ctrl)..." becomes "Add_Class__Ctrl".
            set
            {
                Caption = value;
                name = value.Replace(' ', '_');
                name = name.Replace('&', '_');
                name = name.Replace('.', '_');
                name = name.Replace('\'', '_');
                name = name.Replace('(', '_');
                name = name.Replace(')', '_');
                name = name.Trim(' ', '_');
            }
        }

		public bool SeparatorAbove {get; set;}
		public List<MenuEntry> SubMenus {get; private set;}

		public string ToolTip {get;set;}

        public object Tag { get; set; }

		public Bitmap Bitmap {get;set;}


        internal vsCommandBarType Type
        {
            get
            {
                // Entries without children report Popup and entries with children report Menu;
                // MenuOperations reads this only for entries that have children.
                if (!HasSubmenus)
                    return vsCommandBarType.vsCommandBarTypePopup;
                else
                    return vsCommandBarType.vsCommandBarTypeMenu;
            }
        }

		public MenuEntry()
		{
			SubMenus = new List<MenuEntry>();
		}

        public CommandQueryHandler QueryHandler { get; set; }
        public CommandExecHandler ExecHandler { get; set; }

        internal bool HasSubmenus
        {
            get
            {
                return SubMenus != null && SubMenus.Count > 0;
            }
        }
	}
}
