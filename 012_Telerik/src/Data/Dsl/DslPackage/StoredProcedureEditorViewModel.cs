/*
 * Backs a Visual Studio editor page that binds a domain method in a DSL domain model to a database
 * stored procedure and chooses what the method returns: nothing, a CLR primitive, a persistent
 * class or a complex shape built from the procedure's result columns. Initialize loads the domain
 * model, metadata container and, in edit mode, the existing method from the session, then fills
 * the bindable lists through UpdateUIFromModel. While the user works, GetResultShape reads result
 * sets through a lazily created schema reader, and the complex-shape commands build or rebuild a
 * DomainMethodReturnShape from the selected result set's parameters. ValidateProperty and
 * ValidateUI fold several flags into IsDataValid. Finish writes the chosen name, return shape,
 * procedure name and result set position back into the model.
 */
using Microsoft.VisualStudio.Modeling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.SPI;
using Telerik.VS.Data.Design;
using Telerik.VS.Data.Design.CommonHelpers;

namespace Telerik.Data.Dsl.DslPackage
{
    public class StoredProcedureEditorViewModel : PartViewModel<IStoredProcedureEditorView>
    {
        /// <summary>
        /// Property name raised by the FunctionName setter and matched in ValidateProperty, so both
        /// places must use this same string.
        /// </summary>
        private const string FunctionNameConst = "FunctionName";

        /// <summary>
        /// Assembly that AddMissingReferences adds to the project when the procedure has a
        /// parameter whose ADO type matches the value checked in HasCursorAdoType.
        /// </summary>
        internal const string OracleAssembly = "Oracle.DataAccess";
        private DomainMethod currentMethod;
        private EnvDTE.Project project;
        private DomainMethodReturnShape currentShape;
        private MetaStoredProcedure currentStoredProcedure = null;
        private bool generateReturnValueOverload = false;
        private bool canCreateComplexType = false;
        private Type selectedCLRType;
        private DomainType selectedPersistentType;
        private DomainMethodReturnShape selectedReturnShape;
        /// <summary>
        /// True when the session supplied an existing DomainMethod to edit; Finish adds the method
        /// to the model only when this is false.
        /// </summary>
        private bool editMode = false;
        private bool parameterCollectionVisible = false;
        private string complexTypeName = string.Empty;
        private IList<MetaStoredProcedure> allAvailableProcedures;
        private IList<MetaPersistentType> allPersitentTypes;
        private IList<Type> clrTypes;
        private IList<DomainMethodReturnShape> returnShapes;
        internal ObservableCollection<StoredProcedureResultSet> resultSets;
        private StoredProcedureResultSet selectedResultSet;
        private string comboValue;
        private bool canEdit;
        private DomainModel domainModel;
        private MetadataContainer container;
        private ISchemaReader schemaReader;
        private IList<StoredProcedureParameterResultShape> parameters;
        private string functionName;
        private bool isGenReturnValueOverloadAvailable = false;
        private MetaType selectedMetaType;
        private DomainFunctionType domainFunctionType;

        private bool showSelectDisabledMessage = true;
        private ICommand getResultShapeCommand;
        private ICommand createComplexTypeCommand;

        private ICommand updateComplexTypeCommand;

        private ICommand lostFocusCommand;
        private bool isNameValid = true;
        private bool isCustomShapeSelected = false;
        /// <summary>
        /// Holds at most one complex shape that CreateComplextTypeFromParameters reuses, so
        /// repeated create or update clicks rebuild one shape object instead of making new ones;
        /// ResetProperties replaces it with an empty list.
        /// </summary>
        private IList<DomainMethodReturnShape> newShapes = new List<DomainMethodReturnShape>();

        public StoredProcedureEditorViewModel()
            : this(new StoredProcedureEditorView())
        {
        }

        public StoredProcedureEditorViewModel(IStoredProcedureEditorView view)
            : base(view)
        {
        }

        public ICommand LostFocusCommand
        {
            get
            {
                if (lostFocusCommand == null)
                {
                    // The relay command ignores its argument and always calls LostFocus with null.
                    lostFocusCommand = new RelayCommand(x => this.LostFocus(null));
                }

                return lostFocusCommand;
            }
        }

        public bool IsNameValid
        {
            get
            {
                return isNameValid;
            }

            set
            {
                isNameValid = value;
                OnPropertyChanged(() => IsNameValid);
            }
        }

        public bool CanEdit
        {
            get
            {
                return canEdit;
            }

            set
            {
                canEdit = value;
                OnPropertyChanged(() => CanEdit);
            }
        }

        public string ComboValue
        {
            // Text of the complex-shape name box; LostFocus turns it into the shape's name.
            get
            {
                return comboValue;
            }

            set
            {
                // Each new value is checked as an identifier, which sets IsNameValid, and then the
                // overall validity is recomputed so the page state follows typing.
                comboValue = value;
                OnPropertyChanged(() => ComboValue);
                ValidateCustomShapeName(value);

                bool procedureSelected = CurrentStoredProcedure != null;
                ValidateUI(procedureSelected);
            }
        }

        public bool CanCreateComplexType
        {
            get
            {
                return canCreateComplexType;
            }

            set
            {
                if (canCreateComplexType != value)
                {
                    canCreateComplexType = value;
                    OnPropertyChanged(() => CanCreateComplexType);
                }
            }
        }

        public DomainType SelectedPersistentType
        {
            get
            {
                return selectedPersistentType;
            }

            set
            {
                if (!ReferenceEquals(selectedPersistentType, value))
                {
                    selectedPersistentType = value;
                    OnPropertyChanged(() => SelectedPersistentType);
                }
            }
        }

        public DomainMethodReturnShape SelectedReturnShape
        {
            get
            {
                return selectedReturnShape;
            }

            set
            {
                if (!ReferenceEquals(selectedReturnShape, value))
                {
                    selectedReturnShape = value;
                    OnPropertyChanged(() => SelectedReturnShape);
                }
            }
        }

        public bool ShowSelectDisabledMessage
        {
            get
            {
                return showSelectDisabledMessage;
            }

            set
            {
                showSelectDisabledMessage = value;
                // ParameterCollectionVisible is kept as the inverse of this flag, and change
                // notices are raised for both properties.
                parameterCollectionVisible = !value;
                OnPropertyChanged(() => ShowSelectDisabledMessage);
                OnPropertyChanged(() => ParameterCollectionVisible);
            }
        }

