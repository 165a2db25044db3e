/*
 * Maps each batch-operation type to a factory that builds the view model used to edit that
 * operation in the dialog. Registration happens in one override that pairs each operation class
 * with a delegate, and most delegates only pick a generic input shape (integer, string, single
 * selection or extended selection) plus the label shown beside it. Rename operations and
 * custom-attribute operations get their own private builders. The two attribute view models are
 * created lazily, kept in fields and reused, while rename view models are built fresh on every
 * request.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.BatchOperationsDialog;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    internal class BatchOperationUIProvider : ResolutionActionUIProviderBase
    {
        #region Members

        /// <summary>
        /// Backing fields for the lazily created attribute view models; they stay null until the
        /// matching property is first read, and after that the same instance is handed out for
        /// every later operation of that kind.
        /// </summary>
        CustomAttributesPropertyOperationViewModel customAttributesPropertyOperationViewModel;
        CustomAttributesClassOperationViewModel customAttributesClassOperationViewModel;
        #endregion

        /// <summary>
        /// Creates the member-level attribute view model on first access and returns that same
        /// cached object afterwards, so repeated requests share one instance.
        /// </summary>
        internal CustomAttributesPropertyOperationViewModel CustomAttributesPropertyOperationViewModel
        {
            get
            {
                if (this.customAttributesPropertyOperationViewModel == null)
                {
                    this.customAttributesPropertyOperationViewModel = new CustomAttributesPropertyOperationViewModel();
                }

                return this.customAttributesPropertyOperationViewModel;
            }
        }

        /// <summary>
        /// Class-level counterpart of the property above, with the same create-once-then-reuse
        /// behaviour.
        /// </summary>
        internal CustomAttributesClassOperationViewModel CustomAttributesClassOperationViewModel
        {
            get
            {
                if (this.customAttributesClassOperationViewModel == null)
                {
                    this.customAttributesClassOperationViewModel = new CustomAttributesClassOperationViewModel();
                }

                return this.customAttributesClassOperationViewModel;
            }
        }

        #region Overrides

        /// <summary>
        /// Runs the base registrations first and then adds one entry per operation type, so a
        /// registration here comes after anything the base set up for the same type.
        /// </summary>
        protected override void RegisterResolutionActionViews()
        {
            base.RegisterResolutionActionViews();

            // The three rename types share one builder, which tells them apart by runtime type
            // inside GetUIForRenameOperation.
            this.RegisterUIForAction<RenameClassOperation>(this.GetUIForRenameOperation);
            this.RegisterUIForAction<RenamePropertyOperation>(this.GetUIForRenameOperation);
            this.RegisterUIForAction<RenameFieldOperation>(this.GetUIForRenameOperation);

            // Scale and length are numeric column settings, so both use the integer input view
            // model and differ only in their label.
            this.RegisterUIForAction<ChangeScaleOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetIntValueInputViewModel(action, "Scale:");
                });

            this.RegisterUIForAction<ChangeLengthOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetIntValueInputViewModel(action, "Length:");
                });

            // Most operations below follow this pattern: a fixed label with a single-choice list,
            // the choices themselves being supplied by the base helper from the action.
            this.RegisterUIForAction<ChangeSqlTypeOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set SQL type to:");
                });

            // Namespace and converter (further down) take free text, so they use the string input
            // view model instead of a selection list.
            this.RegisterUIForAction<ChangeNamespaceOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetStringValueInputViewModel(action, "New namespace:");
                        
                });

            this.RegisterUIForAction<ChangeIdentityTypeOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Identity type:");
                });

            this.RegisterUIForAction<ChangeKeyGeneratorOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Key generator:");
                });

            this.RegisterUIForAction<ChangeUpdateSchemaOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Update schema:");
                });

            this.RegisterUIForAction<ChangeIsVersionOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsVersion to:");
                });

            this.RegisterUIForAction<ChangeCacheStrategyOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Cache strategy:");
                });

            this.RegisterUIForAction<ChangeIsIdentityModelOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsIdentity to:");
                });

            this.RegisterUIForAction<ChangeAccessModifierOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Access modifier:");
                });

            this.RegisterUIForAction<ChangeDataAccessKindOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Data access kind:");
                });

            this.RegisterUIForAction<ChangeIsPrimaryKeyOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsPrimaryKey to:");
                });

            this.RegisterUIForAction<ChangeInheritanceStrategyOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Inheritance strategy:");
                });



            this.RegisterUIForAction<ChangeIsBackendCalculatedOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsBackendCalculated to:");
                });

            this.RegisterUIForAction<ChangeHasDefaultValueOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set HasDefaultValue to:");
                });

            this.RegisterUIForAction<ChangeIsBackendVersionOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsBackendVersion to:");
                });

            this.RegisterUIForAction<ChangeConcurrencyControlOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Concurrency control mechanism:");
                });

            this.RegisterUIForAction<ChangeProcedureMappingOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Use stored procedures:");
                });

            this.RegisterUIForAction<ChangeNullabilityOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsNullable to:");
                });

            this.RegisterUIForAction<ChangeLoadingBehaviorAction>(
               delegate(IResolutionAction action)
               {
                   return this.GetSingleSelectionViewModel(action, "Loading Behavior:");
               });

            // CLR type changes use the extended selection view model, which gets a second text,
            // "Nullable", in addition to the label.
            this.RegisterUIForAction<ChangeClrTypeOperation>(
              delegate(IResolutionAction action)
              {
                  return this.GetExtendedSelectionViewModel(action, "Set CLR type to:", 
                      "Nullable");
              });

            this.RegisterUIForAction<ChangeMemberAccessModifierOperation>(
              delegate(IResolutionAction action)
              {
                  return this.GetSingleSelectionViewModel(action, "Set Access Modifier to:");
              });

            this.RegisterUIForAction<ChangeConverterOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetStringValueInputViewModel(action, "New converter:");
                });

            this.RegisterUIForAction<ChangeIsManagedOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetSingleSelectionViewModel(action, "Set IsManaged to:");
                });


            // Both custom-attribute operation types delegate to builders that cast the action and
            // attach it to a cached view model.
            this.RegisterUIForAction<PersistentTypeAttributesOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetUIForPersisntentTypeAttributeOperation(action);
                });

            this.RegisterUIForAction<MetaMemberTypeAttributesOperation>(
                delegate(IResolutionAction action)
                {
                    return this.GetUIForMemberAttributeOperation(action);
                });
        }

        /// <summary>
        /// Returns null when the action does not implement ICustomAttributeModelOperation;
        /// otherwise it attaches the operation to the shared class-level view model and returns it.
        /// </summary>
        private IResolutionActionViewModel GetUIForPersisntentTypeAttributeOperation(IResolutionAction action)
        {
            ICustomAttributeModelOperation operation = action as ICustomAttributeModelOperation;
            if (operation == null)
            {
                return null;
            }

           // The cached instance is reused, so ModelOperation is overwritten on each call and the
           // view model always reflects the most recently requested action.
           CustomAttributesModelOperationViewModel viewModel = this.CustomAttributesClassOperationViewModel;
           viewModel.ModelOperation = operation;
           return viewModel;
        }

        /// <summary>
        /// Same steps as the class-level builder, but it uses the property-level cached view model,
        /// so member and class attribute edits never share an instance.
        /// </summary>
        private IResolutionActionViewModel GetUIForMemberAttributeOperation(IResolutionAction action)
        {
            ICustomAttributeModelOperation operation = action as ICustomAttributeModelOperation;
            if (operation == null)
            {
                return null;
            }


            CustomAttributesModelOperationViewModel viewModel = this.CustomAttributesPropertyOperationViewModel;
            viewModel.ModelOperation = operation;
            return viewModel;
        }

        /// <summary>
        /// Builds a new rename view model for any action that implements IRenameOperation, or
        /// returns null for anything else.
        /// </summary>
        private IResolutionActionViewModel GetUIForRenameOperation(IResolutionAction operation)
        {
            IRenameOperation renameOperation = operation as IRenameOperation;
            if (renameOperation == null)
            {
                return null;
            }

            // Unlike the attribute view models, a fresh instance is made per request, so no rename
            // state carries over between operations.
            NameRefactoringViewModel renameODialogViewModel = new NameRefactoringViewModel();

            renameODialogViewModel.RefactoringOperation = renameOperation;
            
            // Copies the operation's current naming rules into the view model so the dialog opens
            // showing the rules that are already set.
            renameODialogViewModel.SetFromNamingRulesToViewModel(renameOperation.NamingRules);

            
            // Only class renames keep the option of using the schema name as a prefix; property
            // and field renames have it switched off.
            if (operation is RenamePropertyOperation || operation is RenameFieldOperation)
            {
                renameODialogViewModel.DisableSchemaNameAsPrefix();
            }
            
            return renameODialogViewModel;
        }

        #endregion
    }

}
