using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using EnvDTE;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Common.UI;
using Telerik.VS.Data.Design;
using Telerik.OpenAccess.Metadata;
using VSLangProj;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Telerik.Data.Dsl.DslPackage
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    public partial class DynamicDataWizardViewModel : WizardViewModelBase<IContainerView>
    {
        #region Fields

        private const string DynamicDataFolderName = "DynamicData";
        private const string CustomPagesFolderName = "CustomPages";

        private const string InsertTemplateName = "InsertTemplate.tt";
        private const string InsertPageFileName = "Insert.aspx";
        private const string InsertCodeBehindFileName = "Insert.aspx.{0}";
        private const string EditTemplateName = "EditTemplate.tt";
        private const string EditPageFileName = "Edit.aspx";
        private const string EditCodeBehindFileName = "Edit.aspx.{0}";
        private const string ListTemplateName = "ListTemplate.tt";
        private const string RadListTemplateName = "RADListTemplate.tt";
        private const string ListPageFileName = "List.aspx";
        private const string ListCodeBehindFileName = "List.aspx.{0}";
        private const string DetailsTemplateName = "DetailsTemplate.tt";
        private const string DetailsPageFileName = "Details.aspx";
        private const string DetailsCodeBehindFileName = "Details.aspx.{0}";

        private const string NamespaceToken = "$Namespace$";
        private const string MetaMembersListKey = "MetaMembersList";
        private const string DisplayableMembersListKey = "DisplayableMembersList";
        private const string NamespaceKey = "Namespace";
        private const string CSharpExtension = "cs";
        private const string VisualBasicExtension = "vb";
        private const string CommonTemplateFolderKey = "$CommonTemplateFolder$";
        private const string ProductVersionToken = "$ProductVersion$";
        private const string CanDeleteKey = "CanDelete";
        private const string CanInsertKey = "CanInsert";
        private const string CanUpdateKey = "CanUpdate";
        private const string ShowDetailsKey = "ShowDetails";
        private const string ShowListKey = "ShowList";
        private const string TableNameKey = "TableName";
        private const string DynamicDataCustomPagesFolderName = "DynamicData\\CustomPages";

        private bool shouldUseRadControls;
        private bool deployDynamicRadGrid;
        private string projectLanguage;
        private string productVersion;
        private string currentTemplatePath;
        private ProjectItem customPagesProjectItem;
        private IList<EndpointData> filteredEndpointData;
        private TextTemplatingHost host;
        private Microsoft.VisualStudio.TextTemplating.Engine engine;
        private IDictionary<MetaPersistentType, IList<FieldSettings>> selectedMembers;

        private bool isBusy;

        private bool canExecuteFinishAction = true;
        private bool canExecuteCancelAction = true;
        private bool canExecutePreviousAction = true;
        private static List<DomainServiceMetadataSource> sourceTypes =
            new List<DomainServiceMetadataSource>()
            {
                DomainServiceMetadataSource.Database,
                DomainServiceMetadataSource.EdmModel,
                DomainServiceMetadataSource.OpenAccessContext
            };

        #endregion

        public DynamicDataWizardViewModel()
            : base(new WizardView())
        {
        }

        #region Properties

        public override string Title
        {
            get { return "Dynamic Data Wizard"; }
        }

        internal TextTemplatingHost Host
        {
            get { return host ?? (host = new TextTemplatingHost()); }
        }

        internal Microsoft.VisualStudio.TextTemplating.Engine Engine
        {
            get { return engine ?? (engine = new Microsoft.VisualStudio.TextTemplating.Engine()); }
        }

        public override bool CanExecuteFinishAction
        {
            get
            {
                if (!this.canExecuteFinishAction)
                {
                    return this.canExecuteFinishAction;
                }
                return base.CanExecuteFinishAction;
            }
        }

        public override bool CanExecuteCancelAction
        {
            get
            {
                if (!this.canExecuteCancelAction)
                {
                    return this.canExecuteFinishAction;
                }
                return base.CanExecuteCancelAction;
            }
        }

        public override bool CanExecutePreviousAction
        {
            get
            {
                if (!this.canExecutePreviousAction)
                {
                    return this.canExecutePreviousAction;
                }
                return base.CanExecutePreviousAction;
            }
        }

        public virtual bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                if (value != this.isBusy)
                {
                    this.isBusy = value;
                    this.OnPropertyChanged("IsBusy");
                }
            }
        }

        #endregion

        #region Methods

        public override IList<IViewModelRegistration> RegisterViews()
        {
            return new List<IViewModelRegistration> 
                   { 
                       new ViewModelRegistration<SelectMetadataSourceViewModel>(), 
                       new ViewModelRegistration<AddDomainServiceViewModel>(),
                   };
        }

        public void Initialize(Project activeProject, IServiceProvider serviceProvider)
        {
            this.selectedMembers = new Dictionary<MetaPersistentType, IList<FieldSettings>>();

            bool showCheckboxesInList = RegistryUtilities.IsProductInstalled("SOFTWARE\\Telerik\\RadControlsForASPNETAJAX\\");
            this.Session.SetData("CanUseRadControls", showCheckboxesInList);
            this.Session.SetData("Project", activeProject);
            this.Session.SetData("ServiceProvider", serviceProvider);
            this.Session.SetData("IncludeEmptyContextOption", false);
            this.Session.SetData("SelectMetadataSourceViewTitle", "Select Metadata Source Type");
            this.Session.SetData("AddDomainServiceViewTitle", "Select Dynamic Data Entities");
            this.Session.SetData("ContextNameLabelText", "Domain context name:");
            this.Session.SetData("ShowEnableClientAccessOption", false);
            this.Session.SetData("ShowODataEndpointOption", false);
            this.Session.SetData("ShowGenerateMetadataClassesOption", false);
            this.Session.SetData<IList<DomainServiceMetadataSource>>("AvailableMetadataSourceTypes", sourceTypes);
            this.Session.SetData("SelectedMembers", this.selectedMembers);
            this.Session.SetData<OpenAccessContextDataBase>("SelectedContextData", null);

            Telerik.OpenAccess.Common.UI.Utils.SetDisplayableGridColumns(true, true);

            var firstStepViewModel = new SelectMetadataSourceViewModel();

            firstStepViewModel.Initialize(this.Session);
            firstStepViewModel.Deactivate(this.Session);

            this.InitializePages();        
        }

        public override void Finish()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += WorkOnFinish;
            worker.RunWorkerCompleted += OnFinishCompleted;
            worker.RunWorkerAsync();
        }

        private void WorkOnFinish(object sender, DoWorkEventArgs e)
        {
            this.IsBusy = true;
            this.canExecuteFinishAction = false;
            this.canExecuteCancelAction = false;
            this.canExecutePreviousAction = false;
            CommandManager.InvalidateRequerySuggested();

            if (this.PartViewModels == null)
            {
                DialogResult = false;
                return;
            }

            foreach (var viewModel in PartViewModels)
            {
                viewModel.Deactivate(Session);
            }

            if (this.ReadDataFromSession())
            {
                this.GenerateCustomPages();
            }

            AddMissingReferences();
            this.UpdateGlobalAsax();
            UpdateWebConfig();

            DialogResult = true;
        }

        private void OnFinishCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
          if (e.Error != null)
          {
              DialogResult = false;
              this.ShowError(e.Error.Message);
          }
          View.Hide();
          this.IsBusy = false;
            this.canExecuteFinishAction = true;
            this.canExecuteCancelAction = true;
            this.canExecutePreviousAction = true;
          CommandManager.InvalidateRequerySuggested();
        }

        internal bool ReadDataFromSession()
        {
            this.shouldUseRadControls = Session.GetData<bool>("ShouldUseRadControls");
            this.deployDynamicRadGrid = Session.GetData<bool>("DeployDynamicRadGrid");
            this.dynamicDataProject = Session.GetData<Project>("Project");
            if (this.dynamicDataProject == null)
            {
                return false;
            }
            this.customPagesProjectItem = this.GetCustomPagesProjectItem(this.dynamicDataProject);
            if (this.customPagesProjectItem == null)
            {
                return false;
            }
            OpenAccessContextDataBase contextData = Session.GetData<OpenAccessContextDataBase>("SelectedContextData");
            if (contextData == null)
            {
                return false;
            }
            this.projectLanguage = DynamicDataUtils.GetProjectLanguage(this.dynamicDataProject);
            this.filteredEndpointData = DynamicDataWizardHelper.GetDisplayableEndPoints(contextData.Endpoints);
            if (this.filteredEndpointData == null || this.filteredEndpointData.Count == 0)
            {
                return false;
            }

            this.productVersion = "2015.1.225.1";
            return true;
        }

        private void GenerateCustomPages()
        {
            foreach (EndpointData endpointData in this.filteredEndpointData)
            {
                this.GenerateCustomPageFor(endpointData);
            }
        }

        private void GenerateCustomPageFor(EndpointData endpointData)
        {
            if (endpointData == null)
            {
                return;
            }
            string tableName = endpointData.EndPointName;
            this.InitializeHostArguments(endpointData, this.dynamicDataProject, tableName);

            if (endpointData.CanInsert)
            {
                GenerateCustomPageFor(tableName, InsertPageFileName, InsertCodeBehindFileName, InsertTemplateName);
            }
            if (endpointData.IsEditable)
            {
                GenerateCustomPageFor(tableName, EditPageFileName, EditCodeBehindFileName, EditTemplateName);
            }

            if (endpointData.ShouldIncludeList)
            {
                string templateName = this.shouldUseRadControls ? RadListTemplateName : ListTemplateName;
                GenerateCustomPageFor(tableName, ListPageFileName, ListCodeBehindFileName, templateName);
            }
            if (endpointData.ShouldIncludeDetails)
            {
                GenerateCustomPageFor(tableName, DetailsPageFileName, DetailsCodeBehindFileName, DetailsTemplateName);
            }
        }

        private string GetFileExtension()
        {
            return NamingStrategyUtilities.IsVbLanguage(this.projectLanguage) ? VisualBasicExtension : CSharpExtension;
        }

        private void GenerateCustomPageFor(string tableName, string pageFileName, string codeBehindFileName, string templateName)
        {
            string fileExt = this.GetFileExtension();
            codeBehindFileName = string.Format(codeBehindFileName, fileExt);

            this.GenerateFile(tableName, pageFileName, templateName, true);
            this.GenerateFile(tableName, codeBehindFileName, templateName, false);
        }

        private void InitializeHostArguments(EndpointData endpointData, Project project, string tableName)
        {
            if (this.Host == null)
            {
                return;
            }

            this.Host.Arguments.Clear();

            this.InitializeMetaMembersArguments(endpointData);
            this.InitializeVisibilityArguments(endpointData);
            this.InitializeNamespaceArguments(tableName, endpointData);
        }

        private void InitializeNamespaceArguments(string tableName, EndpointData endpointData)
        {
            string defaultNamespace = ModelNamespaceUtils.GetDefaultNamespace(this.dynamicDataProject);
            string identifier = string.Format("{0}.{1}", defaultNamespace, tableName);
            MetaPersistentType persistentType = endpointData.PersistentType;
            if (persistentType != null)
            {
                if (string.Equals(identifier, persistentType.FullName))
                {
                    identifier += "_";
                }
            }
            PropertyData namespaceArg = new PropertyData(identifier, typeof(string));
            this.Host.Arguments.Add(NamespaceKey, namespaceArg);

            if (string.Equals(this.projectLanguage, "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}"))
            {
                PropertyData tableNameArgument = new PropertyData(tableName, typeof(string));
                this.Host.Arguments.Add(TableNameKey, tableNameArgument);
            }
        }

        private void InitializeVisibilityArguments(EndpointData endpointData)
        {
            PropertyData canDelete = new PropertyData(endpointData.CanDelete, typeof(bool));
            this.Host.Arguments.Add(CanDeleteKey, canDelete);

            PropertyData canInsert = new PropertyData(endpointData.CanInsert, typeof(bool));
            this.Host.Arguments.Add(CanInsertKey, canInsert);

            PropertyData canUpdate = new PropertyData(endpointData.IsEditable, typeof(bool));
            this.Host.Arguments.Add(CanUpdateKey, canUpdate);

            PropertyData showDetails = new PropertyData(endpointData.ShouldIncludeDetails, typeof(bool));
            this.Host.Arguments.Add(ShowDetailsKey, showDetails);

            PropertyData showList = new PropertyData(endpointData.ShouldIncludeList, typeof(bool));
            this.Host.Arguments.Add(ShowListKey, showList);
        }

        private void InitializeMetaMembersArguments(EndpointData endpointData)
        {
            if (endpointData.IsEditable || endpointData.CanInsert)
            {
                IList<MetaMember> memberList = this.GetMetaMembersList(endpointData);
                PropertyData membersArgument = new PropertyData(memberList, typeof(IList<MetaMember>));
                this.Host.Arguments.Add(MetaMembersListKey, membersArgument);
            }

            if (endpointData.ShouldIncludeDetails || endpointData.ShouldIncludeList)
            {
                IList<MetaMember> displayableMembers = this.GetDisplayableMembers(endpointData.PersistentType);
                PropertyData dispalayableMembersArgument = new PropertyData(displayableMembers, typeof(IList<MetaMember>));
                this.Host.Arguments.Add(DisplayableMembersListKey, dispalayableMembersArgument);
            }
        }

        private IList<MetaMember> GetMetaMembersList(EndpointData endpointData)
        {
            if (endpointData.PersistentType == null)
            {
                return null;
            }

            IList<MetaMember> metaMembers = new List<MetaMember>();

            MetaPersistentType persistentType = endpointData.PersistentType;
            IEnumerable<MetaMember> members = MetadataWorker.GetAllMembers(persistentType);

            foreach (MetaMember member in members)
            {
                if (this.CanIncludeMetaMember(persistentType, member))
                {
                    bool shouldUseAsMember = DynamicDataMemberHelper.IsValidMember(member);
                    if (shouldUseAsMember)
                    {
                        metaMembers.Add(member);
                    }
                }
            }

            return metaMembers;
        }

        private IList<MetaMember> GetDisplayableMembers(MetaPersistentType persistentType)
        {
            IEnumerable<MetaMember> members = MetadataWorker.GetAllMembers(persistentType);
            if (!this.selectedMembers.ContainsKey(persistentType))
            {
                List<MetaMember> displayableMembers = new List<MetaMember>();
                foreach (MetaMember member in members)
                {
                    bool shouldUseAsDisplayableMember = DynamicDataMemberHelper.IsValidMember(member);
                    if (shouldUseAsDisplayableMember)
                    {
                        displayableMembers.Add(member);
                    }
                }
                return displayableMembers.ToList<MetaMember>();
            }

            IList<FieldSettings> selectedProperties = this.selectedMembers[persistentType];
            IList<MetaMember> displayableMemberSet = new List<MetaMember>();
            foreach (FieldSettings property in selectedProperties)
            {
                if (property.IsEnabled)
                {
                    string propertyName = property.PropertyName;
                    MetaMember member = members.FirstOrDefault(x => string.Equals(propertyName, x.PropertyName));
                    if (member != null)
                    {
                        displayableMemberSet.Add(member);
                    }
                }
            }

            return displayableMemberSet;
        }

        private bool CanIncludeMetaMember(MetaPersistentType persistentType, MetaMember member)
        {
            if (member is MetaNavigationMember)
            {
                return true;
            }

            IEnumerable<MetaNavigationMember> navigationMembers = persistentType.Members.OfType<MetaNavigationMember>();
            foreach (MetaNavigationMember navigationMember in navigationMembers)
            {
                if (navigationMember.Association != null)
                {
                    IList<MetaPrimitiveMember> primaryKeys = navigationMember.Association.GetSourceConceptualKeys();
                    if (primaryKeys.Contains(member as MetaPrimitiveMember))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void SaveOutput(string tableName, string fileContent, string outputFileName)
        {
            ProjectItem customPageFolder = this.CreateCustomPageFolderIfNotExists(tableName);
            if (customPageFolder == null)
            {
                return;
            }

            var projectFullName = dynamicDataProject.FullName;
            string parentDirectory = projectFullName.GetParentDirectory();
            string customPagesFolder = Path.Combine(parentDirectory, DynamicDataCustomPagesFolderName);
            string customPagesTableFolder = Path.Combine(customPagesFolder, tableName);
            string outputPath = Path.Combine(customPagesTableFolder, outputFileName);
            File.WriteAllText(outputPath, fileContent);
            customPageFolder.ProjectItems.AddFromFile(outputPath);
        }

        private ProjectItem CreateCustomPageFolderIfNotExists(string tableName)
        {
            ProjectItem projectItem = null;
            if (this.dynamicDataProject != null)
            {
                foreach (ProjectItem item in this.customPagesProjectItem.ProjectItems)
                {
                    if (string.Equals(item.Name, tableName))
                    {
                        projectItem = item;
                        break;
                    }
                }

                if (projectItem == null)
                {
                    string itemKind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
                    projectItem = this.customPagesProjectItem.ProjectItems.AddFolder(tableName, itemKind);
                }
            }

            return projectItem;
        }

        private ProjectItem GetCustomPagesProjectItem(Project projectItem)
        {
            if (projectItem == null)
            {
                return null;
            }

            foreach (ProjectItem item in projectItem.ProjectItems)
            {
                if (string.Equals(item.Name, DynamicDataFolderName))
                {
                    foreach (ProjectItem subItem in item.ProjectItems)
                    {
                        if (string.Equals(subItem.Name, CustomPagesFolderName))
                        {
                            return subItem;
                        }
                    }
                    return null;
                }
            }
            return null;
        }

        private string GetActionTemplateContent(string templateName, bool markup)
        {
            string template = this.GetActionTemplate(templateName, markup);
            if (!File.Exists(template))
            {
                throw new FileNotFoundException("template");
            }

            return File.ReadAllText(template);
        }

        private string GetActionTemplate(string templateName, bool markup)
        {
            string templateFullPath = this.GetTemplateFullPath();
            if (markup)
            {
                this.currentTemplatePath = Path.Combine(templateFullPath, "PageTemplates");
            }
            else
            {
                this.currentTemplatePath = Path.Combine(templateFullPath, "CodeBehindTemplates");
            }

            return Path.Combine(this.currentTemplatePath, templateName);
        }

        private string GetTemplateFullPath()
        {
            string absoluteDslPath = Telerik.VS.Data.Design.Utils.GetAbsoluteDslDirPath();
            string templateRelativePath = this.GetTemplateRelativePath();

            string templateFullPath = Path.Combine(
                                                   absoluteDslPath,
                                                   templateRelativePath
                                                   );

            return templateFullPath;
        }

        private string GetTemplateRelativePath()
        {
            if (string.Equals(this.projectLanguage, "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}"))
            {
                return "CodeGenerationTemplates\\DynamicData\\CSharp\\";
            }

            if (string.Equals(this.projectLanguage, "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}"))
            {
                return "CodeGenerationTemplates\\DynamicData\\VisualBasic\\";
            }

            throw new InvalidOperationException("Unknown project language.");
        }

        private void GenerateFile(string tableName, string outputFileName, string templateName, bool markup)
        {
            string templateContent = this.GetActionTemplateContent(templateName, markup);
            templateContent = templateContent.Replace(CommonTemplateFolderKey, this.currentTemplatePath).Replace(ProductVersionToken, this.productVersion);

            string processTemplate = this.Engine.ProcessTemplate(templateContent, Host);
            this.SaveOutput(tableName, processTemplate, outputFileName);
        }

        private void AddMissingReferences()
        {
            if (this.dynamicDataProject == null || this.dynamicDataProject.Object == null)
            {
                return;
            }

            VSProject vsProject = this.dynamicDataProject.Object as VSProject;
            if (vsProject == null)
            {
                return;
            }

            string installDir = Telerik.VS.Data.Design.Utils.GetProductInstallDirectoryFromRegistry();
            if (String.IsNullOrEmpty(installDir))
            {
                return;
            }

            string openAccessbinPath = Path.Combine(installDir, "bin");
            if (!Directory.Exists(openAccessbinPath))
            {
                return;
            }

            AddReference(vsProject, "Telerik.OpenAccess", openAccessbinPath);
            AddReference(vsProject, "Telerik.OpenAccess.35.Extensions", openAccessbinPath);
            AddReference(vsProject, "Telerik.OpenAccess.Web.40", openAccessbinPath);

            if (this.shouldUseRadControls)
            {
                if (this.deployDynamicRadGrid)
                {
                    this.DeployMissingFiles();
                }

                this.AddReferenceToRadControls(vsProject);
            }
        }

        private void DeployMissingFiles()
        {
            ProjectItem appCodeProjectItem = this.CreateAppCodeFolderIfNotExists();
            if (appCodeProjectItem == null)
            {
                return;
            }

            if (String.IsNullOrEmpty(this.projectLanguage))
            {
                this.projectLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
            }

            string fileExt = this.GetFileExtension();
            string fileName = String.Format("DynamicRadGrid." + fileExt);

            string fileNameTemplateRelativePath = Path.Combine("RadControls", fileName);
            string template = this.GetTemplateFullPath();
            string fileNameTemplateFullPath = Path.Combine(template, fileNameTemplateRelativePath);

            var projectFullName = this.dynamicDataProject.FullName;
            string parentDirectory = projectFullName.GetParentDirectory();

            string appCodeFolder = Path.Combine(parentDirectory, "App_Code");          
            string outputFullPath = Path.Combine(appCodeFolder, fileName);

            File.Copy(fileNameTemplateFullPath, outputFullPath, true);
            appCodeProjectItem.ProjectItems.AddFromFile(outputFullPath);
        }

        private ProjectItem CreateAppCodeFolderIfNotExists()
        {
            ProjectItem projectItem = null;
            if (this.dynamicDataProject != null)
            {
                foreach (ProjectItem item in this.dynamicDataProject.ProjectItems)
                {
                    if (String.Equals(item.Name, "App_Code"))
                    {
                        projectItem = item;
                        break;
                    }
                }

                if (projectItem == null)
                {
                    string itemKind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
                    projectItem = this.dynamicDataProject.ProjectItems.AddFolder("App_Code", itemKind);
                }
            }

            return projectItem;
        }

        private void AddReferenceToRadControls(VSProject vsProject)
        {
            string radControlsInstallDir = RegistryUtilities.GetRadControlsInstallDir();
            if (String.IsNullOrEmpty(radControlsInstallDir))
            {
                return;
            }

            const string binFolderName = "Bin40";
            string binPath = Path.Combine(radControlsInstallDir, binFolderName);

            this.AddReference(vsProject, "Telerik.Web.Design", binPath);
            this.AddReference(vsProject, "Telerik.Web.UI", binPath);
            this.AddReference(vsProject, "Telerik.Web.UI.Skins", binPath);
        }

        private void AddReference(VSProject vsProject, string referenceName, string binPath)
        {
            string assemblyName = String.Format("{0}.dll", referenceName);
            string assemblyFullPath = Path.Combine(binPath, assemblyName);

            if (!File.Exists(assemblyFullPath))
            {
                return;
            }

            Reference reference = vsProject.References.Find(referenceName);

            if (reference == null)
            {
                vsProject.References.Add(assemblyFullPath);
            }
        }

        private void UpdateWebConfig()
        {
            string connectionStringName = GetConnectionStringName();
            System.IServiceProvider serviceProvider = ServiceLocator.ServiceProvider;
            if (serviceProvider != null && !string.IsNullOrEmpty(connectionStringName))
            {
                Project startupProject = DomainModelHelper.GetActiveSolutionProject();
                if (startupProject == null)
                {
                    return;
                }

                bool isPresentInProject = Telerik.OpenAccess.Common.UI.Utils.IsConnectionStringPresentInProject(connectionStringName, serviceProvider, startupProject);
                if (isPresentInProject)
                {
                    return;
                }

                bool isPresentInSolution = Telerik.OpenAccess.Common.UI.Utils.IsConnectionStringPresentInSolution(connectionStringName, serviceProvider, startupProject);
                if (isPresentInSolution)
                {
                    Telerik.OpenAccess.Common.UI.Utils.CopyConnectionStringToProject(connectionStringName, serviceProvider, startupProject);
                }
            }
        }

        private void UpdateGlobalAsax()
        {
            GlobalAsaxDynamicDataPatcher patcher = new GlobalAsaxDynamicDataPatcher(this.dynamicDataProject, Session.GetData<OpenAccessContextDataBase>("SelectedContextData"));
            patcher.Patch();
        }

        private string GetConnectionStringName()
        {
            OpenAccessContextDataBase selectedContextData = Session.GetData<OpenAccessContextDataBase>("SelectedContextData");
            if (selectedContextData == null)
            {
                return string.Empty;
            }

            return selectedContextData.ConnectionStringName;
        }

        #endregion

        private partial class GlobalAsaxDynamicDataPatcher
        {
            private readonly OpenAccessContextDataBase contextData;

            private readonly string projectLanguage;

            public GlobalAsaxDynamicDataPatcher(Project project, OpenAccessContextDataBase contextData)
            {
                EnsureInput(project, contextData);

                this.project = project;
                this.contextData = contextData;
                this.projectLanguage = DynamicDataUtils.GetProjectLanguage(project);
            }

            public void Patch()
            {
                string globalAsaxFilePath = this.GetGlobalAsaxPath();
                if (!File.Exists(globalAsaxFilePath))
                {
                    return;
                }

                string globalAsaxContent = File.ReadAllText(globalAsaxFilePath);
                if (string.IsNullOrEmpty(globalAsaxContent))
                {
                    return;
                }

                this.PatchInternal(globalAsaxFilePath, globalAsaxContent);
            }

            private void PatchInternal(string filename, string content)
            {
                string replaceSnippet = this.GetReplaceSnippet();
                foreach (string pattern in this.GetPatterns())
                {
                    if (content.Contains(pattern))
                    {
                        string outputContent = content.Replace(pattern, replaceSnippet);
                        File.WriteAllText(filename, outputContent);
                        break;
                    }
                }
            }

            private string GetGlobalAsaxPath()
            {
                return Path.Combine(this.project.FullName.GetParentDirectory(), this.GetGlobalAsaxCodeBehindFileName());
            }

            private string GetGlobalAsaxCodeBehindFileName()
            {
                string fileExt = NamingStrategyUtilities.IsVbLanguage(this.projectLanguage) ? VisualBasicExtension : CSharpExtension;
                return "Global.asax." + fileExt;
            }

            private IList<string> GetPatterns()
            {
                IList<string> patterns = new List<string>();
                if (NamingStrategyUtilities.IsVbLanguage(this.projectLanguage))
                {
                    patterns.Add(@"' DefaultModel.RegisterContext(GetType(YourDataContextType), New ContextConfiguration() With {.ScaffoldAllTables = False})");
                    patterns.Add("'DefaultModel.RegisterContext(New OpenAccessDataModelProvider(New YourContextName(), Function() New YourContextName()), New ContextConfiguration() With { _\r\n        '         .ScaffoldAllTables = True _\r\n        '})");
                }
                else
                {
                    patterns.Add(@"// DefaultModel.RegisterContext(typeof(YourDataContextType), new ContextConfiguration() { ScaffoldAllTables = false });");
                    patterns.Add(@"//DefaultModel.RegisterContext(new OpenAccessDataModelProvider(new YourDataContextType(), () => new YourDataContextType()), new ContextConfiguration() { ScaffoldAllTables = true });");
                }

                return patterns;
            }

            private string GetReplaceSnippet()
            {
                string contextFullName = this.GetContextFullName();
                if (NamingStrategyUtilities.IsVbLanguage(this.projectLanguage))
                {
                    return "DefaultModel.RegisterContext(New Telerik.OpenAccess.DynamicData.OpenAccessDataModelProvider(" + string.Format("New {0}(), Function() New {0}()", contextFullName) + "), New ContextConfiguration() With { .ScaffoldAllTables = True })";
                }

                return "DefaultModel.RegisterContext(new Telerik.OpenAccess.DynamicData.OpenAccessDataModelProvider(" + string.Format("new {0}(), () => new {0}()", contextFullName) + "), new ContextConfiguration() { ScaffoldAllTables = true });";
            }

            private string GetContextFullName()
            {
                string contextFullName = this.contextData.SelectedContextTypeName;
                if (!string.IsNullOrEmpty(this.contextData.ContextNamespace))
                {
                    contextFullName = this.contextData.ContextNamespace + "." + contextFullName;
                }

                if (this.ShouldUseRootNamespace())
                {
                    contextFullName = this.contextData.RootNamespace + "." + contextFullName;
                }

                return contextFullName;
            }

            private bool ShouldUseRootNamespace()
            {
                if (string.IsNullOrEmpty(this.contextData.RootNamespace))
                {
                    return false;
                }

                if (string.Equals(this.contextData.RootNamespace, this.contextData.ContextNamespace))
                {
                    return false;
                }

                return true;
            }

            private static void EnsureInput(Project project, OpenAccessContextDataBase contextData)
            {
                if (project == null)
                {
                    throw new ArgumentNullException("project");
                }

                if (contextData == null)
                {
                    throw new ArgumentNullException("contextData");
                }
            }
        }

        private static class DynamicDataUtils
        {
            public static string GetProjectLanguage(Project project)
            {
                if (project == null || project.CodeModel == null)
                {
                    return "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
                }
                return project.CodeModel.Language;
            }
        }
    }
}
