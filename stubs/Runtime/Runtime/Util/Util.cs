// Stands in for the data-access runtime's utility types the designers' tree views, drag and drop
// and context helpers are written against.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace Telerik.OpenAccess.Util
{
    /// <summary>Identifies a tree node across rebuilds: the node's type and its item's name.</summary>
    public sealed class TreeNodeKey : IEquatable<TreeNodeKey>
    {
        public TreeNodeKey(Type nodeType, string itemName)
        {
            this.NodeType = nodeType;
            this.ItemName = itemName;
        }

        public Type NodeType { get; private set; }

        public string ItemName { get; private set; }

        public bool Equals(TreeNodeKey other)
        {
            return other != null && other.NodeType == this.NodeType && string.Equals(other.ItemName, this.ItemName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as TreeNodeKey);
        }

        public override int GetHashCode()
        {
            return (this.NodeType == null ? 0 : this.NodeType.GetHashCode()) ^ (this.ItemName == null ? 0 : this.ItemName.GetHashCode());
        }
    }

    public interface ITreeNodeWithKey
    {
        IEnumerable Children { get; }

        ITreeNodeWithKey Parent { get; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        TreeNodeKey GetKey();
    }

    public interface IModelTreeNode : ITreeNodeWithKey, INotifyPropertyChanged
    {
        object Item { get; }

        string Name { get; set; }

        bool? IsChecked { get; set; }

        bool IsCheckAllowed { get; set; }

        Uri ImageUri { get; set; }

        IModelTreeNode Owner { get; set; }

        List<IModelTreeNode> Nodes { get; }

        IList<ICommand> Commands { get; }

        void OnDoubleClick();
    }

    public interface IEditableModelTreeNode : IModelTreeNode
    {
    }

    /// <summary>Orders tree nodes by name, ignoring case.</summary>
    public class ModelTreeNodeComparer : IComparer<IModelTreeNode>
    {
        public int Compare(IModelTreeNode x, IModelTreeNode y)
        {
            return string.Compare(x == null ? null : x.Name, y == null ? null : y.Name, StringComparison.OrdinalIgnoreCase);
        }
    }

    public interface IContextData
    {
        string AssemblyName { get; }

        string ContextName { get; }

        string RlinqFilePath { get; }

        string ConnectionStringName { get; }

        string GetQueryableTypes();

        string GetRequiredNamespaces();
    }

    /// <summary>The payload of a drag and drop inside the designer.</summary>
    [Serializable]
    public class DragDropLocal
    {
        private readonly object data;

        public object GetObject()
        {
            return this.data;
        }
    }

    /// <summary>Marks a class that hands out object scopes to the design-time tools.</summary>
    public interface IObjectScopeProvider
    {
    }

    /// <summary>Marks a class that hands out object containers to the design-time tools.</summary>
    public interface IObjectContainerProvider
    {
    }
}
