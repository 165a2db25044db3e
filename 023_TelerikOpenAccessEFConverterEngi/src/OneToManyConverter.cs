/*
 * Turns one Entity Framework navigation property into an OpenAccess navigation member on a
 * persistent type and pairs it with the type at the navigation's far end.
 * PopulateNavigationTypeMembers drives the work. It picks an association type, store space first
 * with conceptual space as fallback. It then reuses an association the far side already built, or
 * creates a unidirectional foreign-key association with an optional table constraint. Last, it
 * builds the member, sets the association ends by the master flag and records the EF mapping. The
 * helpers share the EfMetaModel and OaMetaModel from the base class.
 */
using System;
using System.Collections.Generic;

using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Converters.Common.Utils;
using Telerik.OpenAccess.EFConverter.Engine.Engine;
using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

using EFMetadata = System.Data.Metadata.Edm;

namespace Telerik.OpenAccess.EFConverter.Engine
{
	public class OneToManyConverter : NavigationPropertyConverterBase
	{
		public OneToManyConverter(EFMetadata.MetadataWorkspace efMetaModel, MetadataContainer oaMetaModel, CSMappingCatalog csMappingCatalog)
			: base(efMetaModel, oaMetaModel, csMappingCatalog)
		{
		}
		public override void PopulateNavigationTypeMembers(MetaPersistentType oaType, EFMetadata.NavigationProperty navigationProperty)
		{
			if (oaType == null)
			{
				throw new ArgumentNullException("oaType", "Cannot be null.");
			}

			if (navigationProperty == null)
			{
				throw new ArgumentNullException("navigationProperty", "Cannot be null.");
			}

			// The far entity is found by the element type name of the ToEnd reference type, looked
			// up in the conceptual model.
			EFMetadata.EntityType csEntityType = EFMetadataService.Instance.TryGetCsdlEntityTypeByName(
				this.EfMetaModel, ((EFMetadata.RefType)navigationProperty.ToEndMember.TypeUsage.EdmType).ElementType.Name);

			MetaPersistentType csContainerOaType = OaToEfMapping.Instance.GetPersistentTypeByCsdlEntityType(csEntityType);
			// If the far entity has no OpenAccess type registered yet, the navigation is skipped
			// without error.
			if (csContainerOaType == null)
			{
				return;
			}

			MetaTable oaTable = oaType.Table;

			EFMetadata.AssociationType ssAssociationType = GetAssociationType(navigationProperty);

			if (ssAssociationType == null || EFMetadataService.Instance.GetSingleReferentialConstraint(ssAssociationType) == null)
			{
				// With no association type carrying a single referential constraint, a type that
				// has a table gets no member. A type without a table goes on, possibly with a null
				// association type.
				if (oaTable != null)
				{
					return;
				}
			}

			MetaAssociation metaAssociation = null;
			// Looks for an association the far type built when its own navigation was converted.
			// The far side passed itself first, so the arguments here put the far type first to
			// match.
			foreach (MetaNavigationMember metaNavMember in csContainerOaType.GetMetaNavigationMembers())
			{
				string associationName = OpenAccessMetadataService.Instance.ConstructAssocationName(
					csContainerOaType.Name,
					navigationProperty.RelationshipType.Name,
					oaType.Name,
					navigationProperty.RelationshipType.Name);

				if (metaNavMember.Association.Name == associationName)
				{
					metaAssociation = metaNavMember.Association;
					break;
				}
			}

			// The list comes back empty when an association was reused or a table is missing, so a
			// reused association keeps its own columns.
			List<MetaColumn> associationSourceColumns = this.GetAssociationSourceColumns(
				oaTable, csContainerOaType.Table, metaAssociation, ssAssociationType, navigationProperty);

			EFMetadata.ReferentialConstraint refCon = null;
			// With a table present the constraint is known to exist, because of the early return
			// above. Without a table, refCon stays null.
			if (oaTable != null)
			{
				refCon = EFMetadataService.Instance.GetSingleReferentialConstraint(ssAssociationType);
			}

			if (metaAssociation == null)
			{
                // This type goes first and the far type second, the same order the far side's
                // lookup uses. A later conversion of the opposite navigation therefore finds and
                // reuses this association.
                var assocName = OpenAccessMetadataService.Instance.ConstructAssocationName(
				    oaType.Name,
				    navigationProperty.RelationshipType.Name,
				    csContainerOaType.Name,
				    navigationProperty.RelationshipType.Name);
                
                metaAssociation = OpenAccessEntityFactory.Instance.CreateMetaForeignKeyAssociation(
                    assocName,
					AssociationType.Unidirectional,
					associationSourceColumns,
					null,
					null,
					string.Empty);
                
				// CreateConstraint returns null when refCon or a table is missing, and
				// InitializeConstraint then does nothing, so the association has no constraint.
				MetaConstraint oaMetaConstraint = this.CreateConstraint(
					refCon,
					oaType.Table,
					csContainerOaType.Table,
					navigationProperty,
					ssAssociationType);

				this.InitializeConstraint(oaMetaConstraint, associationSourceColumns, metaAssociation as MetaForeignKeyAssociation);
			}

			// The field name is the property name with an underscore. Multiplicity comes from the
			// ToEnd, and master comes from the navigation itself.
			MetaNavigationMember oaNavigationMember = OpenAccessEntityFactory.Instance.CreateMetaNavigationMember(
					OAUtility.Instance.GetOAFieldName(navigationProperty.Name),
                    navigationProperty.Name,
					/* hasField */ true,
					csContainerOaType,
					/* isHollow */ false,
					DataAccessKind.ReadWrite,
					NullValueBehavior.Allow,
					LoadBehavior.Default,
					/* concurrencyControl */ false,
					EFMetadataService.Instance.ConvertToOAMultiplicity(navigationProperty.ToEndMember.RelationshipMultiplicity), 
					null,				
					/* master */ EFMetadataService.Instance.TryGetIsMaster(navigationProperty),
					/* isNationalized */ false,
					/* isComputed */ false,
					/* idMember */ null);

			oaNavigationMember.DeclaringType = oaType;
			oaNavigationMember.MemberAccessModifier = MemberAccessModifier.Public;
			
            // For a reused association this fills only this side's end, alongside the end the far
            // side set earlier.
            this.InitializeAssociationSourceTarget(oaNavigationMember, csContainerOaType, oaType, metaAssociation, navigationProperty);

			OaToEfMapping.Instance.AddOaMetaNavigationMemberMetadata(oaNavigationMember, refCon, navigationProperty, csEntityType);

			oaType.Members.Add(oaNavigationMember);
		}

