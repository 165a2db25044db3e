using System;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Helper class to show a filtered list of items from a MetaModel in a ComboBox control
    /// </summary>
    internal class ComboBoxMetaItem<T>
    {
        #region Private variables

        // The item
        private T item;
        private string displayMember;
        private bool hasTargetField;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxMetaItem{T}"/> class.
        /// </summary>
        /// <param name="item">The item being encapsulated by the new instance.</param>
        /// <exception cref="ArgumentNullException">if 'item' is a null reference.</exception>
        public ComboBoxMetaItem(T item, string displayMember)
            : this(item, displayMember, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxMetaItem{T}"/> class.
        /// </summary>
        /// <param name="item">The item being encapsulated by the new instance.</param>
        /// <exception cref="ArgumentNullException">if 'item' is a null reference.</exception>
        public ComboBoxMetaItem(T item, string displayMember, bool hasTargetField)
        {
            // Null is rejected because ToString and the fallback display text depend on the item.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.item = item;
            this.displayMember = displayMember;
            this.hasTargetField = hasTargetField;

            // A null or empty display text falls back to the runtime type name, for example
            // "MetaColumn".
            if (String.IsNullOrEmpty(this.displayMember))
            {
                this.displayMember = item.GetType().Name;
            }
        }
        #endregion

        #region Presentation methods and properties

        /// <summary>
        /// The encapsulated object.
        /// </summary>
        public T Item
        {
            get { return item; }
        }

        public string DisplayMember
        {
            get { return displayMember; }
        }

        public bool HasTargetField
        {
            get { return hasTargetField; }
        }

        /// <summary>
        /// Combo boxes show this text for the item.
        /// </summary>
        public override string ToString()
        {
            return displayMember;
        }

        #endregion
    }
}
