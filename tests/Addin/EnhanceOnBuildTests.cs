/*
 * Builds a one-project solution on disk with enhancing switched on, builds it through the Dte of a
 * NewStart, then loads the built assembly and checks that it carries EnhancedExAttribute. The
 * files go into a new temporary folder, so separate runs never share output. The project
 * references the assembly that defines PersistentAttribute by its real location, so the Product
 * source with its Persistent attribute compiles. NewStart is disposed in finally before the output
 * is read, so it is released even when the build throws.
 */
using System;
using System.IO;
using System.Reflection;
using Telerik.OpenAccess;
using Telerik.OpenAccess.RT;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class EnhanceOnBuildTests
    {
        [Fact]
        public void TheBuildOfAnEnhancingProjectLeavesItsOutputMarkedAsEnhanced()
        {
            // A GUID in "N" form (32 hex digits, no dashes) makes the folder unique for each run.
            string folder = Path.Combine(Path.GetTempPath(), "enhance-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop"));
            File.WriteAllText(Path.Combine(folder, "Shop.sln"), "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Shop\", \"Shop\\Shop.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n");
            // The UserProperties under ProjectExtensions hold the settings the add-in reads: the
            // config file, enhancing on and database update off. Importing the C# targets makes
            // the project buildable, and its OutputPath bin\Debug is where the assertion below
            // looks for Shop.dll.
            File.WriteAllText(Path.Combine(folder, "Shop", "Shop.csproj"),
                "<Project ToolsVersion=\"12.0\" DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><OutputType>Library</OutputType><AssemblyName>Shop</AssemblyName>" +
                "<TargetFrameworkVersion>v4.0</TargetFrameworkVersion><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
                "<ItemGroup><Reference Include=\"System\" /><Reference Include=\"Runtime\"><HintPath>" + typeof(PersistentAttribute).Assembly.Location + "</HintPath></Reference></ItemGroup>" +
                "<ItemGroup><Compile Include=\"Product.cs\" /><None Include=\"App.config\" /></ItemGroup><Import Project=\"$(MSBuildToolsPath)\\Microsoft.CSharp.targets\" />" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_Enhancing=\"True\" OpenAccess_UpdateDatabase=\"False\" /></VisualStudio></ProjectExtensions></Project>");
            File.WriteAllText(Path.Combine(folder, "Shop", "Product.cs"),
                "namespace Shop\n{\n    [Telerik.OpenAccess.Persistent(IdentityField = \"id\")]\n    public class Product\n    {\n        private int id;\n        private string name;\n\n        public string Name { get { return this.name; } }\n    }\n}\n");
            File.WriteAllText(Path.Combine(folder, "Shop", "App.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n</configuration>\n");
            NewStart start = new NewStart();
            try
            {
                Dte dte = start.Dte;
                dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));

                // Shop.dll is read only after Build returns, so the build, enhancing included, has
                // to complete within this call.
                dte.SolutionObject.SolutionBuild.Build(true);
            }
            finally
            {
                start.Dispose();
            }

            // The output the build step copied from the enhanced intermediate assembly.
            Assembly output = Assembly.Load(File.ReadAllBytes(Path.Combine(folder, "Shop", "bin", "Debug", "Shop.dll")));
            // Loading from bytes rather than from the path leaves the file unlocked. Inherit is
            // false because attributes are looked up on the assembly itself.
            Assert.True(output.IsDefined(typeof(EnhancedExAttribute), false));
        }
    }
}
