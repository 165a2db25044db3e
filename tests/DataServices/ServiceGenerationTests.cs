/*
 * Runs the data service generation engine against a copied sample solution with a one-class model.
 * It checks the files the engine writes and the project entries it adds, and that cancelling a
 * file replacement stops a second run. GenerateForProduct builds the model, an engine that reads
 * its templates from the product folder, and settings that send every output to the single Shop
 * project. It then calls the test's action while the solution service is still open. The class is
 * in the TextTemplatingHost collection, so it never runs in parallel with the other template
 * tests.
 */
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
        /// <summary>
        /// Overrides only where the engine looks for its templates, and keeps everything else as
        /// the engine does it.
        /// </summary>
        private class TestEngine : Astoria1ServiceGenerationEngine
        {
            /// <summary>
            /// The root of the product folder, under which both template paths are built.
            /// </summary>
            public string Product;

            // the shipped templates, where the install folder holds them
            public override string DswTemplatesRootFolder { get { return Path.Combine(this.Product, "dsl2010", "Extensibility", "DSW", "Templates"); } }

            public override string DtoTemplatesRootFolder { get { return Path.Combine(this.Product, "dsl2010", "CodeGenerationTemplates", "DtoTemplates"); } }
        }

        [Fact]
        public void DataServiceEngineWritesItsTemplatesOutputIntoTheProject()
        {
            string folder = Samples.CopyOfShop();
            GenerateForProduct(folder, (engine, settings, service) =>
            {
                Exception failure = null;
                // The handler keeps the error so that a failed run shows it as the assertion
                // message instead of a bare false.
                engine.GenerationFailed += (s, e) => failure = e.Error;
                Assert.True(engine.GenerateService(settings), failure == null ? null : failure.ToString());
                // The solution is saved so the project file edits are on disk before the .csproj
                // is read below.
                service.SaveSolution(settings.Solution);
            });

            string shop = Path.Combine(folder, "Shop");
            Assert.Contains("Service=\"Shop.ShopService\"", File.ReadAllText(Path.Combine(shop, "ShopService.svc")));
            // The class Product in namespace Shop becomes an IQueryable property named Products.
            Assert.Contains("public IQueryable<global::Shop.Product> Products", File.ReadAllText(Path.Combine(shop, "DataManager.cs")));
            // Id, marked IsIdentity, becomes the data service key.
            Assert.Contains("[global::System.Data.Services.Common.DataServiceKey(\"Id\")]", File.ReadAllText(Path.Combine(shop, "DataServiceKeys.cs")));
            string csproj = File.ReadAllText(Path.Combine(shop, "Shop.csproj"));
            Assert.Contains("Include=\"ShopService.svc.cs\"", csproj);
            Assert.Contains("Include=\"DataServiceKeys.cs\"", csproj);
            Assert.Contains("System.Data.Services", csproj);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CancellingTheReplacementOfAnExistingFileStopsTheGeneration()
        {
            string folder = Samples.CopyOfShop();
            GenerateForProduct(folder, (engine, settings, service) =>
            {
                // The first run writes ShopService.svc, so the second run finds an existing file.
                Assert.True(engine.GenerateService(settings));

                // the second run finds ShopService.svc in place and the user cancels
                engine.ReplaceFileConfirmation += (s, e) => e.GenerationCancelled = true;
                // Cancelling from the confirmation handler makes GenerateService return false.
                Assert.False(engine.GenerateService(settings));
            });
            Directory.Delete(folder, true);
        }

        // A model of one Product class, served as ShopService by the Shop project of the copy in
        // folder: generate runs the engine on these settings while the solution service is open.
        private static void GenerateForProduct(string folder, Action<TestEngine, ServiceGenerationSettings, VsSolutionModelService> generate)
        {
            var model = new MetadataContainer("Shop");
            var product = new MetaPersistentType { Name = "Product", Namespace = "Shop" };
            product.Members.Add(new MetaPrimitiveMember("id", "Id", new MetaPrimitiveType(typeof(int))) { IsIdentity = true });
            model.PersistentTypes.Add(product);
            // The product folder is resolved four levels above the test's base directory, and the
            // template paths depend on that location.
            var engine = new TestEngine { Product = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "product")) };
            // the helper the extensibility manager registers (internal to the tooling assembly)
            engine.SetCodeGenerationHelper((ICodeGenerationHelper)Activator.CreateInstance(typeof(ExtensibilityManager).Assembly.GetType("Telerik.OpenAccess.Extensibility.CodeGenerationHelper")));

            Dte dte = new Dte(folder);
            // The service is disposed when the using block ends, so the generate action must do
            // all of its work inside the block, including saving.
            using (VsSolutionModelService service = new VsSolutionModelService((IServiceProvider)dte.Proxy))
            {
                ISolution solution = service.GetSolution();
                // Single throws if the copied solution holds anything but one project.
                IProject project = solution.GetAllProjects<VsProject>().Single();
                var settings = new ServiceGenerationSettings
                {
                    Solution = solution,
                    SelectedContext = new Context { MetadataContainer = model, ContextInfo = new ContextClassInfo { Name = "ShopModel", FullName = "Shop.ShopModel" } },
                    DataAccessLayerProject = project,
                    WebOutputProject = project,
                    CodeBehindProject = project,
                    ServiceName = "ShopService"
                };
                // Each member of Product becomes a property typed by its member type's full name,
                // and this is the only entity selected for the service.
                settings.SelectedEntities.Add(new Entity(product, product.Members.Select(m => new Property(m, m.MemberType.FullName)).ToList()));
                generate(engine, settings, service);
            }
        }
    }
}