        public bool ParameterCollectionVisible
        {
            get
            {
                return parameterCollectionVisible;
            }

            set
            {
                parameterCollectionVisible = value;
                OnPropertyChanged(() => ParameterCollectionVisible);
            }
        }

        public ObservableCollection<StoredProcedureResultSet> ResultSets
        {
            get
            {
                return resultSets;
            }

            // Does not raise a change notice; UpdateUIFromModel raises one for ResultSets after
            // loading.
            set
            {
                resultSets = value;
            }
        }

        public DomainMethodReturnShape CurrentReturnShape
        {
            get
            {
                // Falls back lazily to the current method's stored shape; ResetProperties sets the
                // cached value to null so the next read fetches it again from whichever method is
                // current.
                if (currentShape == null && CurrentMethod != null)
                {
                    currentShape = CurrentMethod.DomainMethodReturnShape;
                }

                return currentShape;
            }

            set
            {
                currentShape = value;
            }
        }

        public ISchemaReader SchemaReader
        {
            get
            {
                if (schemaReader == null)
                {
                    // Created on first use from the project and the model settings, so domainModel
                    // must already be loaded; ResetProperties clears it so a new session gets a
                    // new reader.
                    schemaReader = SchemaReaderHelper.GetReaderFromModelSettings(project, domainModel.Bridge.ModelSettings);
                }

                return schemaReader;
            }
        }

        public override string Title
        {
            get
            {
                return "Configure your domain method";
            }
        }

        public override string ShortName
        {
            get
            {
                return "Stored Procedure Editor";
            }
        }

        public IList<MetaStoredProcedure> StoredProcedures
        {
            get
            {
                return allAvailableProcedures;
            }

            set
            {
                allAvailableProcedures = value;
                OnPropertyChanged(() => StoredProcedures);
            }
        }

        public IList<MetaPersistentType> PersistentTypes
        {
            get
            {
                return allPersitentTypes;
            }

            set
            {
                if (!ReferenceEquals(allPersitentTypes, value))
                {
                    allPersitentTypes = value;
                    OnPropertyChanged(() => PersistentTypes);
                }
            }
        }

        public string ConnectionString
        {
            get
            {
                // Each link of the settings chain is checked, and an empty string is returned when
                // any link is null.
                if (domainModel != null && domainModel.Bridge != null && domainModel.Bridge.ModelSettings != null)
                {
                    return domainModel.Bridge.ModelSettings.AppConfigConnectionString;
                }

                return string.Empty;
            }
        }

        public BackendConfiguration BackendConfiguration
        {
            get
            {
                if (domainModel != null && domainModel.Bridge != null && domainModel.Bridge.ModelSettings != null)
                {
                    return domainModel.Bridge.ModelSettings.BackendConfigurationSettings.BackendConfiguration;
                }

                return null;
            }
        }

        public ICommand GetResultShapeCommand
        {
            get
            {
                if (getResultShapeCommand == null)
                {
                    // Created on first access and cached; the command parameter is ignored.
                    getResultShapeCommand = new RelayCommand(x => this.GetResultShape(null));
                }

                return getResultShapeCommand;
            }
        }

        public ICommand UpdateComplexTypeCommand
        {
            get
            {
                if (updateComplexTypeCommand == null)
                {
                    updateComplexTypeCommand = new RelayCommand(x => this.UpdateComplexType(null));
                }

                return updateComplexTypeCommand;
            }
        }

        public ICommand CreateComplexTypeCommand
        {
            get
            {
                if (createComplexTypeCommand == null)
                {
                    createComplexTypeCommand = new RelayCommand(x => this.CreateComplexType(null));
                }

                return createComplexTypeCommand;
            }
        }

        public MetaStoredProcedure CurrentStoredProcedure
        {
            get
            {
                return currentStoredProcedure;
            }

            set
            {
                // A new procedure clears its parameter grid and overload flags, replaces the
                // result sets with the single default placeholder and recomputes overload
                // availability; setting the same instance again does nothing.
                if (!ReferenceEquals(currentStoredProcedure, value))
                {
                    currentStoredProcedure = value;
                    OnPropertyChanged(() => CurrentStoredProcedure);

                    ResetProcedure();
                    InitializeStoredProcedureResultSets(null, true);
                    InitGenReturnValueOverloadProperties();
                }
            }
        }

        public DomainMethod CurrentMethod
        {
            get
            {
                return currentMethod;
            }

            set
            {
                if (!ReferenceEquals(currentMethod, value))
                {
                    currentMethod = value;
                    OnPropertyChanged(() => CurrentMethod);
                }
            }
        }

        public string FunctionName
        {
            get
            {
                return functionName;
            }

            set
            {
                if (!string.Equals(functionName, value))
                {
                    // The comparison runs before trimming, so " Foo" replaces "Foo" and is then
                    // stored as "Foo"; null and empty values are stored unchanged.
                    functionName = string.IsNullOrEmpty(value) ? value : value.Trim();
                    OnPropertyChanged(FunctionNameConst);
                }
            }
        }

        public bool IsGenReturnValueOverloadAvailable
        {
            get
            {
                return isGenReturnValueOverloadAvailable;
            }

            set
            {
                if (isGenReturnValueOverloadAvailable != value)
                {
                    isGenReturnValueOverloadAvailable = value;
                    OnPropertyChanged(() => IsGenReturnValueOverloadAvailable);
                }
            }
        }

        public bool GenerateReturnValueOverload
        {
            get
            {
                return generateReturnValueOverload;
            }

            set
            {
                if (generateReturnValueOverload != value)
                {
                    generateReturnValueOverload = value;
                    OnPropertyChanged(() => GenerateReturnValueOverload);
                }
            }
        }

        public DomainFunctionType DomainFunctionType
        {
            get
            {
                return domainFunctionType;
            }

            set
            {
                if (domainFunctionType != value)
                {
                    domainFunctionType = value;

                    // IsCustomShapeSelected follows the type, and CanCreateComplexType is true
                    // only for Complex with a parameter collection loaded, the same rule the
                    // StoredProcedureParameterCollection setter applies.
                    IsCustomShapeSelected = value == DomainFunctionType.Complex;
                    OnPropertyChanged(() => DomainFunctionType);

                    if (domainFunctionType == DomainFunctionType.Complex)
                    {
                        if (StoredProcedureParameterCollection != null)
                        {
                            CanCreateComplexType = true;
                        }
                    }
                    else
                    {
                        CanCreateComplexType = false;
                    }
                }
            }
        }

