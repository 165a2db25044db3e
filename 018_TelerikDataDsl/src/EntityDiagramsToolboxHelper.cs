using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Extensibility;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
   /// <summary>
    /// Toolbox helper class 
    /// </summary>
    public class EntityDiagramsToolboxHelper : EntityDiagramsToolboxHelperBase
    {
        /// <summary>
        /// Constructor for the toolbox helper.  Takes one parameter for the service provider
        /// </summary>
        /// <param name="serviceProvider"></param>
        public EntityDiagramsToolboxHelper(IServiceProvider serviceProvider) : base(serviceProvider) { }
     
        /// <summary>
        /// Retrieve the ElementGroupPrototype for the provided store and domain class id
        /// </summary>
        /// <param name="store">The data store reference</param>
        /// <param name="domainClassId">The identifer for the domain class id</param>
        /// <returns>ElementGroupPrototype</returns>
        public ElementGroupPrototype CreateElementPrototype(Store store, Guid domainClassId)
        {
            // Exposes the protected prototype factory to outside callers.
            return CreateElementToolPrototype(store, domainClassId);
        }

        ///<summary>
        /// Retrieve the ElementGroupPrototype for the provided store and domain class id
        /// </summary>
        /// <param name="store">The data store reference</param>
        /// <param name="domainClassId">The identifer for the domain class id</param>
        /// <returns>ElementGroupPrototype</returns>
        protected override ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
        {
            //If it is a class create a default entity
            if (domainClassId == DomainClass.DomainClassId)
            {
                NamedElement newEntity = DslBridge.AddDefaultDomainElement(store, domainClassId);

                // The group is built from the store itself, whereas the base class uses
                // DefaultPartition.
                ElementGroup elementGroup = new ElementGroup(store);
                elementGroup.AddGraph(newEntity, true);

                return elementGroup.CreatePrototype();
            }
            else
            {
                return base.CreateElementToolPrototype(store, domainClassId);  
            }
        }
    }
}
