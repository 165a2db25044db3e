/*
 * Checks that the ShowOldMenu setting saved in a solution's ExtensibilityGlobals section swaps the
 * add-in's command set when that solution opens. The command names are sampled once right after
 * NewStart connects the add-in, and again after Open and Dispose. The new-set command
 * Add_Domain_M_odel must be present at first and gone later, and the old-set
 * Enable_Project_to_use_ORM must be present later.
 */
using System;
using System.IO;
using System.Linq;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class MenuChoiceTests
    {
        [Fact]
        public void TheOldMenuSetSavedInASolutionReplacesTheNewOneWhenTheSolutionOpens()
        {
            string folder = Path.Combine(Path.GetTempPath(), "classic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Classic"));
            string solution = Path.Combine(folder, "Classic.sln");
            File.WriteAllText(solution,
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Classic\", \"Classic\\Classic.csproj\", \"{7C2D5E3F-4A8B-4F66-8B22-3D8E6F9A0B12}\"\nEndProject\n" +
                "Global\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\nEndGlobal\n");
            File.WriteAllText(Path.Combine(folder, "Classic", "Classic.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>Classic</AssemblyName><TargetFrameworkVersion>v4.0</TargetFrameworkVersion></PropertyGroup></Project>");
            NewStart start = new NewStart();
            Dte dte = start.Dte;
            string prefix = typeof(OpenAccessAddin80).FullName + ".";
            // This is read before Open, because opening the solution replaces the command set.
            bool newSetAtConnection = dte.CommandsObject.Names.Contains(prefix + "Add_Domain_M_odel");

            dte.SolutionObject.Open(solution);
            // dte is kept past Dispose, so the names asserted are the ones left registered.
            start.Dispose();

            Assert.True(newSetAtConnection);
            Assert.Contains(prefix + "Enable_Project_to_use_ORM", dte.CommandsObject.Names);
            Assert.DoesNotContain(prefix + "Add_Domain_M_odel", dte.CommandsObject.Names);
        }
    }
}
