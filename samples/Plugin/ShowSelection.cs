// A designer plug-in as a user writes one (B23): laid, built, in the install's dsl2010/Extensibility
// folder, its command joins the package's commands of Solution Explorer's project and item menus
// and prints what it was run on.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;

[Export(typeof(IOpenAccessAddin))]
public class ShowSelection : IOpenAccessAddin
{
    public void Initialize(IServiceContainer serviceContainer)
    {
    }

    public IList<ICommandGroup> GetCommands(ContextLevels level)
    {
        CommandGroup group = new CommandGroup() { Name = "Show" };
        ExtensibilityCommand command = new ExtensibilityCommand("Show.Selection", "Show selection", "Shows the selected item", 0);
        command.QueryStatus = parameters => new CommandStatus() { Caption = "Show selection of " + parameters.SelectedItemName, Enabled = true, Visible = true };
        command.Execute = parameters => Console.WriteLine("plug-in: " + parameters.SelectedItemName + " in " + parameters.SelectedItemPath + ", solution in " + parameters.SolutionFolderPath);
        group.Commands.Add(command);
        return new List<ICommandGroup>() { group };
    }
}