		/// <summary>
		/// Prefers the store-space association type. It falls back to conceptual space when that is
		/// missing or lacks a single referential constraint, and the result can still be null.
		/// </summary>
		protected virtual EFMetadata.AssociationType GetAssociationType(EFMetadata.NavigationProperty navigationProperty)
		{
			EFMetadata.AssociationType associationType = EFMetadataService.Instance.TryGetAssociationType(
				this.EfMetaModel,
				navigationProperty.RelationshipType.Name,
				EFMetadata.DataSpace.SSpace);

			if (associationType == null || EFMetadataService.Instance.GetSingleReferentialConstraint(associationType) == null)
			{
				// fall back to CSpace as long as there is nothing specified in SSpace
				associationType = EFMetadataService.Instance.TryGetAssociationType(this.EfMetaModel, navigationProperty.RelationshipType.Name, EFMetadata.DataSpace.CSpace);
			}
		
			return associationType;
		}

		protected virtual List<MetaColumn> GetAssociationSourceColumns(
			MetaTable oaTable,
			MetaTable otherOaTypeTable,
			MetaAssociation association,
			EFMetadata.AssociationType associationType,
			EFMetadata.NavigationProperty navigationProperty)
		{
			var metaColumns = new List<MetaColumn>();
			
			// Returns an empty list, never null, when either table is absent or an association
			// already exists.
			if (oaTable == null || otherOaTypeTable == null || association != null)
			{
				return metaColumns;
			}

			// Not null on this path, because the caller returns early for a type with a table and
			// no constraint.
			EFMetadata.ReferentialConstraint refConstraint = EFMetadataService.Instance.GetSingleReferentialConstraint(associationType);
			EFMetadata.ReadOnlyMetadataCollection<EFMetadata.EdmProperty> toProperties = refConstraint.ToProperties;

			// according to the convention toProperties are the primary keys
			// fromProperties are the foreign keys
			if (navigationProperty.ToEndMember.RelationshipMultiplicity == EFMetadata.RelationshipMultiplicity.Many)
			{
				for (int k = 0; k < toProperties.Count; k++)
				{
					MetaColumn metaColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(otherOaTypeTable, toProperties[k].Name);
					if (metaColumn != null)
					{
						metaColumns.Add(metaColumn);
					}
				}
			}
			else
			{
				for (int k = 0; k < toProperties.Count; k++)
				{
					MetaColumn metaColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaTable, toProperties[k].Name);
					if (metaColumn != null)
					{
						metaColumns.Add(metaColumn);
					}
				}
			}
			return metaColumns;
		}