        public bool IsCustomShapeSelected
        {
            get
            {
                return isCustomShapeSelected;
            }

            set
            {
                if (isCustomShapeSelected != value)
                {
                    isCustomShapeSelected = value;
                    OnPropertyChanged(() => IsCustomShapeSelected);
                }
            }
        }

        public Type SelectedCLRType
        {
            get
            {
                return selectedCLRType;
            }

            set
            {
                if (selectedCLRType != value)
                {
                    selectedCLRType = value;
                    OnPropertyChanged(() => SelectedCLRType);
                }
            }
        }

        public MetaType SelectedMetaType
        {
            get
            {
                return selectedMetaType;
            }

            set
            {
                if (selectedMetaType != value)
                {
                    selectedMetaType = value;
                    OnPropertyChanged(() => SelectedMetaType);
                }
            }
        }

        public IList<Type> CLRTypes
        {
            get
            {
                if (clrTypes == null)
                {
                    clrTypes = GetClrTypes();
                }

                return clrTypes;
            }
        }

        /// <summary>
        /// Builds the fixed list of 15 CLR types offered for primitive returns; GetCLRTypeName
        /// turns each into the name stored on primitive shapes.
        /// </summary>
        private IList<Type> GetClrTypes()
        {
            IList<Type> types = new List<Type>();
            types.Add(typeof(byte[]));
            types.Add(typeof(bool));
            types.Add(typeof(byte));
            types.Add(typeof(DateTime));
            types.Add(typeof(TimeSpan));
            types.Add(typeof(DateTimeOffset));
            types.Add(typeof(decimal));
            types.Add(typeof(double));
            types.Add(typeof(Guid));
            types.Add(typeof(short));
            types.Add(typeof(int));
            types.Add(typeof(long));
            types.Add(typeof(sbyte));
            types.Add(typeof(float));
            types.Add(typeof(string));
            return types;
        }

        public IList<DomainMethodReturnShape> ReturnShapes
        {
            get
            {
                return returnShapes;
            }

            set
            {
                if (!ReferenceEquals(returnShapes, value))
                {
                    returnShapes = value;
                    OnPropertyChanged(() => ReturnShapes);
                }
            }
        }

        public IList<StoredProcedureParameterResultShape> StoredProcedureParameterCollection
        {
            get
            {
                return parameters;
            }

            set
            {
                if (!ReferenceEquals(parameters, value))
                {
                    parameters = value;
                    OnPropertyChanged(() => StoredProcedureParameterCollection);
                    // Keeps the same rule as the DomainFunctionType setter: creating a complex
                    // type needs Complex mode and a non-null parameter list.
                    if (domainFunctionType == DomainFunctionType.Complex)
                    {
                        CanCreateComplexType = (value != null);
                    }
                    else
                    {
                        CanCreateComplexType = false;
                    }
                }
            }
        }

        public StoredProcedureResultSet SelectedResultSet
        {
            get
            {
                return selectedResultSet;
            }

            set
            {
                if (!ReferenceEquals(selectedResultSet, value))
                {
                    selectedResultSet = value;

                    // set the parameters collection on resultSet selection
                    if (value != null && value.Parameters != null)
                    {
                        StoredProcedureParameterCollection = value.Parameters;
                    }

                    OnPropertyChanged(() => SelectedResultSet);
                }
            }
        }

        /// <summary>
        /// Set by ValidateFunctionName and ResetProperties and read by ValidateUI.
        /// </summary>
        public bool IsFunctionNameValid
        {
            get;
            set;
        }

        public bool IsSelectedCLRTypeValid
        {
            get;
            set;
        }

        public bool IsSelectedMetaTypeValid
        {
            get;
            set;
        }

        public bool IsSelectedReturnShapeValid
        {
            get;
            set;
        }

        /// <summary>
        /// False only when Void is chosen for a procedure known to return more than one result set.
        /// </summary>
        public bool HasMultipleResultSetWithCorrectResultType
        {
            get;
            set;
        }

        internal DomainModel DomainModel
        {
            get
            {
                return domainModel;
            }
        }

        public override void Activate(IStoreDataContainer session)
        {
        }

        public override void Initialize(IStoreDataContainer session)
        {
            // State from any earlier use of this instance is cleared first; if the session lacks
            // required data the page stays in this reset state after an error is shown.
            ResetProperties();

            if (!GetValuesFromSession(session))
            {
                return;
            }

            project = GetSelectedProject();

            string functionName = string.Empty;
            // Setting CurrentStoredProcedure here already fires its reset and result-set setup,
            // and in edit mode CurrentMethod was loaded just before, so overload availability
            // reads that method's flag.
            MetaStoredProcedure selectedStoredProcedure = session.GetData<MetaStoredProcedure>("SelectedStoredProcedure");
            if (selectedStoredProcedure != null)
            {
                CurrentStoredProcedure = selectedStoredProcedure;
                if (!string.IsNullOrEmpty(selectedStoredProcedure.Name))
                {
                    string projectLanguage = domainModel.Settings.NamingSettings.ProjectLanguage;
                    // The default method name is the procedure name made into a valid identifier
                    // for the project language; it stays empty when no procedure or no name was
                    // given.
                    functionName = OpenAccess.Metadata.Inflector.CreateValidIdentifier(selectedStoredProcedure.Name, projectLanguage);
                }
            }

            // Only in new mode is a fresh method created here, with the return-value overload
            // requested by default; UpdateUIFromModel still turns it off unless the backend and
            // procedure allow it.
            if (CurrentMethod == null)
            {
                CurrentMethod = new DomainMethod(domainModel.Store);
                currentMethod.GenerateReturnValueOverload = true;
                CurrentMethod.Name = functionName;
            }

            UpdateUIFromModel();
        }

        internal virtual EnvDTE.Project GetSelectedProject()
        {
            EnvDTE.DTE applicationObject = ServiceLocator.DTEObject;
            return DteHelper2.GetActiveDocumentProject(applicationObject);
        }

