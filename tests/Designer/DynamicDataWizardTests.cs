/*
 * Drives the Dynamic Data wizard end to end against a copy of the sample solution with a web
 * project added. On disk and in the solution, the test adds that project and its files, names the
 * model's App.config connection, and points a registry install-directory value at the product
 * folder. It then installs the DTE as the service provider. The wizard's view model is created
 * without its constructor, and its view, member map and registrations are set by reflection. When
 * the dialog shows, the window's action walks the metadata-source and entity pages, finishes the
 * wizard and waits for the window to hide. The checks cover the generated pages for Products, the
 * context registered in Global.asax.cs and the connection copied into Web.config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class DynamicDataWizardTests
    {
        [Fact]
        public void FinishWritesTheChosenEntitiesPagesIntoTheWebProjectsEmptyCustomPagesFolderAndCopiesTheReferencedModelsConnection()
        {
            // A web project with Dynamic Data's empty CustomPages folder, the solution's first (selected) project, referencing the model's project, whose App.config holds the model's connection.
            string folder = Samples.CopyOfShop();
            string web = Path.Combine(folder, "Web");
            // The CustomPages folder exists on disk and is listed as a Folder item in the project
            // file; the wizard writes each entity's pages into a subfolder of it.
            Directory.CreateDirectory(Path.Combine(web, "DynamicData", "CustomPages"));
            File.WriteAllText(Path.Combine(web, "Web.csproj"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><ProjectTypeGuids>{349C5851-65DF-11DA-9384-00065B846F21};{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}</ProjectTypeGuids><RootNamespace>Web</RootNamespace></PropertyGroup>" +
                "<ItemGroup><Compile Include=\"Global.asax.cs\" /><Content Include=\"Web.config\" /><Folder Include=\"DynamicData\\CustomPages\\\" /><ProjectReference Include=\"..\\Shop\\Shop.csproj\" /></ItemGroup></Project>");
            File.WriteAllText(Path.Combine(web, "Web.config"), "<configuration />");
            string model = Path.Combine(folder, "Shop", "Shop.rlinq");
            // Inserting AppConfigConnectionPropertyName into ModelSettings gives the model the
            // connection name ShopConnection, which must later appear in Web.config.
            File.WriteAllText(model, File.ReadAllText(model).Replace("<ModelSettings xmlns=\"\">", "<ModelSettings xmlns=\"\"><AppConfigConnectionPropertyName>ShopConnection</AppConfigConnectionPropertyName>"));
            // Global.asax.cs starts with only the commented-out registration line; after
            // finishing, it must mention the model's context type.
            File.WriteAllText(Path.Combine(web, "Global.asax.cs"), "// DefaultModel.RegisterContext(typeof(YourDataContextType), new ContextConfiguration() { ScaffoldAllTables = false });\n");
            string solution = Path.Combine(folder, "Shop.sln");
            // The web project's entry goes before the first existing Project( line, so it becomes
            // the solution's first project, the one put into the session below.
            File.WriteAllText(solution, File.ReadAllText(solution).Replace("Project(", "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Web\", \"Web\\Web.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A02}\"\nEndProject\nProject("));
            // The value is set to the product folder, found relative to the test's working
            // directory.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", Path.GetFullPath("../../../../product"));
            Dte dte = new Dte(folder);
            // The previous provider is kept so the finally block can restore it for other tests.
            IServiceProvider before = ServiceLocator.ServiceProvider;
            ServiceLocator.ServiceProvider = (IServiceProvider)dte.Proxy;
            // The wizard as Visual Studio shows it, its window and pages (WPF views) answered here.
            DynamicDataWizardViewModel wizard = (DynamicDataWizardViewModel)FormatterServices.GetUninitializedObject(typeof(DynamicDataWizardViewModel));
            AnsweredView window = new AnsweredView();
            // Used to wait for the window to be hidden after finishing; disposed in finally.
            WindowThread thread = new WindowThread();
            typeof(ViewModelBase<IContainerView>).GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, StandIn.Of<IContainerView>(window));
            typeof(DynamicDataWizardViewModel).GetField("selectedMembers", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, new Dictionary<MetaPersistentType, IList<FieldSettings>>());
            wizard.RegisteredViewModels = new List<IViewModelRegistration>();
            // Session is non-public; the pages read and write the wizard's shared state through
            // it, starting from the chosen project.
            IStoreDataContainer session = (IStoreDataContainer)typeof(DynamicDataWizardViewModel).GetProperty("Session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
            session.SetData("Project", dte.SolutionObject.ProjectList.First());
            // Runs once ShowDialog opens the window, in place of a user clicking through the
            // pages.
            window.UserAction = () =>
            {
                // The default metadata source (the projects' .rlinq files), its first model, all of its entities.
                SelectMetadataSourceViewModel sources = new SelectMetadataSourceViewModel(StandIn.Of<ISelectMetadataSourceView>(new PageView()));
                // Initialize followed by Deactivate leaves the page's default choice, the first
                // model found, in the session for the entity page that follows.
                sources.Initialize(session);
                sources.Deactivate(session);
                AddDomainServiceViewModel entities = new AddDomainServiceViewModel(StandIn.Of<IAddDomainServiceView>(new PageView()));
                entities.Initialize(session);
                entities.Activate(session);
                // Passing true selects every entity of the chosen model.
                entities.SelectDeselectAllIncludesCommand.Execute(true);
                entities.Deactivate(session);
                wizard.Finish();
                // The wizard hides its window when its background work is done.
                thread.RunUntil(() => window.Hidden);
            };
            try
            {
                // Returns only after the window's action has finished, since that action waits for
                // the wizard to hide the window.
                wizard.View.ShowDialog();
            }
            finally
            {
                ServiceLocator.ServiceProvider = before;
                thread.Dispose();
            }

            Assert.True(wizard.DialogResult);
            // Ordinal ordering keeps the expected list independent of culture; the Product
            // entity's pages are written to a folder named Products.
            Assert.Equal(new[] { "Details.aspx", "Details.aspx.cs", "List.aspx", "List.aspx.cs" }, Directory.GetFiles(Path.Combine(web, "DynamicData", "CustomPages", "Products")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Contains("new ShopModelNS.ShopModel()", File.ReadAllText(Path.Combine(web, "Global.asax.cs")));
            Assert.Contains("name=\"ShopConnection\"", File.ReadAllText(Path.Combine(web, "Web.config")));
        }
    }
}
