using Microsoft.Windows.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    /// <summary>
    /// This implements the IComparer for the MetaMemberBindingItems. This is used to sort the DataGrid entries per column.
    /// </summary>
    internal class MetaMemberBindingItemComparer : IComparer
    {
        #region Members

        /// <summary>
        /// In this dictionary all the comprare functions for all the column headers are mapped.
        /// </summary>
        private static Dictionary<string, Func<MetaMemberBindingItem, MetaMemberBindingItem, int>> funcMap = new Dictionary<string, Func<MetaMemberBindingItem, MetaMemberBindingItem, int>>
        {
            { "Property Name", (x, y) => String.Compare(x.MemberName, y.MemberName) },
            { "Field Name", (x, y) => GetMemberDelegate(x, y, () => String.Compare(((MetaItem)x.Member).Name, ((MetaItem)y.Member).Name)) },
            { "Class Name", (x, y) => GetDeclaringTypeDelegate(x, y, () => String.Compare(((MetaItem)x.Member.DeclaringType).Name, ((MetaItem)y.Member.DeclaringType).Name)) },
            { "Namespace", (x, y) => GetDeclaringTypeDelegate(x, y, () => String.Compare(((MetaType)x.Member.DeclaringType).Namespace, ((MetaType)y.Member.DeclaringType).Namespace)) },
            { "CLR Type", (x, y) => String.Compare(x.ClrType, y.ClrType) },
            { "Access Kind", (x, y) => GetMemberDelegate(x, y, () => (x.Member.DataAccessKind).CompareTo(y.Member.DataAccessKind)) },
            { "Is Identity", (x, y) => GetPrimitiveMemberDelegate(x, y, (a, b) => a.IsIdentity.CompareTo(b.IsIdentity)) },
            { "Is Version",  (x, y) => GetPrimitiveMemberDelegate(x, y, (a,b) => a.IsVersion.CompareTo(b.IsVersion)) },
            { "Load Behavior", (x, y) => GetMemberDelegate(x, y, () => x.Member.LoadingBehavior.CompareTo(y.Member.LoadingBehavior)) },
            { "Member Access", (x, y) => GetMemberDelegate(x, y, () => x.Member.MemberAccessModifier.CompareTo(y.Member.MemberAccessModifier)) },
            { "Is Managed", (x, y) => GetNavigationMemberDelegate(x, y, (a, b) => a.IsManaged.CompareTo(b.IsManaged)) },
            { "Table Name", (x, y) => GetTableDelegate(x, y, () => String.Compare(((MetaItem)x.Column.Table).Name, ((MetaItem)y.Column.Table).Name)) },
            { "Column Name", (x,y) => GetColumnDelegate(x, y, () => String.Compare(((MetaItem)x.Column).Name, ((MetaItem)y.Column).Name)) },
            { "SQL Type", (x,y) => GetColumnDelegate(x, y, () => String.Compare(x.Column.SqlType, y.Column.SqlType)) },
            { "Converter", (x,y) => String.Compare(x.Converter, y.Converter) },
            { "Backend Calculated", (x,y) => GetColumnDelegate(x, y, () => x.Column.IsBackendCalculated.CompareTo(y.Column.IsBackendCalculated)) },
            { "Backend Version", (x,y) => GetColumnDelegate(x, y, () => x.Column.IsBackendVersion.CompareTo(y.Column.IsBackendVersion)) },
            { "Nullable", (x, y) => GetColumnDelegate(x, y, () => Nullable.Compare(x.Column.IsNullable, y.Column.IsNullable)) },
            { "PrimaryKey", (x, y) => GetColumnDelegate(x, y, () => x.Column.IsPrimaryKey.CompareTo(y.Column.IsPrimaryKey)) },
            { "Length", (x, y) => GetColumnDelegate(x, y, () => Nullable.Compare(x.Column.Length, y.Column.Length)) },
            { "Scale", (x, y) => GetColumnDelegate(x, y, () => Nullable.Compare(x.Column.Scale, y.Column.Scale)) },
            { "Default Value", (x, y) => GetColumnDelegate(x, y, () => x.Column.HasDefaultValue.CompareTo(y.Column.HasDefaultValue)) },
        };

        /// <summary>
        /// The current compare function which is used for the current column header.
        /// </summary>
        private Func<MetaMemberBindingItem, MetaMemberBindingItem, int> compareFunc;
        /// <summary>
        /// The direction of the sort (ascending or descending).
        /// </summary>
        private int direction;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the MetaMemberBindingItemComparer class.
        /// </summary>
        /// <param name="direction">Sort direction.</param>
        /// <param name="column">The column associated with the sort.</param>
        public MetaMemberBindingItemComparer(ListSortDirection direction, DataGridColumn column)
        {
            // An unknown or non-string header leaves compareFunc null, so every pair compares
            // equal and the grid keeps its current order. A null header would make TryGetValue
            // throw.
            funcMap.TryGetValue(column.Header as string, out this.compareFunc);
            // The sign is folded into every result, so a descending sort reverses the null
            // ordering too: rows with a missing member or column move from the top to the bottom.
            this.direction = (direction == ListSortDirection.Ascending) ? 1 : -1;
        }

        #endregion

        #region IComparable implementation

        /// <summary>
        /// Compare two MetaMemberBindingItems using the current compare function and sort direction.
        /// </summary>
        /// <param name="x">The first MetaMemberBindingItem.</param>
        /// <param name="y">The second MetaMemberBindingItem.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        int IComparer.Compare(object x, object y)
        {
            // Equal references, or no compare function for the column, count as equal. Doing this
            // before the casts also makes two nulls compare equal.
            if (object.Equals(x, y) || compareFunc == null)
                return 0;

            // Rows of another type, or null, give a null here and are ordered before real binding
            // items.
            MetaMemberBindingItem xItem = x as MetaMemberBindingItem;
            MetaMemberBindingItem yItem = y as MetaMemberBindingItem;

            if (xItem == null)
                return -1;
            if (yItem == null)
                return 1;

            // With direction -1, for example, a result of 1 from the column function becomes -1.
            return compareFunc(xItem, yItem) * direction;
        }

        #endregion

        #region Compare helpers

        /// <summary>
        /// This defines the special handling when the comparison is for the column "Member". This is only for the members which are null in one of the items.
        /// If one of the items is null it should be considered equal. If this is not the case the special delegates take care about the comparison. If both are not null and not
        /// equal the function will invoke the function given as an argument.
        /// </summary>
        /// <param name="x">First item to be compared.</param>
        /// <param name="y">Second item to be compared.</param>
        /// <param name="func">The function which should be used for comparison. This is only invoked when the items x and y are different and not null.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        private static int GetMemberDelegate(MetaMemberBindingItem x, MetaMemberBindingItem y, Func<int> func)
        {
            // One null member sorts first. Two equal members return 0 without calling func, so
            // func can assume both Member values are set.
            if (object.Equals(x.Member, y.Member))
                return 0;
            if (x.Member == null)
                return -1;
            if (y.Member == null)
                return 1;

            return func();
        }

        /// <summary>
        /// This is special case which only works for MetaPrimitiveMembers. Even if the member is null the items could be different (e.g. when one is a MetaNavigationMember and the other one is null)
        /// Because of this the comparison has to check the runtime type.
        /// </summary>
        /// <param name="x">First item representing the member.</param>
        /// <param name="y">Second item representing the member.</param>
        /// <param name="func">The function which should be used for comparison. This is only invoked when the items x and y are different and not null.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        private static int GetPrimitiveMemberDelegate(MetaMemberBindingItem x, MetaMemberBindingItem y, Func<MetaPrimitiveMember, MetaPrimitiveMember, int> func)
        {

            // An item whose member is not a primitive member is treated like a missing one. A
            // navigation member and a null member therefore compare equal here.
            var a = x.Member as MetaPrimitiveMember;
            var b = y.Member as MetaPrimitiveMember;

            // This also covers the case where both casts fail, so two non-primitive rows compare
            // equal on this column.
            if (ReferenceEquals(a, b))
                return 0;
            if (a == null)
                return -1;
            if (b == null)
                return 1;

            return func(a , b);
        }

        /// <summary>
        /// This is special case which only works for MetaNavigationMember. Even if the member is null the items could be different (e.g. when one is a MetaPrimitiveMember and the other one is null)
        /// Because of this the comparison has to check the runtime type.
        /// </summary>
        /// <param name="x">First item representing the member.</param>
        /// <param name="y">Second item representing the member.</param>
        /// <param name="func">The function which should be used for comparison. This is only invoked when the items x and y are different and not null.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        private static int GetNavigationMemberDelegate(MetaMemberBindingItem x, MetaMemberBindingItem y, Func<MetaNavigationMember, MetaNavigationMember, int> func)
        {

            // The same rule as the primitive helper, with the roles reversed: primitive and null
            // members both count as missing.
            var a = x.Member as MetaNavigationMember;
            var b = y.Member as MetaNavigationMember;

            if (ReferenceEquals(a, b))
                return 0;
            if (a == null)
                return -1;
            if (b == null)
                return 1;

            return func(a, b);
        }

        /// <summary>
        /// This defines the special handling when the comparison is for the column "Declaring Type". This is only for the members which the declaring type is null in one of the items.
        /// If one of the items declaring type is null it should be considered equal. If this is not the case the special delegates take care about the comparison. If both declaring types are not null and not
        /// equal the function will invoke the function given as an argument.
        /// </summary>
        /// <param name="x">First item to be compared.</param>
        /// <param name="y">Second item to be compared.</param>
        /// <param name="func">The function which should be used for comparison. This is only invoked when the items x and y are different and have the declaring types not null.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        private static int GetDeclaringTypeDelegate(MetaMemberBindingItem x, MetaMemberBindingItem y, Func<int> func)
        {
            // The early return compares the members, not the declaring types. Two different
            // members of the same type still reach func and compare their names, which gives 0.
            if (object.Equals(x.Member, y.Member))
                return 0;
            // A missing member and a member with no declaring type both sort first. When both
            // sides are missing, x is checked first, so the result is -1 rather than 0.
            if (x.Member == null || x.Member.DeclaringType == null)
                return -1;
            if (y.Member == null || y.Member.DeclaringType == null)
                return 1;

            return func();
        }

        /// <summary>
        /// This defines the special handling when the comparison is for the column "Column Name". This is only for the members which the Column is null in one of the items.
        /// If one of the items Column is null it should be considered equal. If this is not the case the special delegates take care about the comparison. If both columns are not null and not
        /// equal the function will invoke the function given as an argument.
        /// </summary>
        /// <param name="x">First item to be compared.</param>
        /// <param name="y">Second item to be compared.</param>
        /// <param name="func">The function which should be used for comparison. This is only invoked when the items x and y are different and have the column not null.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        private static int GetColumnDelegate(MetaMemberBindingItem x, MetaMemberBindingItem y, Func<int> func)
        {
            // func may dereference Column on both items only because this check and the two that
            // follow run first.
            if (object.Equals(x.Column, y.Column))
                return 0;
            if (x.Column == null)
                return -1;
            if (y.Column == null)
                return 1;

            return func();
        }

        /// <summary>
        /// This defines the special handling when the comparison is for the column "Table Name". This is only for the members which the Table is null in one of the items.
        /// If one of the items Table is null it should be considered equal. If this is not the case the special delegates take care about the comparison. If both tables are not null and not
        /// equal the function will invoke the function given as an argument.
        /// </summary>
        /// <param name="x">First item to be compared.</param>
        /// <param name="y">Second item to be compared.</param>
        /// <param name="func">The function which should be used for comparison. This is only invoked when the items x and y are different and have the column not null.</param>
        /// <returns>Zero if both are the same, -1 if the first item needs be ordered before the other, 1 if the second item needs to be ordered before the other.</returns>
        private static int GetTableDelegate(MetaMemberBindingItem x, MetaMemberBindingItem y, Func<int> func)
        {
            // Like the declaring-type helper, this returns 0 early only when the columns are
            // equal. Two columns in one table still reach func, which compares the table names.
            if (object.Equals(x.Column, y.Column))
                return 0;
            // When both sides have no table, x is checked first, so the result is -1 rather than
            // 0.
            if (x.Column == null || x.Column.Table == null)
                return -1;
            if (y.Column == null || y.Column.Table == null)
                return 1;

            return func();
        }

        #endregion
    }
}
