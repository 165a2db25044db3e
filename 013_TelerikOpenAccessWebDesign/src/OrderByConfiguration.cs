/*
 * Holds the order-by choice of a data source configuration, either as a list of recognised
 * property columns with directions or as a custom clause with its own parameters. LoadState parses
 * the stored order-by text against the available properties and falls back to custom mode when the
 * text has more than three columns, uses an automatically generated clause or contains a column it
 * cannot resolve. SaveState writes the text back, from the custom clause or from the column list.
 * OrderByNone marks a column whose field or direction was not recognised.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime;
using System.Web.UI.WebControls;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Web.Design
{
    internal class OrderByConfiguration : IDataSourceConfiguration
    {
        /// <summary>
        /// Shared marker with empty values; SetField returns it for unknown names and skips it if
        /// it appears in the property list.
        /// </summary>
        public static OpenAccessLinqDataSourcePropertyItem OrderByNone = new OpenAccessLinqDataSourcePropertyItem(string.Empty, string.Empty);

        private OrderByStatement selectedOrderByFields;
        private bool isCustomOrderBy;
        private bool isAutoGenerateOrderByClause;
        private string customOrderByClause;
        private ParameterCollection customParameters = new ParameterCollection();

        #region Initialization
        public OrderByConfiguration()
        {
            this.SelectedOrderByFields = new OrderByStatement();
        }

        /// <summary>
        /// Example: "Name, Price desc" splits into two columns, loaded as Name ascending and Price
        /// descending. An empty text adds no columns and leaves IsCustomOrderBy as it was.
        /// </summary>
        public void LoadState(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties)
        {
            var columns = state.OrderBy.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            this.IsAutoGenerateOrderByClause = state.AutoGenerateOrderByClause;
            // If the statement was split into more than three columns, it cannot be created through the UI anyway.
            // Original statement order will anyway be respected.
            if ((columns.Length > 3) || state.AutoGenerateOrderByClause)
            {
                this.IsCustomOrderBy = true;
                this.CustomOrderByClause = state.OrderBy;
                this.CustomParameters.Clear();
                // The stored parameters are copied into the emptied collection so custom mode
                // keeps them.
                DataSourceHelper.CopyParameters(state.OrderByParameters, this.CustomParameters);
                return;
            }

            for (int i = 0; i < columns.Length; i++)
            {
                var column = new OrderByExpression(columns[i].Trim(), properties);
                // One unrecognised column makes the whole text custom, keeping its original
                // wording and parameters.
                if (column.Field != OrderByNone)
                {
                    SelectedOrderByFields.Add(column);
                }
                else
                {
                    this.IsCustomOrderBy = true;
                    this.CustomOrderByClause = state.OrderBy;
                    this.CustomParameters.Clear();
                    DataSourceHelper.CopyParameters(state.OrderByParameters, this.CustomParameters);
                    return;
                }
            }
        }

        /// <summary>
        /// Parameters are cleared first, so only custom mode writes any. Column mode writes null
        /// when no columns are selected, since OrderByStatement.ToString returns null for an empty
        /// list.
        /// </summary>
        public void SaveState(DataSourceState state)
        {
            state.OrderByParameters.Clear();
            state.AutoGenerateOrderByClause = this.IsAutoGenerateOrderByClause;
            if (this.IsCustomOrderBy)
            {
                state.OrderBy = this.CustomOrderByClause;
                DataSourceHelper.CopyParameters(this.CustomParameters, state.OrderByParameters);
            }
            else
            {
                state.OrderBy = selectedOrderByFields.ToString();
            }
        }
        #endregion

        #region Properties

        public OrderByStatement SelectedOrderByFields
        {
            get { return selectedOrderByFields; }
            set { selectedOrderByFields = value; }
        }

        public bool IsCustomOrderBy
        {
            get { return isCustomOrderBy; }
            set { isCustomOrderBy = value; }
        }

        public ParameterCollection CustomParameters
        {
            get { return customParameters; }
        }

        public string CustomOrderByClause
        {
            get { return customOrderByClause; }
            set { customOrderByClause = value; }
        }

        public bool IsAutoGenerateOrderByClause
        {
            get { return isAutoGenerateOrderByClause; }
            set { isAutoGenerateOrderByClause = value; }
        }
        #endregion

        #region Helper Classes

        internal sealed class OrderByStatement : List<OrderByExpression>
        {
            /// <summary>
            /// Joins the columns with ", ", for example "Name, Price desc"; an empty list yields
            /// null rather than an empty string.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < this.Count; i++)
                {
                    sb.Append(this[i].ToString());
                    if (i < this.Count - 1)
                    {
                        sb.Append(", ");
                    }
                }

                return sb.Length > 0 ? sb.ToString() : null;
            }
        }

        internal sealed class OrderByExpression
        {
            #region Private Fields
            private OpenAccessLinqDataSourcePropertyItem _field;
            private bool _isAsc;
            #endregion

            /// <summary>
            /// Parses "field [asc|desc]": the text before the first whitespace is the field name
            /// and the rest the direction. Example: "Price desc" finds whitespace at index 5 of 10,
            /// so the field is Price and the column descends; "Price" has no whitespace and
            /// defaults to ascending.
            /// </summary>
            public OrderByExpression(string expression, IList<OpenAccessLinqDataSourcePropertyItem> orderByFields)
            {
                expression = expression.Trim();
                int i = 0;
                for (; i < expression.Length; i++)
                {
                    if (Char.IsWhiteSpace(expression[i]))
                    {
                        break;
                    }
                }

                SetField(expression.Substring(0, i), orderByFields);

                // After trimming, any whitespace found is followed by a non-space character, so
                // this branch runs exactly when a direction is present. A word other than asc or
                // desc, or several words, turns the field into OrderByNone and leaves _isAsc
                // false.
                if (i < expression.Length - 1)
                {
                    if (String.Equals("asc", expression.Substring(i).Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        _isAsc = true;
                        return;
                    }

                    if (String.Equals("desc", expression.Substring(i).Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        _isAsc = false;
                        return;
                    }

                    this._field = OrderByNone;
                }
                else
                {
                    _isAsc = true;
                }
            }

            /// <summary>
            /// Builds a column from a name and direction; an unknown name still yields OrderByNone.
            /// </summary>
            public OrderByExpression(string fieldName, bool isAsc, IList<OpenAccessLinqDataSourcePropertyItem> orderByFields)
            {
                SetField(fieldName, orderByFields);
                _isAsc = isAsc;
            }

            /// <summary>
            /// Names match without regard to case and the first match wins; a null list or no match
            /// gives OrderByNone.
            /// </summary>
            private void SetField(string fieldName, IList<OpenAccessLinqDataSourcePropertyItem> orderByFields)
            {
                if (orderByFields == null)
                {
                    this._field = OrderByNone;
                }
                else
                {
                    foreach (OpenAccessLinqDataSourcePropertyItem item in orderByFields)
                    {
                        if ((item != OrderByNone) && String.Equals(item.Name, fieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            _field = item;
                            return;
                        }
                    }

                    this._field = OrderByNone;
                }
            }

            /// <summary>
            /// Gets a string representation of the current OrderByExpression instance.
            /// </summary>
            public override string ToString()
            {
                // Ascending columns write only the name; descending ones append " desc".
                return this.Field.Name + (this.IsAsc ? string.Empty : " desc");
            }

            #region Properties

            public OpenAccessLinqDataSourcePropertyItem Field
            {
                [TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
                get { return _field; }
                [TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
                set { _field = value; }
            }

            public bool IsAsc
            {
                [TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
                get { return _isAsc; }
                [TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
                set { _isAsc = value; }
            }
            #endregion
        }
        #endregion
    }
}
