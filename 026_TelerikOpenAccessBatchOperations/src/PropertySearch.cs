/*
 * Finds the persistent-class members and table columns that match a set of property and column
 * criteria. GetMetaItems first runs a ClassSearch with the class options and then flattens the
 * types and tables it returns into their members and columns. The base engine then applies the
 * filters produced here: basic filters built from name and type text, and advanced filters built
 * from flags and numeric settings, depending on AdvancedMode. Each column-based criterion is added
 * twice, once as a relational filter for mapped properties and once as a column filter.
 * ProcessFilters can then drop the column half.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    internal class PropertySearch : SearchEngineBase
    {
        #region Fields

        private PropertySearchOptions searchOptions;
        private ClassSearchOptions classSearchOptions;
        #endregion

        #region Constructors

        /// <summary>
        /// Takes both property and class options, so callers can limit which classes and tables are
        /// searched before their members are filtered.
        /// </summary>
        public PropertySearch(MetadataContainer container, PropertySearchOptions searchOptions, ClassSearchOptions classSearchOptions)
            : base(container)
        {
            this.searchOptions = searchOptions;
            this.classSearchOptions = classSearchOptions;
        }

        /// <summary>
        /// Uses a new ClassSearchOptions instance instead of null, so GetMetaItems always has an
        /// options object to pass to ClassSearch.
        /// </summary>
        public PropertySearch(MetadataContainer container, PropertySearchOptions searchOptions)
            : base(container)
        {
            this.searchOptions = searchOptions;
            this.classSearchOptions = new ClassSearchOptions();
        }

        #endregion

        /// <summary>
        /// Whenever at least one PropertyFilter or PrimitivePropertyFilter is present, every
        /// ColumnFilter is removed from the list. Column-based criteria then apply only through
        /// their PrimitivePropertyRelationalFilter twin.
        /// </summary>
        protected override void ProcessFilters(List<IFilter> filters)
        {
            if (filters.OfType<PropertyFilter>().Count() != 0 || filters.OfType<PrimitivePropertyFilter>().Count() != 0)
            {
                filters.RemoveAll(x => x is ColumnFilter);
            }
        }

        /// <summary>
        /// Uses the flag from the search options when they exist and falls back to the base value
        /// when the options are null.
        /// </summary>
        protected override bool AdvancedMode
        {
            get
            {
                return this.searchOptions == null ? base.AdvancedMode : this.searchOptions.AdvancedMode;
            }
        }
        /// <summary>
        /// Each option that has a value adds one or two filters, and options left null add nothing,
        /// so with nothing set the method returns an empty list.
        /// </summary>
        protected override IEnumerable<IFilter> GetAdvancedFilters()
        {
            IList<IFilter> filters = new List<IFilter>();

            if (this.searchOptions.PropertyDataAccessKind.HasValue)
            {
                PropertyFilter filter;
                filter = new PropertyFilter(x => x.DataAccessKind == 
                                                    searchOptions.PropertyDataAccessKind);
                filters.Add(filter);
            }

            if (this.searchOptions.MemberAccessModifier.HasValue)
            {
                PropertyFilter filter;
                filter = new PropertyFilter(x => x.MemberAccessModifier == 
                                                    searchOptions.MemberAccessModifier.Value);
                filters.Add(filter);
            }

            if (this.searchOptions.PropertyIsIdentity.HasValue)
            {
                PrimitivePropertyFilter filter;
                filter = new PrimitivePropertyFilter(x => x.IsIdentity == 
                                                        searchOptions.PropertyIsIdentity.Value);
                filters.Add(filter);
            }

            if (this.searchOptions.IsVersion.HasValue)
            {
                PrimitivePropertyFilter filter;
                filter = new PrimitivePropertyFilter(x => x.IsVersion == 
                                                        searchOptions.IsVersion.Value);
                filters.Add(filter);
            }

            // Column-level criteria from here on build one predicate and wrap it twice, as a
            // relational filter and as a column filter, so the same check applies to mapped
            // properties and to columns.
            if (this.searchOptions.BackendCalculated.HasValue)
            {
                Func<MetaColumn, bool> filteringMethod = x => x.IsBackendCalculated == 
                                                                searchOptions.BackendCalculated;

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }


            if(this.searchOptions.ColumnIsNullable.HasValue)
            {
                // A column whose IsNullable has no value never matches, whichever value is
                // searched for.
                Func<MetaColumn, bool> filteringMethod = x => (x.IsNullable.HasValue)? 
                    x.IsNullable == searchOptions.ColumnIsNullable.Value : false;

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }


            if (this.searchOptions.ColumnsIsPrimaryKey.HasValue)
            {
                Func<MetaColumn, bool> filteringMethod = x => x.IsPrimaryKey == 
                                                                searchOptions.ColumnsIsPrimaryKey.Value;

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }

            if (this.searchOptions.Length.HasValue)
            {
                // Columns with no length are excluded. With a search Length of 50, a column of
                // length 50 matches, while columns of length 100 or with no length do not.
                Func<MetaColumn, bool> filteringMethod = x => (x.Length.HasValue)? 
                    x.Length == searchOptions.Length.Value : false;

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }

            if (this.searchOptions.Scale.HasValue)
            {
                Func<MetaColumn, bool> filteringMethod = x => (x.Scale.HasValue) ? 
                    x.Scale == searchOptions.Scale.Value : false;

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }


            if (this.searchOptions.HasDefaultValue.HasValue)
            {
                Func<MetaColumn, bool> filteringMethod = x => x.HasDefaultValue == 
                                                                searchOptions.HasDefaultValue.Value;

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }


            // The text is trimmed, so input made only of spaces counts as empty and adds no
            // filter.
            string customAttribute = searchOptions.CustomPropertyAttribute != null ? 
                                     searchOptions.CustomPropertyAttribute.Trim() : null;

            if (!string.IsNullOrEmpty(customAttribute))
            {
                PropertyFilter filter;
                // Builds "namespace.name" in lower case for each attribute and matches by
                // substring. Namespace "System" with name "SerializableAttribute" gives
                // "system.serializableattribute", so a search for "Serializable" matches.
                filter = new PropertyFilter(x => ((ICustomAttributable)x).CustomAttributes.
                            Where(y => string.Join(".", new string[] { y.Namespace.ToLowerInvariant(),
                                                       y.Name.ToLowerInvariant() }).
                                       Contains(customAttribute.ToLowerInvariant())).Count() > 0);
                filters.Add(filter);
            }


            return filters;
        }

        /// <summary>
        /// Basic filters compare text without regard to letter case after trimming the input. Names
        /// are matched by substring, and CLR type and SQL type by whole value.
        /// </summary>
        protected override IEnumerable<IFilter> GetBasicFilters()
        {
            IList<IFilter> filters = new List<IFilter>();

            string propertyName = searchOptions.PropertyName != null ? 
                                  searchOptions.PropertyName.Trim() : null;

            if (!string.IsNullOrEmpty(propertyName))
            {
                PropertyFilter filter;
                filter = new PropertyFilter(x => !string.IsNullOrEmpty(x.PropertyName) &&
                                                  x.PropertyName.ToLowerInvariant().
                                                  Contains(propertyName.ToLowerInvariant()));
                filters.Add(filter);
            }


            string propertyClrTypeName = searchOptions.PropertyClrTypeName != null ? 
                                         searchOptions.PropertyClrTypeName.Trim() : null;

            if (!string.IsNullOrEmpty(propertyClrTypeName))
            {
                PropertyFilter filter;
                // Compares against the full type name. "system.int32" matches System.Int32, but
                // "Int32" alone does not.
                filter = new PropertyFilter(x => x.MemberType != null && 
                                                 x.MemberType.FullName.ToLowerInvariant().
                                                 Equals(propertyClrTypeName.ToLowerInvariant()));
                filters.Add(filter);
            }


            string columnName = searchOptions.ColumnName != null ? 
                                searchOptions.ColumnName.Trim() : null;

            if (!string.IsNullOrEmpty(columnName))
            {
                // Substring match, so "id" matches columns named "Id", "CustomerId" or "IdCard".
                Func<MetaColumn, bool> filteringMethod = x => !string.IsNullOrEmpty(x.Name) && 
                                                               x.Name.ToLowerInvariant().
                                                               Contains(columnName.ToLowerInvariant());

                PrimitivePropertyRelationalFilter property;
                property = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(property);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }

            string sqlType = searchOptions.SqlType != null ? searchOptions.SqlType.Trim() : null;

            if (!string.IsNullOrEmpty(sqlType))
            {
                Func<MetaColumn, bool> filteringMethod = x => !string.IsNullOrEmpty(x.SqlType) && 
                                                               x.SqlType.ToLowerInvariant().
                                                               Equals(sqlType.ToLowerInvariant());

                PrimitivePropertyRelationalFilter filter;
                filter = new PrimitivePropertyRelationalFilter(filteringMethod);
                filters.Add(filter);

                ColumnFilter column = new ColumnFilter(filteringMethod);
                filters.Add(column);
            }

            return filters;
        }
        /// <summary>
        /// Runs the class-level search first so that only members of matching types and columns of
        /// matching tables reach the property filters.
        /// </summary>
        protected override LinkedList<MetaItem> GetMetaItems()
        {
            ClassSearch search = new ClassSearch(this.Container, this.classSearchOptions);

            IList<MetaItem> filteredTypesTables = search.ApplyFiltering().ToList();

            return this.GetMetaItemsFromTypesAndTables(filteredTypesTables);
        }
        /// <summary>
        /// Flattens the list in input order. A persistent type contributes its members, a table
        /// contributes its columns, and any other item is skipped. Null or empty input gives an
        /// empty list.
        /// </summary>
        private LinkedList<MetaItem> GetMetaItemsFromTypesAndTables(IList<MetaItem> filteredClassesAndTables)
        {
            LinkedList<MetaItem> results = new LinkedList<MetaItem>();
            if (filteredClassesAndTables == null || filteredClassesAndTables.Count == 0)
            {
                return results;
            }

            foreach (MetaItem item in filteredClassesAndTables)
            {
                var metaClass = item as MetaPersistentType;
                
                if (metaClass != null)
                {
                    foreach (MetaMember member in metaClass.Members)
                    {
                        results.AddLast(member);
                    }

                    continue;
                }


                var metaTable = item as MetaTable;

                if (metaTable != null)
                {
                    foreach (MetaColumn column in metaTable.Columns)
                    {
                        results.AddLast(column);
                    }
                }
            }
            return results;
        }
    }
}
