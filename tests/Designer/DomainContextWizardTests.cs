using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using Microsoft.CSharp;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Util;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class DomainContextWizardTests
    {
        /// <summary>The domain context wizard without its pages (their views need WPF): the user's answers go where the pages leave them.</summary>
        private class ContextWizard : RemoteContextWizardViewModel
        {
            public ContextWizard(IContainerView view)
                : base(view)
            {
            }

            public IStoreDataContainer Pages
            {
                get { return this.Session; }
            }

            /// <summary>What Initialize does from its metadata source page on, that page given its view answered.</summary>
            public void InitializePagesAfter(SelectMetadataSourceViewModel sources)
            {
                sources.Initialize(this.Session);
                sources.Deactivate(this.Session);
                this.InitializePages();
            }

            public override IList<IViewModelRegistration> RegisterViews()
            {
                return new List<IViewModelRegistration>();
            }
        }

        /// <summary>The package's editor service showing the domain context wizard, where the user keeps the first model and the proposed name, ticks Product (not Category) and clicks Finish.</summary>
        private class EditorService
        {
            public Project Project;

            public bool? GetRemoteContextWizard(out IContextData selectedData)
            {
                AnsweredView window = new AnsweredView();
                ContextWizard wizard = new ContextWizard(StandIn.Of<IContainerView>(window));
                try
                {
                    wizard.Initialize(this.Project, null);
                }
                catch (TypeLoadException)
                {
                    // Initialize makes its metadata source page last, whose WPF view Mono lacks: that page with its view answered.
                    wizard.InitializePagesAfter(new SelectMetadataSourceViewModel(StandIn.Of<ISelectMetadataSourceView>(new PageView())));
                }
                window.UserAction = () =>
                {
                    AddDomainServiceViewModel page = new AddDomainServiceViewModel(StandIn.Of<IAddDomainServiceView>(new PageView()));
                    page.Initialize(wizard.Pages);
                    page.Activate(wizard.Pages);
                    page.Endpoints.Single(e => e.PersistentType.Name == "Product").IsIncluded = true;
                    page.Deactivate(wizard.Pages);
                    wizard.Finish();
                };
                wizard.View.ShowDialog();
                selectedData = wizard.DialogResult == true ? wizard.GetSelectedContextData() : null;
                return wizard.DialogResult;
            }
        }

        [Fact]
        public void TheItemDeclaresTheNamedContextOfTheTickedTypesWhichBuildsBesideTheModelsCode()
        {
            // The sample's project with its model's code.
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            string modelCode = new TextTemplatingService().ProcessTemplate(rlinq, File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt").Replace("$ModelFile$", rlinq));
            Dte dte = new Dte(folder);
            PackageTests.LoadPackage(dte);
            Project project = dte.SolutionObject.ProjectList.First();
            IDslServiceLocator locator = PackageManager.Package.DslPackageServiceLocator;
            IDslEditorService editors = locator.EditorService;
            locator.RegisterService<IDslEditorService>(StandIn.Of<IDslEditorService>(new EditorService { Project = project }));
            try
            {
                // As Visual Studio adds the item template's item under the file name the user typed, which is not the proposed class name.
                project.ProjectItems.AddFromTemplate("../../../../product/ItemTemplates/CSharp/RlinqDomainService.zip/RlinqDomainService.vstemplate", "Context.tt");
            }
            finally
            {
                locator.RegisterService<IDslEditorService>(editors);
            }
            string file = Path.Combine(folder, "Shop", "Context.tt");
            string code = new TextTemplatingService().ProcessTemplate(file, File.ReadAllText(file));

            // Built with the project's code and the model's code, the context of the proposed name exposes the ticked type of the model only.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location }),
                File.ReadAllText(Path.Combine(folder, "Shop", "Product.cs")), modelCode, code);
            Assert.Empty(built.Errors);
            Assert.Equal(new[] { "Product: IQueryable`1[ShopModelNS.Product]" },
                built.CompiledAssembly.GetType("Shop.DomainContext1", true).GetProperties().Where(p => p.DeclaringType.Name == "DomainContext1").Select(p => p.Name + ": " + p.PropertyType.Name + "[" + p.PropertyType.GetGenericArguments()[0] + "]"));
        }
    }
}
