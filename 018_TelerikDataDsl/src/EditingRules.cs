/*
 * Store rules that keep the domain model and its bridge in step with edits on the diagram. They
 * react when classes, inheritance links, interface implementation links and properties are added,
 * when class properties change, and when associations are deleted. Each rule first finds the
 * owning model's bridge. It then returns early while the bridge is in a serialization transaction
 * or the store is undoing, redoing or rolling back, so loading a file or undoing an edit does not
 * repeat these side effects. All real work is delegated to DomainModel and DslBridge methods.
 */
namespace Telerik.Data.Dsl
{
    using System.ComponentModel;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// TopLevelCommit runs this rule once, when the outermost transaction commits, rather than at
    /// each nested commit like the LocalCommit rules below.
    /// </summary>
    [RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit)]
    internal class AssociationDeleteRule : DeleteRule
    {
        /// <summary>
        /// Executed when the element is deleted in one user "transaction" (see Help).
        /// </summary>
        public override void ElementDeleted(ElementDeletedEventArgs e)
        {
            base.ElementDeleted(e);
            Association context = e.ModelElement as Association;
            DslBridge bridge = GetBridgeFromAssociation(context);
            // The bridge is null-checked first because GetBridgeFromAssociation returns null for a
            // null context, so the later context.Store access is only reached with a real
            // association.
            if((bridge == null) || bridge.InSerializationTransaction || context.Store.InUndoRedoOrRollback)
            {
                return;
            }
            bridge.RefreshSchemaExplorer();
        }

        /// <summary>
        /// Walks association, then Source, then DomainModel, then Bridge, returning null at the
        /// first missing step instead of throwing.
        /// </summary>
        internal static DslBridge GetBridgeFromAssociation(Association association)
        {
            if ((association == null) || (association.Source == null))
            {
                return null;
            }
            DomainModel model = association.Source.DomainModel;
            if (model == null)
            {
                return null;
            }
            return model.Bridge;
        }
    }    

    [RuleOn(typeof(DomainClass), FireTime = TimeToFire.LocalCommit)]
    internal class ClassAddRule : AddRule
    {
        /// <summary>
        /// Executed when an entity is added to a DOM
        /// </summary>
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            DomainClass domainClass = e.ModelElement as DomainClass;
            if ((domainClass == null) || (domainClass.DomainModel == null) || domainClass.DomainModel.Bridge.InSerializationTransaction || domainClass.Store.InUndoRedoOrRollback)
            {
                return;
            }
            // A class added with a null or empty namespace takes the model's namespace, so a class
            // added with "" ends up in the model namespace; a namespace already set is kept.
            if (string.IsNullOrEmpty(domainClass.Namespace))
            {
                domainClass.Namespace = domainClass.DomainModel.Namespace;
            }
            // The context is ensured before the endpoint lookup and add, the same order
            // ClassChangedRule uses before its update.
            domainClass.DomainModel.EnsureDomainContext();
            EntitySetProperty endpoint = domainClass.DomainModel.FindDomainContextEndpointByType(domainClass);
            // The endpoint is added only when the lookup finds none, so a class that already has
            // an endpoint does not get a second one.
            if (endpoint == null)
                domainClass.DomainModel.AddDomainContextEndpoint(domainClass);
        }
    }
    
    [RuleOn(typeof(ClassShape), FireTime = TimeToFire.LocalCommit)]
    internal class ClassShapeAddRule : AddRule
    {
        /// <summary>
        /// Executed when entity shape is added to a DOM
        /// </summary>
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            // Only the base behaviour runs; no model updates are made when a shape is added.
            base.ElementAdded(e);
        }
    }

    [RuleOn(typeof(DomainClass), FireTime = TimeToFire.LocalCommit)]
    internal class ClassChangedRule : ChangeRule
    {
        /// <summary>
        /// Invoked when a property value is set 
        /// </summary>
        public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
        {
            // Unlike the other rules here, a null argument throws rather than being ignored.
            if (e == null)
                throw new System.ArgumentNullException("e");

            DomainClass domainClass = e.ModelElement as DomainClass;
            if ((domainClass == null) || (domainClass.DomainModel == null) || domainClass.DomainModel.Bridge.InSerializationTransaction || domainClass.Store.InUndoRedoOrRollback)
            {
                return;
            }
            domainClass.DomainModel.EnsureDomainContext();
            // The changed property's id and both values are passed, so the endpoint can be updated
            // for whichever class property changed.
            domainClass.DomainModel.UpdateDomainContextEndpoint(domainClass, e.DomainProperty.Id, e.NewValue, e.OldValue);
        }       
    }

    [RuleOn(typeof(Implementation), FireTime = TimeToFire.LocalCommit)]
    internal class ImplementationAddRule : AddRule
    {
        /// <summary>
        /// Executed when an interface implementation link is created
        /// </summary>
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            base.ElementAdded(e);

            Implementation implementation = e.ModelElement as Implementation;
            // Both ends of the link must be set before any interface properties can be copied.
            if((implementation.Implementor == null) || (implementation.Implement == null))
            {
                return;
            }
            // The model is taken from the interface end of the link.
            DomainModel model = implementation.Implement.DomainModel;
            if ((model == null) || model.Bridge.InSerializationTransaction || implementation.Store.InUndoRedoOrRollback)
            {
                return;
            }

            // Properties are copied only when the interface is not yet implemented, so re-adding a
            // link does not duplicate them.
            if (!model.Bridge.IsInterfaceImplemented(implementation.Implement, implementation.Implementor))
            {
                model.Bridge.ImplementPropertiesFromInterface(implementation.Implement, new System.Collections.Generic.List<DomainType>() { implementation.Implementor });
            }
        }
    }

    [RuleOn(typeof(Implementation), FireTime = TimeToFire.LocalCommit)]
    internal class ImplementationDeleteRule : DeletingRule
    {
        /// <summary>
        /// Executed when an interface implementation link is deleted
        /// </summary>
        public override void ElementDeleting(ElementDeletingEventArgs e)
        {
            // As a DeletingRule this runs before the link is removed, so both ends can still be
            // read.
            base.ElementDeleting(e);

            Implementation implementation = e.ModelElement as Implementation;
            if((implementation.Implementor == null) || (implementation.Implement == null))
            {
                return;
            }
            DomainModel model = implementation.Implement.DomainModel;
            // If the interface is no longer in a model, the implementor's model is used instead.
            if (model == null)
            {
                model = implementation.Implementor.DomainModel;
            }

            if ((model == null) || model.Bridge.InSerializationTransaction || implementation.Store.InUndoRedoOrRollback)
            {
                return;
            }

            model.Bridge.RemoveImplementedPropertiesFromInterface(implementation.Implement, new System.Collections.Generic.List<DomainType>() { implementation.Implementor });
        }
    }

    [RuleOn(typeof(Inheritance), FireTime = TimeToFire.LocalCommit)]
    internal class InheritanceAddRule : AddRule
    {
        /// <summary>
        /// Executed when an inheritance link is created
        /// </summary>
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            base.ElementAdded(e);

            Inheritance inheritance = e.ModelElement as Inheritance;
            if ((inheritance.BaseType == null) || (inheritance.Inheritor == null))
            {
                return;
            }
            DomainModel model = inheritance.BaseType.DomainModel;
            if ((model == null) || model.Bridge.InSerializationTransaction || inheritance.Store.InUndoRedoOrRollback)
            {
                return;
            }

            // The rule stops only if the base type is already implemented and has at least one
            // property; a base with zero properties goes on to the strategy check even when
            // already implemented.
            if (model.Bridge.IsBaseTypeImplemented(inheritance.BaseType, inheritance.Inheritor) && (inheritance.BaseType.Properties.Count != 0))
            {
                return;
            }

            MetaPersistentType metaType = model.Bridge.GetPersistentTypeForClass(inheritance.BaseType);
            // Only horizontal inheritance copies base properties into the inheritor; a missing
            // persistent type or any other strategy leaves the inheritor unchanged.
            if ((metaType != null) && (metaType.InheritanceStrategy == Telerik.OpenAccess.InheritanceStrategy.Horizontal))
            {
                model.Bridge.ImplementPropertiesFromMetaClass(inheritance.BaseType as DomainClass, new System.Collections.Generic.List<DomainType>() { inheritance.Inheritor });
            }
        }
    }

    [RuleOn(typeof(Inheritance), FireTime = TimeToFire.LocalCommit)]
    internal class InheritanceDeleteRule : DeletingRule
    {
        /// <summary>
        /// Executed when the element is deleted in one user "transaction" (see Help).
        /// </summary>
        public override void ElementDeleting(ElementDeletingEventArgs e)
        {
            base.ElementDeleting(e);

            Inheritance inheritance = e.ModelElement as Inheritance;
            if((inheritance.BaseType == null) || (inheritance.Inheritor == null))
            {
                return;
            }
            DomainModel model = inheritance.BaseType.DomainModel;
            // Falls back to the inheritor's model when the base type has no model, mirroring
            // ImplementationDeleteRule.
            if (model == null)
            {
                model = inheritance.Inheritor.DomainModel;
            }
            if ((model == null) || model.Bridge.InSerializationTransaction || inheritance.Store.InUndoRedoOrRollback)
            {
                return;
            }



            // Runs while the link still exists, so the base class whose properties are removed
            // from the inheritor is still known.
            model.Bridge.RemoveImplementedPropertiesFromBaseClass(inheritance.BaseType as DomainClass, new System.Collections.Generic.List<DomainType>() { inheritance.Inheritor });
        }
    }

    [RuleOn(typeof(Property), FireTime = TimeToFire.LocalCommit)]
    internal class PropertyAddRule : AddRule
    {
        /// <summary>
        /// Generates a field name for a newly added property when none is given.
        /// </summary>
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            base.ElementAdded(e);

            Property property = e.ModelElement as Property;
            if (property == null)
            {
                return;
            }

            DomainType type = property.DomainType;
            // Unlike the other rules, the bridge itself is null-checked here before it is used.
            if ((type == null) || (type.DomainModel == null) || (type.DomainModel.Bridge == null))
            {
                return;
            }

            DslBridge bridge = type.DomainModel.Bridge;
            if (bridge.InSerializationTransaction || type.Store.InUndoRedoOrRollback)
            {
                return;
            }

            // Only an empty or null field name is generated, so a field name already set on the
            // property is kept.
            if (string.IsNullOrEmpty(property.FieldName))
            {
                var metaType = bridge.GetPersistentTypeForClass(type);
                // The field name comes from the context's naming strategy, using the property name
                // and the persistent type of the owning class.
                property.FieldName = bridge.Worker.Context.NamingStrategy.GetScalarFieldName(property.Name, null, metaType);

            }
        }
    }
}
