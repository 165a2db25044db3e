#pragma warning disable 1591

namespace Telerik.OpenAccess.Web.Design
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Reflection;
    using System.Web.UI.WebControls;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Descriptor;

    #endregion using

    public abstract class ParameterEditorViewModel : Common.UI.PartViewModel<Common.UI.IView>
    {
        #region fields

        private IServiceProvider serviceProvider = null;
        private OpenAccessLinqDataSource dataSourceControl = null;

        private Dictionary<Type, string> parameterTypeValuePropertyMap = new Dictionary<Type, string>();
        private Dictionary<Type, string> parameterTypeLabelTextMap = new Dictionary<Type, string>();

        // Selection results
        private OpenAccessLinqDataSourceTypeItem selectedParameterType;
        private ControlItem selectedControlItem;
        private bool isSelectParameterTypeEnabled;
        private bool isParameterEditorVisible;
        private bool isParameterPropertyTextBoxVisible;
        private bool isParameterPropertyComboBoxVisible;
        private bool isAddEnabled;
        private bool isParameterNameEnabled;
        private string defaultValue;
        private string parameterMember = null;
        private string parameterMemberLabelText = null;

        private IList<OpenAccessLinqDataSourceTypeItem> parameterTypeItems = new List<OpenAccessLinqDataSourceTypeItem>();
        private IList<ControlItem> controlItems = new List<ControlItem>();
        #endregion

        #region ctor

        public ParameterEditorViewModel(Common.UI.IView view)
            : base(view)
        {
        }
        #endregion


        #region public properties

        public Dictionary<Type, string> ParameterTypeLabelTextMap
        {
            get
            {
                if ((parameterTypeLabelTextMap == null) || (parameterTypeLabelTextMap.Count == 0))
                {
                    parameterTypeLabelTextMap = GetParameterTypeLabelTextMap();
                }

                return parameterTypeLabelTextMap;
            }
        }

        internal Dictionary<Type, string> ParameterTypeValuePropertyMap
        {
            get
            {
                if ((parameterTypeValuePropertyMap == null) || (parameterTypeValuePropertyMap.Count == 0))
                {
                    parameterTypeValuePropertyMap = GetParameterTypeToValuePropertyMap();
                }

                return parameterTypeValuePropertyMap;
            }
        }

        internal OpenAccessLinqDataSource DataSourceControl 
        {
            get
            {
                return dataSourceControl;
            }
            set
            {
                dataSourceControl = value; 
            }
        }
        
        internal IServiceProvider ServiceProvider 
        {
            get
            {
                return this.serviceProvider;
            }
            set
            {
                this.serviceProvider = value;
            }
        }

        /// <summary>
        /// Currently selected control of type ControlItem.
        /// The view is responsible for raising this event.
        /// </summary>
        public ControlItem SelectedControlItem
        {
            get { return this.selectedControlItem; }
            set
            {
                if (value != this.selectedControlItem)
                {
                    this.selectedControlItem = value;
                    base.OnPropertyChanged("SelectedControlItem");
                }
            }
        }

        /// <summary>
        /// Gets a read-only list of all the available controls in the page.
        /// </summary>
        public IList<ControlItem> ControlItems
        {
            get
            {
                if ((controlItems == null) || (controlItems.Count == 0))
                {
                    controlItems = GetControlItems();
                }

                return controlItems;
            }
        }

        public string ParameterMember
        {
            get
            {
                return parameterMember;
            }
            set
            {
                if (value != parameterMember)
                {
                    parameterMember = value;
                    base.OnPropertyChanged("ParameterMember");
                }
            }
        }

        public string DefaultValue 
        {
            get
            {
                return defaultValue;
            }
            set 
            {
                if (value != defaultValue)
                {
                    defaultValue = value;
                    base.OnPropertyChanged("DefaultValue");
                }
            }
        }

        /// <summary>
        /// Currently selected type of paramater of type OpenAccessLinqDataSourceTypeItem
        /// The view is responsible for raising this event.
        /// </summary>
        public OpenAccessLinqDataSourceTypeItem SelectedParameterType
        {
            get { return this.selectedParameterType; }
            set
            {
                if (value != this.selectedParameterType)
                {
                    this.selectedParameterType = value;
                    base.OnPropertyChanged("SelectedParameterType");
                }
            }
        }
        
        public IList<OpenAccessLinqDataSourceTypeItem> ParameterTypeItems
        {
            get
            {
                return this.parameterTypeItems;
            }
            set 
            {
                this.parameterTypeItems = value;
                base.OnPropertyChanged("ParameterTypeItems");
            }
        }

        public string ParameterMemberLabelText
        {
            get
            {
                return parameterMemberLabelText;
            }
            set
            {
                if (value != parameterMemberLabelText)
                {
                    parameterMemberLabelText = value;
                    base.OnPropertyChanged("ParameterMemberLabelText");
                }
            }
        }
        
        public virtual bool IsAddEnabled
        {
            get
            {
                return this.isAddEnabled;
            }
            set
            {
                this.isAddEnabled = value;
            }
        }

        public bool IsParameterPropertyTextBoxVisible
        {
            get
            {
                return isParameterPropertyTextBoxVisible;
            }
            set
            {
                if (value != isParameterPropertyTextBoxVisible)
                {
                    isParameterPropertyTextBoxVisible = value;
                    base.OnPropertyChanged("IsParameterPropertyTextBoxVisible");
                }
            }
        }

        public bool IsParameterPropertyComboBoxVisible
        {
            get
            {
                return isParameterPropertyComboBoxVisible;
            }
            set
            {
                if (value != isParameterPropertyComboBoxVisible)
                {
                    isParameterPropertyComboBoxVisible = value;
                    base.OnPropertyChanged("IsParameterPropertyComboBoxVisible");
                }
            }
        }


        public bool IsSelectParameterTypeEnabled
        {
            get
            {
                return isSelectParameterTypeEnabled;
            }
            set
            {
                if (value != isSelectParameterTypeEnabled)
                {
                    isSelectParameterTypeEnabled = value;
                    base.OnPropertyChanged("IsSelectParameterTypeEnabled");
                }
            }
        }

        public bool IsParameterEditorVisible
        {
            get
            {
                return isParameterEditorVisible;
            }
            set
            {
                if (value != isParameterEditorVisible)
                {
                    isParameterEditorVisible = value;
                    base.OnPropertyChanged("IsParameterEditorVisible");
                }
            }
        }

        public bool IsParameterNameEnabled
        {
            get
            {
                return isParameterNameEnabled;
            }
            set
            {
                if (isParameterNameEnabled != value)
                {
                    isParameterNameEnabled = value;
                    base.OnPropertyChanged("IsParameterNameEnabled");
                }
            }
        }

        #endregion

        #region base class overrides

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "SelectedParameterType") 
            {
                SetSelectedParameterType();
                SetIsParameterSourceSelected();
            }
            else if (propertyName == "SelectedControlItem")
            {
                SetSelectedControlItem();
            }
            else if (propertyName == "ParameterMember")
            {
                SetSelectedParameterMember();
            }
        }

        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            IServiceProvider sp = session.GetData<IServiceProvider>("ServiceProvider");
            if (sp == null)
            {
                throw new ArgumentOutOfRangeException("session");
            }

            OpenAccessLinqDataSource dsc = session.GetData<OpenAccessLinqDataSource>("DataSource");
            if (dsc == null)
            {
                throw new ArgumentOutOfRangeException("session");
            }

            this.serviceProvider = sp;
            this.dataSourceControl = dsc;
            this.ParameterTypeItems = OpenAccessLinqDataSourceWorker.GetParameterTypes();
        }

        #endregion

        #region helper methods

        internal Dictionary<Type, string> GetParameterTypeLabelTextMap()
        {
            return new Dictionary<Type, string>
            {
                { typeof(Parameter), String.Empty },
                { typeof(ControlParameter), "Control ID:" },
                { typeof(CookieParameter), "Cookie name:" },
                { typeof(FormParameter), "Form field:" },
                { typeof(ProfileParameter), "Property name:" },
                { typeof(QueryStringParameter), "QueryString field:" },
                { typeof(SessionParameter), "Session field:" },
                { typeof(System.Web.UI.WebControls.RouteParameter), "Route key:" },
            };

        }
        
        internal Dictionary<Type, string> GetParameterTypeToValuePropertyMap()
        {
            return new Dictionary<Type, string>
            {
                { typeof(Parameter), String.Empty },
                { typeof(CookieParameter), "CookieName" },
                { typeof(FormParameter), "FormField" },
                { typeof(ProfileParameter), "PropertyName" },
                { typeof(QueryStringParameter), "QueryStringField" },
                { typeof(SessionParameter), "SessionField" },
                { typeof(System.Web.UI.WebControls.RouteParameter), "RouteKey" },
            };
        }

        internal virtual IList<ControlItem> GetControlItems()
        {
            IList<ControlItem> controlItems = OpenAccessLinqDataSourceWorker.GetControlItems(serviceProvider, dataSourceControl);
            if (controlItems == null)
            {
                controlItems = new List<ControlItem>();
            }

            return controlItems;
        }

        protected void SetSelectedParameterType()
        {

            if (this.SelectedParameterType == null)
            {
                IsParameterEditorVisible = false;
                IsParameterPropertyComboBoxVisible = false;
                IsParameterPropertyTextBoxVisible = false;
                return;
            }

            IsParameterEditorVisible = true;

            this.DefaultValue = String.Empty;
            this.ParameterMemberLabelText = GetParameterLabelText();

            IsAddEnabled = false;

            if (this.SelectedParameterType.Type == typeof (Parameter))
            {
                IsParameterPropertyComboBoxVisible = false;
                IsParameterPropertyTextBoxVisible = false;
                IsAddEnabled = true;
            }
            else if (this.SelectedParameterType.Type == typeof (ControlParameter))
            {
                IsParameterPropertyComboBoxVisible = true;
                IsParameterPropertyTextBoxVisible = false;
                this.SelectedControlItem = null;
            }
            else
            {
                IsParameterPropertyComboBoxVisible = false;
                IsParameterPropertyTextBoxVisible = true;
                this.ParameterMember = String.Empty;
            }
        }

        private void SetIsParameterSourceSelected()
        {
            if (this.SelectedParameterType == null)
            {
                IsParameterNameEnabled = false;
                return;
            }

            IsParameterNameEnabled = true;
        }

        private void SetSelectedControlItem()
        {
            if (this.SelectedControlItem == null)
            {
                this.IsAddEnabled = false;
                return;
            }

            this.IsAddEnabled = true;
        }
        
        private void SetSelectedParameterMember()
        {
            if (String.IsNullOrEmpty(this.ParameterMember))
            {
                this.IsAddEnabled = false;
                return;
            }

            this.IsAddEnabled = true;
        }

        private string GetParameterLabelText()
        {
            if (SelectedParameterType != null)
            {
                Type tt = SelectedParameterType.Type;
                if (tt != null)
                {
                    return ParameterTypeLabelTextMap[tt];
                }
            }

            return String.Empty;
        }
        #endregion


        #region public methods

        /// <summary>
        /// Gets a parameter based on the input from the view. The method returns null if
        /// there is no valid result - parameter type or control is not selected.
        /// The method must be called only when the user clicks Ok.
        /// Do not edit the properties on the already existing parameter, because it will be
        /// shared with the current project, hence may introduce undesired side-effects.
        /// </summary>
        /// <returns>Parameter instance or null</returns>
        public virtual Parameter GetParameter(string proposedName, Type clrType)
        {
            if (SelectedParameterType == null)
            {
                return null;
            }

            Type parameterType = SelectedParameterType.Type;
            if (!typeof (Parameter).IsAssignableFrom(parameterType))
            {
                return null;
            }

            Parameter parameter = Activator.CreateInstance(parameterType) as Parameter;
            parameter.Name = proposedName;
            parameter.DefaultValue = this.DefaultValue;

            OpenAccessLinqDataSourceWorker.SetParameterType(parameter, clrType);
            if (parameter is ControlParameter)
            {
                ConfigureControlParameter(parameter);
            }
            else
            {
                ConfigureParameter(parameter, parameterType);
            }

            return parameter;
        }

        private void ConfigureControlParameter(Parameter parameter)
        {
            ControlParameter controlParameter = parameter as ControlParameter;
            if (controlParameter == null)
            {
                return;
            }

            ControlItem controlItem = this.SelectedControlItem;
            if (controlItem == null)
            {
                return;
            }

            controlParameter.ControlID = controlItem.ControlID;
            controlParameter.PropertyName = controlItem.PropertyName;
        }

        private void ConfigureParameter(Parameter parameter, Type parameterType)
        {
            if (parameter == null)
            {
                return;
            }

            string parameterValuePropertyName = this.ParameterTypeValuePropertyMap[parameterType];
            string parameterPropertyValue = this.ParameterMember;

            if (String.IsNullOrEmpty(parameterValuePropertyName) || String.IsNullOrEmpty(parameterPropertyValue))
            {
                return;
            }

            PropertyInfo pi = parameterType.GetProperty(parameterValuePropertyName);
            if (pi != null)
            {
                pi.SetValue(parameter, parameterPropertyValue, null);
            }
        }

        public virtual void ResetSelection()
        {
            this.SelectedParameterType = null;
            this.SelectedControlItem = null;
            this.ParameterMember = String.Empty;
            this.ParameterMemberLabelText = String.Empty;

            // hide the bottom part
            this.IsParameterEditorVisible = false;
            this.IsParameterPropertyComboBoxVisible = false;
            this.IsParameterPropertyTextBoxVisible = false;

            this.IsAddEnabled = false;

        }
        #endregion
    }
}
