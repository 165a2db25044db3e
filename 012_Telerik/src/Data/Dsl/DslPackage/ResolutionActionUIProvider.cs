/*
 * Tells the resolution UI which input view model to build for each kind of validation fix: a
 * string prompt, a single selection, a multiple selection, an integer prompt, or a button that
 * opens the association editor. RegisterResolutionActionViews pairs each closed action type with a
 * delegate; the delegate gets the action instance and returns a view model made by a helper, with
 * a fixed label. The DslBridge given to the constructor is used only on the button path:
 * ShowAssociationEditorDialog gets the editor service from it and turns a MetaAssociation into the
 * designer's Association before opening the editor.
 */
namespace Telerik.Data.Dsl.DslPackage
{
	using System;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Metadata;
	using Telerik.OpenAccess.Metadata.Relational;
	using Telerik.OpenAccess.Metadata.Validation;
	using Telerik.Data.Dsl;

	/// <summary>
	/// The ResolutionActionUIProvider class.
	/// </summary>
	public class ResolutionActionUIProvider : ResolutionActionUIProviderBase
	{
		/// <summary>
		/// Read only by ShowAssociationEditorDialog, which checks it for null at that point rather
		/// than requiring it at construction.
		/// </summary>
		private DslBridge bridge;

		/// <summary>
		/// The constructor does not check dslBridge, so a null bridge is accepted; its only effect
		/// is that the association editor button returns false instead of opening anything.
		/// </summary>
		public ResolutionActionUIProvider(DslBridge dslBridge)
		{
			this.bridge = dslBridge;
		}

		/// <summary>
		/// Registers the resolution action views. 
		/// </summary>
		protected override void RegisterResolutionActionViews()
		{
			// Calling the base first keeps whatever registrations the base class makes, and the
			// entries below are added after them.
			base.RegisterResolutionActionViews();

			// Entries are keyed by the closed generic type, so
			// ItemWithMissingNameAction<MetaIndex> and ItemWithMissingNameAction<MetaTable> are
			// separate registrations, each with its own prompt text passed to the string input
			// helper.
			base.RegisterUIForAction<ItemWithMissingNameAction<MetaIndex>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Index name:");
				}
			);

