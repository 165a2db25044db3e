using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Extensibility;
using Telerik.OpenAccess.Metadata;


namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Provides the UI type editor for the Custom attribute commands in thee data designer 
    /// which shell to change the attributes for EntityClass, Association, Members, and Map Item.
    /// </summary>
    public class CustomAttributesEditor : ObjectSelectorEditor
    {
        /// <summary>
        /// Initiates the editing process. Will display the Custom Attributes Editor when called.
        /// </summary>        
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="provider">A IServiceProvider object through which editing services may be obtained.</param>
        /// <param name="value">An instance of the value being edited.</param>
        /// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The model is resolved first because GetMetaItem reads its Bridge.
            DomainModel model = GetDomainModel(context);
            var metaItem = GetMetaItem(context, model);
            
            if (model != null)
            {
                // Only called once the model is confirmed non-null.
                var state = model.Bridge.DslServiceLocator.GetService<IDslEditorService>();
                var editResult = state.GetCustomAttributeViewModel(metaItem);
                // The change notification is raised only when the dialog reports acceptance.
                if (editResult == true)
                {
                    // The bridge callbacks run inside one store transaction, so the resulting
                    // model changes commit together.
                    using (Transaction tran = model.Store.TransactionManager.BeginTransaction())
                    {
                        // Only persistent types and members are notified; other meta items get no
                        // callback.
                        if (metaItem is MetaPersistentType)
                        {
                            model.Bridge.OnPersistentTypeCustomAttributesChanged(metaItem as MetaPersistentType);
                        }
                        else if (metaItem is Telerik.OpenAccess.Metadata.MetaMember)
                        {
                            model.Bridge.OnMetaMemberCustomAttributesChanged(metaItem as Telerik.OpenAccess.Metadata.MetaMember);
                        }                        
                        tran.Commit();
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the edit style for this editor on an Entity item
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <returns>UITypeEditorEditStyle.Modal or UITypeEditorEditStyle.None if no domain model is found for the context.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // None hides the edit button for elements with no domain model.
            DomainModel model = GetDomainModel(context);
            if (model == null)
            {
                return UITypeEditorEditStyle.None;
            }
            else
            {
                return UITypeEditorEditStyle.Modal;
            }
        }

        /// <summary>
        /// Finds the domain model for the selected entity, property, association end or implemented
        /// member; returns null for any other element.
        /// </summary>
        private DomainModel GetDomainModel(ITypeDescriptorContext context)
        {
            ElementPropertyDescriptor elementPropertyDescriptor = context.PropertyDescriptor as ElementPropertyDescriptor;
            if (elementPropertyDescriptor == null)
            {
                return null;
            }
            DomainClass entityClass = elementPropertyDescriptor.ModelElement as DomainClass;
            Property property = elementPropertyDescriptor.ModelElement as Property;
            NavigationalProperty associationEnd = elementPropertyDescriptor.ModelElement as NavigationalProperty;
            ImplementedProperty member = elementPropertyDescriptor.ModelElement as ImplementedProperty;

            if (entityClass != null)
            {
                return entityClass.DomainModel;
            }
            else if (property != null)
            {
                // Returns the model of the property's owning type; this assumes DomainType is a
                // DomainClass.
                return (property.DomainType as DomainClass).DomainModel;
            }
            else if (associationEnd != null)
            {
                return associationEnd.DomainClass.DomainModel;
            }
            else if (member != null)
            {
                return member.Implementor.DomainModel;
            }
            return null;
        }

        private DomainClass GetDomainClassFromContext(ITypeDescriptorContext context)
        {
            ElementPropertyDescriptor elementPropertyDescriptor = context.PropertyDescriptor as ElementPropertyDescriptor;
            if (elementPropertyDescriptor == null)
            {
                return null;
            }
            DomainClass entityClass = elementPropertyDescriptor.ModelElement as DomainClass;
            return entityClass;
        } 
        
        private PropertyBase GetDomainPropertyFromContext(ITypeDescriptorContext context)
        {
            ElementPropertyDescriptor elementPropertyDescriptor = context.PropertyDescriptor as ElementPropertyDescriptor;
            if (elementPropertyDescriptor == null)
            {
                return null;
            }
            PropertyBase property = elementPropertyDescriptor.ModelElement as PropertyBase;
            return property;
        }

        /// <summary>
        /// Maps the selected element to its metadata through the bridge, in the same order as
        /// GetDomainModel; other element types give null.
        /// </summary>
        private MetaItem GetMetaItem(ITypeDescriptorContext context, DomainModel model)
        {
            ElementPropertyDescriptor elementPropertyDescriptor = context.PropertyDescriptor as ElementPropertyDescriptor;
            if (elementPropertyDescriptor == null)
            {
                return null;
            }

            ModelElement element = elementPropertyDescriptor.ModelElement;
            MetaItem metaItem = null;

            if (element is DomainClass)
            {
                var persistentType = model.Bridge.GetPersistentTypeForClass(element as DomainClass);
                metaItem = persistentType;
            }
            else if (element is Property)
            {
                var metaMember = model.Bridge.GetMetaMemberForProperty(element as Property);
                metaItem = metaMember;
            }
            else if (element is NavigationalProperty)
            {
                var navigationalMetaMember = model.Bridge.GetMetaMemberForNavigationalProperty(element as NavigationalProperty);
                metaItem = navigationalMetaMember;
            }
            else if (element is ImplementedProperty)
            {
                var navigationalMetaMember = model.Bridge.GetMetaMemberForImplementedProperty(element as ImplementedProperty);
                metaItem = navigationalMetaMember;
            }            
            return metaItem;
        }
    }
}
