/*
 * Represents the ways groups can be ordered as three shared instances, each pairing a stored name
 * with a display label. FromString maps stored text back to one of these instances, and ToString
 * supplies the label shown in a combo box.
 */
namespace Telerik.OpenAccess.Web.Design {
    using System;

    public class OrderGroupsByMode {
        /// <summary>
        /// None stores an empty name, so saving it writes an empty order-by string into the data
        /// source state.
        /// </summary>
        public static OrderGroupsByMode None = new OrderGroupsByMode(string.Empty, "< None >");
        public static OrderGroupsByMode Key = new OrderGroupsByMode("key", "Key");
        public static OrderGroupsByMode KeyDescending = new OrderGroupsByMode("key desc", "Key Descending");

        private string name;
        private string displayName;

        private OrderGroupsByMode(string name, string displayName) {
            this.name = name;
            this.displayName = displayName;
        }

        public string Name {
            get {
                return this.name;
            }
        }

        /// <summary>
        /// Matching ignores case, so "KEY DESC" yields KeyDescending, and null, empty or any other
        /// text falls back to None. The shared instances are returned, which lets callers compare
        /// results with == the way SelectConfiguration does.
        /// </summary>
        public static OrderGroupsByMode FromString(string name) {
            if (string.Equals(name, "key", StringComparison.OrdinalIgnoreCase))
                return Key;
            if (string.Equals(name, "key desc", StringComparison.OrdinalIgnoreCase))
                return KeyDescending;
            return None;
        }

        /// <summary>
        /// Overridden to display the OrderGroupByColumn in a combo box.
        /// </summary>
        /// <returns>Formatted name.</returns>
        public override string ToString() {
            return this.displayName;
        }
    }
}