        /// <summary>
        /// Restores the page selection from the method's current return shape: a primitive shape is
        /// matched to a CLR type by GetCLRTypeName, a persistent shape to a persistent type by name
        /// and namespace, a complex shape is selected directly, and anything else becomes Void. The
        /// method argument is not read; CurrentReturnShape is used instead.
        /// </summary>
        internal void SetSelectedShape(DomainMethod method)
        {
            if (CurrentReturnShape == null)
            {
                return;
            }

            if (CurrentReturnShape.DomainMethodType == DomainFunctionType.Primitive)
            {
                // Matching uses GetCLRTypeName, so a shape named "ByteArray" selects byte[] and
                // one named "Int32" selects int.
                SelectedCLRType = CLRTypes.FirstOrDefault(x => string.Equals(GetCLRTypeName(x), CurrentReturnShape.Name));
                this.DomainFunctionType = DomainFunctionType.Primitive;
                return;
            }

            if (CurrentReturnShape.DomainMethodType == DomainFunctionType.Complex)
            {
                SelectedReturnShape = CurrentReturnShape;
                this.DomainFunctionType = DomainFunctionType.Complex;
                return;
            }

            if (CurrentReturnShape.DomainMethodType == DomainFunctionType.Persistent)
            {
                SelectedMetaType = PersistentTypes.FirstOrDefault(x => string.Equals(x.Name, CurrentReturnShape.Name)
                    && string.Equals(x.Namespace, CurrentReturnShape.Namespace));
                this.DomainFunctionType = DomainFunctionType.Persistent;
                return;
            }

            this.DomainFunctionType = DomainFunctionType.Void;
        }

        /// <summary>
        /// Loads the domain model, its metadata container and the edit-mode flag in that order,
        /// stopping at the first missing piece with an error; in edit mode the method to edit must
        /// also be present.
        /// </summary>
        private bool GetValuesFromSession(IStoreDataContainer session)
        {
            if (session == null)
            {
                ShowError("The dialog session is not initialized.");
                return false;
            }

            domainModel = session.GetData<DomainModel>("DomainModel");
            if (domainModel == null)
            {
                ShowError("Domain model could not be initialized.");
                return false;
            }

            container = domainModel.OpenAccessMetadata;
            if (container == null)
            {
                ShowError("Telerik Data Access metadata is not initialized.");
                return false;
            }

            editMode = session.GetData<bool>("EditMode");
            if (editMode)
            {
                CurrentMethod = session.GetData<DomainMethod>("DomainMethod");
                if (CurrentMethod == null)
                {
                    ShowError("Domain method is not initialized.");
                    return false;
                }
            }

            return true;
        }

        internal void ResetProperties()
        {
            // Setting CurrentStoredProcedure to null runs its setter, which clears the parameters
            // and resets the result sets, only if a procedure was selected before.
            PersistentTypes = null;
            StoredProcedures = null;
            CurrentStoredProcedure = null;
            CurrentMethod = null;
            StoredProcedureParameterCollection = null;
            SelectedCLRType = null;
            SelectedReturnShape = null;
            SelectedPersistentType = null;
            CurrentReturnShape = null;
            CanCreateComplexType = false;
            FunctionName = string.Empty;
            IsFunctionNameValid = true;
            IsNameValid = true;
            ShowSelectDisabledMessage = true;
            ParameterCollectionVisible = false;
            // A new list is created rather than cleared, so a shape built in an earlier session is
            // not reused.
            newShapes = new List<DomainMethodReturnShape>();
            schemaReader = null;
            CanEdit = false;
        }

        public override void Finish()
        {
            // A pending shape-name edit is committed first so the selected shape carries the name
            // typed in ComboValue.
            if (CanEdit)
            {
                this.LostFocus(null);
            }

            CurrentMethod.Name = FunctionName;
            CurrentMethod.GenerateReturnValueOverload = GenerateReturnValueOverload;

            // Each mapping method sets SelectedReturnShape for the chosen kind, reusing a shape
            // already in the model when one matches; for Primitive and Persistent with nothing
            // selected, SelectedReturnShape keeps its earlier value.
            switch (DomainFunctionType)
            {
                case DomainFunctionType.Void:
                    MapVoidToDomainMethod();
                    break;
                case DomainFunctionType.Primitive:
                    MapPrimitiveTypeToDomainMethod();
                    break;
                case DomainFunctionType.Persistent:
                    MapPersistentTypeToDomainMethod();
                    break;
                case DomainFunctionType.Complex:
                    MapComplexTypeToDomainMethod();
                    break;
                default:
                    throw new ArgumentException("DomainFunctionType");
            }

            // The method is removed from the old shape's method list before the new shape is
            // assigned.
            if (CurrentMethod.DomainMethodReturnShape != null)
            {
                CurrentMethod.DomainMethodReturnShape.DomainMethods.Remove(CurrentMethod);
            }

            CurrentMethod.DomainMethodReturnShape = SelectedReturnShape;

            // New shapes are attached to the model here; shapes already present, compared by Id,
            // are not added again.
            AddShapeToModel(SelectedReturnShape, domainModel);

            // Dereferences CurrentStoredProcedure, so a procedure must be selected; ValidateUI
            // reports the page invalid until one is.
            SetStoredProcedureNameToMethod();
            if (SelectedResultSet != null)
            {
                // The stored position is the result set's index in the schema reader's list,
                // counting result sets dropped for missing column names.
                CurrentMethod.ResultSetSequence = SelectedResultSet.Position;
            }

            // In edit mode the method is already part of the model, so it is added only for a new
            // method.
            if (!editMode)
            {
                domainModel.DomainMethods.Add(CurrentMethod);
            }

            AddMissingReferences();

            base.Finish();
        }

        private void SetStoredProcedureNameToMethod()
        {
            CurrentMethod.StoredProcedureName = this.CurrentStoredProcedure.FullName;
        }

        internal void MapComplexTypeToDomainMethod()
        {
            if (SelectedReturnShape != null)
            {
                SelectedReturnShape.DomainMethodType = DomainFunctionType.Complex;
            }
        }

        internal void MapVoidToDomainMethod()
        {
            // One shared Void shape is reused for all methods; a new one named "Void" is created
            // only when the model has none.
            SelectedReturnShape = domainModel.DomainMethodReturnShapes.FirstOrDefault(x => x.DomainMethodType == DomainFunctionType.Void);
            if (SelectedReturnShape != null)
            {
                return;
            }

            SelectedReturnShape = new DomainMethodReturnShape(domainModel.Store);
            SelectedReturnShape.Name = "Void";
            SelectedReturnShape.DomainMethodType = DomainFunctionType.Void;
        }

        internal void MapPrimitiveTypeToDomainMethod()
        {
            if (SelectedCLRType != null)
            {
                string shapeName = GetCLRTypeName(SelectedCLRType);
                // An existing primitive shape with the same name in the type's namespace or the
                // model namespace is reused; otherwise a new shape is created, to be added to the
                // model by Finish.
                SelectedReturnShape = GetShapeFromModel(DomainFunctionType.Primitive, shapeName, SelectedCLRType.Namespace, domainModel);
                if (SelectedReturnShape == null)
                {
                    SelectedReturnShape = new DomainMethodReturnShape(domainModel.Store);
                    SelectedReturnShape.Name = shapeName;
                    SelectedReturnShape.Namespace = SelectedCLRType.Namespace;
                    SelectedReturnShape.DomainMethodType = DomainFunctionType.Primitive;
                }
            }
        }

