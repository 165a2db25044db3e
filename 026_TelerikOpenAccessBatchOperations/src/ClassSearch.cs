/*
 * Searches a metadata container for persistent classes and unmapped tables that match the user's
 * search options. GetMetaItems collects the candidates. GetBasicFilters builds name, namespace,
 * table and schema filters. GetAdvancedFilters adds base type, concurrency, data access, key
 * generator and custom attribute filters, used only in advanced mode. The base engine combines
 * both sets, lets ProcessFilters prune them, then removes the items that fail. Text criteria are
 * trimmed and matched as case-insensitive substrings, so " order " finds PurchaseOrders.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Telerik.OpenAccess.Metadata;
  using Telerik.OpenAccess.Metadata.Relational;

  internal class ClassSearch : SearchEngineBase
  {
    private ClassSearchOptions searchOptions;

    public ClassSearch(MetadataContainer container, ClassSearchOptions searchOptions)
      : base(container)
    {
      this.searchOptions = searchOptions;
    }

    /// <summary>
    /// When any class-level filter is present, table filters are dropped. The filters left can only
    /// handle classes, so ApplyFiltering then removes every table item and only classes remain in
    /// the result.
    /// </summary>
    protected override void ProcessFilters(List<IFilter> filters)
    {
      if (filters.OfType<ClassFilter>().Count() != 0)
      {
        filters.RemoveAll(x => x is TableFilter);
      }
    }

    /// <summary>
    /// Falls back to the base value, false, when no options were supplied.
    /// </summary>
    protected override bool AdvancedMode
    {
      get
      {
        if (this.searchOptions == null)
        {
          return base.AdvancedMode;
        }

        return this.searchOptions.AdvancedMode;
      }
    }

    protected override IEnumerable<IFilter> GetBasicFilters()
    {
      IList<IFilter> filters = new List<IFilter>();
      string name = this.searchOptions.Name == null ? null : this.searchOptions.Name.Trim();
      if (!string.IsNullOrEmpty(name))
      {
        var classNameFilter = new ClassFilter(x => !string.IsNullOrEmpty(x.Name) && x.Name.ToLowerInvariant().Contains(name.ToLowerInvariant()));
        filters.Add(classNameFilter);
      }

      string nameSpace = this.searchOptions.Namespace == null ? null : this.searchOptions.Namespace.Trim();
      if (!string.IsNullOrEmpty(nameSpace))
      {
        var classNamespaceFilter = new ClassFilter(x => !string.IsNullOrEmpty(x.Namespace) && x.Namespace.ToLowerInvariant().Contains(nameSpace.ToLowerInvariant()));
        filters.Add(classNamespaceFilter);
      }

      // A table name criterion adds two filters. One tests a class's mapped table and the other
      // tests standalone table items, so both kinds can match the same text.
      string tableName = this.searchOptions.TableName == null ? null : this.searchOptions.TableName.Trim();
      if (!string.IsNullOrEmpty(tableName))
      {
        var classTableFilter = new ClassRelationalFilter(x => !string.IsNullOrEmpty(x.Name) && x.Name.ToLowerInvariant().Contains(tableName.ToLowerInvariant()));
        filters.Add(classTableFilter);

        var tableFilter = new TableFilter(x => !string.IsNullOrEmpty(x.Name) && x.Name.ToLowerInvariant().Contains(tableName.ToLowerInvariant()));
        filters.Add(tableFilter);
      }

      // The schema text is lowercased here once, so the predicates below compare against it
      // directly.
      string schema = this.searchOptions.Schema == null ? null : this.searchOptions.Schema.Trim().ToLowerInvariant();
      if (!string.IsNullOrEmpty(schema))
      {
        Func<MetaTable, bool> schemaFilter = null;
        // Any substring of "default", such as "def" or "fault", selects tables whose schema name
        // is empty instead of doing a name match. Other text, such as "dbo", matches schema names
        // that contain it.
        if ("default".Contains(schema))
        {
          schemaFilter = x => string.IsNullOrEmpty(x.SchemaName);
        }
        else
        {
          schemaFilter = x => !string.IsNullOrEmpty(x.SchemaName) && x.SchemaName.ToLowerInvariant().Contains(schema);
        }

        var classSchemaFilter = new ClassRelationalFilter(schemaFilter);
        filters.Add(classSchemaFilter);

        var tableFilter = new TableFilter(schemaFilter);
        filters.Add(tableFilter);
      }

      return filters;
    }

    protected override IEnumerable<IFilter> GetAdvancedFilters()
    {
      IList<IFilter> filters = new List<IFilter>();
      string baseTypeName = this.searchOptions.BaseTypeName == null ? null : this.searchOptions.BaseTypeName.Trim();
      if (!string.IsNullOrEmpty(baseTypeName))
      {
        // Only the immediate base type's name is compared, and classes without a base type never
        // match.
        var classBaseClassFilter = new ClassFilter(x => x.BaseType != null && x.BaseType.Name.ToLowerInvariant().Contains(baseTypeName.ToLowerInvariant()));
        filters.Add(classBaseClassFilter);
      }

      if (this.searchOptions.ConcurrencyControlStrategy != null)
      {
        // Non-null option values are matched by exact equality, unlike the substring matching used
        // for text criteria.
        var classConcurrencyFilter = new ClassFilter(x => x.OptimisticConcurrencyControlStrategy == this.searchOptions.ConcurrencyControlStrategy);
        filters.Add(classConcurrencyFilter);
      }

      if (this.searchOptions.DataAccessKind != null)
      {
        var classDataAccessFilter = new ClassFilter(x => x.DataAccessKind == this.searchOptions.DataAccessKind);
        filters.Add(classDataAccessFilter);
      }

      // The key generator name is compared with plain string equality, so it is neither trimmed
      // nor case-insensitive.
      if (this.searchOptions.KeyGeneratorName != null)
      {
        var classGeneratorFilter = new ClassFilter(x => x.KeyGeneratorName == this.searchOptions.KeyGeneratorName);
        filters.Add(classGeneratorFilter);
      }

      string customAttribute = this.searchOptions.CustomClassAttribute == null ? null : this.searchOptions.CustomClassAttribute.Trim();
      if (!string.IsNullOrEmpty(customAttribute))
      {
        var attributeFilter = new ClassFilter(
          x =>
          {
            // Each attribute is rendered as lowercase "namespace.name" and searched for the text.
            // For example, "serializable" matches namespace System with name
            // SerializableAttribute, and a single match keeps the class.
            var customAttributes = x.CustomAttributes.Where(y => string.Format("{0}.{1}", y.Namespace.ToLowerInvariant(), y.Name.ToLowerInvariant()).Contains(customAttribute.ToLowerInvariant()));
            bool result = customAttributes.Count() > 0;
            return result;
          });
        filters.Add(attributeFilter);
      }

      return filters;
    }

    /// <summary>
    /// Persistent types are added first and tables after them. The list is returned for the base
    /// engine to prune in place.
    /// </summary>
    protected override LinkedList<MetaItem> GetMetaItems()
    {
      // The base setter can set Container to null even though the constructor rejects null, so
      // this case yields an empty list.
      if (this.Container == null)
      {
        return new LinkedList<MetaItem>();
      }

      LinkedList<MetaItem> metaItems = new LinkedList<MetaItem>();
      foreach (var type in this.Container.PersistentTypes)
      {
        metaItems.AddLast(type);
      }

      // The table list is passed to PopulateAlreadyUsedJoinTables before it is enumerated, so
      // anything that call adds is included too.
      IList<MetaTable> tables = MetadataWorker.FindUnmappedTables(this.Container);
      MetadataWorker.PopulateAlreadyUsedJoinTables(this.Container, tables);
      foreach (var table in tables)
      {
        metaItems.AddLast(table);
      }

      return metaItems;
    }
  }
}
