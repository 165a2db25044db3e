using System;
using System.IO;
using System.Linq;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Extensibility
{
    public class SolutionModelTests
    {
        [Fact]
        public void SolutionModelIsBuiltFromTheSolutionAndAnAddedFileIsSavedToTheProject()
        {
            string folder = Samples.CopyOfShop();
            Dte dte = new Dte(folder);
            using (VsSolutionModelService service = new VsSolutionModelService((IServiceProvider)dte.Proxy))
            {
                ISolution solution = service.GetSolution();
                VsProject project = solution.GetAllProjects<VsProject>().Single();
                Assert.Equal("Shop", project.Name);
                Assert.Contains(project.ProjectItems, i => i.Name == "Product.cs");

                project.AddProjectItem(new VsCodeFile("Order.cs", "namespace Shop { public class Order { } }"));
                service.SaveSolution(solution);
            }

            string csproj = File.ReadAllText(Path.Combine(folder, "Shop", "Shop.csproj"));
            Assert.Contains("Include=\"Order.cs\"", csproj);
            Assert.Equal("namespace Shop { public class Order { } }", File.ReadAllText(Path.Combine(folder, "Shop", "Order.cs")));
            Directory.Delete(folder, true);
        }
    }
}
