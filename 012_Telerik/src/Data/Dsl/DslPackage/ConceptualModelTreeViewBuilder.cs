/*
 * Builds the conceptual model tree from the document data stored under the key "DocData" in the
 * given container. It creates a node factory for that document and makes the domain model root. It
 * then fills five group folders by calling the factory for each element: diagrams with the domain
 * classes on each, domain context entity sets, method return shapes with their properties, domain
 * methods, and types with their properties. Once all groups are attached, each group gets the root
 * as owner and its direct children are sorted with a shared comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Common.UI;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Telerik.Data.Dsl.DslPackage
{
    class ConceptualModelTreeViewBuilder : IModelTreeViewBuilder
    {
        /// <summary>
        /// Replaced at the start of each CreateTree call that finds doc data; the Create...Element
        /// helpers read it, so they must run only after it is set.
        /// </summary>
        private ConceptualModelNodeFactory factory;

        /// <summary>
        /// Builds a conceptual model tree view.
        /// </summary>
        /// <param name="session">The IStoreDataContainer instance from which to extract conceptual model information.</param>
        /// <returns>The list of root tree nodes.</returns>
        public IEnumerable<IModelTreeNode> CreateTree(IStoreDataContainer session)
        {
            // A missing session is an error, while a session with no doc data just yields an empty
            // list.
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            var retList = new List<IModelTreeNode>();

            var docData = session.GetData<EntityDiagramsDocData>("DocData");
            if (docData != null)
            {
                this.factory = new ConceptualModelNodeFactory(docData);
                var rootModelElement = CreateRootModelElement(docData.Model);

                // Groups are added in this fixed order and sorting happens only inside each group,
                // so the folders keep this order under the root.
                rootModelElement.Nodes.Add(CreateDiagramsElement(docData));
                rootModelElement.Nodes.Add(CreateContextElement(docData));
                rootModelElement.Nodes.Add(CreateMethodReturnShapesElement(docData));
                rootModelElement.Nodes.Add(CreateMethodsElement(docData));
                rootModelElement.Nodes.Add(CreateTypesElement(docData));

                // CreateGroupNode sets no owner, so each group is linked to the root here.
                foreach (var node in rootModelElement.Nodes)
                {
                    // Update parent property in every group node.
                    node.Owner = rootModelElement;

                    // Sorts only a group's direct children; nodes below them, such as properties
                    // under a type, keep the order they were added in, while diagram contents are
                    // sorted when they are built.
                    node.Nodes.Sort(comparer);
                }

                retList.Add(rootModelElement);
            }

            return retList;
        }

        // Create the root model element.
        private IModelTreeNode CreateRootModelElement(DomainModel domainModel)
        {
            return this.factory.CreateNode(domainModel, null);
        }

        // Create Diagrams group element.
        private IModelTreeNode CreateDiagramsElement(EntityDiagramsDocData docData)
        {
            IModelTreeNode diagramGroupNode = this.factory.CreateGroupNode("Diagrams");
            
            foreach (EntityDiagramsDiagram diagram in docData.Diagrams.Values)
            {
                // The diagram node becomes the owner of its contents, so a DomainTypeNode
                // double-clicked here selects the class on this diagram.
                IModelTreeNode treeDiagramNode = this.factory.CreateNode(diagram, diagramGroupNode);

                foreach (DomainType type in diagram.GetDomainClassesOnDiagram())
                {
                    treeDiagramNode.Nodes.Add(this.factory.CreateNode(type, treeDiagramNode));
                }

                treeDiagramNode.Nodes.Sort(comparer);

                diagramGroupNode.Nodes.Add(treeDiagramNode);
            }

            return diagramGroupNode;
        }

        // Create DomainContext group element.
        private IModelTreeNode CreateContextElement(EntityDiagramsDocData docData)
        {
            IModelTreeNode contextGroupNode = this.factory.CreateGroupNode("Domain Context");
            // Entity sets come from the model's domain context and have no child nodes.
            foreach (EntitySetProperty entitySetProperty in docData.Model.DomainContext.EntitySets)
            {
                contextGroupNode.Nodes.Add(
                    this.factory.CreateNode(entitySetProperty, contextGroupNode));
            }

            return contextGroupNode;
        }

        // Create DomainMethodReturnShapes group element
        private IModelTreeNode CreateMethodReturnShapesElement(EntityDiagramsDocData docData)
        {
            IModelTreeNode methodReturnShapesGroupNode = this.factory.CreateGroupNode("Domain Method Return Shapes");
            foreach (DomainMethodReturnShape methodShape in docData.Model.DomainMethodReturnShapes)
            {
                IModelTreeNode methodShapeNode = this.factory.CreateNode(methodShape, methodReturnShapesGroupNode);
                // Each return shape lists its properties as plain property nodes.
                foreach (Property property in methodShape.Properties)
                {
                    methodShapeNode.Nodes.Add(this.factory.CreateNode(property, methodShapeNode));
                }
                methodReturnShapesGroupNode.Nodes.Add(methodShapeNode);
            }

            return methodReturnShapesGroupNode;
        }
        // Create Methods group element
        private IModelTreeNode CreateMethodsElement(EntityDiagramsDocData docData)
        {
            IModelTreeNode methodGroupNode = this.factory.CreateGroupNode("Domain Methods");
            foreach (DomainMethod method in docData.Model.DomainMethods)
            {
                methodGroupNode.Nodes.Add(
                    this.factory.CreateNode(method, methodGroupNode));
            }

            return methodGroupNode;
        }

        // Create Types group element
        private IModelTreeNode CreateTypesElement(EntityDiagramsDocData docData)
        {
            IModelTreeNode typesGroupNode = this.factory.CreateGroupNode("Types");
            foreach (DomainType type in docData.Model.Types)
            {
                // Each type node gets its plain properties first; the class-only kinds follow
                // below.
                IModelTreeNode typeNode = this.factory.CreateNode(type, typesGroupNode);
                foreach (Property property in type.Properties)
                {
                    typeNode.Nodes.Add(this.factory.CreateNode(property, typeNode));
                }

                // Only domain classes add implemented properties and then navigational ones; other
                // domain types list only Properties.
                DomainClass domainClass = type as DomainClass;
                if (domainClass != null)
                {
                    foreach (ImplementedProperty property in domainClass.ImplementedProperties)
                    {
                        typeNode.Nodes.Add(this.factory.CreateNode(property, typeNode));
                    }
                    foreach (NavigationalProperty property in domainClass.NavigationalProperties)
                    {
                        typeNode.Nodes.Add(this.factory.CreateNode(property, typeNode));
                    }
                }

                typesGroupNode.Nodes.Add(typeNode);
            }

            return typesGroupNode;
        }

        /// <summary>
        /// Initialized when the builder is constructed, so it is ready before CreateTree runs and
        /// is reused for every sort.
        /// </summary>
        private ModelTreeNodeComparer comparer = new ModelTreeNodeComparer();
    }    
}
