/*
 * Keeps the DSL domain classes in step with the persistent types of a metadata container after a
 * change set has been applied. The overrides give the base update handler the items on each side:
 * persistent types as the conceptual items, their tables as the relational items and domain
 * classes as the DSL items. They also give it a shared property map and the add, remove and
 * child-update steps. Work that needs the whole model in place is only recorded during that pass,
 * in three lists. This covers inheritance for added types, associations from foreign key
 * constraints and associations from join tables. UpdateDslItems then runs the recorded work and
 * clears the lists. Public static helpers build associations for newly added tables without an
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.Bridge
{
   public class MetaClassUpdateHandler : DslItemUpdateHandler<DomainClass, MetaTable, MetaPersistentType>
   {
       /// <summary>
       /// The bridge supplies the worker passed to the base class, the DSL model, the metadata
       /// container and the DSL-side add methods.
       /// </summary>
       private DslBridge dslBridge;
       private DomainModel dslModel;       
       private MetadataContainer metaModel;
       /// <summary>
       /// Snapshot of the persistent types as they were before the change, searched by
       /// GetOldConceptualItem; the constructor keeps the caller's list rather than copying it.
       /// </summary>
       private List<MetaPersistentType> originalPersistentTypes;
       /// <summary>
       /// Types created in AddNewDslItem; their inheritance relations are added only after the base
       /// pass, then the list is cleared.
       /// </summary>
       private List<MetaPersistentType> addedPersistentTypes = new List<MetaPersistentType>();
       /// <summary>
       /// Filled both from new non-join tables and from the association child handler; each
       /// constraint becomes a metadata and DSL association after the base pass.
       /// </summary>
       private List<MetaConstraint> addedConstraints = new List<MetaConstraint>();
       /// <summary>
       /// Join tables get no persistent type of their own, so they are kept here and turned into
       /// associations after the base pass.
       /// </summary>
       private List<MetaTable> addedJoinTables = new List<MetaTable>();
       
       public MetaClassUpdateHandler(DslBridge dslBridge, List<MetaPersistentType> originalPersistentTypes)
         : base(dslBridge.Worker)
       {        
           this.dslBridge = dslBridge;
           this.dslModel = dslBridge.DslModel;
           this.metaModel = dslBridge.MetaModel;
           this.originalPersistentTypes = originalPersistentTypes;           
       }        
     
       protected override IList<MetaPersistentType> GetConceptualItems()
       {
           // Every persistent type in the container is a candidate, not only changed ones.
           return metaModel.PersistentTypes;
       }

       protected override List<MetaTable> GetRelationalItems(MetaPersistentType conceptualItem)
       {            
           MetaTable table = conceptualItem.Table;
           // A type with no table has no relational side, so null is returned rather than an empty
           // list.
           if (table == null)
               return null;
           return new List<MetaTable>() {table};
       }

       protected override DomainClass GetDslItem(MetaPersistentType conceptualItem)
       {
           return DslBridge.GetClassForPersistentType(conceptualItem, this.dslModel);
       }
       protected override List<PropertyMap<DomainClass, MetaPersistentType>> GetPropertyMap()
       {
           return GetClassPropertyMap();
       }
       /// <summary>
       /// Built on the first call and then reused by every instance, because the delegates take the
       /// class and type as arguments and hold no instance state.
       /// </summary>
       static List<PropertyMap<DomainClass, MetaPersistentType>> metaClassMap;
       public static List<PropertyMap<DomainClass, MetaPersistentType>> GetClassPropertyMap()
       {
           if (metaClassMap == null)
           {
               metaClassMap = new List<PropertyMap<DomainClass, MetaPersistentType>>();
               // Each entry pairs a DSL-side and a metadata-side dependency constant with an
               // action that copies one value from the persistent type onto the domain class.
               metaClassMap.Add(
                   new PropertyMap<DomainClass, MetaPersistentType>(dslDependency:MetadataConstants.NoConstant, 
                        metaDependency:MetadataConstants.AccessModifierConstant,
                        updateAction:new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                           delegate(DomainClass mc, MetaPersistentType pt)
                           {
                               mc.AccessModifier = MetaClassUpdateHandler.GetTypeAccessModifier(pt); 
                               
                           }
                        )));
               metaClassMap.Add(
                   new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NameConstant,
                        metaDependency: MetadataConstants.NameConstant,
                        updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                           delegate(DomainClass mc, MetaPersistentType pt)
                           {
                               mc.Name = pt.Name;
                           }
                        )));
               // The namespace is copied under the AssemblyID dependency constant, not a
               // namespace-specific one.
               metaClassMap.Add(
                   new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NoConstant,
                        metaDependency: MetadataConstants.AssemblyIDConstant,
                        updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                           delegate(DomainClass mc, MetaPersistentType pt)
                           {
                               mc.Namespace = pt.Namespace;
                           }
                        )));
               metaClassMap.Add(
                  new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NoConstant,
                       metaDependency: MetadataConstants.CacheStrategyConstant,
                       updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                          delegate(DomainClass mc, MetaPersistentType pt)
                          {
                              // Converted by numeric value, so the metadata cache strategy values
                              // and the DSL CachePolicy values must line up one to one; the same
                              // holds for the concurrency and identity casts below.
                              mc.CachePolicy = (CachePolicy)pt.CacheStrategy; 
                          }
                       )));
               metaClassMap.Add(
                  new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NoConstant,
                       metaDependency: MetadataConstants.OptimisticConcurrencyControlStrategyConstant,
                       updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                          delegate(DomainClass mc, MetaPersistentType pt)
                          {
                              mc.ConcurrencyMode = (ConcurrencyMode)pt.OptimisticConcurrencyControlStrategy;
                          }
                       )));
               metaClassMap.Add(
                   new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NoConstant,
                        metaDependency: MetadataConstants.NoConstant,
                        updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                           delegate(DomainClass mc, MetaPersistentType pt)
                           {
                               mc.ConcurrencyMember = GetConcurrencyMember(pt);
                           }
                        )));
               metaClassMap.Add(
                   new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NoConstant,
                        metaDependency: MetadataConstants.NoConstant,
                        updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                           delegate(DomainClass mc, MetaPersistentType pt)
                           {
                               mc.IdentityMechanism = (IdentityMechanism)pt.KeyGeneratorName;
                           }
                        )));
               metaClassMap.Add(
                   new PropertyMap<DomainClass, MetaPersistentType>(dslDependency: MetadataConstants.NoConstant,
                        metaDependency: MetadataConstants.NoConstant,
                        updateAction: new UpdateDslItemHandler<DomainClass, MetaPersistentType>(
                           delegate(DomainClass mc, MetaPersistentType pt) 
                           {
                               // A type without a key generator member gets an empty string rather
                               // than null.
                               mc.IdentityMechanismMember = pt.KeyGeneratorMember != null ? pt.KeyGeneratorMember.PropertyName : String.Empty;
                           }
                        )));               
           }
           return metaClassMap;
       }

       /// <summary>
       /// Returns the property name of the version member the worker finds, or the literal "(AUTO)"
       /// when there is none. For example, a type whose version member is property Version yields
       /// "Version".
       /// </summary>
       internal static string GetConcurrencyMember(MetaPersistentType persistentType)
       {
           MetaPrimitiveMember versionMember = MetadataWorker.GetVersionMember(persistentType);
           if (versionMember != null)
           {
               return versionMember.PropertyName;
           }
           return "(AUTO)";
       }

       /// <summary>
       /// Public maps to Public and Assembly maps to Assembly; any other metadata value falls
       /// through to Public.
       /// </summary>
       internal static TypeAccessModifier GetTypeAccessModifier(MetaPersistentType persistentType)
       {
           switch(persistentType.TypeAccessModifier)
           {
               case Telerik.OpenAccess.Metadata.TypeAccessModifier.Public:
                   return TypeAccessModifier.Public;
               case Telerik.OpenAccess.Metadata.TypeAccessModifier.Assembly:
                   return TypeAccessModifier.Assembly;
           }
           return TypeAccessModifier.Public;
       }

       /// <summary>
       /// Properties are synchronized before associations, using the same change entry; each child
       /// handler sorts its own part of the changes and inherits this handler's NewItemOptions.
       /// </summary>
       protected override void UpdateChildDslItems(DomainClass dslItem, MetaPersistentType conceptualItem, MetaPersistentType oldConceptualItem, Telerik.OpenAccess.Metadata.ChangeSetEntry changeEntry)
       {
           MetaPropertyUpdateHandler metaPropertyHandler = new MetaPropertyUpdateHandler(metaModel, dslItem, conceptualItem, oldConceptualItem, MetadataWorker);
           metaPropertyHandler.NewItemOptions = this.NewItemOptions;           
           ISortedChanges propChanges = MetaPropertyUpdateHandler.GetSortedChanges(changeEntry);
           metaPropertyHandler.UpdateDslItems(propChanges);
           
           AssociationUpdateHandler associationUpdateHandler = new AssociationUpdateHandler(dslItem, conceptualItem, MetadataWorker);           
           associationUpdateHandler.NewItemOptions = this.NewItemOptions;
           ISortedChanges assocChanges = AssociationUpdateHandler.GetSortedChanges(changeEntry);
           associationUpdateHandler.UpdateDslItems(assocChanges);

           // Constraints added by the association handler are only queued here, so their
           // associations are built after every class has been processed.
           this.addedConstraints.AddRange(associationUpdateHandler.AddedConstraints);                                
       }
       /// <summary>
       /// The DSL inheritance links are removed first. The persistent type is removed from the
       /// metadata only when one is given, so a null conceptual item clears just the links.
       /// </summary>
       protected override void RemoveDslItem(DomainClass dslItem, MetaPersistentType conceptualItem)
       {
           this.RemoveInheritanceLinks(dslItem);
           if (conceptualItem != null)
               this.MetadataWorker.RemovePersistentType(conceptualItem);
       }

       private void RemoveInheritanceLinks(DomainClass metaClass)
       {
           List<Inheritance> links = new List<Inheritance>();
           // The base-type link can be null, which is why each collected link is checked before
           // Delete.
           links.Add(Inheritance.GetLinkToBaseType(metaClass));
           links.AddRange(Inheritance.GetLinksToInheritors(metaClass));
           foreach (Inheritance link in links)
           {
               if (link != null)
               {
                   link.Delete();
               }
           }
       }

       /// <summary>
       /// Finds the type that mapped this table before the change by reference comparison; the
       /// first match wins and null means the table had no type.
       /// </summary>
       protected override MetaPersistentType GetOldConceptualItem(MetaTable relationalItem)
       {
           foreach (MetaPersistentType persistentType in originalPersistentTypes)
           {
               if (persistentType.Table == relationalItem)
                   return persistentType;
           }
           return null;
       }

       protected override MetaPersistentType DefaultMapRelationalItem(MetaTable relationalItem)
       {            
           // Maps the table through the worker without adding the result to the container.
           return MetadataWorker.MapTableToPersistentType(relationalItem);
       }

       public override void UpdateDslItems(ISortedChanges tableChanges)
       {
           // The base pass must finish first so that all new types exist before inheritance and
           // associations refer to them.
           base.UpdateDslItems(tableChanges);
           foreach (MetaPersistentType persistentType in addedPersistentTypes)
           {               
               dslBridge.AddInheritanceRelation(persistentType);
           }
           // Each list is cleared after use so a later call does not process the same items again.
           addedPersistentTypes.Clear();           
           foreach (MetaConstraint constraint in addedConstraints)
           {
               AddAssociationFromConstraint(constraint, dslBridge);
           }           
           addedConstraints.Clear();
           // Join table associations come last, after the constraint associations.
           foreach (MetaTable table in addedJoinTables)
           {
               AddAssociationFromJoinTable(table, dslBridge);
           }
           addedJoinTables.Clear();
       }

       /// <summary>
       /// Creates metadata associations only; unlike AddAssociationFromConstraint, it does not add
       /// them to the DSL model through the bridge.
       /// </summary>
       public static void AddConstraintsForNewTable(MetaTable table, DslBridge bridge)
       {           
           foreach (MetaConstraint constraint in table.Constraints)
           {               
               AddMetaAssociationFromConstraint(constraint, bridge);
           }
       }        

       private static MetaAssociation AddMetaAssociationFromConstraint(MetaConstraint constraint, DslBridge bridge)
       {           
           MetadataWorker worker = bridge.Worker;
           // Both ends are looked up through the tables the constraint links, so both tables need
           // mapped persistent types for the association to have two ends.
           MetaPersistentType source = worker.FindMetaPersistentTypeForTable(constraint.SourceTable);
           MetaPersistentType target = worker.FindMetaPersistentTypeForTable(constraint.DestinationTable);
           MetaAssociation association = worker.AddAssociationFromConstraint(source, target, constraint);
           return association;
       }
       private static void AddAssociationFromConstraint(MetaConstraint constraint, DslBridge bridge)
       {
           MetaAssociation assoc = AddMetaAssociationFromConstraint(constraint, bridge);
           // Adds the metadata association to the DSL model as well.
           bridge.AddAssociation(assoc);
       }

       public static MetaAssociation AddMetaAssociationFromJoinTable(MetaTable table, DslBridge bridge)
       {
           MetadataWorker worker = bridge.Worker;
           // The worker builds the association from the join table itself.
           return worker.AddAssociationFromJoinTable(table);
       }

       public static void AddAssociationFromJoinTable(MetaTable table, DslBridge bridge)
       {
           MetaAssociation assoc = AddMetaAssociationFromJoinTable(table, bridge);           
           bridge.AddAssociation(assoc);
       }

       protected override void AddNewDslItem(MetaPersistentType conceptualItem)
       {           
           // With one diagram per schema, the type is placed on the diagram for its schema; the
           // diagram lookup is rebuilt on every call.
           if (dslModel.Settings.CreateDiagramPerSchema)
           {
               Dictionary<String, EntityDiagramsDiagram> diagrams = dslBridge.GetDiagramsByName();
               dslBridge.AddPersistentTypeToSchemaDiagram(conceptualItem, diagrams);
           }
           else
           {
               dslBridge.AddPersistentType(conceptualItem);
           }
           // Recorded so UpdateDslItems can add its inheritance relation after the base pass.
           addedPersistentTypes.Add(conceptualItem);           
       }
       /// <summary>
       /// Finds the item in the current container that the matching comparer treats as equal to the
       /// given one. Views are matched only against Views and other tables only against Tables; the
       /// MetaView test must come first because a view is also a MetaTable. Null input or no match
       /// returns null.
       /// </summary>
       protected override MetaTable FindAddedRelationalItem(MetaTable fromItem) 
       {
           if (fromItem == null)
               return null;
           MetaTable result = null;
           if (fromItem is MetaView)
           {
               MetaViewComparer viewComparer = new MetaViewComparer();
               result = metaModel.Views.FirstOrDefault(view => viewComparer.Compare(fromItem, view) == 0);
           }
           else
           {
               MetaTableComparer tableComparer = new MetaTableComparer();
               result = metaModel.Tables.FirstOrDefault(table => tableComparer.Compare(fromItem, table) == 0);
           }
           return result;
       }
       protected override MetaPersistentType AddNewConceptualItem(MetaTable relationalItem)
       {
           // A join table is queued for an association, and AddNewPersistentType returns null for
           // it; an ordinary table instead has its constraints queued.
           if (relationalItem.IsJoinTable)
           {
               this.addedJoinTables.Add(relationalItem);                       
           }
           else
           {
               addedConstraints.AddRange(relationalItem.Constraints);
           }
           return AddNewPersistentType(relationalItem, this.dslBridge);
       }

       /// <summary>
       /// Used when a class gains a table: each join table that refers to that table gets a
       /// metadata association, but only once every participant of the join table is mapped. A type
       /// with no table returns at once.
       /// </summary>
       public static void AddJoinTableAssociationsPointingToAClass(MetaPersistentType persistentType, DslBridge bridge, Microsoft.VisualStudio.Modeling.Store store)
       {
           if (persistentType.Table == null)
               return;
           IEnumerable<MetaTable> joinTables = bridge.Worker.GetJoinTablesPointingToATable(persistentType.Table);
           foreach (MetaTable table in joinTables)
           {
               if (bridge.Worker.AreAllParticipantsInJoinTableAssociationMapped(table))
               {                                                   
                   AddMetaAssociationFromJoinTable(table, bridge);                        
               }
           }
       }

       /// <summary>
       /// The reverse of AddConstraintsForNewTable: constraints from other tables that point at
       /// this table become metadata associations.
       /// </summary>
       public static void AddConstraintsPointingToTheNewTable(MetaTable table, DslBridge bridge)
       {
           MetadataWorker metaModel = bridge.Worker;
           IEnumerable<MetaConstraint> constraints = metaModel.GetConstraintsPointingToATable(table);
           foreach (MetaConstraint constraint in constraints)
           {
               AddMetaAssociationFromConstraint(constraint, bridge);
           }
       }
       public static MetaPersistentType AddNewPersistentType(MetaTable relationalItem, DslBridge bridge)
       {            
           if (relationalItem.IsJoinTable)
           {
               // Join tables never become persistent types.
               return null;                             
           }
           MetadataWorker metaModel = bridge.Worker;
           MetaPersistentType persistentType = metaModel.MapTableToPersistentType(relationalItem);
           metaModel.AddPersistentType(persistentType);
           // Each column of the table becomes one primitive member of the new type.
           foreach (MetaColumn column in relationalItem.Columns)
           {
               MetaPrimitiveMember member = metaModel.MapPrimitiveMember(column);
               metaModel.AddPrimitiveMember(persistentType, member);
           }
           // Runs after all members exist, so the automatic key generator member can be chosen
           // among them.
           metaModel.SetKeyGeneratorMemberAutomatic(persistentType);
           return persistentType;
       }        

       public override bool CanAddNewItem()
       {
           // New items are allowed only with AddAll or AddNewTypesOnly; every other option blocks
           // additions.
           return this.NewItemOptions == Telerik.Data.Dsl.Bridge.NewItemOptions.AddAll ||
               this.NewItemOptions == Telerik.Data.Dsl.Bridge.NewItemOptions.AddNewTypesOnly;
       }       
   }




}
