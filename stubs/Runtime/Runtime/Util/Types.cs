// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Util (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Util
{
    public class DragDropLocal
    {
    }

    public interface ICommandProvider
    {
    }

    public interface IContextData
    {
    }

    public interface IEditableModelTreeNode
    {
    }

    public interface IModelTreeNode
    {
    }

    public interface IObjectContainerProvider
    {
    }

    public interface IObjectScopeProvider
    {
    }

    public interface ITreeNodeWithKey
    {
    }

    public class ModelTreeNodeComparer
    {
    }

    public class TreeNodeKey
    {
    }
}
