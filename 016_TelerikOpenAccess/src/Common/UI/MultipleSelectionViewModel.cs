/*
 * Shows an action's candidate items as a checklist and writes the checked ones back to the action.
 * Initialize wraps each entry of the action's AvailableItems in a CheckableItemWithName, which
 * starts checked when the action's SelectedItems already holds that entry. It publishes the list
 * through AvailableItems and passes it to the view's Validate. UpdateResolutionActionSettings then
 * rebuilds the action's SelectedItems from the checked entries, so it only has effect after
 * Initialize received an action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.OpenAccess.Metadata.Validation;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class MultipleSelectionViewModel : InputViewModelBase<IMultipleSelectionView>
    {
        private IItemRequiresMultipleSelectionAction resolutionAction;
        private string captionText;
        private IList<CheckableItemWithName> availableItems;

        /// <summary>
        /// The parameterless constructor builds its own MultipleSelectionView; the other overload
        /// accepts any IMultipleSelectionView.
        /// </summary>
        public MultipleSelectionViewModel()
            : this(new MultipleSelectionView())
        {            
        }

        public MultipleSelectionViewModel(IMultipleSelectionView view)
            : base(view)
        {            
        }

        /// <summary>
        /// With a null action only the caption is set: AvailableItems keeps its previous value,
        /// which is null on a fresh instance, and Validate is not called.
        /// </summary>
        public void Initialize(IItemRequiresMultipleSelectionAction resolutionAction, string captionText)
        {
            this.resolutionAction = resolutionAction;
            this.CaptionText = captionText;
            if (this.resolutionAction != null)
            {
                IList<CheckableItemWithName> list = new List<CheckableItemWithName>();
                foreach (var candidate in this.resolutionAction.AvailableItems)
                {
                    CheckableItemWithName item = new CheckableItemWithName(candidate);
                    // Example: available A, B and C with B already selected gives a list where
                    // only B is checked.
                    item.IsChecked = this.resolutionAction.SelectedItems.Contains(candidate);
                    list.Add(item);
                }
                // A new list is built on every call, so the reference check in the setter always
                // passes and a change notification is raised.
                this.AvailableItems = list;
                this.View.Validate(list);
            }
		}

        public override void UpdateResolutionActionSettings()
        {
            if (this.resolutionAction != null)
            {
                // The collection is cleared first so entries the user unchecked are dropped.
                // Example: selected {A, B} with B and C checked becomes {B, C}.
                resolutionAction.SelectedItems.Clear();
                foreach (var option in this.AvailableItems)
                {
                    if (option.IsChecked)
                    {
                        this.resolutionAction.SelectedItems.Add(option.Item);
                    }
                }
            }
        }

        public string CaptionText
        {
            get
            {
                return this.captionText;
            }

            set
            {
                if (this.captionText != value)
                {
                    this.captionText = value;
                    this.OnPropertyChanged("CaptionText");
                }
            }
        }

        public IList<CheckableItemWithName> AvailableItems
        {
            get
            {
                return this.availableItems;
            }

            set
            {
                // The comparison is by reference, so assigning the same list instance again raises
                // no notification, even if its contents changed.
                if (!object.ReferenceEquals(this.availableItems, value))
                {
                    this.availableItems = value;
                    this.OnPropertyChanged("AvailableItems");
                }
            }
        }

        public override IResolutionAction ResolutionAction
        {
            get
            {
                return this.resolutionAction;
            }
        }

        /// <summary>
        /// Always empty: this view model reports no error text of its own.
        /// </summary>
        public override string ErrorMessage
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Pairs a candidate item with a check state for binding. IsChecked is a plain
        /// auto-property and raises no change notification.
        /// </summary>
        public class CheckableItemWithName
        {
            public CheckableItemWithName(ComboBoxItem item)
            {
                this.Item = item;
                // A null item gives a null tooltip, while Caption falls back to an empty string.
                this.TooltipText = item?.TooltipText;
            }

            public bool IsChecked
            {
                get;
                set;
            }

            public string Caption
            {
                get
                {
                    if (this.Item != null)
                    {
                        return this.Item.ItemName;
                    }

                    return string.Empty;
                }
            }

            public ComboBoxItem Item
            {
                get;
                private set;
            }

            public string TooltipText
            {
                get;
                private set;
            }
        }
    }
}
