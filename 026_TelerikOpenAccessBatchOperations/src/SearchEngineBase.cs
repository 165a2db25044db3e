/*
 * Base search engine: subclasses supply candidate items, basic and advanced filters, and a pruning
 * step. ApplyFiltering gathers the filters through GetFilters and walks the linked list, removing
 * each item that fails. An item survives only if at least one filter can handle it and every
 * applicable filter accepts it. Setting Cancel stops the walk early.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Telerik.OpenAccess.Metadata;

  internal abstract class SearchEngineBase
  {
    private MetadataContainer container;
    private bool cancel;

    public SearchEngineBase(MetadataContainer metadataContainer)
    {
      if (metadataContainer == null)
      {
        throw new ArgumentNullException("metadataContainer");
      }

      this.container = metadataContainer;
    }

    protected MetadataContainer Container
    {
      get
      {
        return this.container;
      }

      set
      {
        this.container = value;
      }
    }

    public bool Cancel
    {
      get
      {
        return this.cancel;
      }
      set
      {
        this.cancel = value;
      }
    }

    /// <summary>
    /// Advanced filters are added only when AdvancedMode is true. ProcessFilters runs last so it
    /// can prune the combined list.
    /// </summary>
    protected virtual IEnumerable<IFilter> GetFilters()
    {
      List<IFilter> filters = new List<IFilter>();
      filters.AddRange(this.GetBasicFilters());
      if (this.AdvancedMode)
      {
        filters.AddRange(this.GetAdvancedFilters());
      }

      this.ProcessFilters(filters);
      return filters;
    }

    protected virtual bool AdvancedMode
    {
      get { return false; }
    }

    protected abstract IEnumerable<IFilter> GetBasicFilters();

    protected abstract IEnumerable<IFilter> GetAdvancedFilters();

    protected abstract void ProcessFilters(List<IFilter> filters);

    public IEnumerable<MetaItem> ApplyFiltering()
    {
      LinkedList<MetaItem> metaItems = this.GetMetaItems();
      bool checkToRemove = true;
      IEnumerable<IFilter> filters = this.GetFilters();
      LinkedListNode<MetaItem> iterator = metaItems.First;
      LinkedListNode<MetaItem> currentNode = null;
      while (iterator != null)
      {
        // With no filters at all, every item is kept unfiltered.
        if (filters.Count() == 0)
        {
          break;
        }

        checkToRemove = true;
        bool suitableToCheck = false;
        foreach (var filter in filters)
        {
          // On cancel the list is returned as pruned so far, and items not yet visited stay in it.
          if (this.Cancel)
          {
            return metaItems;
          }

          var item = iterator.Value;
          if (filter.CanFilter(item))
          {
            suitableToCheck = true;
            if (!filter.Filter(item))
            {
              // The first rejecting filter ends the check. For example, with a name and a schema
              // filter, a class that fails the name test is removed without testing its schema.
              checkToRemove = true;
              break;
            }

            checkToRemove = false;
          }
        }

        // The next node is taken before removal, because removing currentNode detaches it from the
        // list.
        currentNode = iterator;
        iterator = iterator.Next;
        // Items that no filter could handle (suitableToCheck false) are removed as well.
        if (suitableToCheck && !checkToRemove)
        {
          continue;
        }

        metaItems.Remove(currentNode);
      }

      return metaItems;
    }

    protected abstract LinkedList<MetaItem> GetMetaItems();
  }
}