        internal void MapPersistentTypeToDomainMethod()
        {
            if (SelectedMetaType != null)
            {
                Guid elementGuid = SelectedMetaType.Id;
                // The selected metadata type is located in the DSL store by its Id; when no domain
                // class has that Id, SelectedReturnShape is left unchanged.
                DomainClass typeFromModel = DomainModelHelper.GetElement<DomainClass>(this.domainModel.Store, elementGuid);
                if (typeFromModel != null)
                {
                    DomainMethodReturnShape persistentShapeFromModel = GetShapeFromModel(DomainFunctionType.Persistent, typeFromModel.Name, typeFromModel.Namespace, domainModel);
                    if (persistentShapeFromModel != null)
                    {
                        SelectedReturnShape = persistentShapeFromModel;
                        return;
                    }
                    else
                    {
                        SelectedReturnShape = new DomainMethodReturnShape(this.domainModel.Store);
                        SelectedReturnShape.DomainMethodType = DomainFunctionType.Persistent;
                        SelectedReturnShape.Name = typeFromModel.Name;
                        // A class without a namespace gives the shape the model's namespace, which
                        // GetShapeFromModel also accepts when matching later.
                        string typeNamespace = string.IsNullOrEmpty(typeFromModel.Namespace) ? domainModel.Namespace : typeFromModel.Namespace;
                        SelectedReturnShape.Namespace = typeNamespace;
                    }
                }
            }
        }

        /// <summary>
        /// Finds a shape of the given kind whose name matches and whose namespace equals either the
        /// requested one or the model's own namespace; the first match is returned, or null when
        /// none or when the model is null.
        /// </summary>
        internal static DomainMethodReturnShape GetShapeFromModel(DomainFunctionType domainFunctionType, string name, string @namespace, DomainModel domainModel)
        {
            if (domainModel == null)
            {
                return null;
            }

            IList<DomainMethodReturnShape> shapes = domainModel.DomainMethodReturnShapes.Where(x => x.DomainMethodType == domainFunctionType).ToList();
            return shapes.FirstOrDefault(x => string.Equals(x.Name, name) && (string.Equals(x.Namespace, @namespace) || string.Equals(x.Namespace, domainModel.Namespace)));
        }

        private static void AddShapeToModel(DomainMethodReturnShape shape, DomainModel domainModel)
        {
            if (shape == null)
            {
                return;
            }

            // Shapes are compared by Id rather than by name, so two distinct shapes that share a
            // name can both be in the model.
            foreach (DomainMethodReturnShape modelShape in domainModel.DomainMethodReturnShapes)
            {
                if (shape.Id == modelShape.Id)
                {
                    return;
                }
            }

            domainModel.DomainMethodReturnShapes.Add(shape);
        }

        /// <summary>
        /// Recomputes the validity flags touched by the named property and then IsDataValid; only a
        /// function name check produces a message.
        /// </summary>
        public override string ValidateProperty(string propertyName)
        {
            string valueError = string.Empty;
            bool procedureSelected = CurrentStoredProcedure != null;

            // Validating the name
            if (string.Equals(propertyName, FunctionNameConst))
            {
                valueError = ValidateFunctionName();
            }
            else if (string.Equals(propertyName, "DomainFunctionType"))
            {
                // Changing the return kind first marks every kind-specific check as passing, then
                // re-evaluates only the check that applies to the new kind, so a stale failure
                // from another kind cannot block the page.
                IsNameValid = true;
                IsSelectedCLRTypeValid = true;
                IsSelectedMetaTypeValid = true;
                IsSelectedReturnShapeValid = true;
                HasMultipleResultSetWithCorrectResultType = true;
                if (DomainFunctionType == DomainFunctionType.Primitive)
                {
                    IsSelectedCLRTypeValid = SelectedCLRType != null;
                }
                else if (DomainFunctionType == DomainFunctionType.Persistent)
                {
                    IsSelectedMetaTypeValid = SelectedMetaType != null;
                }
                else if (DomainFunctionType == DomainFunctionType.Complex)
                {
                    // Complex mode re-checks the typed shape name as well as requiring a selected
                    // shape.
                    ValidateCustomShapeName(ComboValue);
                    IsSelectedReturnShapeValid = SelectedReturnShape != null;
                }
                else if (DomainFunctionType == DomainFunctionType.Void)
                {
                    // Void is rejected for a procedure flagged with several result sets; that flag
                    // is set only after GetProcedureResultSets has read the schema.
                    if(CurrentStoredProcedure != null && CurrentStoredProcedure.HasMultipleResultSet)
                    {
                        HasMultipleResultSetWithCorrectResultType = false;
                    }
                }
            }
            else if (string.Equals(propertyName, "SelectedCLRType") && DomainFunctionType == DomainFunctionType.Primitive)
            {
                IsSelectedCLRTypeValid = SelectedCLRType != null;
            }
            else if (string.Equals(propertyName, "SelectedMetaType") && DomainFunctionType == DomainFunctionType.Persistent)
            {
                IsSelectedMetaTypeValid = SelectedMetaType != null;
            }
            else if (string.Equals(propertyName, "SelectedReturnShape") && DomainFunctionType == DomainFunctionType.Complex)
            {
                IsSelectedReturnShapeValid = SelectedReturnShape != null;
            }

            if (CurrentStoredProcedure == null)
            {
                procedureSelected = false;
            }

            ValidateUI(procedureSelected);

            return valueError;
        }

        private void ValidateUI(bool procedureSelected)
        {
            // All flags must hold, for example a valid name and a selected CLR type with no
            // procedure selected still gives false.
            this.IsDataValid
                = IsFunctionNameValid
                && IsNameValid
                && IsSelectedCLRTypeValid
                && IsSelectedMetaTypeValid
                && IsSelectedReturnShapeValid
                && procedureSelected
                && HasMultipleResultSetWithCorrectResultType;
        }

