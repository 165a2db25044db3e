using System;
using System.IO;
using System.Linq;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.DSW;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;
using VisualStudioStandIn;
using Xunit;

namespace Tests.DataServices
{
    [Collection("TextTemplatingHost")]
    public class ServiceGenerationTests
    {
        private class TestEngine : Astoria1ServiceGenerationEngine
        {
            public string Templates;

            public override string DswTemplatesRootFolder { get { return this.Templates; } }

            public override string DtoTemplatesRootFolder { get { return this.Templates; } }
        }

        [Fact]
        public void DataServiceEngineWritesItsTemplatesOutputIntoTheProject()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dsw-" + Guid.NewGuid().ToString("N"));
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "samples", "Shop"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string templates = Path.Combine(folder, "templates");
            Directory.CreateDirectory(Path.Combine(templates, "CSharp"));
            foreach (string name in new[] { "Astoria1DataService.svc.tt", "Astoria1DataService.tt", "Astoria1DataServiceKeys.tt", "Astoria1DataManager.tt" })
            {
                File.WriteAllText(Path.Combine(templates, "CSharp", name), "<#@ template hostspecific=\"true\" #>\n// " + name + " <#= TextTemplatingHost.CurrentHost.Arguments[\"ServiceFullName\"].Value #>");
            }
            var model = new MetadataContainer("Shop");
            model.PersistentTypes.Add(new MetaPersistentType { Name = "Product", Namespace = "Shop" });
            var engine = new TestEngine { Templates = templates };
            // the helper the extensibility manager registers (internal to the tooling assembly)
            engine.SetCodeGenerationHelper((ICodeGenerationHelper)Activator.CreateInstance(typeof(ExtensibilityManager).Assembly.GetType("Telerik.OpenAccess.Extensibility.CodeGenerationHelper")));
            Exception failure = null;
            engine.GenerationFailed += (s, e) => failure = e.Error;

            Dte dte = new Dte(folder);
            using (VsSolutionModelService service = new VsSolutionModelService((IServiceProvider)dte.Proxy))
            {
                ISolution solution = service.GetSolution();
                IProject project = solution.GetAllProjects<VsProject>().Single();
                var settings = new ServiceGenerationSettings
                {
                    Solution = solution,
                    SelectedContext = new Context { MetadataContainer = model, ContextInfo = new ContextClassInfo { Name = "ShopModel" } },
                    DataAccessLayerProject = project,
                    WebOutputProject = project,
                    CodeBehindProject = project,
                    ServiceName = "ShopService"
                };
                Assert.True(engine.GenerateService(settings), failure == null ? null : failure.ToString());
                service.SaveSolution(solution);
            }

            string shop = Path.Combine(folder, "Shop");
            Assert.Equal("// Astoria1DataService.svc.tt Shop.ShopService", File.ReadAllText(Path.Combine(shop, "ShopService.svc")).Trim());
            Assert.Equal("// Astoria1DataManager.tt Shop.ShopService", File.ReadAllText(Path.Combine(shop, "DataManager.cs")).Trim());
            string csproj = File.ReadAllText(Path.Combine(shop, "Shop.csproj"));
            Assert.Contains("Include=\"ShopService.svc.cs\"", csproj);
            Assert.Contains("Include=\"DataServiceKeys.cs\"", csproj);
            Assert.Contains("System.Data.Services", csproj);
            Directory.Delete(folder, true);
        }
    }
}
