/*
 * Backs the conversion settings page. Initialize clears all state, loads WizardSettings from the
 * session and validates. Deactivate writes the selected file, the exclusion flag, the destination
 * and the validated name and namespace back, and saves an invalid name or namespace as an empty
 * string. Choosing a file fills the rlinq name and destination from its full path unless the user
 * changed them, and an L2SUpdateItem also refills Views from its Tables. Changes to entities, to
 * Views itself and to the grid filter all recompute SelectDeselectAllFlag from the rows the grid
 * currently shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Converters.Common.Validation;
using Telerik.OpenAccess.L2SConverter.UI.Views;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.L2SConverter.UI.ViewModels
{
   public class SettingsViewModel : PartViewModel<ISettingsView>, IDisposable
   {
      #region Fields

      public const string SettingsViewTitle = "Specify conversion settings";
      /// <summary>
      /// ValidateProperty matches this name case-insensitively to choose the check; the
      /// RlinqFileName setter raises the same name.
      /// </summary>
      public const string RlinqFileNamePropertyName = "RlinqFileName";
      public const string NamespacePropertyName = "Namespace";

      /// <summary>
      /// Candidate files, refilled in place by UpdateViewModelFromSettings and cleared by
      /// ResetState.
      /// </summary>
      private ObservableCollection<UpdateItem> filesForConversion;
      private ObservableCollection<SchemaViewEntity> views;
      private UpdateItem selectedFileForConversion;
      private bool excludeOriginalFile;
      private string solutionDirectory;
      private string rlinqFileName;
      private string destinationPath;
      private string destinationRelativePath;
      private string @namespace;
      private string backupDirectory;
      private ICommand browseProjectFolderCommand;
      private readonly ICommand selectDeselectAllCommand;
      /// <summary>
      /// True only when at least one entity is visible and every visible one has IsView set;
      /// EntityChecked recomputes it.
      /// </summary>
      private bool selectDeselectAllFlag;

      #endregion

      #region Constructors

      /// <summary>
      /// Parameterless form builds and uses its own SettingsView.
      /// </summary>
      public SettingsViewModel()
         : this(new SettingsView())
      {
      }

      /// <summary>
      /// The handler goes on the Views instance created here, and items added to it later get their
      /// own handlers in Views_CollectionChanged; the view's filter event also triggers a recount
      /// of the select-all flag.
      /// </summary>
      public SettingsViewModel(ISettingsView view): base(view)
      {
         this.FilesForConversion = new ObservableCollection<UpdateItem>();
         this.Views = new ObservableCollection<SchemaViewEntity>();
         this.Views.CollectionChanged += Views_CollectionChanged;

         this.selectDeselectAllCommand = new DelegateCommand<bool>(this.SelectDeselectAllEntities);

         View.GridFiltersChanged += View_GridFiltersChanged;
      }

      #endregion

      #region Implementation


      /// <summary>
      /// Attaches entity_PropertyChanged to each added entity and detaches it from each removed
      /// one, so every entity change leads to EntityChecked.
      /// </summary>
      void Views_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         if (e.Action == NotifyCollectionChangedAction.Add)
         {
            foreach (SchemaViewEntity item in e.NewItems)
            {
               item.PropertyChanged += new PropertyChangedEventHandler(entity_PropertyChanged);
            }
         }
         else if(e.Action ==NotifyCollectionChangedAction.Remove)
         {
            foreach (SchemaViewEntity item in e.OldItems)
            {
               item.PropertyChanged -= new PropertyChangedEventHandler(entity_PropertyChanged);
            }
         }
      }

      /// <summary>
      /// A new filter changes which rows are visible, so the select-all flag is recounted against
      /// them.
      /// </summary>
      void View_GridFiltersChanged(object sender, EventArgs e)
      {
         EntityChecked();
      }

      #endregion

      #region Properties


      public override string Title
      {
         get
         {
            return SettingsViewTitle;
         }
      }

      public override string ShortName
      {
         get
         {
            return string.Empty;
         }
      }

      /// <summary>
      /// The setter is protected and ignores the same reference; filling the existing collection in
      /// place raises only the collection's own events.
      /// </summary>
      public virtual ObservableCollection<UpdateItem> FilesForConversion
      {
         get
         {
            return this.filesForConversion;
         }

         protected set
         {
            if (object.ReferenceEquals(this.filesForConversion, value))
            {
               return;
            }

            this.filesForConversion = value;
            OnPropertyChanged("FilesForConversion");
         }
      }

      /// <summary>
      /// Assigning a different collection raises Views and recomputes the select-all flag;
      /// assigning the same reference does nothing.
      /// </summary>
      public virtual ObservableCollection<SchemaViewEntity> Views
      {
         get
         {
            return this.views;
         }
         set
         {
            if (!object.ReferenceEquals(this.views, value))
            {
               this.views = value;
               this.views = value;
               OnPropertyChanged("Views");
               EntityChecked();
            }
         }
      }   

      /// <summary>
      /// Any property change on an entity, Name included, recomputes the select-all flag.
      /// </summary>
      void entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         EntityChecked();
      }

      /// <summary>
      /// Builds a new list from the grid's items on every read; Cast throws InvalidCastException if
      /// the grid holds anything that is not a SchemaViewEntity.
      /// </summary>
      public List<SchemaViewEntity> VisibleViews
      {
         get
         {
            return View.VisibleItemsAfterFiltering.Cast<SchemaViewEntity>().ToList();
         }
      }


      public virtual UpdateItem SelectedFileForConversion
      {
         get
         {
            return this.selectedFileForConversion;
         }
         set
         {
            if (object.ReferenceEquals(this.selectedFileForConversion, value))
            {
               return;
            }

            // Both checks run against the previous selection, before the field changes. A name or
            // path that is empty or still equal to the old file's default gets the new file's
            // default, and an edited value is kept. Example: old file C:\A\Northwind.dbml with
            // RlinqFileName Northwind, then choosing C:\B\Pubs.dbml sets it to Pubs; had the user
            // typed Model, it stays Model.
            bool shouldUpdateRlinqFileName = this.GetShouldUpdateRlinqFileName(this.selectedFileForConversion);
            bool shouldUpdateDestinationPath = this.GetShouldUpdateDestinationPath(this.selectedFileForConversion);

            this.selectedFileForConversion = value;
            OnPropertyChanged("SelectedFileForConversion");

            // Clearing the selection leaves the name, path and Views as they were.
            if (value == null)
            {
               return;
            }

            this.InititalizeUpdateItem(shouldUpdateRlinqFileName, shouldUpdateDestinationPath, value);
         }
      }

      public virtual bool ExcludeOriginalFile
      {
         get
         {
            return this.excludeOriginalFile;
         }
         set
         {
            if (this.excludeOriginalFile == value)
            {
               return;
            }
            this.excludeOriginalFile = value;
            this.OnPropertyChanged("ExcludeOriginalFile");
         }
      }

      /// <summary>
      /// DestinationRelativePath depends on this value, so it is recomputed after every change.
      /// </summary>
      public virtual string SolutionDirectory
      {
         get
         {
            return this.solutionDirectory;
         }
         set
         {
            if (this.solutionDirectory == value)
            {
               return;
            }
            this.solutionDirectory = value;
            this.OnPropertyChanged("SolutionDirectory");
            this.UpdateDestinationRelativePath();
         }
      }

      public virtual string RlinqFileName
      {
         get
         {
            return this.rlinqFileName;
         }
         set
         {
            if (this.rlinqFileName == value)
            {
               return;
            }
            this.rlinqFileName = value;
            this.OnPropertyChanged(RlinqFileNamePropertyName);
         }
      }

      /// <summary>
      /// Also set by the browse command and by file selection, and each change recomputes
      /// DestinationRelativePath.
      /// </summary>
      public virtual string DestinationPath
      {
         get
         {
            return this.destinationPath;
         }
         set
         {
            if (this.destinationPath == value)
            {
               return;
            }
            this.destinationPath = value;
            this.OnPropertyChanged("DestinationPath");
            this.UpdateDestinationRelativePath();
         }
      }

      /// <summary>
      /// Normally written by UpdateDestinationRelativePath, which overwrites it whenever
      /// SolutionDirectory or DestinationPath changes.
      /// </summary>
      public virtual string DestinationRelativePath
      {
         get
         {
            return this.destinationRelativePath;
         }
         set
         {
            if (this.destinationRelativePath == value)
            {
               return;
            }
            this.destinationRelativePath = value;
            this.OnPropertyChanged("DestinationRelativePath");
         }
      }

      public virtual string Namespace
      {
         get
         {
            return this.@namespace;
         }
         set
         {
            if (this.@namespace == value)
            {
               return;
            }
            this.@namespace = value;
            this.OnPropertyChanged(NamespacePropertyName);
         }
      }

      public virtual string BackupDirectory
      {
         get
         {
            return this.backupDirectory;
         }
         set
         {
            if (this.backupDirectory == value)
            {
               return;
            }
            this.backupDirectory = value;
            this.OnPropertyChanged("BackupDirectory");
         }
      }

      /// <summary>
      /// The RelayCommand is created on the first read and the same instance is returned
      /// afterwards.
      /// </summary>
      public virtual ICommand BrowseProjectFolderCommand
      {
         get
         {
            return this.browseProjectFolderCommand ?? (this.browseProjectFolderCommand = new RelayCommand(c => this.BrowseProjectFolderCommandExecuted(), (string)null));
         }
      }

      /// <summary>
      /// These tooltip properties are filled by InitializeTooltips and have private setters.
      /// </summary>
      public virtual TooltipData DataModelsTooltip { get; private set; }

      public virtual TooltipData ExcludeFileTooltip { get; private set; }

      public virtual TooltipData DefineNamespaceTooltip { get; private set; }

      public virtual TooltipData RlinqFileNameTooltip { get; private set; }

      public virtual TooltipData LocationTooltip { get; private set; }

      public virtual TooltipData BackupLocationTooltip { get; private set; }

      public virtual TooltipData SelectViewsTooltip { get; private set; }
      
      public ICommand SelectDeselectAllCommand { get { return selectDeselectAllCommand; } }
    		
      /// <summary>
      /// Bound to the select-all check box. Setting it changes no entity; SelectDeselectAllCommand
      /// does that.
      /// </summary>
      public bool SelectDeselectAllFlag
      {
         get
         {
            return selectDeselectAllFlag;
         }
         set
         {
            if (selectDeselectAllFlag != value)
            {
               selectDeselectAllFlag = value;
               OnPropertyChanged("SelectDeselectAllFlag");
            }
         }
      }

      #endregion

      #region Overrides of ViewModelBase and Load/Save VM

      /// <summary>
      /// ResetState runs even when the session is null, so the page always starts blank, but then
      /// base.Initialize is skipped. Validate runs after loading so that it sees the loaded
      /// namespace, the default name from the selected file and the project language.
      /// </summary>
      public override void Initialize(IStoreDataContainer session)
      {
         ResetState();

         if (session == null)
         {
            return;
         }

         UpdateViewModelFromSettings(session.GetData<WizardSettings>("WizardSettings"));

         // recalculates the valid state of the view.
         Validate();

         base.Initialize(session);
      }

      /// <summary>
      /// A null session skips both the write-back and base.Deactivate.
      /// </summary>
      public override void Deactivate(IStoreDataContainer session)
      {
         if (session == null)
         {
            return;
         }

         UpdateSettingsFromViewModel(session.GetData<WizardSettings>("WizardSettings"));

         base.Deactivate(session);
      }

      public override void Validate()
      {
         this.RefreshIsValidProperties();
      }

      /// <summary>
      /// Clears ErrorMessage, then reruns only the check whose name matches; the other IsValid flag
      /// keeps its last value when IsDataValid is combined. Any other property name returns an
      /// empty message.
      /// </summary>
      public override string ValidateProperty(string propertyName)
      {
         this.ErrorMessage = string.Empty;

         if (string.Equals(propertyName, RlinqFileNamePropertyName, StringComparison.InvariantCultureIgnoreCase))
         {
            this.IsValidRlinqFileName = this.ValidateRlinqName();
         }

         if (string.Equals(propertyName, NamespacePropertyName, StringComparison.InvariantCultureIgnoreCase))
         {
            this.IsValidNamespace = this.ValidateNamespace();
         }

         this.IsDataValid = this.IsValidRlinqFileName && this.IsValidNamespace;
         return this.ErrorMessage;
      }

      #endregion

      #region Protected

      /// <summary>
      /// SolutionDirectory is set first so the relative path can be computed once the selection
      /// fills DestinationPath. Without a stored selection the first file is chosen, and with no
      /// files nothing is. The browse callback and the project language also come from the
      /// settings.
      /// </summary>
      protected virtual void UpdateViewModelFromSettings(WizardSettings wizardSettings)
      {
         if (wizardSettings == null)
         {
            return;
         }

         SolutionDirectory = wizardSettings.SolutionDirectory;

         FilesForConversion.Clear();
         FilesForConversion.AddRange(wizardSettings.FilesForConversion);

         if (wizardSettings.SelectedFileForConversion != null)
         {
            this.SelectedFileForConversion = wizardSettings.SelectedFileForConversion;
         }
         else if (FilesForConversion.Any())
         {
            this.SelectedFileForConversion = FilesForConversion[0];
         }

         ExcludeOriginalFile = wizardSettings.ExcludeOriginalFile;
         Namespace = wizardSettings.Namespace;
         BrowseProjectFolderCommandCallback = wizardSettings.ShowBrowseForFolderDialog;
         BackupDirectory = wizardSettings.BackupDirectory;
         this.SelectedFileForConversionProjectLanguage = wizardSettings.ProjectLanguage;
      }

      /// <summary>
      /// Revalidates first so the IsValid flags reflect the current text. Only these five values
      /// are written here.
      /// </summary>
      protected virtual void UpdateSettingsFromViewModel(WizardSettings wizardSettings)
      {
         if (wizardSettings == null)
         {
            return;
         }

         this.RefreshIsValidProperties();

         // save data
         wizardSettings.SelectedFileForConversion = this.SelectedFileForConversion;
         wizardSettings.ExcludeOriginalFile = this.ExcludeOriginalFile;
         wizardSettings.FileName = this.IsValidRlinqFileName ? this.RlinqFileName : string.Empty;
         wizardSettings.DestinationPath = this.DestinationPath;
         wizardSettings.Namespace = this.IsValidNamespace ? this.Namespace : string.Empty;
      }

      /// <summary>
      /// Both validators write ErrorMessage, so after this runs it holds the namespace check's
      /// message.
      /// </summary>
      protected virtual void RefreshIsValidProperties()
      {
         this.IsValidRlinqFileName = this.ValidateRlinqName();
         this.IsValidNamespace = this.ValidateNamespace();
         this.IsDataValid = this.IsValidRlinqFileName && this.IsValidNamespace;
      }

      /// <summary>
      /// Views is cleared and refilled only for an L2SUpdateItem; for any other item type the
      /// previous entity list remains.
      /// </summary>
      protected virtual void InititalizeUpdateItem(bool shouldUpdateRlinqFileName, bool shouldUpdateDestinationPath, UpdateItem value)
      {
         if (value == null)
         {
            return;
         }

         if (shouldUpdateRlinqFileName)
         {
            this.RlinqFileName = this.GetRlinqFileNameDefaultValue(value);
         }

         if (shouldUpdateDestinationPath)
         {
            this.DestinationPath = this.GetDestinationPathDefaultValue(value);
         }

         var linqFile = value as L2SUpdateItem;

         if (linqFile!=null)
         {
            this.Views.Clear();
            this.Views.AddRange(linqFile.Tables);            
         }
      }

      /// <summary>
      /// If value passed as parameter is null or the value can be automatticaly generated and is being displayed, then return true, otherwise false.
      /// </summary>
      /// <param name="value">The value.</param>
      /// <returns></returns>
      protected virtual bool GetShouldUpdateRlinqFileName(UpdateItem value)
      {
         // A null item has an empty default, so in that case only an empty RlinqFileName counts as
         // replaceable.
         return string.IsNullOrEmpty(this.RlinqFileName) || this.RlinqFileName == this.GetRlinqFileNameDefaultValue(value);
      }

      /// <summary>
      /// If value passed as parameter is null or the value can be automatticaly generated and is being displayed, then return true, otherwise false.
      /// </summary>
      /// <param name="value">The value.</param>
      /// <returns></returns>
      protected virtual bool GetShouldUpdateDestinationPath(UpdateItem value)
      {
         // Example: previous file C:\Proj\Data\Northwind.dbml gives C:\Proj\Data, so a
         // DestinationPath still equal to that is replaced on the next selection.
         return string.IsNullOrEmpty(this.DestinationPath) || this.DestinationPath == this.GetDestinationPathDefaultValue(value);
      }

      protected virtual string GetRlinqFileNameDefaultValue(UpdateItem value)
      {
         if (value == null)
         {
            return string.Empty;
         }

         // Example: C:\Proj\Data\Northwind.dbml gives Northwind.
         return System.IO.Path.GetFileNameWithoutExtension(value.FullPath);
      }

      /// <summary>
      /// Example: C:\Proj\Data\Northwind.dbml gives C:\Proj\Data. A null item gives an empty
      /// string.
      /// </summary>
      protected virtual string GetDestinationPathDefaultValue(UpdateItem value)
      {
         if (value == null)
         {
            return string.Empty;
         }

         return System.IO.Path.GetDirectoryName(value.FullPath);
      }

      /// <summary>
      /// Example: SolutionDirectory C:\Proj and DestinationPath C:\Proj\Data give \Data, and the
      /// prefix test ignores case. If either value is empty, or the destination does not start with
      /// the solution directory, the full path is shown unchanged.
      /// </summary>
      protected virtual void UpdateDestinationRelativePath()
      {
         if (string.IsNullOrEmpty(this.SolutionDirectory) || string.IsNullOrEmpty(this.DestinationPath) ||
             !this.DestinationPath.StartsWith(this.SolutionDirectory, StringComparison.OrdinalIgnoreCase))
         {
            this.DestinationRelativePath = this.DestinationPath;
         }
         else
         {
            this.DestinationRelativePath = this.DestinationPath.Substring(this.SolutionDirectory.Length);
         }
      }

      /// <summary>
      /// The selection is cleared before RlinqFileName and DestinationPath are nulled. Both are
      /// then empty when the next file is chosen, so that file's defaults are applied.
      /// </summary>
      protected virtual void ResetState()
      {
         this.FilesForConversion.Clear();
         this.SelectedFileForConversion = null;
         this.ExcludeOriginalFile = false;
         this.SolutionDirectory = null;
         this.RlinqFileName = null;
         this.DestinationPath = null;
         this.DestinationRelativePath = null;
         this.Namespace = null;
         this.BackupDirectory = null;
         this.IsValidRlinqFileName = false;
         this.IsValidNamespace = false;
         this.IsDataValid = false;
         this.BrowseProjectFolderCommandCallback = null;
         this.SelectedFileForConversionProjectLanguage = null;
      }

      /// <summary>
      /// Passes the name and project language to the shared validation helper. An empty returned
      /// message means valid, and the message stays in ErrorMessage for ValidateProperty to return.
      /// </summary>
      protected virtual bool ValidateRlinqName()
      {
         this.ErrorMessage = WizardSettingsValidationHelper.Instance.ValidateRlinqName(this.RlinqFileName, this.SelectedFileForConversionProjectLanguage);
         return string.IsNullOrEmpty(this.ErrorMessage);
      }

      protected virtual bool ValidateNamespace()
      {
         this.ErrorMessage = WizardSettingsValidationHelper.Instance.ValidateNamespace(this.Namespace, this.SelectedFileForConversionProjectLanguage);
         return string.IsNullOrEmpty(this.ErrorMessage);
      }

      /// <summary>
      /// The callback comes from WizardSettings.ShowBrowseForFolderDialog; a null or empty result
      /// leaves DestinationPath unchanged.
      /// </summary>
      protected virtual void BrowseProjectFolderCommandExecuted()
      {
         if (this.BrowseProjectFolderCommandCallback == null)
         {
            return;
         }

         string rooStringOfTheSelectedDirectory = this.BrowseProjectFolderCommandCallback();
         if (!string.IsNullOrEmpty(rooStringOfTheSelectedDirectory))
         {
            this.DestinationPath = rooStringOfTheSelectedDirectory;
         }
      }

      /// <summary>
      /// Read by both validators and loaded from WizardSettings.ProjectLanguage.
      /// </summary>
      protected virtual string SelectedFileForConversionProjectLanguage { get; set; }

      /// <summary>
      /// Holds the message from the most recent validator call, or empty when that check passed.
      /// </summary>
      protected virtual string ErrorMessage { get; set; }

      protected virtual bool IsValidRlinqFileName { get; set; }

      protected virtual bool IsValidNamespace { get; set; }

      /// <summary>
      /// Gets or sets the browse project folder command callback.
      /// </summary>
      /// <value>The browse project folder command callback.</value>
      protected virtual Func<string> BrowseProjectFolderCommandCallback { get; set; }

      #endregion

      #region Overrides of ViewModelBase

      /// <summary>
      /// Fills the tooltip properties with fixed titles and texts.
      /// </summary>
      internal override void InitializeTooltips()
      {
         this.DataModelsTooltip = new TooltipData(
            "Select Data Model",
             "Select the data model you want to convert.");

         this.ExcludeFileTooltip = new TooltipData(
            "Exclude Original Data Model",
            "When checked, the wizard will exclude the original data model file from the project and will delete the corresponding connection string from the configuration file.");

         this.DefineNamespaceTooltip = new TooltipData(
            "Define Namespace",
            "The namespace for the newly generated entities. The default value of this setting is the default namespace for the project.");

         this.RlinqFileNameTooltip = new TooltipData(
            "Specify Rlinq File Name",
            "The name for the generated RLINQ file.");

         this.LocationTooltip = new TooltipData(
            "Location for the Rlinq File",
            "A directory path where the RLINQ file will be saved. The default value for that setting is the directory where the target dbml file is located.");

         this.BackupLocationTooltip = new TooltipData(
            "Location for Backup",
            "Location for the backup of your project. The backup will be created in a folder named 'ProjectName_Backup', located in the directory where your project file resides.");

         this.SelectViewsTooltip = new TooltipData(
            "Select Data Model",
             "Select the data model you want to convert.");
      }

      #endregion

      /// <summary>
      /// Applies only to entities the grid shows after filtering, so hidden rows keep their IsView
      /// value. Each change raises PropertyChanged and reruns EntityChecked once per entity.
      /// </summary>
      protected virtual void SelectDeselectAllEntities(bool isSelected)
      {
         SetFlag(VisibleViews, e =>
         {
            e.IsView = isSelected;
         });
      }
      /// <summary>
      /// A null list is ignored; otherwise the action runs on each item in order.
      /// </summary>
      void SetFlag<T>(List<T> items, Action<T> target)
      {
         if (items == null)
         {
            return;
         }
         items.ForEach(target);
      }

      /// <summary>
      /// Example: three visible entities with two checked give false, and all three checked give
      /// true; an empty visible list gives false.
      /// </summary>
      void EntityChecked()
      {
         if (this.Views==null)
         {
            return;
         }

         var currentItems = VisibleViews;
         if (currentItems.Any())
         {
            SelectDeselectAllFlag = currentItems.All(x => x.IsView);
         }
         else
         {
            SelectDeselectAllFlag = false;
         }

         // An empty property name tells bindings that any property may have changed, so they all
         // refresh.
         OnPropertyChanged(string.Empty);
      }
      #region Implementation of IDisposable

      /// <summary>
      /// Dispose(true) is the only path, and it releases the managed handlers.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
      }

      /// <summary>
      /// Detaches the view filter handler and the Views collection handler added in the
      /// constructor.
      /// </summary>
      protected virtual void Dispose(bool disposeManaged)
      {
         if (disposeManaged)
         {
            if (View != null)
            {
               View.GridFiltersChanged -= View_GridFiltersChanged;
            }
            if (this.Views != null)
            {
               this.Views.CollectionChanged -= Views_CollectionChanged;
            }
         }
      }

      #endregion
   }
}
