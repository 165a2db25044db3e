/*
 * Defines the context handed to a command: the scope it runs in, selection paths and text, a
 * service container and a free-form parameter dictionary. It also provides CommandStatus for a
 * command's caption and state.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Specifies the different scopes in which the command can be visible or invisible. <seealso cref="ContextLevels"/>.
    /// </summary>
    [Flags]
    public enum ContextLevels
    {
        /// <summary>
        /// Scopes are bit flags that combine with |; for example, Project | Folder is 10. Test with
        /// (level &amp; Folder) != 0, because HasFlag(None) is true for any value.
        /// </summary>
        None = 0,
        Solution = 1,
        Project = 2,
        SolutionFolder = 4,
        Folder = 8,
        SelectedItem = 16,
        References = 32,
        WebReferences = 64,
        AssemblyInfo = 128,
        Item = 256,
        MenuBar = 512,
        CodeWindow = 1024,
        OtherItem = 536870912
    }

    /// <summary>
    /// A struct, so it is copied on assignment; changing a copy leaves the original alone.
    /// </summary>
    public struct CommandStatus
    {
        public string Caption;
        public bool Enabled;
        public bool Visible;
    }

    public interface ICommandParameters
    {
        ContextLevels ContextLevel
        {
            get;
        }

        string CommandID
        {
            get;
        }

        string SelectedItemPath
        {
            get;
        }

        string SolutionFolderPath
        {
            get;
        }

        string SelectedItemFullPath
        {
            get;
        }

        string SelectedItemName
        {
            get;
        }

        string TextSelection
        {
            get;
        }

        IServiceContainer ServiceContainer
        {
            get;
        }

        object SelectedItemObj
        {
            get;
        }

        Dictionary<string,object> Parameters
        {
            get;
        }
    }
}
