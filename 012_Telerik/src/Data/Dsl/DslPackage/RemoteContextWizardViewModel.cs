/*
 * Drives a wizard that configures a domain context. Initialize fills the shared Session with the
 * active project, the service provider, fixed labels and option flags, runs the metadata-source
 * selection logic off-screen, and then builds the pages, so it must be called before the wizard is
 * used. Finish copies the entered name onto the selected context data, which
 * GetSelectedContextData returns afterwards.
 */
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections.Generic;
using System.Windows;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Dsl;
using Telerik.OpenAccess.Metadata;
using EnvDTE;
using EnvDTE80;
using Telerik.Data.Dsl.DslPackage;
using System;

namespace Telerik.Data.Dsl.DslPackage
{
    public class RemoteContextWizardViewModel : WizardViewModelBase<IContainerView>
    {
        public RemoteContextWizardViewModel()
            : this(new WizardView())
        {
        }

        public RemoteContextWizardViewModel(IContainerView view)
            : base(view)
        {
        }

        public void Initialize(Project activeProject, Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
        {
            this.Session.SetData<Project>(WizardProperties.Project, activeProject);
            this.Session.SetData<Microsoft.VisualStudio.OLE.Interop.IServiceProvider>(WizardProperties.ServiceProvider, serviceProvider);

            // Every Session value must be written before InitializePages at the end of this method
            // runs.
            this.Session.SetData<bool>(WizardProperties.IncludeEmptyContextOption, false);
            this.Session.SetData<string>(WizardProperties.DefaultContextName, "DomainContext1");
            this.Session.SetData<string>(WizardProperties.SelectMetadataSourceViewTitle, "Select Metadata Source Type");
            this.Session.SetData<string>(WizardProperties.AddDomainServiceViewTitle, "Configure Domain Context Endpoints");
            this.Session.SetData<string>(WizardProperties.ContextNameLabelText, "Domain context name:");
            this.Session.SetData<bool>(WizardProperties.ShowEnableClientAccessOption, false);
            this.Session.SetData<bool>(WizardProperties.ShowODataEndpointOption, false);
            this.Session.SetData<bool>(WizardProperties.ShowGenerateMetadataClassesOption, false);
            // This passes the shared static list, which holds only Database.
            this.Session.SetData<IList<DomainServiceMetadataSource>>(WizardProperties.AvailableMetadataSourceTypes, sourceTypes);

            Utils.SetDisplayableGridColumns(false, false);

            // This view model is not registered as a page. Calling Initialize and then Deactivate
            // on the same Session runs its setup and leave steps directly, so anything it stores
            // on deactivation is present before the pages are built.
            SelectMetadataSourceViewModel selectMetadataSourceViewModel = new SelectMetadataSourceViewModel();
            selectMetadataSourceViewModel.Initialize(this.Session);
            selectMetadataSourceViewModel.Deactivate(this.Session);

            this.InitializePages();
        }

        public override string Title
        {
          get
          {
              return "Domain Context Wizard";
          }
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            // Only the endpoint configuration page is registered.
            return new List<IViewModelRegistration>() 
            { 
                new ViewModelRegistration<AddDomainServiceViewModel>()
            };
        }

        public override void Finish()
        {
            base.Finish();

            // These values are read after base.Finish. If no context data was selected, the
            // entered name is dropped.
            OpenAccessContextDataBase contextData = this.Session.GetData<OpenAccessContextDataBase>(WizardProperties.SelectedContextData);
            string newContextName = this.Session.GetData<string>(WizardProperties.DomainServiceName);
            if (contextData != null)
            {
                contextData.ContextName = newContextName;
            }
        }

        public OpenAccessContextDataBase GetSelectedContextData()
        {
            return this.Session.GetData<OpenAccessContextDataBase>(WizardProperties.SelectedContextData);
        }

        /// <summary>
        /// This list is static, so every wizard instance passes this same list to its Session.
        /// </summary>
        static List<DomainServiceMetadataSource> sourceTypes = new List<DomainServiceMetadataSource>()
        {
            DomainServiceMetadataSource.Database
        };
    }
}
