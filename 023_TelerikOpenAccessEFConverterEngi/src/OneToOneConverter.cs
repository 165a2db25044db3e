/*
 * Turns one Entity Framework one-to-one navigation property into an OpenAccess navigation member
 * and pairs it with the type at the far end. The path matches the one-to-many conversion, except
 * that the master flag and multiplicity are not read from EF ends. For a new association, they
 * follow from which type holds the referential constraint's ToProperties. When the far side's
 * member already exists, they become its opposites. Associations are matched by name, so both
 * navigations of a pair share one foreign-key association.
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
	public class OneToOneConverter : NavigationPropertyConverterBase
	{
		internal OneToOneConverter(EFMetadata.MetadataWorkspace efMetaModel, MetadataContainer oaMetaModel, CSMappingCatalog csMappingCatalog)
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

			// The far entity is resolved from the ToEnd reference type's element name; an
			// unregistered far type means nothing is added.
			EFMetadata.EntityType csEntityType = EFMetadataService.Instance.TryGetCsdlEntityTypeByName(
				this.EfMetaModel, ((EFMetadata.RefType)navigationProperty.ToEndMember.TypeUsage.EdmType).ElementType.Name);

			MetaPersistentType csContainerOaType = OaToEfMapping.Instance.GetPersistentTypeByCsdlEntityType(csEntityType);
			if (csContainerOaType == null)
			{
				return;
			}

			MetaTable oaTable = oaType.Table;

			EFMetadata.AssociationType ssAssociationType = GetAssociationType(navigationProperty);

			// do not create your own navigational member but use the existing one
			// (you must NOT enhance your own class -> so you should never create your own multiplicity and so on)
			if (ssAssociationType == null || EFMetadataService.Instance.GetSingleReferentialConstraint(ssAssociationType) == null)
			{
				// A type with a table but no single referential constraint gets no member; a type
				// without a table continues.
				if (oaTable != null)
				{
					return;
				}
			}

			EFMetadata.ReferentialConstraint refCon = null;
			List<MetaColumn> associationSourceColumns = new List<MetaColumn>();
			// Defaults used when there is no table and no far member: not master, multiplicity
			// ZeroOrOne, no columns.
			bool isMasterBool = false;
			Multiplicity multiplicity = Multiplicity.ZeroOrOne;
			MetaForeignKeyAssociation metaForeignKeyAssociation = null;
			MetaNavigationMember otherNavMember = null;

			// The far side put itself first in the name, so matching uses that order. The far
			// member is kept for mirroring. If the matched association is not a
			// MetaForeignKeyAssociation, the cast gives null and a new association is built, but
			// otherNavMember is still kept.
			foreach (MetaNavigationMember metaNavMember in csContainerOaType.GetMetaNavigationMembers())
			{
				string tmpAssocName = OpenAccessMetadataService.Instance.ConstructAssocationName(
					csContainerOaType.Name,
					navigationProperty.RelationshipType.Name,
                    oaType.Name,
                    navigationProperty.RelationshipType.Name);

				if (metaNavMember.Association.Name == tmpAssocName)
				{ 
					metaForeignKeyAssociation = metaNavMember.Association as MetaForeignKeyAssociation;
					otherNavMember = metaNavMember;
					break;
				}
			}
            
			if (oaTable != null)
			{
				// Not null here, because of the early return for tables without a constraint.
				refCon = EFMetadataService.Instance.GetSingleReferentialConstraint(ssAssociationType);
				EFMetadata.ReadOnlyMetadataCollection<EFMetadata.EdmProperty> refConProps = refCon.ToProperties;
				var toProperties = new List<EFMetadata.EdmProperty>(refConProps);

				// here we start to build our own OA Association
				if (metaForeignKeyAssociation == null)
				{
					// Both use one test: a ToProperty absent on the far type but present on this
					// type makes this side master with ZeroOrMore. Otherwise it stays non-master
					// with ZeroOrOne.
					isMasterBool = this.GetIsMaster(oaType, csContainerOaType, toProperties);
					multiplicity = this.GetMultiplicity(oaType, csContainerOaType, toProperties);

					associationSourceColumns = this.GetAssociationSourceColumns(
						oaType, csContainerOaType, metaForeignKeyAssociation, ssAssociationType);
				}
			}

			if (metaForeignKeyAssociation == null)
			{
                // This type goes first and the far type second, matching the lookup order the far
                // side uses later, so the opposite navigation reuses this association.
                var assocName = OpenAccessMetadataService.Instance.ConstructAssocationName(
						oaType.Name,
						navigationProperty.RelationshipType.Name,
                        csContainerOaType.Name,
						navigationProperty.RelationshipType.Name);

                metaForeignKeyAssociation = OpenAccessEntityFactory.Instance.CreateMetaForeignKeyAssociation(
                    assocName,
					AssociationType.Unidirectional,
					associationSourceColumns,
					null,
					null,
					string.Empty);

                // Constraint creation and setup do nothing when refCon is null, as for a type
                // without a table.
                var oaMetaConstraint = this.CreateConstraint(
                    refCon,
                    oaType.Table,
                    csContainerOaType.Table,
                    isMasterBool,
                    ssAssociationType);
                
				this.InitializeConstraint(oaMetaConstraint, associationSourceColumns, metaForeignKeyAssociation);
			}

			// for 1:1 we use the other nav members properties -> they must be the opposite ones
			if (otherNavMember != null)
			{
				// These override any computed values. A far member that is master with ZeroOrOne
				// makes this one non-master with ZeroOrMore; any other far multiplicity gives
				// ZeroOrOne.
				isMasterBool = !otherNavMember.Master;
				multiplicity = otherNavMember.Multiplicity == Multiplicity.ZeroOrOne ? Multiplicity.ZeroOrMore :
					Multiplicity.ZeroOrOne;
			}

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
				multiplicity,
				null,
				/* master */ isMasterBool,
				/* isNationalized */ false,
				/* isComputed */ false,
				/* idMember */ null);
			

			oaNavigationMember.DeclaringType = oaType;
			oaNavigationMember.MemberAccessModifier = MemberAccessModifier.Public;

			// The association is never null here, since one is created above when none matched.
			this.InitializeAssociationSourceTarget(oaNavigationMember, csContainerOaType, oaType, metaForeignKeyAssociation, isMasterBool);

			OaToEfMapping.Instance.AddOaMetaNavigationMemberMetadata(oaNavigationMember, refCon, navigationProperty, csEntityType);

			oaType.Members.Add(oaNavigationMember);
		}

		/// <summary>
		/// Writes one end per call: master puts this type as Source with the member as SourceEnd,
		/// otherwise as Target with TargetEnd. It does not check the association for null.
		/// </summary>
		protected virtual void InitializeAssociationSourceTarget(MetaNavigationMember
			oaNavigationMember, MetaPersistentType otherOaType, MetaPersistentType oaType, MetaAssociation association, bool master)
		{
			if (master)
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
		
		/// <summary>
		/// The far table is the target unless this side is master, in which case the tables swap.
		/// The constraint is named after the association type and added to the target table; null
		/// inputs return null.
		/// </summary>
		protected virtual MetaConstraint CreateConstraint(
			EFMetadata.ReferentialConstraint refConstraint, 
			MetaTable oaTypeMetaTable, 
			MetaTable otherOaTypeMetaTable, 
			bool isMaster, 
			EFMetadata.AssociationType associationType)
		{
			if (refConstraint == null || oaTypeMetaTable == null || otherOaTypeMetaTable == null || associationType == null)
			{
				return null;
			}

			MetaTable targetTable = otherOaTypeMetaTable;
			MetaTable sourceTable = oaTypeMetaTable;

			if (isMaster)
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
		/// Adds the source columns, links the constraint to the association and registers it on the
		/// model. It does nothing if any argument is null.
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
		/// Tries store space first and falls back to conceptual space when that is missing or has
		/// no single referential constraint; it can return null.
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
		
		/// <summary>
		/// Returns true at the first ToProperty not found on the far type but found on this type,
		/// by EF name and declaring type. Null inputs or an empty list give false.
		/// </summary>
		protected virtual bool GetIsMaster(MetaPersistentType oaType, MetaPersistentType otherOaType, List<EFMetadata.EdmProperty> toProperties)
		{
			if (oaType == null || otherOaType == null || toProperties == null)
			{
				return false;
			}

			MetaPrimitiveMember primMemberTo;
			foreach (EFMetadata.EdmProperty toProperty in toProperties)
			{
				
                primMemberTo = OaToEfMapping.Instance.GetPropertyByEdmNameAndEdmDeclaringType(otherOaType, toProperty.Name, toProperty.DeclaringType.Name) as MetaPrimitiveMember;

				if (primMemberTo == null)
				{
                    primMemberTo = OaToEfMapping.Instance.GetPropertyByEdmNameAndEdmDeclaringType(oaType, toProperty.Name, toProperty.DeclaringType.Name) as MetaPrimitiveMember;
					if (primMemberTo != null)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Uses GetIsMaster's test, returning ZeroOrMore where that returns true and ZeroOrOne
		/// otherwise, including for null inputs.
		/// </summary>
		protected virtual Multiplicity GetMultiplicity(MetaPersistentType oaType, MetaPersistentType otherOaType, List<EFMetadata.EdmProperty> toProperties)
		{
			if (oaType == null || otherOaType == null || toProperties == null)
			{
				return Multiplicity.ZeroOrOne;
			}

			MetaPrimitiveMember primMemberTo;
			foreach (EFMetadata.EdmProperty toProperty in toProperties)
			{
                primMemberTo = OaToEfMapping.Instance.GetPropertyByEdmNameAndEdmDeclaringType(otherOaType, toProperty.Name, toProperty.DeclaringType.Name) as MetaPrimitiveMember;

				if (primMemberTo == null)
				{
                    primMemberTo = OaToEfMapping.Instance.GetPropertyByEdmNameAndEdmDeclaringType(oaType, toProperty.Name, toProperty.DeclaringType.Name) as MetaPrimitiveMember;
					if (primMemberTo != null)
					{
						return Multiplicity.ZeroOrMore;
					}
				}

			}

			return Multiplicity.ZeroOrOne;
		}

		protected virtual List<MetaColumn> GetAssociationSourceColumns(
			MetaPersistentType oaType,
			MetaPersistentType otherOaType,
			MetaAssociation association,
			EFMetadata.AssociationType associationType)
		{
			var metaColumns = new List<MetaColumn>();
			

			// Returns an empty list for a missing type or table, or for an existing association.
			if (oaType == null || oaType.Table == null || otherOaType == null || association != null)
			{
				return metaColumns;
			}

			// Reached only with a table, which the caller's early return ties to an existing
			// single referential constraint.
			EFMetadata.ReferentialConstraint refConstraint = EFMetadataService.Instance.GetSingleReferentialConstraint(associationType);
			EFMetadata.ReadOnlyMetadataCollection<EFMetadata.EdmProperty> toProperties = refConstraint.ToProperties;
						
			MetaPrimitiveMember primMemberTo;
			MetaColumn metaColumn;
			// Each ToProperty is looked up on the far type, then on this type. Unresolved ones are
			// skipped, as are members without a column. Columns come from the mapped members, not
			// from a name search in a table.
			foreach (EFMetadata.EdmProperty toProperty in toProperties)
			{
			
                primMemberTo = OaToEfMapping.Instance.GetPropertyByEdmNameAndEdmDeclaringType(otherOaType, toProperty.Name, toProperty.DeclaringType.Name) as MetaPrimitiveMember;
				if (primMemberTo == null)
				{
                    primMemberTo = OaToEfMapping.Instance.GetPropertyByEdmNameAndEdmDeclaringType(oaType, toProperty.Name, toProperty.DeclaringType.Name) as MetaPrimitiveMember;
					if (primMemberTo == null)
					{
						continue;
					}
				}

				metaColumn = primMemberTo.Column;
				if (metaColumn != null)
				{
					metaColumns.Add(metaColumn);
				}
			}

			return metaColumns;
		}

       
    }
}
