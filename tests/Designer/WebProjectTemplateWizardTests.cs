/*
 * Tests the multi-project web template wizards against a Dte over the Shop sample. The first test
 * checks only the web project name that RunStarted derives. The other two run RunStarted and then
 * ProjectFinishedGenerating on a fresh copy of the solution, and inspect the Store project this
 * leaves beside the model project: its Web.config and its references.
 * MultiProjectTemplateWizardBase.GlobalDictionary is static, so a test that fills it must clear it
 * before another test runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class WebProjectTemplateWizardTests
    {
        /// <summary>
        /// Exposes the protected webProjectName field so the name that RunStarted computes can be
        /// asserted.
        /// </summary>
        private class WebWizard : WebProjectTemplateWizard
        {
            public string WebProjectName
            {
                get { return this.webProjectName; }
            }
        }

        [Fact]
        public void WebProjectIsNamedAfterTheModelProjectWithoutItsLastModel()
        {
            // "ModelShopModel" is expected to become "ModelShop": only the trailing "Model" is
            // dropped, and the leading one stays.
            var tokens = new Dictionary<string, string> { { "$safeprojectname$", "ModelShopModel" }, { "$destinationdirectory$", "/solution/ModelShopModel" } };
            var wizard = new WebWizard();
            // Only the name is read, so the Dte opens the sample folder in place instead of a
            // copy; the relative path depends on the test's working directory.
            wizard.RunStarted(new Dte("../../../../samples/Shop"), tokens, WizardRunKind.AsMultiProject, new object[0]);

            Assert.Equal("ModelShop", wizard.WebProjectName);
        }

        [Fact]
        public void WebProjectBesideTheModelProjectGetsTheModelConnectionInPlaceOfTheEntityFrameworkEntries()
        {
            string folder = Samples.CopyOfShop();
            // Points the Dte at the product's item templates, resolved to an absolute path from
            // the working directory.
            Dte dte = new Dte(folder) { ItemTemplatesFolder = Path.GetFullPath("../../../../product/ItemTemplates") };
            // "StoreModel" yields the web project "Store". The destination is the Shop project's
            // folder, so Store is created as a sibling folder inside the copied solution.
            var tokens = new Dictionary<string, string> { { "$safeprojectname$", "StoreModel" }, { "$destinationdirectory$", Path.Combine(folder, "Shop") } };
            // As the model item wizard leaves them when the user finishes it.
            MultiProjectTemplateWizardBase.GlobalDictionary["ConnectionString"] = "server=localhost;database=shop";
            MultiProjectTemplateWizardBase.GlobalDictionary["ConnectionStringName"] = "ShopConnection";
            MultiProjectTemplateWizardBase.GlobalDictionary["ConnectionProviderName"] = "MySql.Data.MySqlClient";
            // The finally block clears the static dictionary even when the wizard throws, so later
            // tests start without a connection.
            try
            {
                var wizard = new WebProjectTemplateWizard();
                wizard.RunStarted(dte.Proxy, tokens, WizardRunKind.AsMultiProject, new object[0]);
                // The wizard is handed the solution's first project, which is the Shop model
                // project.
                wizard.ProjectFinishedGenerating(dte.SolutionObject.ProjectList.First());
            }
            finally
            {
                MultiProjectTemplateWizardBase.GlobalDictionary.Clear();
            }

            XElement config = XDocument.Load(Path.Combine(folder, "Store", "Web.config")).Root;
            // The connection from GlobalDictionary must be the only connectionStrings entry left.
            Assert.Equal(new[] { "ShopConnection" }, config.Elements("connectionStrings").Elements("add").Select(a => (string)a.Attribute("name")));
            // The configSections, entityFramework and namespaces elements must all be gone, so the
            // combined sequence is empty.
            Assert.Empty(config.Elements("configSections").Concat(config.Elements("entityFramework")).Concat(config.Descendants("namespaces")));
            // Project references are read through VSLangProj on the project named Store.
            string[] references = ((VSLangProj.VSProject)dte.SolutionObject.ProjectList.Single(p => p.Name == "Store").Object).References.Cast<VSLangProj.Reference>().Select(r => r.Name).ToArray();
            Assert.Contains("Shop", references);
            Assert.DoesNotContain("EntityFramework", references);
        }

        [Fact]
        public void WebSiteBesideTheModelProjectReferencesTheModelInPlaceOfEntityFramework()
        {
            string folder = Samples.CopyOfShop();
            Dte dte = new Dte(folder) { ItemTemplatesFolder = Path.GetFullPath("../../../../product/ItemTemplates") };
            var tokens = new Dictionary<string, string> { { "$safeprojectname$", "StoreModel" }, { "$destinationdirectory$", Path.Combine(folder, "Shop") } };
            // The web site wizard takes the same tokens and call order as the web project wizard.
            var wizard = new WebSiteProjectTemplateWizard();
            wizard.RunStarted(dte.Proxy, tokens, WizardRunKind.AsMultiProject, new object[0]);
            wizard.ProjectFinishedGenerating(dte.SolutionObject.ProjectList.First());

            // A web site's object is a VSWebSite, and its references are AssemblyReference items,
            // not VSLangProj ones.
            var site = (VsWebSite.VSWebSite)dte.SolutionObject.ProjectList.Single(p => p.Name == "Store").Object;
            string[] references = site.References.Cast<VsWebSite.AssemblyReference>().Select(r => r.Name).ToArray();
            Assert.Contains("Shop", references);
            Assert.DoesNotContain("EntityFramework", references);
            // A web site has no project file, so no Store.csproj may be written.
            Assert.False(File.Exists(Path.Combine(folder, "Store", "Store.csproj")));
        }
    }
}
