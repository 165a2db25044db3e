/*
 * Defines the node classes of the conceptual model tree: folders, the domain model root, diagrams,
 * domain types, entity sets, method return shapes, methods and three kinds of property. Each class
 * wraps one model element through ModelTreeNodeBase, starts with the element's name as its display
 * name, and supplies an icon URI from a bitmap resource in the assembly that holds DomainModel.
 * Some classes also compute a qualified full name or react to a double click. DiagramNode alone is
 * editable: BeginEdit, Validate, SaveChanges and ClearChanges rename a diagram inside a store
 * transaction, while the display name keeps a marker for the default diagram.
 */
using System;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Util;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;
using EnvDTE;
using EnvDTE80;
using System.Windows;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The group node in the conceptual model.
    /// </summary>
    class GroupNode : ModelTreeNodeBase<object>
    {
        /// <summary>
        /// Group nodes carry no model item, so the base receives null and only the name identifies
        /// the folder.
        /// </summary>
        public GroupNode(string name)
            : base(null, name)
        {
        }

        protected override Uri GetImageUri()
        {
            // The resource is looked up by the simple name of the assembly that defines
            // DomainModel, so the bitmap must be embedded there.
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            return UIHelper.GetUriForAssemblyResource(name.Name, "GroupNodeImage.bmp");
        }
    }

    /// <summary>
    /// The group node holding the diagrams in the conceptual model.
    /// </summary>
    class DiagramsGroupNode : GroupNode
    {
        /// <summary>
        /// Same name handling and icon as GroupNode, but a distinct class; CreateGroupNode returns
        /// it only for the "Diagrams" group.
        /// </summary>
        public DiagramsGroupNode(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// The domain model node in the conceptual model.
    /// </summary>
    class DomainModelNode : ModelTreeNodeBase<object>
    {
        /// <summary>
        /// The model itself is not kept as the item; only its name is shown.
        /// </summary>
        public DomainModelNode(DomainModel domainModel)
            : base(null, domainModel.Name)
        {
        }

        protected override Uri GetImageUri()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            return UIHelper.GetUriForAssemblyResource(name.Name, "MetaModelImage.bmp");
        }
    }

    /// <summary>
    /// The diagram node in the conceptual model.
    /// </summary>
    class DiagramNode : ModelTreeNodeBase<EntityDiagramsDiagram>, IEditableModelTreeNode
    {
        /// <summary>
        /// Text appended to the name of the default diagram.
        /// <remarks>
        /// IMPORTANT - Whenever this string changes, the corresponding constant in EntityDiagramViewDocView should be changed as well.
        /// </remarks>
        /// </summary>
        private const string DefaultDiagramSuffix = " (Default)";
        /// <summary>
        /// May be null. OnDoubleClick and Validate check for that, but SaveChanges needs it set,
        /// since it opens a transaction on its store.
        /// </summary>
        private EntityDiagramsDocData docData;

        public DiagramNode(EntityDiagramsDocData docData, EntityDiagramsDiagram diagram)
            : base(diagram, diagram.Name)
        {
            this.docData = docData;

            // Called here so a default diagram shows its suffix from the start, instead of the
            // bare name passed to the base constructor.
            RefreshName();
        }

        /// <summary>
        /// Refreshes the name shown on the tree node.
        /// </summary>
        public void RefreshName()
        {
            base.Name = this.CalculateName();
        }

        /// <summary>
        /// Calculates the name shown on the tree node based on the item's default status.
        /// </summary>
        /// <returns>The calculated name.</returns>
        private string CalculateName()
        {
            // Example: a diagram named Main shows as "Main" normally and as "Main (Default)" when
            // IsDefault is true.
            if (!base.Item.IsDefault)
            {
                return base.Item.Name;
            }

            return base.Item.Name + DefaultDiagramSuffix;
        }

        protected override Uri GetImageUri()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            return UIHelper.GetUriForAssemblyResource(name.Name, "DiagramImage.bmp");
        }

        protected override string GetFullName()
        {
            return base.Item.Name;
        }

        public override void OnDoubleClick()
        {
            if (this.docData != null && base.Item != null)
            {
                // The view kind is given by the logical view GUID and the diagram by the string
                // form of its Id.
                this.docData.OpenView(Constants.LogicalViewGuid, base.Item.Id.ToString());
            }
        }


        #region IEditableModelTreeNode Members

        public void BeginEdit()
        {            
            // Strips the suffix so the user edits the real diagram name; for a non-default diagram
            // the displayed name already equals it.
            if (base.Item.IsDefault)
            {
                base.Name = base.Item.Name;
            }
        }

        public bool Validate()
        {
            // An empty name, or no document to check against, rejects the edit.
            if (this.docData == null || string.IsNullOrEmpty(base.Name))
            {
                return false;
            }

            // The edited name is compared with the name the node would display, so a match returns
            // false, the same answer as a clash.
            if (this.CalculateName() == base.Name)
            {
                // The name is unchanged, nothing to do here.
                return false;
            }

            // Find the items with the same name.
            bool isNameValid = !this.docData.Diagrams.Values.Any(
                d => d != base.Item && d.Name == base.Name);

            // The duplicate check skips this node's own diagram and uses case-sensitive string
            // equality, so "main" and "Main" count as different names.
            return isNameValid;
        }

        public void SaveChanges()
        {
            // The rename has to run inside a store transaction to change the model element; if
            // Commit is not reached, disposing the transaction rolls the change back.
            using (Transaction transaction = this.docData.Store.TransactionManager.BeginTransaction())
            {
                base.Item.Name = base.Name;

                transaction.Commit();
            }

            // The title callback runs only after the commit, so it receives the stored name.
            if (Item.SetDiagramTitleAction != null)
            {
                Item.SetDiagramTitleAction(Item.Name);
            }

            // Re-applies the default suffix to the display name after the save.
            this.RefreshName();
        }

        public void ClearChanges()
        {
            // Discards the edited text by recomputing the display name from the unchanged item.
            this.RefreshName();
        }

        #endregion
    }

    /// <summary>
    /// The domain type node in the conceptual model.
    /// </summary>
    class DomainTypeNode : ModelTreeNodeBase<DomainType>
    {
        /// <summary>
        /// Shared by every DomainTypeNode; the static constructor computes it once.
        /// </summary>
        private static Uri DefaultImageUri;
        private EntityDiagramsDocData docData;

        static DomainTypeNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "ClassImage.bmp");
        }

        public DomainTypeNode(EntityDiagramsDocData docData, DomainType type)
            : base(type, type.Name)
        {
            this.docData = docData;
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }

        protected override string GetFullName()
        {
            string fullName = string.Empty;
            if (Owner != null)
            {
                // Owner is cast, not tested, so an owner that does not implement ITreeNodeWithKey
                // throws InvalidCastException; a null key leaves the prefix empty.
                TreeNodeKey treeNodeKey = ((ITreeNodeWithKey)Owner).GetKey();
                if (treeNodeKey != null)
                {
                    fullName = treeNodeKey.ToString() + ".";
                }
            }

            // Example: under an owner whose key prints as K, a type named Customer gets
            // "K.Customer"; with no owner it is just "Customer".
            return fullName + Name;
        }

        public override void OnDoubleClick()
        {
            EntityDiagramsDiagram diagram = null;
            // A type listed under a diagram passes that diagram, so it is selected there; under
            // the Types folder the diagram stays null.
            if (Owner is DiagramNode)
            {
                diagram = (this.Owner as DiagramNode).Item;
            }

            DomainModelHelper.SelectItemInDiagram(this.docData, base.Item, diagram);
        }
    }

    /// <summary>
    /// The entity set node in the conceptual model.
    /// </summary>
    class EntitySetNode : ModelTreeNodeBase<EntitySetProperty>
    {
        private static Uri DefaultImageUri;

        static EntitySetNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "PropertyImage.bmp");
        }

        public EntitySetNode(EntitySetProperty entitySet)
            : base(entitySet, entitySet.Name)
        {
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }
    }

    /// <summary>
    /// The method return shape node in the conceptual model.
    /// </summary>
    class MethodShapeNode : ModelTreeNodeBase<DomainMethodReturnShape>
    {
        private static Uri DefaultImageUri;

        static MethodShapeNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            // Method return shapes, like methods, reuse the class icon.
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "ClassImage.bmp");
        }

        public MethodShapeNode(DomainMethodReturnShape shape)
            : base(shape, shape.Name)
        {
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }
    }

    /// <summary>
    /// The domain property node in the conceptual model.
    /// </summary>
    class PropertyNode : ModelTreeNodeBase<Property>
    {
        private static Uri DefaultImageUri;

        static PropertyNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "AttributeTool.bmp");
        }

        

        public PropertyNode(Property property)
            : base(property, property.Name)
        {
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }

        protected override string GetFullName()
        {
            DomainType type = base.Item.DomainType;
            // Falls back to the bare name when the property has no owning type.
            if (type == null)
            {
                return base.Name;
            }

            // Example: property Name on type Customer in namespace Shop gives
            // "Shop.Customer.Name"; an empty namespace still leaves the leading dot.
            return type.Namespace + "." + type.Name + "." + base.Name;
        }
    }
    /// <summary>
    /// The implemented property node in the conceptual model.
    /// </summary>
    class ImplementedPropertyNode : ModelTreeNodeBase<ImplementedProperty>
    {
        private const string PropertyTypeString = " (Implementation)";
        private static Uri DefaultImageUri;

        static ImplementedPropertyNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "AttributeTool.bmp");
        }

        public ImplementedPropertyNode(ImplementedProperty property)
            : base(property, property.Name)
        {
            // The base constructor first receives the plain name; replacing it here adds the
            // marker, so Id becomes "Id (Implementation)".
            base.Name = property.Name + PropertyTypeString;
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }

        protected override string GetFullName()
        {
            // Qualified by the implementing class, and the result keeps the marker, so Id on
            // Shop.Customer gives "Shop.Customer.Id (Implementation)".
            DomainClass type = base.Item.Implementor;
            if (type == null)
            {
                return base.Name;
            }

            return type.Namespace + "." + type.Name + "." + base.Name;
        }
    }

    /// <summary>
    /// The domain navigational property node in the conceptual model.
    /// </summary>
    class NavigationalPropertyNode : ModelTreeNodeBase<NavigationalProperty>
    {
        private const string PropertyTypeString = " (Navigation)";
        private static Uri DefaultImageUri;

        static NavigationalPropertyNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            // Navigation properties use a different bitmap from the other property nodes.
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "AttributeTool 2.bmp");
        }

        public NavigationalPropertyNode(NavigationalProperty property)
            : base(property, property.Name)
        {
            // The marker is added the same way, so Orders shows as "Orders (Navigation)".
            base.Name = property.Name + PropertyTypeString;
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }

        protected override string GetFullName()
        {
            // Qualified by the class that declares the navigation; without one, the marked display
            // name is returned.
            DomainClass type = base.Item.DomainClass;
            if (type == null)
            {
                return base.Name;
            }

            return type.Namespace + "." + type.Name + "." + base.Name;
        }
    }

    /// <summary>
    /// The domain method node in the conceptual model.
    /// </summary>
    class MethodNode : ModelTreeNodeBase<DomainMethod>
    {
        private static Uri DefaultImageUri;

        static MethodNode()
        {
            AssemblyName name = typeof(DomainModel).Assembly.GetName();
            DefaultImageUri = UIHelper.GetUriForAssemblyResource(name.Name, "ClassImage.bmp");
        }

        public MethodNode(DomainMethod method)
            : base(method, method.Name)
        {
        }

        protected override Uri GetImageUri()
        {
            return DefaultImageUri;
        }
    }
}
