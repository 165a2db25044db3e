/*
 * Registers and removes Visual Studio menu items for a set of MenuDefinitions, and routes command
 * execution and status queries back to the matching MenuEntry handlers. RegisterMenus first
 * deletes earlier controls and every command whose name starts with the add-in's prefix. It then
 * places each definition at the first of its positions whose menu path exists. Entries with
 * children become popups filled recursively, and leaves become named commands added as buttons.
 * ExecuteCommand and QueryStatus strip the prefix and look the entry up by its sanitized name.
 */
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using System;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu
{
    public partial class MenuOperations
    {

        List<MenuDefinition> menuDefinitions = new List<MenuDefinition>();

        DTE2 dte;
        AddIn addinInstance;
        /// <summary>
        /// Full type name of the add-in's Object plus a dot; names starting with it are treated as
        /// this add-in's commands and command bars.
        /// </summary>
        string commandPrefix;

        public MenuOperations(AddIn addIn)
        {
            addinInstance = addIn;
            commandPrefix = addinInstance.Object.GetType().FullName + ".";
            dte = (DTE2)addinInstance.DTE;
        }

        public void Add(MenuDefinition definition)
        {
            menuDefinitions.Add(definition);
        }

        public void RegisterMenus()
        {
            DeleteMenus();
            foreach (var item in menuDefinitions)
            {
                RegisterMenu(item);
            }
        }

        public void DeleteMenus()
        {
            foreach (var item in menuDefinitions)
            {
                DeleteMenu(item);
            }

            Commands2 commands = (Commands2)dte.Commands;
            // Matching commands are gathered before any is deleted, so the Commands collection is
            // not changed while it is being enumerated.
            List<Command> toDelete = new List<Command>();
            foreach (Command cmd in commands)
            {
                if (GetCommandName(cmd).StartsWith(commandPrefix))
                    toDelete.Add(cmd);

            }
            foreach (Command item in toDelete)
            {
                DeleteCommand(item);
            }
            // The cache is emptied along with the commands, otherwise RegisterMenuCommand would
            // reuse deleted Command objects.
            commandCache.Clear();
        }


        public bool ExecuteCommand(string cmd)
        {
            bool handled = false;
            if (cmd.StartsWith(commandPrefix))
            {
                cmd = cmd.Substring(commandPrefix.Length);
            }
            // Returns false when no entry has this name or the entry has no ExecHandler; otherwise
            // the handler's result decides whether the command counts as handled.
            MenuEntry entry = FindEntry(cmd);
            if (entry != null && entry.ExecHandler != null)
            {
                handled = entry.ExecHandler(entry);
            }
            return handled;
        }

        public vsCommandStatus QueryStatus(string cmd)
        {
            if (cmd.StartsWith(commandPrefix))
            {
                cmd = cmd.Substring(commandPrefix.Length);
            }
            MenuEntry entry = FindEntry(cmd);
            if (entry != null && entry.QueryHandler != null)
            {
                return entry.QueryHandler(entry);
            }
            // Entries without a QueryHandler, and names matching no entry, are reported as
            // supported and enabled.
            return vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
        }

        #region Private

        void RegisterMenu(MenuDefinition definition)
        {
            CommandBar commandBar = null;
            int position;
            // Positions are tried in order and only the first whose path resolves is used, so an
            // entry is added to at most one menu; if none resolves it is not added at all.
            foreach (var pos in definition.Positions)
            {
                commandBar = FindMenu(pos.path);
                if (commandBar != null)
                {
                    position = 0;
                    if (pos.pos == null)
                    {
                        position = GetPosBefore(commandBar, pos.before);
                    }
                    else if (pos.pos >= 0)
                    {
                        position = (int)pos.pos;
                    }
                    else //negative
                    {
                        // A negative index counts back from the end: with 10 controls, -1 gives 10
                        // and -2 gives 9.
                        position = commandBar.Controls.Count + (int)pos.pos + 1;
                    }
                    RegisterMenu(commandBar, position, definition.Entry);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the first control whose name equals before. If none
        /// matches it returns the number of controls, which is 0 for an empty menu; e.g. controls
        /// A, B, C with before "B" give 2.
        /// </summary>
        private int GetPosBefore(CommandBar parentMenu, string before)
        {
            int pos = 0;
            foreach (var control in parentMenu.Controls)
            {
                pos++;
                if (GetCommandBarControlName((CommandBarControl)control) == before)
                    break;
            }
            return pos;
        }

        /// <summary>
        /// Failures while deleting are ignored, so one item that cannot be removed does not stop
        /// the rest of the cleanup.
        /// </summary>
        private void DeleteCommand(Command c)
        {
            try
            {
                c.Delete();
            }
            catch (Exception)
            {

            }
        }

        private void DeleteControl(CommandBarControl c)
        {
            try
            {
                c.Delete();
            }
            catch (Exception)
            {

            }
        }

        private string GetCommandName(Command c)
        {
            string name = "";
            try
            {
                name = c.Name;
            }
            catch (Exception)
            {

            }
            return name;
        }

        private string GetCommandBarName(CommandBar cb)
        {
            string name = "";
            try
            {
                name = cb.Name;
            }
            catch (Exception)
            {

            }
            return name;
        }

        /// <summary>
        /// Command bars and popups are named by their command bar's name and any other control by
        /// its caption; any exception gives "".
        /// </summary>
        private string GetCommandBarControlName(CommandBarControl control)
        {
            string name = "";
            try
            {
                CommandBar bar = control as CommandBar;
                CommandBarPopup pop = control as CommandBarPopup;
                if (bar != null)
                {
                    name = GetCommandBarName(bar);
                    return name;
                }
                else if (pop != null)
                {
                    name = GetCommandBarName(pop.CommandBar);
                    return name;
                }
                else
                {
                    return control.Caption;
                }
            }
            catch (Exception)
            {

            }
            return name;
        }

        /// <summary>
        /// Under every resolvable position, collects controls whose caption equals the entry's
        /// caption, or command bars named with the prefix plus the entry name, without duplicates.
        /// They are deleted only after enumeration ends.
        /// </summary>
        void DeleteMenu(MenuDefinition definition)
        {
            List<CommandBarControl> toDelete = new List<CommandBarControl>();
            foreach (var pos in definition.Positions)
            {
                CommandBar parent = FindMenu(pos.path);
                if (parent != null)
                {
                    foreach (CommandBarControl control in parent.Controls)
                    {
                        string name = control.Caption;
                        if (name == definition.Entry.Caption)
                        {
                            if (!toDelete.Contains(control)) toDelete.Add(control);
                        }
                        else
                        {
                            CommandBar bar = control as CommandBar;
                            if (bar != null)
                            {
                                name = GetCommandBarName(bar);
                                if (name == commandPrefix + definition.Entry.Name)
                                {
                                    if (!toDelete.Contains(control)) toDelete.Add(control);
                                }
                            }
                        }
                    }
                }
            }
            foreach (var c in toDelete)
            {
                DeleteControl(c);
            }
        }

        /// <summary>
        /// Appends the prefixed names of the entry and all its descendants to the given list,
        /// depth-first with each parent before its children.
        /// </summary>
        void GetCommandNames(MenuEntry menuEntry, List<string> commandNames)
        {
            commandNames.Add(commandPrefix + menuEntry.Name);
            if (menuEntry.HasSubmenus)
            {
                foreach (var item in menuEntry.SubMenus)
                {
                    GetCommandNames(item, commandNames);
                }
            }
        }

        void RegisterMenu(CommandBar parent, int position, MenuEntry entry)
        {
            if (entry.HasSubmenus)
            {
                RegisterMenuWithSubmenu(parent, position, entry);
            }
            else
            {
                RegisterMenuCommand(parent, position, entry);
            }
        }

        static object[] ContextGuids = new object[] { };

        /// <summary>
        /// Commands keyed by entry name, so a name registered more than once reuses one command and
        /// only gets another control.
        /// </summary>
        Dictionary<string, Command> commandCache = new Dictionary<string, Command>();

        void RegisterMenuCommand(CommandBar parent, int position, MenuEntry entry)
        {
            Command cmd;
            if (!commandCache.TryGetValue(entry.Name, out cmd))
            {
                Commands2 commands = (Commands2)dte.Commands;
                // The command is named after the sanitized entry name and shown with the caption.
                // It starts supported and enabled and is drawn as a button with picture and text.
                cmd = commands.AddNamedCommand2(
                    addinInstance, entry.Name, entry.Caption, entry.Name, false, null, ref ContextGuids, (int)(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled), (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton
                );
                commandCache.Add(entry.Name, cmd);
            }
            var control = (CommandBarControl)cmd.AddControl(parent, position);

            if (entry.SeparatorAbove)
                control.BeginGroup = true;

            if (entry.Bitmap != null)
            {
                CommandIconHelper.SetIcon((CommandBarButton)control, entry.Bitmap);
            }
            control.Visible = true;
            control.TooltipText = entry.ToolTip;
        }

        CommandBarPopup RegisterMenuWithSubmenu(CommandBar parent, int position, MenuEntry entry)
        {
            Commands2 commands = (Commands2)dte.Commands;
            string name = commandPrefix + entry.Name;

            // AddCommandBar is tried up to 20 times. An exception counts as success if a control
            // captioned with the prefixed name already exists under parent; otherwise the attempt
            // is counted and repeated.
            int i = 0;
            while (i < 20)
            {
                try
                {
                    commands.AddCommandBar(name, entry.Type, parent, position);
                }
                catch (Exception)
                {
                    var subcontrol = TryFindControl(parent.Controls, name);
                    if (subcontrol != null)
                        //the submenu is already registered so everything is ok...
                        break;

                    //Retry a few times, there might happen some timing conflicts
                    i++;
                    continue;
                }
                break;

            }

            // The popup is found by a caption equal to the prefixed name, and only then given the
            // entry's real caption, tooltip and visible and enabled states.
            var pm = TryFindControl(parent.Controls, name);
            if (entry.SeparatorAbove)
                pm.BeginGroup = true;
            pm.Caption = entry.Caption;
            pm.TooltipText = entry.ToolTip;
            pm.Visible = true;
            pm.Enabled = true;
            // Child entries go in list order at positions 1, 2, 3 and so on inside the popup, each
            // recursing into its own children.
            for (int p = 0; p < entry.SubMenus.Count; p++)
            {
                RegisterMenu(pm.CommandBar, p + 1, entry.SubMenus[p]);
            }
            return pm;
        }

        /// <summary>
        /// Matches controls by caption. A matching control that is not a popup makes the cast
        /// throw, which is swallowed, so the search goes on and may end in null.
        /// </summary>
        static CommandBarPopup TryFindControl(CommandBarControls commandBarControls, string name)
        {
            foreach (CommandBarControl control in commandBarControls)
            {
                try
                {
                    if (control.Caption == name)
                        return (CommandBarPopup)control;
                }
                catch (Exception)
                {

                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the first path element as a top-level command bar through FindCommandBar, then
        /// each further element as the caption of a popup inside the previous bar; any missing step
        /// gives null.
        /// </summary>
        CommandBar FindMenu(string[] p)
        {
            var start = FindCommandBar(p[0]);
            if (start != null)
            {
                for (int i = 1; i < p.Length; i++)
                {
                    var ctrl = TryFindControl(start.Controls, p[i]);
                    if (ctrl == null)
                        return null;
                    start = ctrl.CommandBar;
                }
            }
            return start;
        }

        /// <summary>
        /// Searches definitions in the order they were added, each depth-first from its root entry,
        /// and returns the first entry whose Name equals cmdName, or null.
        /// </summary>
        MenuEntry FindEntry(string cmdName)
        {
            MenuEntry entry = null;
            foreach (var item in menuDefinitions)
            {
                entry = FindEntry(item.Entry, cmdName);
                if (entry != null)
                    break;
            }
            return entry;
        }
        MenuEntry FindEntry(MenuEntry entry, string cmdName)
        {
            if (entry.Name == cmdName)
                return entry;
            if (entry.HasSubmenus)
            {
                foreach (var item in entry.SubMenus)
                {
                    var find = FindEntry(item, cmdName);
                    if (find != null)
                        return find;
                }
            }
            return null;
        }

        #endregion
    }


}
