using System.Collections.Generic;
using System.ComponentModel.Design;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Util;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Builds the nodes of a model tree from the session's model.
    /// </summary>
    public interface IModelTreeViewBuilder
    {
        IEnumerable<IModelTreeNode> CreateTree(IStoreDataContainer session);
    }

    /// <summary>
    /// Gives the selection service of a tree, for the property window and commands.
    /// </summary>
    public interface ISelectionServiceProvider
    {
        ISelectionService SelectionService { get; }
    }

    /// <summary>
    /// A view model whose items can be filtered.
    /// </summary>
    public interface IFilteredViewModel
    {
    }
}
