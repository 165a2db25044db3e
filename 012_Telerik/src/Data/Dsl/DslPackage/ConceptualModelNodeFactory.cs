/*
 * Maps elements of the entity diagrams model to the tree nodes shown in the conceptual model
 * explorer. CreateNode picks a node class by testing the element's runtime type and attaches the
 * given owner. CreateGroupNode builds the named folders that hold those nodes. The doc data passed
 * at construction goes only to diagram and domain type nodes, which use it later.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// A factory class for creating conceptual model tree node.
    /// </summary>
    class ConceptualModelNodeFactory
    {
        /// <summary>
        /// Kept for the factory's lifetime and passed to DiagramNode and DomainTypeNode, which use
        /// it to open views, validate names and select items in diagrams.
        /// </summary>
        private EntityDiagramsDocData docData;

        public ConceptualModelNodeFactory(EntityDiagramsDocData docData)
        {
            this.docData = docData;
        }

        /// <summary>
        /// Creates a conceptual model tree node from the specified domain class.
        /// </summary>
        /// <param name="element">The domain class object to create a node from.</param>
        /// <param name="owner">The parent node of the created node.</param>
        /// <returns>The created tree node.</returns>
        public IModelTreeNode CreateNode(ModelElement element, IModelTreeNode owner)
        {
            // Stays null when the element matches none of the branches below, so an unrecognized
            // element yields a null result rather than an exception.
            IModelTreeNode treeElementNode = null;
            // The branches are tested in order and the first match wins, so a type has to be
            // tested before any base type it derives from, or its node class would never be
            // reached.
            if (element is DomainModel)
            {
                treeElementNode = new DomainModelNode(element as DomainModel) { IsExpanded = true };
            }
            else if (element is EntityDiagramsDiagram)
            {
                var diagramNode = new DiagramNode(this.docData, element as EntityDiagramsDiagram);
                treeElementNode = diagramNode;
            }
            else if (element is DomainMethodReturnShape)
            {
                MethodShapeNode methodShapeNode = new MethodShapeNode(element as DomainMethodReturnShape);
                treeElementNode = methodShapeNode;
            }
            else if (element is DomainMethod)
            {
                var methodNode = new MethodNode(element as DomainMethod);
                treeElementNode = methodNode;
            }
            else if (element is DomainType)
            {
                var domainTypeNode = new DomainTypeNode(this.docData, element as DomainType);
                treeElementNode = domainTypeNode;
            }
            else if (element is EntitySetProperty)
            {
                EntitySetNode entitySetNode = new EntitySetNode(element as EntitySetProperty);
                treeElementNode = entitySetNode;
            }
            else if (element is NavigationalProperty)
            {
                var navigationalNode = new NavigationalPropertyNode(element as NavigationalProperty);
                treeElementNode = navigationalNode;
            }
            else if (element is Property)
            {
                var propertyNode = new PropertyNode(element as Property);
                treeElementNode = propertyNode;
            }
            else if (element is ImplementedProperty)
            {
                var implementedPropertyNode = new ImplementedPropertyNode(element as ImplementedProperty);
                treeElementNode = implementedPropertyNode;
            }

            // Owner is assigned only to a created node; a null owner, as used for the root domain
            // model node, is stored as given.
            if (treeElementNode != null)
            {
                treeElementNode.Owner = owner;
            }

            return treeElementNode;
        }

        /// <summary>
        /// Creates a conceptual model group tree node.
        /// </summary>
        /// <param name="groupName">The group name.</param>
        /// <returns>The created tree node.</returns>
        public IModelTreeNode CreateGroupNode(string groupName)
        {
            // The comparison is ordinal and case-sensitive: only the exact name "Diagrams" gets
            // the DiagramsGroupNode class, and any other name, including null, gets a plain
            // GroupNode.
            if ("Diagrams".Equals(groupName))
            {
                return new DiagramsGroupNode(groupName);
            }

            return new GroupNode(groupName);
        }
    }
}