			base.RegisterUIForAction<ItemWithMissingNameAction<MetaTable>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Table name:");
				}
			);

			// Both member actions use the same string input helper; only the type used as the key
			// and the label differ.
			base.RegisterUIForAction<MetaMemberWithInvalidNameAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Name:");
				}
			);

			base.RegisterUIForAction<MetaMemberWithInvalidPropertyNameAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Property name:");
				}
			);

			base.RegisterUIForAction<ItemWithMissingNameAction<MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Column name:");
				}
			);

			base.RegisterUIForAction<ItemWithMissingNameAction<MetaConstraint>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Constraint name:");
				}
			);

			base.RegisterUIForAction<MetaTypeWithNameIssuesAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Meta type name:");
				}
			);

			base.RegisterUIForAction<ItemWithMissingNameAction<MetaStoredProcedure>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Procedure name:");
				}
			);

			base.RegisterUIForAction<ItemWithMissingNameAction<MetaStoredProcedureParameter>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Parameter name:");
				}
			);

			base.RegisterUIForAction<EnterDiscriminatorValueAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Discriminator value:");
				}
			);

			// The namespace, stored procedure name and rename actions are dedicated action types
			// rather than closed generics, but they still get a plain string input view.
			base.RegisterUIForAction<MetaTypeWithNamespaceIssuesAction>
				(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Namespace:");
				}
			);

			base.RegisterUIForAction<StoredProcedureWithNameIssuesAction>
				(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "Stored procedure name:");
				}
			);

			base.RegisterUIForAction<RenameMetaItemAction>
				(
				delegate(IResolutionAction action)
				{
					return this.GetStringValueInputViewModel(action, "MetaItem name:");
				}
			);
			// In ItemRequiresSelectionAction the first type argument is the item being fixed and
			// the second is what the user picks from, so this entry asks for a table for an index,
			// and the next three do the same for columns, constraints and persistent types.
			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaIndex, MetaTable>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Table:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaColumn, MetaTable>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Table:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaConstraint, MetaTable>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Table:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, MetaTable>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Table:");
				}
			);

			// The type arguments are reversed compared with the entries above: the table is the
			// item and the column is the choice, which is why the label says which column to
			// delete.
			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaTable, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Column to delete:");
				}
			);

			base.RegisterUIForAction<SelectBackendCalcColumnAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Column:");
				}
			);

			// KeyGenerator and IdentityType each appear twice, once keyed on MetaColumn and once
			// on MetaPersistentType, with the same label, so a lookup only reaches one of them
			// when both type arguments match.
			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaColumn, Telerik.OpenAccess.Metadata.KeyGenerator>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Key generator:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, Telerik.OpenAccess.Metadata.KeyGenerator>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Key generator:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaColumn, Telerik.OpenAccess.Metadata.IdentityType>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Identity type:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, Telerik.OpenAccess.Metadata.IdentityType>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Identity type:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaColumn, Telerik.OpenAccess.OpenAccessType>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Ado type:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaStoredProcedureParameter, Telerik.OpenAccess.OpenAccessType>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Ado type:");
				}
			);

			// Type here resolves to System.Type through the using System directive, so the user
			// chooses a CLR type for the parameter.
			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaStoredProcedureParameter, Type>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "CLR type:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaColumn, MetaPrimitiveMember>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Target Property:");
				}
			);

			// The same "Master end:" label is also registered for MetaPersistentType below; the
			// key types are different, so the two entries do not collide.
			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaAssociation, MetaNavigationMember>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Master end:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Column:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, Telerik.OpenAccess.InheritanceStrategy>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Inheritance strategy:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, MetaPrimitiveMember>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Primitive member:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPersistentType, MetaNavigationMember>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Master end:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaPrimitiveMember, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Column:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaNavigationMember, MetaPersistentType>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Persistent type:");
				}
			);


			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaJoinTableAssociation, MetaTable>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Join table:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaJoinTableAssociation, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Column:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaStoredProcedureMapping, MetaStoredProcedure>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Stored Procedure:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaStoredProcedureParameter, MetaStoredProcedure>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Stored Procedure:");
				}
			);

			// Writing the namespace out makes this entry use the MetaMember type in
			// Telerik.Data.Dsl instead of any type with the same name in the other imported
			// namespaces.
			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaStoredProcedureMapping, Telerik.Data.Dsl.MetaMember>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Correct Mapping:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaStoredProcedureParameter, Telerik.OpenAccess.ParameterMode>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Mode:");
				}
			);

			base.RegisterUIForAction<ItemRequiresSelectionAction<MetaParameterMapping, MetaPrimitiveMember>>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Property:");
				}
			);

			// These dedicated actions reuse the single selection view model, so a new action of
			// this kind only needs a registration with its own label.
			base.RegisterUIForAction<SetBackendTypeAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Backend:");
				}
			);

			base.RegisterUIForAction<SetClrTypeAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Type:");
				}
			);

			base.RegisterUIForAction<MapColumnAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Member:");
				}
			);

			base.RegisterUIForAction<SelectVersionFieldAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Property:");
				}
			);

			base.RegisterUIForAction<SelectKeyGeneratorMemberAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Property:");
				}
			);

			base.RegisterUIForAction<SelectKeyGeneratorAction>
			(
				delegate(IResolutionAction action)
				{
					return this.GetSingleSelectionViewModel(action, "Key generator:");
				}
			);

			// The base. prefix calls the base implementation directly, so an override of
			// GetMultipleSelectionViewModel in this class or a subclass would be skipped here,
			// unlike the this. calls used for the string and single selection helpers.
			base.RegisterUIForAction<ItemRequiresMultipleSelectionAction<MetaConstraint, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return base.GetMultipleSelectionViewModel(action, "Columns:");
				}
			);

			base.RegisterUIForAction<ItemRequiresMultipleSelectionAction<MetaJoinTableAssociation, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return base.GetMultipleSelectionViewModel(action, "Columns:");
				}
			);

			base.RegisterUIForAction<ItemRequiresMultipleSelectionAction<MetaForeignKeyAssociation, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return base.GetMultipleSelectionViewModel(action, "Columns:");
				}
			);

			base.RegisterUIForAction<ItemRequiresMultipleSelectionAction<MetaTable, MetaColumn>>
			(
				delegate(IResolutionAction action)
				{
					return base.GetMultipleSelectionViewModel(action, "Columns:");
				}
			);

			// This is the only multiple selection entry whose label is "Fields:"; the other four
			// are keyed on different owners but all ask for columns.
			base.RegisterUIForAction<ItemRequiresMultipleSelectionAction<MetaPersistentType, MetaPrimitiveMember>>
			(
				delegate(IResolutionAction action)
				{
					return base.GetMultipleSelectionViewModel(action, "Fields:");
				}
			);

			// Both precision actions use the integer input helper, again called through base.,
			// with the same generic label.
			base.RegisterUIForAction<ColumnNegativePrecisionAction>
			(
				delegate(IResolutionAction action)
				{
					return base.GetIntValueInputViewModel(action, "Value:");
				}
			);

			base.RegisterUIForAction<MetaParameterInvalidPrecisionAction>
			(
				delegate(IResolutionAction action)
				{
					return base.GetIntValueInputViewModel(action, "Value:");
				}
			);
            // This is the only registration whose view model is built in this class instead of by
            // an inherited helper.
            base.RegisterUIForAction<ShowEditorResolutionAction<MetaAssociation>>
            (
                delegate(IResolutionAction action)
                {
                    return this.GetButtonCommandViewModelForAssociation(action, "Show Association Editor");
                }
            );
		}

        /// <summary>
        /// Builds a button rather than an input field; the button's action is
        /// ShowAssociationEditorDialog, passed in as a delegate along with the caption.
        /// </summary>
        private IResolutionActionViewModel GetButtonCommandViewModelForAssociation(IResolutionAction resolutionAction, string captionText)
        {
            ButtonCommandViewModel<MetaAssociation> buttonCommandViewModel = new ButtonCommandViewModel<MetaAssociation>();
            // The as cast gives null for any action that is not a
            // ShowEditorResolutionAction<MetaAssociation>; this method is registered only for that
            // type, so the cast matches there.
            buttonCommandViewModel.Initialize(resolutionAction as ShowEditorResolutionAction<MetaAssociation>, this.ShowAssociationEditorDialog, captionText);
            // Fixed size of 25 by 200, set after Initialize, so these values take effect whatever
            // sizes Initialize sets.
            buttonCommandViewModel.ButtonHeight = 25;
            buttonCommandViewModel.ButtonWidth = 200;

            return buttonCommandViewModel;
        }

        /// <summary>
        /// Returns false without showing anything when either the bridge or its service locator is
        /// missing; otherwise it returns whatever the editor returns, which may be null.
        /// </summary>
        private bool? ShowAssociationEditorDialog(MetaAssociation metaAssociation)
        {
            // The || operator short-circuits, so DslServiceLocator is read only when bridge is not
            // null, which avoids a NullReferenceException for a null bridge.
            if (this.bridge == null || this.bridge.DslServiceLocator == null)
                return false;

            // Only the locator is checked above; EditorService itself is used without a null
            // check.
            IDslEditorService editorService = this.bridge.DslServiceLocator.EditorService;
            // The editor works on the designer's Association, not on the metadata object, so the
            // bridge translates it first; a null result is passed on unchecked.
            Association dslAssociation = this.bridge.GetAssociationForMetaAssociation(metaAssociation);

            // The nullable result from the editor is returned unchanged, so the caller sees the
            // same true, false or null that the editor gave.
            return editorService.GetAssociationEditor(dslAssociation);
        }
	}
}
