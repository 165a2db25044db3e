/*
 * Abstract base for a dialog view model that edits one kind of expression for an
 * OpenAccessLinqDataSource; subclasses supply the expression type and how data source state is
 * applied and updated. RegisterViews creates the child parameter editor and keeps it, and
 * Initialize then uses that editor, so registration must come first. Initialize also places the
 * component's site and the data source into Session. LoadConfiguration and SaveConfiguration
 * exchange configuration objects through Session under a shared key.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    public abstract class ExpressionEditorViewModel : DialogViewModelBase<IContainerView>
    {
        #region Fields

        /// <summary>
        /// Assigned only in RegisterViews, so it stays null until registration and ParameterEditor
        /// returns null before then.
        /// </summary>
        private CustomParameterEditorViewModel parameterEditor;

        #endregion

        #region methods

        internal abstract void ApplyDataSourceConfiguration(DataSourceState configuration);

        internal abstract void UpdateDataSourceState(DataSourceState state);

        #endregion

        #region properties
        
        public abstract string ExpressionType { get; }

        #endregion

        public ExpressionEditorViewModel()
            : this(new ExpressionEditorView())
        {
        }

        public ExpressionEditorViewModel(IContainerView view)
            : base(view)
        { }

        public CustomParameterEditorViewModel ParameterEditor
        {
            get
            {
                return this.parameterEditor;
            }
        }

        /// <summary>
        /// Order matters here: arguments are validated, Session is filled, the editor action is set
        /// and pages are initialized, and only then is the subclass asked to apply the state.
        /// </summary>
        internal virtual void Initialize(DataSourceState dataSourceState, System.ComponentModel.IComponent component)
        {
            if (dataSourceState == null)
            {
                throw new ArgumentNullException("dataSourceState");
            }

            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            // Any other component type is rejected with ArgumentOutOfRangeException rather than
            // ArgumentNullException.
            if (!(component is OpenAccessLinqDataSource))
            {
                throw new ArgumentOutOfRangeException("component");
            }

            Session.SetData<System.IServiceProvider>("ServiceProvider", component.Site);
            Session.SetData<OpenAccessLinqDataSource>("DataSource", component as OpenAccessLinqDataSource);

            this.ParameterEditor.ActionName = this.ExpressionType;
            this.InitializePages();

            ApplyDataSourceConfiguration(dataSourceState);
        }

        /// <summary>
        /// Each call builds a fresh T and replaces whatever Session held under configKey, so
        /// SaveConfiguration must use the same key to write it back.
        /// </summary>
        internal T LoadConfiguration<T>(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties, string configKey)
            where T : IDataSourceConfiguration, new()
        {
            T item = new T();
            item.LoadState(state, properties);
            Session.SetData<T>(configKey, item);
            return item;
        }

        internal void SaveConfiguration<T>(DataSourceState state, string configKey)
            where T : IDataSourceConfiguration
        {
            T configuration = Session.GetData<T>(configKey);
            // When Session returns null for the key, the state is left unchanged.
            if (configuration != null)
            {
                configuration.SaveState(state);
            }
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            List<IViewModelRegistration> registrations = new List<IViewModelRegistration>();

            ViewModelRegistration<CustomParameterEditorViewModel> parameterRegistration = new ViewModelRegistration<CustomParameterEditorViewModel>();
            this.parameterEditor = parameterRegistration.ViewModelInstance;
            registrations.Add(parameterRegistration);

            return registrations;
        }

        public override string Title
        {
            get
            {
                // For example, an ExpressionType of "Where" gives "Where Expression Editor".
                return string.Format("{0} Expression Editor", ExpressionType);
            }
        }
    }
}