		/// <summary>
		/// By default the far table is the target and this type's table the source; a master
		/// navigation swaps them. The constraint takes the association type's name and is added to
		/// the target table.
		/// </summary>
		protected virtual MetaConstraint CreateConstraint(
			EFMetadata.ReferentialConstraint refConstraint,
			MetaTable oaTypeMetaTable,
			MetaTable otherOaTypeMetaTable,
			EFMetadata.NavigationProperty navigationProperty,
			EFMetadata.AssociationType associationType)
		{
			if (refConstraint == null || oaTypeMetaTable == null || otherOaTypeMetaTable == null || associationType == null)
			{
				return null;
			}

			MetaTable targetTable = otherOaTypeMetaTable;
			MetaTable sourceTable = oaTypeMetaTable;

			if (EFMetadataService.Instance.TryGetIsMaster(navigationProperty))
			{
				targetTable = oaTypeMetaTable;
				sourceTable = otherOaTypeMetaTable;
			}

			MetaConstraint oaMetaConstraint = OpenAccessEntityFactory.Instance.CreateMetaConstraint(
				associationType.Name, 
				targetTable, 
				sourceTable);

			targetTable.Constraints.Add(oaMetaConstraint);

			return oaMetaConstraint;
		}

		/// <summary>
		/// Copies the source columns onto the constraint, links it to the association and adds it
		/// to the model's constraints. Any null argument makes it a no-op.
		/// </summary>
		protected virtual void InitializeConstraint(MetaConstraint metaConstraint, List<MetaColumn> sourceColumns, MetaForeignKeyAssociation association)
		{
			if (metaConstraint == null || sourceColumns == null || association == null)
			{
				return;
			}

			foreach (MetaColumn sourceColumn in sourceColumns)
			{
				metaConstraint.SourceColumns.Add(sourceColumn);
			}

			association.Constraint = metaConstraint;

			this.OaMetaModel.Constraints.Add(metaConstraint);
		}

		/// <summary>
		/// A master navigation makes this type the Source and the member the SourceEnd; otherwise
		/// this type is the Target and the member the TargetEnd. Each call writes only one end.
		/// </summary>
		protected virtual void InitializeAssociationSourceTarget(MetaNavigationMember oaNavigationMember, MetaPersistentType otherOaType, MetaPersistentType oaType, MetaAssociation association, EFMetadata.NavigationProperty navigationProperty)
		{
			if (navigationProperty == null)
			{
				return;
			}

			if (EFMetadataService.Instance.TryGetIsMaster(navigationProperty))
			{
				association.Source = oaType;
				association.Target = otherOaType;
				association.SourceEnd = oaNavigationMember;
			}
			else
			{
				association.Target = oaType;
				association.Source = otherOaType;
				association.TargetEnd = oaNavigationMember;
			}
		}
	}
}
