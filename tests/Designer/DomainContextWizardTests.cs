using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using Microsoft.CSharp;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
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

        /// <summary>The package's editor service showing the domain context wizard, where the user keeps the first model and the proposed name, ticks all types and clicks Finish.</summary>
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
                    page.SelectDeselectAllIncludesCommand.Execute(true);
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
            // The sample's project with its model's code, and the item's template as Visual Studio writes it for the file name given.
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            string modelCode = new TextTemplatingService().ProcessTemplate(rlinq, File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt").Replace("$ModelFile$", rlinq));
            string file = Path.Combine(folder, "Shop", "DomainContext1.tt");
            File.Copy("../../../../product/ItemTemplates/CSharp/RlinqDomainService.zip/RlinqDomainContextCS.tt", file);
            Dte dte = new Dte(folder);
            PackageTests.LoadPackage(dte);
            Project project = dte.SolutionObject.ProjectList.First();
            IDslServiceLocator locator = PackageManager.Package.DslPackageServiceLocator;
            IDslEditorService editors = locator.EditorService;
            locator.RegisterService<IDslEditorService>(StandIn.Of<IDslEditorService>(new EditorService { Project = project }));
            try
            {
                // As Visual Studio runs the item template.
                IWizard wizard = new DomainContextWizard();
                wizard.RunStarted(dte.Proxy, new Dictionary<string, string> { { "$rootname$", "DomainContext1.tt" }, { "$itemname$", "DomainContext1.tt" }, { "$safeitemname$", "DomainContext1" } }, WizardRunKind.AsNewItem, new object[0]);
                ProjectItem item = ((ProjectItemsStandIn)StandIn.Target(project.ProjectItems)).Add(file, (uint)__EFNFLAGS.EFN_ClonedFromTemplate);
                wizard.ProjectItemFinishedGenerating(item);
                wizard.RunFinished();
            }
            finally
            {
                locator.RegisterService<IDslEditorService>(editors);
            }
            string code = new TextTemplatingService().ProcessTemplate(file, File.ReadAllText(file));

            // Built with the project's code and the model's code, the context of the proposed name exposes the ticked types of the model.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location }),
                File.ReadAllText(Path.Combine(folder, "Shop", "Product.cs")), modelCode, code);
            Assert.Empty(built.Errors);
            Assert.Equal(new[] { "Category: IQueryable`1[ShopModelNS.Category]", "Product: IQueryable`1[ShopModelNS.Product]" },
                built.CompiledAssembly.GetType("Shop.DomainContext1").GetProperties().Where(p => p.DeclaringType.Name == "DomainContext1").Select(p => p.Name + ": " + p.PropertyType.Name + "[" + p.PropertyType.GetGenericArguments()[0] + "]"));
        }
    }
}