        /// <summary>
        /// Checks the name in two steps: it must be a valid identifier in the project language,
        /// then no other method in the model may already use it, so an edited method can keep its
        /// own name.
        /// </summary>
        private string ValidateFunctionName()
        {
            string projectLanguage = domainModel.Settings.NamingSettings.ProjectLanguage;
            bool isValid = OpenAccess.Metadata.Inflector.IsValidIdentifier(FunctionName, projectLanguage);
            if (!isValid)
            {
                IsFunctionNameValid = false;

                bool isVb = NamingStrategyUtilities.IsVbLanguage(projectLanguage);
                // Only two labels are used in the message; any language not recognised as VB is
                // reported as CSharp.
                string language = isVb ? "Visual Basic" : "CSharp";
                return string.Format("'{0}' is not valid {1} identifier.", FunctionName, language);
            }
            else
            {
                int count = domainModel.DomainMethods.Count(x => string.Equals(x.Name, FunctionName) && !ReferenceEquals(x, this.CurrentMethod));
                if (count > 0)
                {
                    IsFunctionNameValid = false;
                    return "Method with this name already exists.";
                }
                else
                {
                    IsFunctionNameValid = true;
                    return string.Empty;
                }
            }
        }

        public void UpdateUIFromModel()
        {
            if (CurrentMethod == null)
            {
                return;
            }

            FunctionName = CurrentMethod.Name;
            // The return-value overload is offered only for a selected procedure that is not a
            // function on an MsSql backend.
            IsGenReturnValueOverloadAvailable = CurrentStoredProcedure != null
                                                && !CurrentStoredProcedure.IsFunction
                                                && container.BackendType == Backend.MsSql;
            GenerateReturnValueOverload = IsGenReturnValueOverloadAvailable && CurrentMethod.GenerateReturnValueOverload;
            InitGenReturnValueOverloadProperties();
            // The kind is reset to Void first; in edit mode SetSelectedShape then restores the
            // method's real kind.
            this.DomainFunctionType = DomainFunctionType.Void;
            // Procedures that use default mapping are not offered.
            StoredProcedures = container.StoredProcedures.Where(x => !x.UseDefaultMapping).ToList();
            PersistentTypes = container.PersistentTypes;
            // ToList makes a separate list, so shapes added to ReturnShapes by CreateComplexType
            // are not in the model until Finish adds the selected one.
            ReturnShapes = domainModel.DomainMethodReturnShapes.Where(x => x.DomainMethodType == DomainFunctionType.Complex).ToList();
            if (editMode)
            {
                SetSelectedShape(CurrentMethod);
            }

            OnPropertyChanged(() => ResultSets);
        }

        /// <summary>
        /// Same rule as in UpdateUIFromModel, but it also tolerates a missing container or method,
        /// because it runs from the CurrentStoredProcedure setter, which can fire before a session
        /// is loaded.
        /// </summary>
        private void InitGenReturnValueOverloadProperties()
        {
            this.IsGenReturnValueOverloadAvailable = CurrentStoredProcedure != null
                                            && container != null
                                            && !CurrentStoredProcedure.IsFunction
                                            && container.BackendType == Backend.MsSql;
            GenerateReturnValueOverload = IsGenReturnValueOverloadAvailable && CurrentMethod != null && CurrentMethod.GenerateReturnValueOverload;
        }

        /// <summary>
        /// Builds or rebuilds the complex shape from the current parameter grid, shows it in the
        /// list, selects it and opens its name for editing.
        /// </summary>
        internal void CreateComplexType(object parameter)
        {
            DomainMethodReturnShape createdComplexReturnShape 
                = CreateComplextTypeFromParameters(domainModel, StoredProcedureParameterCollection, CurrentStoredProcedure, SelectedResultSet, newShapes);
            if (!ReturnShapes.Contains(createdComplexReturnShape))
            {
                ReturnShapes.Add(createdComplexReturnShape);
                OnPropertyChanged(() => ReturnShapes);
            }

            // complexTypeName is set only during UpdateComplexType, so a rebuilt shape keeps the
            // name the user had given it.
            if (!string.IsNullOrEmpty(complexTypeName))
            {
                createdComplexReturnShape.Name = complexTypeName;
            }

            SelectedReturnShape = createdComplexReturnShape;
            // Setting ComboValue also validates the name; CanEdit lets LostFocus or Finish commit
            // it to the shape.
            ComboValue = createdComplexReturnShape.Name;
            CanEdit = true;
        }

        /// <summary>
        /// Appends a counter until the name is free: with "GetOrders" and "GetOrders1" taken, it
        /// tries "GetOrders1", strips the last character, appends 2 and returns "GetOrders2". A
        /// name not yet taken is returned unchanged.
        /// </summary>
        internal static string GenerateUniqueNameForShape(string selectedName, IList<DomainMethodReturnShape> shapes)
        {
            if (MethodWithSuchNameExists(selectedName, shapes))
            {
                int i = 2;
                selectedName += "1";
                while (MethodWithSuchNameExists(selectedName, shapes))
                {
                    selectedName = selectedName.Remove(selectedName.Length - 1);
                    selectedName += i.ToString();
                    i++;
                }
            }

            return selectedName;
        }

        internal static bool MethodWithSuchNameExists(string suggestion, IList<DomainMethodReturnShape> shapes)
        {
            if (shapes == null)
            {
                return false;
            }

            foreach (DomainMethodReturnShape shape in shapes)
            {
                if (string.Equals(shape.Name, suggestion))
                {
                    return true;
                }
            }

            return false;
        }

        internal void UpdateComplexType(object parameter)
        {
            if (SelectedReturnShape == null)
            {
                return;
            }

            // Proceeds when no other method uses the shape, or when the user confirms the warning.
            if (ShowWarningIfNeeded())
            {
                complexTypeName = SelectedReturnShape.Name;
                // The old shape is removed by Id from both the model and the list;
                // CreateComplexType may hand back the same object held in newShapes, now with
                // rebuilt properties.
                RemoveCustomShapeFromDslModel(SelectedReturnShape, domainModel, ReturnShapes);
                CreateComplexType(null);
                complexTypeName = string.Empty;
            }
        }

        private bool ShowWarningIfNeeded()
        {
            string warningMessage = "Modifying this shape will remove it from all methods that were previously using it. Do you want to continue?";
            return !IsShapeMappedToMoreMethods(SelectedReturnShape, CurrentMethod, domainModel) || ShowWarning(warningMessage);
        }

        /// <summary>
        /// Reports whether any method other than the given one refers to this shape instance; any
        /// null argument gives false.
        /// </summary>
        private static bool IsShapeMappedToMoreMethods(DomainMethodReturnShape domainMethodReturnShape, DomainMethod domainMethod, DomainModel domainModel)
        {
            if (domainModel == null || domainMethod == null || domainMethodReturnShape == null)
            {
                return false;
            }

            foreach (DomainMethod model in domainModel.DomainMethods)
            {
                if (model.DomainMethodReturnShape == domainMethodReturnShape && model != domainMethod)
                {
                    return true;
                }
            }

            return false;
        }

