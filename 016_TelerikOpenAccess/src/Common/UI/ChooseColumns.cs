/*
 * Backs a dialog that lets the user pick which members of a persistent type are shown in a
 * List/Details view. The constructor that takes a map and endpoint data reads the endpoint's
 * persistent type. It then builds a working list of FieldSettings, either cloned from the map's
 * entry for that type or generated from the type's members. The user edits that working copy, and
 * the OK command writes it back into the shared map under the type and closes the window with a
 * true result. Cancel closes with false and leaves the map as it was.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;
using System.Windows.Input;
using System.Windows;
using Telerik.OpenAccess.Util;
using System.Windows.Controls;
using Telerik.OpenAccess.Infrastructure.Utilities;
using System.Collections;
using Telerik.OpenAccess.Infrastructure.Services;
using TL = Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class ChooseColumnsViewModel : PartViewModel<IChooseColumnsView>
    {
        /// <summary>
        /// Map from persistent type to its chosen column settings; it comes from the caller and is
        /// written to in place only by SaveChangesToDictionary.
        /// </summary>
        internal IDictionary<TL.MetaPersistentType, IList<FieldSettings>> tableListMapMap;
        private EndpointData selectedEndpointData;
        private TL.MetaPersistentType persistentType;
        private IList<FieldSettings> fieldSettings;
        private ICommand okCommand;
        private ICommand cancelCommand;
        private Window window;
        public ChooseColumnsViewModel()
            : this(new ChooseColumnsView())
        {
        }

        public ChooseColumnsViewModel(IDictionary<TL.MetaPersistentType, IList<FieldSettings>> tableListMapMap, EndpointData selectedEndpointData)
            : this(new ChooseColumnsView())
        {
            this.tableListMapMap = tableListMapMap;
            this.selectedEndpointData = selectedEndpointData;
            // Without endpoint data the persistent type stays null, so CreateFieldSettings returns
            // null and FieldSettings is null as well.
            if (this.selectedEndpointData != null)
            {
                this.persistentType = this.selectedEndpointData.PersistentType;
            }
            this.fieldSettings = CreateFieldSettings(this.persistentType, this.tableListMapMap);
        }

        /// <summary>
        /// Returns null for a null type. If the map already holds an entry for the type, a clone is
        /// returned, so edits made in the dialog do not reach the map before OK. Otherwise one
        /// setting is made per member from MetadataWorker.GetAllMembers, with IsEnabled and IsValid
        /// both taken from IsValidMember, so only valid members start enabled.
        /// </summary>
        internal static IList<FieldSettings> CreateFieldSettings(TL.MetaPersistentType metaPersistentType, IDictionary<TL.MetaPersistentType, IList<FieldSettings>> tableListMapMap)
        {
            if (metaPersistentType == null)
            {
                return null;
            }
            if (tableListMapMap != null && tableListMapMap.ContainsKey(metaPersistentType))
            {
                return CloneFieldSettings(tableListMapMap[metaPersistentType]);
            }
            IList<FieldSettings> fieldSettings = new List<FieldSettings>();
            IEnumerable<MetaMember> allMembers = MetadataWorker.GetAllMembers(metaPersistentType);
            foreach (MetaMember member in allMembers)
            {
                bool isValid = DynamicDataMemberHelper.IsValidMember(member);
                FieldSettings setting = new FieldSettings(member.PropertyName, isValid, isValid);
                fieldSettings.Add(setting);
            }
            return fieldSettings;
        }

        /// <summary>
        /// Builds a new list holding a Clone of each entry, so flag changes on the copy leave the
        /// originals untouched; a null list gives null.
        /// </summary>
        internal static IList<FieldSettings> CloneFieldSettings(IList<FieldSettings> originalFieldSettings)
        {
            if (originalFieldSettings == null)
            {
                return null;
            }
            IList<FieldSettings> clonedSettings = new List<FieldSettings>();
            foreach (FieldSettings fieldSetting in originalFieldSettings)
            {
                clonedSettings.Add(fieldSetting.Clone());
            }
            return clonedSettings;
        }

        public ChooseColumnsViewModel(IChooseColumnsView view)
            : base(view)
        {
        }

        public override string Title
        {
            get 
            {
                return "Choose members to display in the List/Details view";
            }
        }

        public override string ShortName
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Casts the view to a Window and caches it; if the view is not a Window the result stays
        /// null, the cast is retried on each read, and CloseWindow throws.
        /// </summary>
        public Window Window
        {
            get
            {
                if (this.window == null)
                {
                    this.window = this.View as Window;
                }
                return window;
            }
        }

        public IList<FieldSettings> FieldSettings
        {
            get
            {
                return this.fieldSettings;
            }
        }
        public TL.MetaPersistentType PersistentType
        {
            get { return this.persistentType; }
            set { this.persistentType = value; }
        }

        public override void Initialize(IStoreDataContainer session)
        {
        }

        public override void Activate(IStoreDataContainer session)
        {
        }

        public override void Deactivate(IStoreDataContainer session)
        {
        }

        /// <summary>
        /// Does nothing without a persistent type; when the map has no entry for that type, the
        /// working list is replaced by an empty one, dropping any generated settings.
        /// </summary>
        internal void UpdateModelFromView()
        {
            if (this.PersistentType == null)
            {
                return;
            }
            if (this.tableListMapMap == null || !this.tableListMapMap.ContainsKey(this.PersistentType))
            {
                this.fieldSettings = new List<FieldSettings>();
            }
        }

        internal void UpdateViewFromModel()
        {
        }

        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    // The command parameter is ignored; the action always runs with a null
                    // argument.
                    this.okCommand = new RelayCommand(x => OkCommandAction(null), (string)null);
                }
                return this.okCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(x => CancelCommandAction(null), (string)null);
                }
                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Saving comes before closing, so the map already holds the edited list when the caller
        /// sees the dialog result.
        /// </summary>
        private void OkCommandAction(object argument)
        {
            SaveChangesToDictionary();
            CloseWindow(true);
        }

        internal void SaveChangesToDictionary()
        {

            if ((this.tableListMapMap == null) || (this.PersistentType == null))
            {
                return;
            }
            // Stores the working list itself, not a copy, adding the entry for the type or
            // replacing an existing one.
            this.tableListMapMap[this.PersistentType] = this.FieldSettings;
        }

        internal void CancelCommandAction(object argument)
        {
            CloseWindow(false);
        }

        /// <summary>
        /// Throws InvalidOperationException when the view is not a Window; the DialogResult set
        /// here is the value the caller of ShowDialog receives.
        /// </summary>
        internal virtual void CloseWindow(bool result)
        {
            if (this.Window == null)
            {
                throw new System.InvalidOperationException("Invalid Window");
            }
            this.Window.DialogResult = result;
            this.Window.Close();
        }


    }
    /// <summary>
    /// One member's column choice: IsEnabled is the editable check state, and IsValid keeps the
    /// validity result recorded when the setting was generated.
    /// </summary>
    public class FieldSettings
    {
        public FieldSettings(string propertyName, bool isEnabled, bool isValid = true)
        {
            this.IsEnabled = isEnabled;
            this.PropertyName = propertyName;
            this.IsValid = isValid;

        }

        public bool IsEnabled
        {
            get;
            set;
        }

        public bool IsValid
        {
            get;
            set;
        }

        public string PropertyName
        {
            get;
            set;
        }



        /// <summary>
        /// Copies all three values into a new instance; CloneFieldSettings relies on this to keep
        /// the dialog's copy separate from the map.
        /// </summary>
        public FieldSettings Clone()
        {
            return new FieldSettings(this.PropertyName, this.IsEnabled, this.IsValid);
        }

    }


}
