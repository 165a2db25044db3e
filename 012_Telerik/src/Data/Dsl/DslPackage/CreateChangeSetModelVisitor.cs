/*
 * Builds a tree of ChangeSetEntryItem and ChangeSetDetailItem view items from a ChangeSetEntry
 * tree, driven through the IChangeSetEntryVisitor callbacks. StartTraverse resets state and seeds
 * a stack with the root-building action; each CanProcessChildChangeEntry pushes an action bound to
 * the most recently created item, and each Visit pops one action and runs it on the entry. A child
 * is therefore attached under whichever item was current when its action was pushed. Each entry
 * item copies its attribute-bearing change details as detail children, routes hidden attributes to
 * HiddenChildren, and gets an icon from the kind of schema item it describes; the result is read
 * from ChangeSetModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Common.UI;
using MetaScopedItem = Telerik.OpenAccess.Metadata.Relational.MetaSchemaItem;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// This class is used for traversing a <see cref="ChangeSetEntry"/> tree and
    /// creating a ChangeSetModel
    /// </summary>
    class CreateChangeSetModelVisitor : IChangeSetEntryVisitor
    {
        #region vars
        /// <summary>
        /// Root of the built tree; stays null until the first Visit after StartTraverse runs the
        /// root action.
        /// </summary>
        private ChangeSetEntryItem changeSetModel;
        /// <summary>
        /// Default checked state for the root, every detail item and every child entry except added
        /// entries under a "Tables" parent.
        /// </summary>
        private bool allChecked;
        /// <summary>
        /// Pending actions, one per expected Visit; each Visit pops exactly one, so Visit calls and
        /// pushed actions must stay paired or Pop throws on an empty stack.
        /// </summary>
        private Stack<Action<ChangeSetEntry>> actionStack;
        /// <summary>
        /// Last item created by CreateChangeSetEntryItem; CanProcessChildChangeEntry captures it as
        /// the parent of the next child.
        /// </summary>
        private ChangeSetEntryItem currentChangeEntryItem;
        private AttributeValueToStringConverter attributeValueConverter;
        #endregion // vars

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateChangeSetModelVisitor"/> class.
        /// </summary>
        /// <param name="allChecked">The root model value for IsChecked property</param>
        public CreateChangeSetModelVisitor( bool allChecked )
        {
            // Shared by every detail item to turn attribute values into display strings.
            attributeValueConverter = new AttributeValueToStringConverter();
            this.allChecked = allChecked;
        }
        #endregion // ctor

        #region IChangeSetEntryVisitor Members

        /// <summary>
        /// Requires StartTraverse first, since actionStack is only created there; the first Visit
        /// builds the root and later ones build children.
        /// </summary>
        public void Visit(ChangeSetEntry changeSetEntry)
        {
            var action = actionStack.Pop();
            if (action != null)
            {
                action(changeSetEntry);
            }
        }

        /// <summary>
        /// Captures currentChangeEntryItem now, not at Visit time, so the parent is fixed when the
        /// action is queued; always returns true, so no child is skipped.
        /// </summary>
        public bool CanProcessChildChangeEntry(ChangeSetEntry childEntry)
        {
            actionStack.Push(CreateNewChangeSetEntryItemAction(currentChangeEntryItem));
            return true;
        }

        public void StartTraverse()
        {
            // Clearing these lets one visitor instance be reused for another traversal without
            // items leaking from the previous tree.
            changeSetModel = null;
            currentChangeEntryItem = null;            
            actionStack = new Stack<Action<ChangeSetEntry>>();
            actionStack.Push(SetRootChangeSetEntryItem);
        }
        
        /// <summary>
        /// Sets the root change set item
        /// </summary>
        /// <param name="changeEntry">Database <see cref="ChangeSetEntry"/></param>
        private void SetRootChangeSetEntryItem(ChangeSetEntry changeEntry)
        {
            // The root always has its checkbox enabled and takes allChecked as its checked state.
            changeSetModel = CreateChangeSetEntryItem(changeEntry, true, allChecked);                                    
        }

        /// <summary>
        /// Creates an <see cref="Action"/> which when called will set a new change set entry item to it's parent
        /// </summary>
        /// <param name="parentItem">The parent <see cref="ChangeSetEntryItem"/></param>
        /// <returns>An <see cref="Action"/> which when called will set a new change set entry item</returns>
        private Action<ChangeSetEntry> CreateNewChangeSetEntryItemAction(ChangeSetEntryItem parentItem)
        {
            return (changeEntry) => CreateNewChangeSetEntryItem(changeEntry, parentItem);
        }

        /// <summary>
        /// Creates a new child change set entry model
        /// </summary>
        /// <param name="changeEntry">Specifies the database <see cref="ChangeSetEntry"/></param>
        /// <param name="parentItem">The parent <see cref="ChangeSetEntryItem"/></param>
        private void CreateNewChangeSetEntryItem( ChangeSetEntry changeEntry, ChangeSetEntryItem parentItem )
        {
            // A child's checkbox is enabled only if the parent's is and the parent has a real
            // operation, so a NotSet node disables its whole subtree.
            var isCheckBoxEnabled = (parentItem.Operation != ChangeType.NotSet && parentItem.IsCheckBoxEnabled);
            bool isChecked = allChecked;

            // Example: allChecked true, parent named "Tables", child ChangeType Added gives
            // isChecked false, so newly added tables start unchecked.
            if (string.Equals(parentItem.DatabaseItemName, "Tables") && changeEntry.ChangeType == ChangeType.Added)
            {
                isChecked = false;
            }

            // This call also makes the new item current, so children queued after this Visit
            // attach beneath it.
            var entryItem = CreateChangeSetEntryItem(changeEntry, isCheckBoxEnabled, isChecked);
            if (parentItem != null)
            {                
                entryItem.Parent = parentItem;
                var attribute = changeEntry.Attribute;
                // Entries without an attribute, or with a non-hidden one, are shown;
                // hidden-attribute entries are kept in HiddenChildren.
                if (attribute == null || attribute.Kind != MetaAttributeKind.Hidden)
                {
                    parentItem.Children.Add(entryItem);
                }
                else
                {
                    parentItem.HiddenChildren.Add(entryItem);
                }
            }
        }

        public void EndTraverse()
        {
        }

        /// <summary>
        /// Gets the ChangeSetModel
        /// </summary>
        public ChangeSetEntryItem ChangeSetModel
        {
            // Returns null if no Visit has happened since StartTraverse.
            get
            {
                return changeSetModel;
            }
        }

        /// <summary>
        /// Gets the schema item name from the <see cref="MetaItem"/>
        /// </summary>
        /// <param name="metaItem">The <see cref="MetaItem"/></param>
        /// <returns>The schema item name</returns>
        private String GetMetaItemName( MetaItem metaItem )
        {
            // A null item yields an empty name instead of failing, as happens when only one side
            // of the change exists.
            if (metaItem == null)
            {
                return string.Empty;
            }

            var scopedItem = metaItem as MetaScopedItem;            
            if (scopedItem != null && !String.IsNullOrEmpty(scopedItem.SchemaName))
            {
                // Example: SchemaName "dbo", Name "Orders" gives "dbo.Orders"; an empty schema
                // falls through to the bare Name.
                return String.Format("{0}.{1}", scopedItem.SchemaName, scopedItem.Name);
            }

            return metaItem.Name;
        }
       
        /// <summary>
        /// Gets the ChangeSetItem
        /// </summary>
        /// <param name="changeEntry">The change entry item</param>
        /// <param name="isCheckBoxEnabled">Value for IsCheckBoxEnabled property</param>
        /// <param name="isChecked">Value for IsChecked property. This member is used only for children models. The root model always has this value set to true</param>
        /// <returns>The populated ChangeSetEntryItem</returns>
        private ChangeSetEntryItem CreateChangeSetEntryItem(ChangeSetEntry changeEntry, bool isCheckBoxEnabled, bool isChecked)
        {
            var changeSetEntryItem = new ChangeSetEntryItem
            {
                ChangeSetItem = changeEntry,               
                IsChecked = isChecked,
                IsCheckBoxEnabled = isCheckBoxEnabled,
                IsExpanded = false,                            
                Operation = changeEntry.ChangeType
            };

            var attribute = changeEntry.Attribute;
            if (attribute != null)
            {                
                // Attribute entries show the same attribute key on both the database and model
                // side.
                changeSetEntryItem.DatabaseItemName = attribute.Key.ToString();                
                changeSetEntryItem.ModelItemName = attribute.Key.ToString();                
            }
            else
            {
                // The database side is named from FromItem and the model side from ToItem; either
                // may be empty.
                changeSetEntryItem.DatabaseItemName = GetMetaItemName(changeEntry.FromItem);
                changeSetEntryItem.ModelItemName = GetMetaItemName(changeEntry.ToItem);
            }

            foreach (var changeDetail in changeEntry.Changes)
            {
                var detailAttribute = changeDetail.Attribute;
                // Details without an attribute are dropped and never appear in the tree.
                if (detailAttribute != null)
                {
                    var changeSetDetailItem = CreateChangeSetDetailItem(changeDetail);
                    // Detail checkboxes follow the entry's enabled state, but are always disabled
                    // when the entry's operation is NotSet.
                    changeSetDetailItem.IsCheckBoxEnabled = changeSetEntryItem.Operation == ChangeType.NotSet ? false : isCheckBoxEnabled;
                    changeSetDetailItem.Parent = changeSetEntryItem;
                    if (detailAttribute.Kind != MetaAttributeKind.Hidden)
                    {
                        changeSetEntryItem.Children.Add(changeSetDetailItem);
                    }
                    else
                    {
                        changeSetEntryItem.HiddenChildren.Add(changeSetDetailItem);
                    }
                    
                }                
            }

            SetIconForChangeSetEntryItem(changeSetEntryItem, changeEntry);
            // Side effect that CanProcessChildChangeEntry relies on to find the parent for the
            // next child.
            currentChangeEntryItem = changeSetEntryItem;
            return changeSetEntryItem;
        }
        
        private void SetIconForChangeSetEntryItem( ChangeSetEntryItem changeSetEntryItem, ChangeSetEntry changeEntry)
        {
            if (changeSetEntryItem == null || changeEntry == null)
                return;

            Uri imageSource = null;
            // ToItem is preferred; FromItem is used when ToItem is null.
            var metaItem = changeEntry.ToItem;
            if( metaItem == null ) 
                metaItem = changeEntry.FromItem;
            
            if (metaItem != null)
            {
                // Checks run in order and the first matching type wins; an unmatched type leaves
                // the icon null.
                if (metaItem is Telerik.OpenAccess.Metadata.Relational.MetaView)
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("View");
                }
                else if (metaItem is Telerik.OpenAccess.Metadata.Relational.MetaTable)
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("Table");
                }
                else if (metaItem is Telerik.OpenAccess.Metadata.Relational.MetaColumn)
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("Column");
                }
                else if (metaItem is Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure)
                {
                    // Functions and procedures share one metadata type and are told apart by
                    // IsFunction.
                    imageSource = ((Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure)metaItem).IsFunction ? UIHelper.GetSchemaItemImageUri("DatabaseFunction") : UIHelper.GetSchemaItemImageUri("StoredProcedure");
                }
                else if (metaItem is Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedureParameter)
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("Parameter");
                }
            }
            else
            {
                // With no schema item, only the "Tables", "Views" and "StoredProcedures" grouping
                // nodes get an icon; any other name leaves IconUri null.
                if (changeSetEntryItem.ModelItemName == "Tables")
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("TablesParent");
                }
                else if (changeSetEntryItem.ModelItemName == "Views")
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("ViewsParent");
                }
                else if (changeSetEntryItem.ModelItemName == "StoredProcedures")
                {
                    imageSource = UIHelper.GetSchemaItemImageUri("StoredProceduresParent");
                }
            }

            changeSetEntryItem.IconUri = imageSource;
        }

        /// <summary>
        /// The caller sets IsCheckBoxEnabled and Parent afterwards; IsChecked here is plain
        /// allChecked with no "Tables" rule.
        /// </summary>
        private ChangeSetDetailItem CreateChangeSetDetailItem(ChangeSetDetail changeSetDetail)
        {
            var changeSetDetailItem = new ChangeSetDetailItem
            {
                ChangeSetItem = changeSetDetail,                
                IsChecked = allChecked,
                IsExpanded = false,                
                Operation = changeSetDetail.ChangeType
            };

            var defaultAttribute = changeSetDetail.Attribute;            

            // The database side always comes from Attribute, so the caller must pass only details
            // with a non-null Attribute.
            changeSetDetailItem.DatabaseItemName = defaultAttribute.Key.ToString();
            changeSetDetailItem.DatabaseValue = attributeValueConverter.ConvertToString(defaultAttribute.Value);

            // When OtherAttribute is null the model side repeats the database side, so both
            // columns show the same key and value.
            var otherAttribute = changeSetDetail.OtherAttribute ?? defaultAttribute;

            changeSetDetailItem.ModelItemName = otherAttribute.Key.ToString();
            changeSetDetailItem.ModelValue = attributeValueConverter.ConvertToString(otherAttribute.Value);            
            
            return changeSetDetailItem;
        }

        #endregion
    }
}