        internal static DomainMethodReturnShape CreateComplextTypeFromParameters(DomainModel domainModel,
            IList<StoredProcedureParameterResultShape> storedProcedureParameterCollection,
            MetaStoredProcedure currentStoredProcedure)
        {
            return CreateComplextTypeFromParameters(domainModel, storedProcedureParameterCollection, currentStoredProcedure, null, null);
        }

        internal static DomainMethodReturnShape CreateComplextTypeFromParameters(DomainModel domainModel,
            IList<StoredProcedureParameterResultShape> storedProcedureParameterCollection,
            MetaStoredProcedure currentStoredProcedure,
            StoredProcedureResultSet resultSet,
            IList<DomainMethodReturnShape> newShapes)
        {
            // Returns null when the model, parameter list or procedure is missing.
            if (domainModel == null || storedProcedureParameterCollection == null || currentStoredProcedure == null)
            {
                return null;
            }

            string language = "C#";
            if (domainModel != null
                && domainModel.Settings != null
                && domainModel.Settings.NamingSettings != null)
            {
                language = domainModel.Settings.NamingSettings.ProjectLanguage;
            }

            string resultSetName = resultSet != null ? resultSet.ResultSetName : string.Empty;
            // The base name is the procedure name followed by the result set name, for example
            // "GetOrders" plus "Result1" gives "GetOrdersResult1", which is then made unique
            // against the model's shapes.
            string name = currentStoredProcedure.Name + resultSetName;

            string uniqueName = GenerateUniqueNameForShape(name, domainModel.DomainMethodReturnShapes);
            // Spaces are stripped after the uniqueness check.
            uniqueName = uniqueName.Replace(" ", "");

            DomainMethodReturnShape complexType = null;
            if (newShapes != null)
            {
                // The first shape in newShapes is reused, keeping its existing name and namespace.
                complexType = newShapes.FirstOrDefault();
            }

            if (complexType == null)
            {
                complexType = new DomainMethodReturnShape(domainModel.Store);
                complexType.Name = uniqueName;
                complexType.Namespace = domainModel.Namespace;
            }

            // Properties are rebuilt from scratch: only parameters marked Generate become
            // properties, named as valid identifiers for the project language, with the
            // parameter's nullability and CLR type.
            complexType.Properties.Clear();
            foreach (StoredProcedureParameterResultShape parameter in storedProcedureParameterCollection)
            {
                if (parameter.Generate)
                {
                    Property property = new Property(complexType.Store);
                    string camelCasePropName = OpenAccess.Metadata.NamingStrategyUtilities.CreateValidIdentifier(parameter.PropertyName, language);
                    property.Name = camelCasePropName;
                    property.Nullable = parameter.IsNullable;
                    property.FieldName = FixFieldName(property, domainModel);
                    property.Type = parameter.ClrType;
                    complexType.Properties.Add(property);
                }
            }

            // The shape is recorded only into an empty list, so newShapes holds the first shape
            // built in this session.
            if (newShapes != null && newShapes.Count == 0)
            {
                newShapes.Add(complexType);
            }

            return complexType;
        }

        internal void LostFocus(object parameter)
        {
            // While the typed name is invalid the edit stays open and the shape keeps its old
            // name.
            if(!IsNameValid)
            {
                return;
            }

            CanEdit = false;

            if (SelectedReturnShape != null)
            {
                // Fallback language string passed to the identifier conversion when the project or
                // its code model is not available.
                string language = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
                if(project != null && project.CodeModel != null)
                {
                    language = project.CodeModel.Language.ToString();
                }

                string shapeName = OpenAccess.Metadata.Inflector.CreateValidIdentifier(ComboValue, language);
                SelectedReturnShape.Name = shapeName;
            }
        }

        /// <summary>
        /// Reads the procedure's result sets from the database, shows them with the parameter grid
        /// visible, and recomputes the Void rule and overall validity.
        /// </summary>
        internal void GetResultShape(object parameter)
        {
            if (CurrentStoredProcedure == null)
            {
                ShowError("No Procedure selected. Please select a procedure first");
                return;
            }
            
            IList<MetaResultSet> resultSetList = GetProcedureResultSets();
            // A null list means the read failed or was refused, and an error has already been
            // shown.
            if (resultSetList == null)
            {
                return;
            }

            InitializeStoredProcedureResultSets(resultSetList, false);

            if (DomainFunctionType == DomainFunctionType.Void && CurrentStoredProcedure != null && CurrentStoredProcedure.HasMultipleResultSet)
            {
                HasMultipleResultSetWithCorrectResultType = false;
            }
            else
            {
                HasMultipleResultSetWithCorrectResultType = true;
            }

            bool procedureSelected = true;
            if (CurrentStoredProcedure == null)
            {
                procedureSelected = false;
            }

            ValidateUI(procedureSelected);
        }

        internal IList<MetaResultSet> GetProcedureResultSets()
        {
            try
            {
                // Reading SchemaReader here creates it if needed; the read stops only when no
                // reader exists and the model settings hold no connection string.
                if (SchemaReader == null && domainModel.Settings != null && string.IsNullOrEmpty(domainModel.Settings.AppConfigConnectionString))
                {
                    ShowError("No connection string has been found. A connection string is needed for obtaining the procedure schema!");
                    return null;
                }

                // The schema is read into a clone so the model's procedure metadata is not
                // changed, apart from the HasMultipleResultSet flag set below.
                MetaStoredProcedure metaStoredProcedure = MetadataWorker.CloneMetaStoredProcedure(CurrentStoredProcedure);

                ProcessStoredProcedureParameters(CurrentStoredProcedure, metaStoredProcedure);

                SchemaReader.GetProcedureResultSets(metaStoredProcedure);

                // The flag is written on the original procedure so ValidateProperty and
                // GetResultShape can apply the Void rule later.
                if(metaStoredProcedure.ResultSets.Count > 1)
                {
                    CurrentStoredProcedure.HasMultipleResultSet = true;
                }
                else
                {
                    CurrentStoredProcedure.HasMultipleResultSet = false;
                }

                return metaStoredProcedure.ResultSets;
            }
            catch (Exception)
            {
                ShowError("Unable to retrieve the result shape.");

                return null;
            }
        }

