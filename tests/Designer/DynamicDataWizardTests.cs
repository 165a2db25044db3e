using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class DynamicDataWizardTests
    {
        private class ShopContextData : OpenAccessContextDataBase
        {
            protected override List<EndpointData> GetEndpoints() { return new List<EndpointData>(); }
            protected override string GetContextName() { return "ShopContext"; }
        }

        [Fact]
        public void GlobalAsaxPatcherRegistersTheSelectedContextInPlaceOfTheCommentedSample()
        {
            string folder = Samples.CopyOfShop();
            string globalAsax = Path.Combine(folder, "Shop", "Global.asax.cs");
            File.WriteAllText(globalAsax, "    // DefaultModel.RegisterContext(typeof(YourDataContextType), new ContextConfiguration() { ScaffoldAllTables = false });\n");
            EnvDTE.Project project = new Dte(folder).SolutionObject.ProjectList.First();
            Type patcherType = typeof(DynamicDataWizardViewModel).GetNestedType("GlobalAsaxDynamicDataPatcher", BindingFlags.NonPublic);
            object patcher = Activator.CreateInstance(patcherType, project, new ShopContextData { ContextNamespace = "Shop.Model" });

            patcherType.GetMethod("Patch").Invoke(patcher, null);

            Assert.Equal("    DefaultModel.RegisterContext(new Telerik.OpenAccess.DynamicData.OpenAccessDataModelProvider(new Shop.Model.ShopContext(), () => new Shop.Model.ShopContext()), new ContextConfiguration() { ScaffoldAllTables = true });\n", File.ReadAllText(globalAsax));
        }
    }
}
