/*
 * Drives the association editor dialog. A SetModelData overload seeds the source and target
 * classes and an optional existing association. Initialize then builds an AssociationDataModel,
 * stores it and the bridge in the session, hooks both pages' AssociationName changes and selects
 * the conceptual or relational page. RegisterHeaderView and RegisterViews must run before
 * SetModelData, because they create the header and page view models it dereferences. Finish checks
 * a cleaned clone of the data model and rejects on the first failure. If all checks pass, it
 * writes the association into the OpenAccess metadata and then into the DSL model inside a
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.Data.Dsl.DslPackage
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    public class AssociationEditorViewModel : DialogViewModelBase<IContainerView>
    {
        #region Constants

        /// <summary>
        /// {0} is the navigation property name and {1} the persistent type's name; filled in by
        /// ValidateNavigationMembers.
        /// </summary>
        private const string MemberAlreadyExistMessage = "Member with name '{0}' is already defined in the {1} class.";

        #endregion

        #region Private fields

        /// <summary>
        /// Copied into the data model as EnableChangeOfEndpoints; left true only by the overload
        /// that opens the dialog without preselected classes.
        /// </summary>
        private bool enableChangeOfEndPoints = true;

        /// <summary>
        /// The DSL association being edited, or null when creating. When set, Finish updates
        /// instead of adding, and validation removes the old association from the cloned metadata
        /// first.
        /// </summary>
        private Association dslAssociation;

        private DomainClass sourceClass;
        private DomainClass targetClass;
        private DslBridge bridge;

        private AssociationConceptualViewModel conceptualViewModel;
        private AssociationRelationalViewModel relationalViewModel;

        private AssociationHeaderViewModel associationHeaderViewModel;

        /// <summary>
        /// True only when editing an existing association; it stops page-driven name changes from
        /// overwriting the header's name.
        /// </summary>
        private bool keepAssociationName;

        #endregion

        #region Constructors

        public AssociationEditorViewModel()
            : this(new AssociationEditorView())
        {
        }

        public AssociationEditorViewModel(IContainerView view)
            : base(view)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Opens the dialog for a new association with free end points. Every field is reset so
        /// that values from an earlier use of this instance do not carry over.
        /// </summary>
        public void SetModelData(DomainModel domainModel)
        {
            sourceClass = null;
            targetClass = null;
            dslAssociation = null;

            enableChangeOfEndPoints = true;
            keepAssociationName = false;

            associationHeaderViewModel.SetAssociationName(string.Empty, false);

            Initialize(domainModel);
        }

        /// <summary>
        /// Opens the dialog for a new association between two given classes with fixed end points.
        /// The domain model is taken from whichever class is not null; if both are null, Initialize
        /// throws.
        /// </summary>
        public void SetModelData(DomainClass sourceClass, DomainClass targetClass)
        {
            this.sourceClass = sourceClass;
            this.targetClass = targetClass;
            dslAssociation = null;
            keepAssociationName = false;
            associationHeaderViewModel.SetAssociationName(string.Empty, false);

            enableChangeOfEndPoints = false;

            DomainModel domainModel = GetDomainModelFromDomainClasses(sourceClass, targetClass);
            Initialize(domainModel);
        }

        /// <summary>
        /// Opens the dialog to edit an existing association. The ends are fixed, and the
        /// association's current name is kept in the header.
        /// </summary>
        public void SetModelData(Association association)
        {
            if (association == null)
            {
                throw new ArgumentNullException("association");
            }

            dslAssociation = association;
            associationHeaderViewModel.AssociationName = association.Name;
            sourceClass = association.Source;
            targetClass = association.Target;

            enableChangeOfEndPoints = false;
            keepAssociationName = true;

            DomainModel domainModel = GetDomainModelFromDomainClasses(association.Source, association.Target);
            Initialize(domainModel);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Prefers the source class and falls back to the target; returns null when both are null.
        /// </summary>
        private DomainModel GetDomainModelFromDomainClasses(DomainClass sourceClass, DomainClass targetClass)
        {
            DomainModel domainModel = null;
            DomainClass domainTypeForDomainModel =  sourceClass ?? targetClass;
            if (domainTypeForDomainModel != null)
            {
                domainModel = domainTypeForDomainModel.DomainModel;
            }

            return domainModel;
        }

        /// <summary>
        /// Throws on a null model. Otherwise it builds and stores the data model the pages work on,
        /// then subscribes to the page events; Finish and Cancel remove those subscriptions again.
        /// </summary>
        private void Initialize(DomainModel domainModel)
        {
            if (domainModel == null)
            {
                throw new ArgumentNullException("domainModel");
            }

            this.bridge = domainModel.Bridge;

            // Create AssociationDataModel
            var associationDataModel = new AssociationDataModel();
            associationDataModel.Bridge =  bridge;
            var sourcePersistentType = bridge.GetPersistentTypeForClass(sourceClass);
            var targetPersistentType = bridge.GetPersistentTypeForClass(targetClass);
            var existingAssociation = bridge.GetMetaAssociationForAssociation(dslAssociation);
            // Only an edited association whose type is OneToOne is flagged; a new association
            // always starts as not one-to-one.
            associationDataModel.IsOneToOneAssociation = existingAssociation != null && existingAssociation.AssociationType == AssociationType.OneToOne;
            associationDataModel.ExistingAssociation = existingAssociation;

            associationDataModel.SourcePersistentType = sourcePersistentType;
            associationDataModel.TargetPersistentType = targetPersistentType;
            associationDataModel.EnableChangeOfEndpoints = enableChangeOfEndPoints;

            // The pages, InitializePages and Finish read these objects back by these exact keys,
            // so the strings must match at every GetData call.
            this.Session.SetData("AssociationDataModel", associationDataModel);
            this.Session.SetData("DslBridge", bridge);

            // subscribe for the AssociationName changed event
            this.relationalViewModel.PropertyChanged += RelationalViewModel_PropertyChanged;
            this.conceptualViewModel.PropertyChanged += ConceptualViewModel_PropertyChanged;

            this.InitializePages();
        }

        /// <summary>
        /// Throws if Initialize has not stored the data model yet. Join-table associations open on
        /// the relational page; all others open on the conceptual page.
        /// </summary>
        protected override void InitializePages()
        {
            base.InitializePages();

            var dataModel = this.Session.GetData<AssociationDataModel>("AssociationDataModel");

            if (dataModel == null)
            {
                throw new Exception("Data Model can not be null.");
            }

            if (dataModel.IsJoinTableAssociation)
            {
                this.SelectedViewModel = this.relationalViewModel;
            }
            else
            {
                this.SelectedViewModel = this.conceptualViewModel;
            }
        }

        public override IViewModelRegistration RegisterHeaderView()
        {
            var reg = new ViewModelRegistration<AssociationHeaderViewModel>();
            // The created header instance is kept so that SetModelData and UpdateAssociationName
            // can set its name.
            this.associationHeaderViewModel = reg.ViewModelInstance;
            return reg;
        }

        /// <summary>
        /// Registers the conceptual page before the relational one and keeps both instances for
        /// page selection, event wiring and resetting.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews()
        {
            var registrations = new List<IViewModelRegistration>();

            var conceptual = new ViewModelRegistration<AssociationConceptualViewModel>();
            var relational = new ViewModelRegistration<AssociationRelationalViewModel>();

            registrations.Add(conceptual);
            registrations.Add(relational);

            this.conceptualViewModel = conceptual.ViewModelInstance;
            this.relationalViewModel = relational.ViewModelInstance;

            return registrations;
        }

        /// <summary>
        /// Returns true when no rule applies (null result) or the result is valid. Results with
        /// only non-error details also pass; otherwise only the first error is shown.
        /// </summary>
        public bool Validate(MetaAssociation newAssociation)
        {

            var validationResult = this.ValidateAssociation(newAssociation);

            if (validationResult == null || validationResult.IsValid)
            {
                return true;
            }

            // For example, one warning and two errors give count 2, so the first error's message
            // is shown and false is returned.
            var count = validationResult.Details.Count(d => d.Type == ValidationDetailType.Error);
            if (count > 0)
            {
                var validationDetail = validationResult.Details.First(d => d.Type == ValidationDetailType.Error);
                this.ShowError(validationDetail.Message);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Picks a rule by association kind and returns null for any other kind. The rule runs
        /// against a clone of the bridge's metadata, so the live model is not changed. An exception
        /// in this block leaves the result null, which Validate counts as success.
        /// </summary>
        public IValidationResult ValidateAssociation(MetaAssociation newAssociation)
        {
            var storeContainer = new StoreDataContainer();
            storeContainer.SetData(ValidationDataKeys.TypeResolver, this.bridge.TypeResolver);

            IValidationRule validationRule = null;
            if (newAssociation is MetaJoinTableAssociation)
            {
                validationRule = new JoinTableAssociationValidationRule(true);
            }
            else if (newAssociation is MetaForeignKeyAssociation)
            {
                validationRule = new ForeignKeyAssociationValidationRule(true);
            }

            if (validationRule == null)
            {
                return null;
            }

            IValidationResult validationResult = null;

            try
            {
                validationRule.SetDataContainer(storeContainer);
                var metaContainerClone = MetadataWorker.CloneMetadataContainer(this.bridge.MetaModel);
                validationRule.SetMetadataContainer(metaContainerClone);

                if (this.dslAssociation != null)
                {
                    // we need to remove the old association in case we are editing an existing one
                    var oldAssociation = metaContainerClone.Associations.FirstOrDefault(
                                a => a.Id == this.dslAssociation.Id);
                    metaContainerClone.Associations.Remove(oldAssociation);
                }

                // The new association is added to the clone before validation, so the rule sees it
                // alongside the rest of the model.
                metaContainerClone.Associations.Add(newAssociation);
                validationResult = validationRule.Validate(newAssociation);
            }
            catch
            {
                // ignored
            }

            return validationResult;
        }

        /// <summary>
        /// Header and selected page are deactivated, then every part is activated again, all with
        /// the shared session. Each failed check returns before base.Finish and before either model
        /// is touched.
        /// </summary>
        public override void Finish()
        {
            this.HeaderViewModel.Deactivate(this.Session);
            this.SelectedViewModel.Deactivate(this.Session);

            this.ActivateParts();

            if (!this.ValidateDialog())
            {
                return;
            }

            var dataModel = this.Session.GetData<AssociationDataModel>("AssociationDataModel");

            // The clone is cleaned with RemovePartialMappings, leaving the session's data model,
            // which the pages use, as it was.
            var cloneDataModel = dataModel.Clone();
            cloneDataModel.RemovePartialMappings();

            if (!ValidateAssociationDataModel(cloneDataModel))
            {
                return;
            }

            MetaAssociation newAssociation = cloneDataModel.GetNewAssociation();

            // This reads the session's data model rather than the cleaned clone.
            if (!ValidateNavigationMembers())
            {
                return;
            }

            // validates the new association
            if (!this.Validate(newAssociation))
            {
                return;
            }

            // Reached only after every check has passed.
            base.Finish();

            // first create/update the new association in the OA martadata model
            // second create/update the new association in the DSL meta model 
            this.UpdateOpenAccessMetaModel(newAssociation);
            this.UpdateDslMetaModel(newAssociation);

            this.bridge.RefreshSchemaExplorer();

            // Balances the subscriptions made in Initialize; the next SetModelData subscribes
            // again.
            this.relationalViewModel.PropertyChanged -= this.RelationalViewModel_PropertyChanged;
            this.conceptualViewModel.PropertyChanged -= this.ConceptualViewModel_PropertyChanged;

            // Page state is cleared so the next opening starts fresh.
            this.conceptualViewModel.ResetState();
            this.relationalViewModel.ResetState();

            this.SelectedViewModel = null;
        }

        /// <summary>
        /// Leaves both models untouched; it only cancels the header, unhooks the page events and
        /// clears the selected page.
        /// </summary>
        public override void Cancel()
        {
            this.HeaderViewModel.Cancel();

            this.relationalViewModel.PropertyChanged -= this.RelationalViewModel_PropertyChanged;
            this.conceptualViewModel.PropertyChanged -= this.ConceptualViewModel_PropertyChanged;

            base.Cancel();

            this.SelectedViewModel = null;
        }

        private void ActivateParts()
        {
            foreach (var vm in this.PartViewModels)
            {
                vm.Activate(this.Session);
            }
        }

        /// <summary>
        /// Checks for duplicate mappings on members when the conceptual page is selected and on
        /// columns otherwise. For join-table associations whose source end is disabled, it also
        /// checks that enough mapping is present.
        /// </summary>
        private bool ValidateAssociationDataModel(AssociationDataModel dataModel)
        {
            if (this.SelectedViewModel == this.conceptualViewModel)
            {
                if (CollectionContainsDuplicates(dataModel.SourceMembers))
                {
                    this.ShowError(
                        "A property of the source class is mapped to more than one target property." + Environment.NewLine +
                        "This is not allowed, please map each source property only once.");

                    return false;
                }

                if (CollectionContainsDuplicates(dataModel.TargetMembers))
                {
                    this.ShowError(
                        "A property of the target class is mapped to more than one source property." + Environment.NewLine +
                        "This is not allowed, please map each target property only once.");

                    return false;
                }
            }
            else
            {
                if (CollectionContainsDuplicates(dataModel.SourceColumns))
                {
                    this.ShowError(
                        "A column of the source table is mapped to more than one target column." + Environment.NewLine +
                        "This is not allowed, please map each source column only once.");

                    return false;
                }

                if (CollectionContainsDuplicates(dataModel.TargetColumns))
                {
                    this.ShowError(
                        "A column of the target table is mapped to more than one source column." + Environment.NewLine +
                        "This is not allowed, please map each target column only once.");

                    return false;
                }
            }

            if (dataModel.IsJoinTableAssociation)
            {
                if (!dataModel.CreateSourceMember)
                {
                    // make sure that if we disable the source-end the rest of the join table properties are mapped properly
                    // we need this check just because of the user friendliness. 
                    // we can do that also with validation rules. this is just to make this check before and to show this meesage
                    // to disable the user to go into an invalid state and disable the finish button.
                    var sourceValid = dataModel.SourceColumns.Count > 0 &&
                                      dataModel.SourceJoinTableColumns.Count > 0 &&
                                      !dataModel.SourceColumns.Any(c => c == null) &&
                                      !dataModel.SourceJoinTableColumns.Any(c => c == null);

                    var targetValid = dataModel.TargetColumns.Count > 0 &&
                                      dataModel.TargetJoinTableColumns.Count > 0 &&
                                      !dataModel.TargetColumns.Any(c => c == null) &&
                                      !dataModel.TargetJoinTableColumns.Any(c => c == null);

                    if (!sourceValid && !targetValid)
                    {
                        this.ShowError(
                            @"The source-end property cannot be disabled for M:N associations using a default join table or default join table mapping." +
                            Environment.NewLine +
                            @"To define a M:N association with only one end, drag the association tool in the opposite direction or manually swap the source and target classes, then disable the target-end property.");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Nulls, which are unmapped slots, are ignored, and equality is the default one used by
        /// Distinct. For example, [A, null, A] gives 2 non-null against 1 distinct, so true. A null
        /// collection returns false.
        /// </summary>
        private bool CollectionContainsDuplicates<T>(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                return false;
            }

            int countWithoutNulls = collection.Where(x => x != null).Count();
            int countDistinct = collection.Where(x => x != null).Distinct().Count();

            return countWithoutNulls != countDistinct;
        }

        /// <summary>
        /// Requires at least one navigation end to be created. A self reference must not use the
        /// same name on both ends. Each created end's name must not clash with an existing member
        /// of its type.
        /// </summary>
        private bool ValidateNavigationMembers()
        {
            var dataModel = this.Session.GetData<AssociationDataModel>("AssociationDataModel");

            if (!dataModel.CreateSourceMember && !dataModel.CreateTargetMember)
            {
                this.ShowError("You have to create at least one navigational property in order to create an association.");
                return false;
            }

            if (dataModel.CreateSourceMember && dataModel.CreateTargetMember)
            {
                // self referencing association
                if (Object.Equals(dataModel.SourcePersistentType, dataModel.TargetPersistentType) && string.Equals(dataModel.SourcePropertyName, dataModel.TargetPropertyName))
                {
                    // self reference shouldn't have same property names in both ways
                    this.ShowError("You cannot use the same name for both navigational properties when creating a self referencing association.");
                    return false;
                }
            }

            // we need to check every property for existance
            MetaMember existingMember = null;
            // This is the same session object as dataModel; it is used to reach the association
            // being edited.
            var dataMode = this.Session.GetData<AssociationDataModel>("AssociationDataModel");
            if (dataModel.CreateSourceMember)
            {
                existingMember = MetadataWorker.FindMetaMemberByName(dataModel.SourcePropertyName, dataModel.SourcePersistentType);
                if (existingMember != null)
                {
                    MetaNavigationMember existingNavigationmember = null;
                    if (dataMode != null && dataMode.ExistingAssociation != null)
                    {
                        existingNavigationmember = dataMode.ExistingAssociation.SourceEnd;
                    }

                    // A name clash is tolerated only when editing and the found member has the
                    // same property name as the existing association's source end. For example,
                    // keeping "Orders" on an edited association passes, while a new association
                    // named "Orders" is rejected.
                    if (existingNavigationmember == null || existingNavigationmember.PropertyName != existingMember.PropertyName)
                    {
                        this.ShowError(string.Format(MemberAlreadyExistMessage, dataModel.SourcePropertyName, dataModel.SourcePersistentType.Name));
                        return false;
                    }
                }
            }

            if (dataModel.CreateTargetMember)
            {
                existingMember = MetadataWorker.FindMetaMemberByName(dataModel.TargetPropertyName, dataModel.TargetPersistentType);
                if (existingMember != null)
                {
                    MetaNavigationMember existingNavigationmember = null;
                    if (dataMode != null && dataMode.ExistingAssociation != null)
                    {
                        // Same rule as the source end, checked against the existing association's
                        // target end.
                        existingNavigationmember = dataMode.ExistingAssociation.TargetEnd;
                    }

                    if (existingNavigationmember == null || existingNavigationmember.PropertyName != existingMember.PropertyName)
                    {
                        this.ShowError(String.Format(MemberAlreadyExistMessage, dataModel.TargetPropertyName, dataModel.TargetPersistentType.Name));
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both page handlers forward only AssociationName changes, reading the name from their own
        /// page.
        /// </summary>
        private void RelationalViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AssociationName")
            {
                this.UpdateAssociationName(this.relationalViewModel.AssociationName);
            }
        }

        private void ConceptualViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AssociationName")
            {
                this.UpdateAssociationName(this.conceptualViewModel.AssociationName);
            }
        }

        /// <summary>
        /// The header follows the page's name only when creating a new association and only while
        /// IsDirty is false on the header.
        /// </summary>
        private void UpdateAssociationName(string name)
        {
            if (keepAssociationName || associationHeaderViewModel.IsDirty)
            {
                return;
            }

            associationHeaderViewModel.SetAssociationName(name, false);
        }

        /// <summary>
        /// Adding or updating happens inside one DSL store transaction. If an exception escapes
        /// before Commit, the transaction is disposed without being committed.
        /// </summary>
        private void UpdateDslMetaModel(MetaAssociation newAssociation)
        {
            // first create/update the new association in the DSL meta model 
            using (var transaction = this.bridge.DslModel.Store.TransactionManager.BeginTransaction())
            {
                if (this.dslAssociation != null)
                {
                    this.bridge.UpdateAssociation(this.dslAssociation, newAssociation);
                }
                else
                {
                    this.bridge.AddAssociation(newAssociation);
                }

                transaction.Commit();
            }
            
        }

        /// <summary>
        /// When editing, the old metadata association is replaced. It and both of its ends are then
        /// dropped from the bridge cache, so lookups no longer return them. Otherwise the
        /// association is added as new.
        /// </summary>
        private void UpdateOpenAccessMetaModel(MetaAssociation newAssociation)
        {
            var existingMetaAssociation = this.bridge.GetMetaAssociationForAssociation(this.dslAssociation);
            if (existingMetaAssociation != null)
            {
                this.bridge.Worker.ReplaceAssociationInMetaModel(existingMetaAssociation, newAssociation);
                this.bridge.RemoveFromCache(existingMetaAssociation);
                this.bridge.RemoveFromCache(existingMetaAssociation.SourceEnd);
                this.bridge.RemoveFromCache(existingMetaAssociation.TargetEnd);
            }
            else
            {
                this.bridge.Worker.AddAssociation(newAssociation);
            }

            this.MarkAssociationAsNotDefaultMapped(newAssociation);
        }
        /// <summary>
        /// Does nothing for null. Each end that is a MetaPersistentType, and its table if it has
        /// one, has UseDefaultMapping switched off.
        /// </summary>
        private void MarkAssociationAsNotDefaultMapped(MetaAssociation metaAssociation)
        {
            if (metaAssociation == null)
            {
                return;
            }

            var sourcePersistentType = metaAssociation.Source as MetaPersistentType;
            if (sourcePersistentType != null)
            {
                sourcePersistentType.UseDefaultMapping = false;
                if (sourcePersistentType.Table != null)
                {
                    sourcePersistentType.Table.UseDefaultMapping = false;
                }
            }

            var targetPersistentType = metaAssociation.Target as MetaPersistentType;
            if (targetPersistentType != null)
            {
                targetPersistentType.UseDefaultMapping = false;
                if (targetPersistentType.Table != null)
                {
                    targetPersistentType.Table.UseDefaultMapping = false;
                }
            }
        }

        #endregion

        #region Properties

        public override string Title
        {
            get
            {
                return "Association Editor";
            }
        }

        /// <summary>
        /// Finish is always enabled; its checks run inside Finish and report problems through error
        /// messages instead.
        /// </summary>
        public override bool CanExecuteFinishAction
        {
            get
            {
                return true;
            }
        }
        
        #endregion
    }
}