        internal void InitializeStoredProcedureResultSets(IList<MetaResultSet> resultSetList, bool showSelectDisabledMessage)
        {
            // An existing collection is cleared rather than replaced, so bindings to it keep
            // seeing the same instance.
            if (ResultSets == null)
            {
                ResultSets = new ObservableCollection<StoredProcedureResultSet>();
            }
            else
            {
                ResultSets.Clear();
            }

            if (resultSetList != null)
            {
                bool tooMany = false;
                ITypeResolver resolver = SchemaReader.GetTypeResolver(container);
                int position = 0;
                foreach (MetaResultSet resultSet in resultSetList)
                {
                    // Position counts every result set, including dropped ones: with sets 0 and 2
                    // valid and set 1 invalid, the kept sets have positions 0 and 2.
                    StoredProcedureResultSet sprocResultSet = new StoredProcedureResultSet(resultSet, position, resolver);
                    if (sprocResultSet.IsValid)
                    {
                        ResultSets.Add(sprocResultSet);
                    }
                    else
                    {
                        tooMany = true;
                    }
                    position++;
                }

                if (tooMany)
                {
                    ShowError("The return schema of your procedure contains columns with no names. Those result sets will be ignored until proper names are assigned to them.");
                }
            }

            // A default placeholder is added when nothing valid was found, so there is always one
            // result set to select.
            if (ResultSets.Count == 0)
            {
                ResultSets.Add(new DefaultStoredProcedureResultSet());
            }

            ShowSelectDisabledMessage = showSelectDisabledMessage;
            // Selecting the first set also loads its parameters into the grid through the
            // SelectedResultSet setter.
            SelectedResultSet = ResultSets.FirstOrDefault();
        }

        #region Validations

        internal void ValidateCustomShapeName(string customShapeName)
        {
            // Requires domainModel; a name that is not a valid identifier in the project language
            // sets IsNameValid to false.
            var projectLanguage = domainModel.Settings.NamingSettings.ProjectLanguage;
            IsNameValid = Telerik.OpenAccess.Metadata.Inflector.IsValidIdentifier(customShapeName, projectLanguage);
        }

        #endregion

        /// <summary>
        /// Removes every shape with this Id from the model and, when given, from the page's list; a
        /// null shape or model does nothing.
        /// </summary>
        internal static void RemoveCustomShapeFromDslModel(DomainMethodReturnShape shape, DomainModel domainModel, IList<DomainMethodReturnShape> returnShapes)
        {
            if (shape == null || domainModel == null)
            {
                return;
            }

            EnumerableHelper.RemoveAll<DomainMethodReturnShape>(domainModel.DomainMethodReturnShapes, x => x.Id == shape.Id);
            if (returnShapes != null)
            {
                EnumerableHelper.RemoveAll<DomainMethodReturnShape>(returnShapes, x => x.Id == shape.Id);
            }
        }

        internal static void RemoveCustomShapeFromDslModel(DomainMethodReturnShape shape, DomainModel domainModel)
        {
            RemoveCustomShapeFromDslModel(shape, domainModel, null);
        }

        internal static bool HasRefCursorParameter(MetaStoredProcedure procedure)
        {
            // A null procedure or one with no parameters gives false; otherwise the first matching
            // parameter decides.
            if (procedure == null || procedure.Parameters.Count == 0)
            {
                return false;
            }

            foreach (var parameter in procedure.Parameters)
            {
                if (HasCursorAdoType(parameter))
                {
                    return true;
                }
            }

            return false;
        }

        internal static bool HasCursorAdoType(MetaStoredProcedureParameter parameter)
        {
            if (parameter == null || parameter.AdoType == null)
            {
                return false;
            }

            // The nullable AdoType value is read through the OpenAccessType enum and compared as
            // an integer with a fixed value; a parameter with no AdoType never matches.
            OpenAccessType openAccessType = (OpenAccessType)parameter.AdoType.Value;
            return (int)openAccessType == -10;
        }

        internal void AddMissingReferences()
        {
            // The reference is added only when the assembly path can be resolved from the GAC.
            if (HasRefCursorParameter(this.CurrentStoredProcedure))
            {
                string oraclePath = GACUtils.GetAssemblyPath(OracleAssembly);
                if (!string.IsNullOrEmpty(oraclePath))
                {
                    Telerik.OpenAccess.Common.UI.Utils.AddReference(this.project, OracleAssembly);
                }
            }
        }

        /// <summary>
        /// Clears per-procedure state when the selected procedure changes; the result sets
        /// themselves are rebuilt by the caller.
        /// </summary>
        private void ResetProcedure()
        {
            StoredProcedureParameterCollection = null;
            ShowSelectDisabledMessage = true;
            HasMultipleResultSetWithCorrectResultType = true;
            IsGenReturnValueOverloadAvailable = false;
            GenerateReturnValueOverload = false;
        }

        private string GetCLRTypeName(Type clrType)
        {
            if (clrType == null)
            {
                return string.Empty;
            }

            // Workaround for byte name property returns "Byte[]}".
            if (clrType == typeof(byte[]))
            {
                return "ByteArray";
            }

            return clrType.Name;
        }

        /// <summary>
        /// The field name is an underscore followed by the Inflector's camelized property name; a
        /// null property gives an empty string.
        /// </summary>
        private static string FixFieldName(Property property, DomainModel domainModel)
        {
            if (property == null)
            {
                return string.Empty;
            }

            string camelizedValue = OpenAccess.Metadata.Inflector.Camelize(property.Name);
            return "_" + camelizedValue;
        }

        /// <summary>
        /// Restricts the clone's parameters to those whose names exist in the original, in the
        /// original's order: with original a, b and clone b, a, c the result is the clone's a and
        /// b, and c is dropped.
        /// </summary>
        private static void ProcessStoredProcedureParameters(MetaStoredProcedure originalStoredProcedure, MetaStoredProcedure clonedStoredProcedure)
        {
            if (originalStoredProcedure == null || clonedStoredProcedure == null)
            {
                return;
            }

            List<MetaStoredProcedureParameter> parameters = new List<MetaStoredProcedureParameter>();
            foreach (MetaStoredProcedureParameter parameter in originalStoredProcedure.Parameters)
            {
                string paramName = parameter.Name;
                MetaStoredProcedureParameter param = clonedStoredProcedure.Parameters.FirstOrDefault(x => string.Equals(paramName, x.Name));
                if (param != null)
                {
                    parameters.Add(param);
                }
            }

            clonedStoredProcedure.Parameters = parameters;
        }
    }
}
