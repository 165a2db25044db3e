using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Small helpers of the dialogs: owner window, confirmation, image resources, type names.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The window a view is shown in, or the view itself when it is a window.
        /// </summary>
        public static Window GetOwner(object view)
        {
            Window window = view as Window;
            DependencyObject element = view as DependencyObject;
            return window ?? (element != null ? Window.GetWindow(element) : null);
        }

        public static MessageBoxResult ShowConfirmationDialog(string message, string caption)
        {
            return ShowConfirmationDialog(message, caption, MessageBoxButton.YesNo);
        }

        public static MessageBoxResult ShowConfirmationDialog(string message, string caption, MessageBoxButton buttons)
        {
            return MessageBox.Show(message, caption, buttons, MessageBoxImage.Question);
        }

        /// <summary>
        /// The URI of an image built into the given assembly.
        /// </summary>
        public static Uri GetUriForAssemblyResource(string assemblyName, string resourceName)
        {
            return new Uri(string.Format("/{0};component/{1}", assemblyName, resourceName), UriKind.Relative);
        }

        /// <summary>
        /// The image of a kind of schema item (Table, View, Column, ...) in this assembly.
        /// </summary>
        public static Uri GetSchemaItemImageUri(string itemKind)
        {
            return GetUriForAssemblyResource(typeof(UIHelper).Assembly.GetName().Name, itemKind + ".bmp");
        }

        /// <summary>
        /// A type name as it is written in C#: List&lt;String&gt; rather than List`1.
        /// </summary>
        public static string GetFriendlyTypeName(Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }

            string name = type.Name.Substring(0, type.Name.IndexOf('`'));
            return name + "<" + string.Join(", ", type.GetGenericArguments().Select(GetFriendlyTypeName)) + ">";
        }

        /// <summary>
        /// A grid row pairing a source item with a target item.
        /// </summary>
        public static DataGridMappingItem<TItem> CreateGridMappingItem<TItem>(TItem sourceItem, TItem targetItem) where TItem : MetaItem
        {
            return new DataGridMappingItem<TItem> { SelectedSourceItem = sourceItem, SelectedTargetItem = targetItem };
        }

        /// <summary>
        /// The source (or target) item of every row, in row order, so that the two sides stay
        /// paired by position; empty when there are no rows.
        /// </summary>
        public static List<TItem> GetSelectedMetaItemsFromGridItems<TItem>(IList<DataGridMappingItem<TItem>> gridItems, bool getSourceItems) where TItem : MetaItem
        {
            List<TItem> items = new List<TItem>();
            if (gridItems != null)
            {
                items.AddRange(gridItems.Select(item => getSourceItems ? item.SelectedSourceItem : item.SelectedTargetItem));
            }
            return items;
        }

        /// <summary>
        /// Called by the package when it loads. The WPF control suite stand-in shows no trial
        /// message, so there is nothing to turn off.
        /// </summary>
        public static void DisableControlsTrialMessage()
        {
        }
    }
}
