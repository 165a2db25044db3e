/*
 * Drives a StoredProcedureEditor for a cloned MetaStoredProcedure. The constructor hooks the
 * view's events, fills the schema and return-type choices, then pushes the name, schema, backend
 * and parameter list into the view. When the parameter selection changes, the detail fields are
 * written back into the previously selected parameter and then loaded from the new one.
 * UpdateSettingsFromGui copies the general fields and the parameter list from the view back into
 * the clone.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;


namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Provides general GUI logic for StoredProcedureEditor.
    /// </summary>
    public class StoredProcedureEditorController
    {
        #region Members

        /// <summary>
        /// Created lazily by the View getter, and every method goes through View rather than this
        /// field, so the first access, inside SubscribeToEvents, creates the editor.
        /// </summary>
        private StoredProcedureEditor view;
        private MetaStoredProcedure procedure;
        private MetadataWorker worker;
        /// <summary>
        /// Parameter whose values currently sit in the detail fields; it is null until the first
        /// selection change, and SaveParameterOptionsSelection does nothing while it is null.
        /// </summary>
        private MetaStoredProcedureParameter previousParameter;
        /// <summary>
        /// Suffix for generated names; it starts at 1 and only grows, so after adding param1 and
        /// param2 and removing param2, the next added parameter is named param3.
        /// </summary>
        private int parameterCounter;
        private string defaultParameterName;

        #endregion // Members

        #region Constructors

        /// <summary>
        /// Initializes a new StoredProcedureEditorController that edits a copy of the given MetaStoredProcedure.
        /// </summary>
        /// <param name="procedure">The MetaStoredProcedure whose copy will be edited.</param>
        /// <param name="worker">The MetadataWorker that gives access to the metadata container.</param>
        public StoredProcedureEditorController(MetaStoredProcedure procedure, MetadataWorker worker)
        {
            this.procedure = MetadataWorker.CloneMetaStoredProcedure(procedure);
            this.worker = worker;
            this.parameterCounter = 1;
            this.defaultParameterName = "param";
            // Events are hooked and the choice lists filled before UpdateGuiFromSettings sets the
            // selected schema and the parameters.
            SubscribeToEvents();
            InitializeGuiControls();
            UpdateGuiFromSettings();
        }

        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Acccess to the GUI for this Controller.
        /// </summary>
        public StoredProcedureEditor View
        {
            get
            {
                if (view == null)
                {
                    view = InitializeView();
                }
                return view;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Updates the GUI with values from MetaStoredProcedure.
        /// </summary>
        private void UpdateGuiFromSettings()
        {
            UpdateGeneralGuiFromSettings();
            UpdateParameterGuiFromSettings();
        }

        /// <summary>
        /// Updates the MetaStoredProcedure with values from the GUI.
        /// </summary>
        public bool UpdateSettingsFromGui()
        {
            UpdateSettingsFromGeneralGui();
            UpdateSettingsFromParameterGui();
            return true;

        }

        private StoredProcedureEditor InitializeView()
        {
            return new StoredProcedureEditor();
        }

        private void InitializeGuiControls()
        {
            View.SchemaNames = MetadataWorker.CloneStringList(worker.Container.Schemas);
            
            View.ReturnTypes = worker.Container.PersistentTypes;
        }

        private void UpdateParameterGuiFromSettings()
        {
            // Hands the clone's own Parameters collection to the view;
            // UpdateSettingsFromParameterGui later reads the view's list back into it.
            View.Parameters = procedure.Parameters;
        }

        private void UpdateGeneralGuiFromSettings()
        {
            View.StoredProcedureName = procedure.Name;
            View.SelectedSchema = procedure.SchemaName;
            Backend databaseBackend = worker.Container.BackendType;
            View.SelectedBackend = databaseBackend;
        }

        private void UpdateSettingsFromGeneralGui()
        {
            procedure.Name = View.StoredProcedureName;
            procedure.SchemaName = View.SelectedSchema;
            // Unlike the name and schema, which go into the cloned procedure, the selected backend
            // is written straight into the worker's container.
            worker.Container.BackendType = View.SelectedBackend;
        }

        private void UpdateSettingsFromParameterGui()
        {
            // A snapshot of the view's list is taken before Clear: if the view still holds the
            // very collection assigned in UpdateParameterGuiFromSettings, clearing first would
            // also empty the source and AddRange would add nothing.
            List<MetaStoredProcedureParameter> parameters = new List<MetaStoredProcedureParameter>(View.Parameters);
            procedure.Parameters.Clear();
            procedure.Parameters.AddRange(parameters);
        }

        private void SubscribeToEvents()
        {
            View.ButtonOKClicked += View_ButtonOKClicked;
            View.ButtonCancelClicked += View_ButtonCancelClicked;
            View.ButtonAddClicked += View_ButtonAddClicked;
            View.ButtonRemoveClicked += View_ButtonRemoveClicked;
            View.ButtonUpClicked += View_ButtonUpClicked;
            View.ButtonDownClicked += View_ButtonDownClicked;
            View.ListBoxParametersSelectionChanged += View_ListBoxParametersSelectionChanged;
        }

        private void UnsubscribeFromEvents()
        {
            View.ButtonOKClicked -= View_ButtonOKClicked;
            View.ButtonCancelClicked -= View_ButtonCancelClicked;
            View.ButtonAddClicked -= View_ButtonAddClicked;
            View.ButtonRemoveClicked -= View_ButtonRemoveClicked;
            View.ButtonUpClicked -= View_ButtonUpClicked;
            View.ButtonDownClicked -= View_ButtonDownClicked;
            View.ListBoxParametersSelectionChanged -= View_ListBoxParametersSelectionChanged;
        }

        private void View_ListBoxParametersSelectionChanged(object sender, EventArgs e)
        {
            // The fields are first saved into the old parameter, then previousParameter moves to
            // the new selection, then the fields are loaded from it; swapping the first two steps
            // would write the old fields into the newly selected parameter.
            SaveParameterOptionsSelection();
            this.previousParameter = View.SelectedParameter;
            ChangeParameterOptionsSelection(View.SelectedParameter);
        }

        private void View_ButtonDownClicked(object sender, EventArgs e)
        {
            View.MoveSelectedParameterDown();
        }

        private void View_ButtonUpClicked(object sender, EventArgs e)
        {
            View.MoveSelectedParameterUp();
        }

        private void View_ButtonRemoveClicked(object sender, EventArgs e)
        {
            // After removal the direction, type, scale, length and nullability fields are reset to
            // their defaults.
            View.RemoveParameter(View.SelectedParameter);
            SetUIFieldsToDefault();

        }

        private void View_ButtonAddClicked(object sender, EventArgs e)
        {
            MetaStoredProcedureParameter param = new MetaStoredProcedureParameter();
            
            // Gives the new parameter a generated name and default values, so its SqlType holds a
            // parseable OpenAccessType name before it can be selected.
            SetPropertiesToDefault(param);
           
            View.AddParameter(param);
            View.SelectedParameter = param;
        }

        private void View_ButtonCancelClicked(object sender, EventArgs e)
        {
            View.Close();
        }

        private void View_ButtonOKClicked(object sender, EventArgs e)
        {
           
        }

        private void SaveParameterOptionsSelection()
        {
            if (this.previousParameter != null)
            {
                previousParameter.Name = View.ParameterName;
                previousParameter.Mode = View.SelectedDirection;
                // Stores the enum member name as text; ChangeParameterOptionsSelection parses it
                // back with Enum.Parse.
                previousParameter.SqlType = View.SelectedDataType.ToString();
                previousParameter.Scale = View.ParameterScale;
                previousParameter.Length = View.MaxLength;
                previousParameter.IsNullable = View.IsNullable;
            }
        }

        private void ChangeParameterOptionsSelection(MetaStoredProcedureParameter parameter)
        {
            if (parameter != null)
            {
                View.ParameterName = parameter.Name;
                View.SelectedDirection = parameter.Mode;
                // Enum.Parse throws if SqlType is null or not an OpenAccessType name; the values
                // this class writes always come from OpenAccessType.ToString().
                View.SelectedDataType = (OpenAccessType)Enum.Parse(typeof(OpenAccessType), parameter.SqlType);
                View.ParameterScale = parameter.Scale ?? default(Int32);
                View.MaxLength = parameter.Length ?? default(Int32);
                View.IsNullable = parameter.IsNullable ?? default(bool);
            }
        }

        private void SetUIFieldsToDefault()
        {
            View.SelectedDirection = default(ParameterMode);
            View.SelectedDataType = default(OpenAccessType);
            View.ParameterScale = 0;
            View.MaxLength = 0;
            View.IsNullable = false;
        }

        private void SetPropertiesToDefault(MetaStoredProcedureParameter parameter)
        {
            // The post-increment uses the current counter and then bumps it: with the counter at 1
            // the name is param1 and the counter becomes 2.
            parameter.Name = string.Format("{0}{1}", defaultParameterName, parameterCounter++);
            parameter.Mode = default(ParameterMode);
            parameter.SqlType = default(OpenAccessType).ToString();
            parameter.Scale = 0;
            parameter.Length = 0;
            parameter.IsNullable = false;
        }

        #endregion // Methods
      
    }
}
