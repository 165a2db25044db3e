/*
 * A shared registry that links OpenAccess metadata objects (tables, persistent types, columns,
 * primitive and navigation members) to the Entity Framework items they were built from. Five
 * dictionaries hold the links. Each Add method keeps the first entry for a key and silently
 * ignores later ones, and each keyed getter returns null for an unknown key. Every keyed call
 * throws ArgumentNullException on a null key. Entries stay until Clear empties all maps, and the
 * reverse lookups scan a map comparing values by reference.
 */
using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;

using Telerik.OpenAccess.EFConverter.Engine.Engine;
using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.EFConverter.Engine
{
	public class OaToEfMapping
	{
		/// <summary>
		/// Per table, the EF entity type and entity set it came from; GetOaTableByEntitySet scans
		/// this map in reverse.
		/// </summary>
		protected Dictionary<MetaTable, OaTableMetadata> tableMapping;
		protected Dictionary<MetaPersistentType, OaTypeMetadata> oaTypeMapping;
		protected Dictionary<MetaColumn, EdmProperty> oaColumnMapping;
		/// <summary>
		/// Keyed by MetaMember even though only MetaPrimitiveMember values are added, so
		/// GetEdmProperty(MetaMember) accepts any member and returns null for navigation or
		/// unregistered members.
		/// </summary>
		protected Dictionary<MetaMember, OaPrimitiveMemberMetadata> oaPrimitiveTypeMapping;
		protected Dictionary<MetaNavigationMember, OaNavigationMemberMetadata> oaNavigationMemberMapping;

		/// <summary>
		/// Backs Instance; the setter can swap in another object, such as a subclass, since the
		/// constructor is protected and most methods are virtual.
		/// </summary>
		private static volatile OaToEfMapping instance;

		protected OaToEfMapping()
		{
			tableMapping = new Dictionary<MetaTable, OaTableMetadata>();
			oaTypeMapping = new Dictionary<MetaPersistentType, OaTypeMetadata>();
			oaColumnMapping = new Dictionary<MetaColumn, EdmProperty>();
			oaPrimitiveTypeMapping = new Dictionary<MetaMember, OaPrimitiveMemberMetadata>();
			oaNavigationMemberMapping = new Dictionary<MetaNavigationMember, OaNavigationMemberMetadata>();
		}

		public static OaToEfMapping Instance
		{
			get
			{
				// Created on first read and reused afterwards until the setter replaces it.
				if (instance == null)
				{
					instance = new OaToEfMapping();
				}
				return instance;
			}
			set
			{
				instance = value;
			}
		}

		/// <summary>
		/// Each map is null-checked because the fields are protected and a subclass may have
		/// replaced them; the instance itself stays the same.
		/// </summary>
		public virtual void Clear()
		{
			if (tableMapping != null)
			{
				tableMapping.Clear();
			}
			if (oaTypeMapping != null)
			{
				oaTypeMapping.Clear();
			}
			if (oaColumnMapping != null)
			{
				oaColumnMapping.Clear();
			}
			if (oaPrimitiveTypeMapping != null)
			{
				oaPrimitiveTypeMapping.Clear();
			}
			if (oaNavigationMemberMapping != null)
			{
				oaNavigationMemberMapping.Clear();
			}
		}

		/// <summary>
		/// First registration wins: a repeated table is ignored even if the entity type or set
		/// differs, so correcting an entry requires Clear.
		/// </summary>
		public virtual void AddOaTableMetadata(MetaTable metaTable, EntityType entityType, EntitySet entitySet)
		{
			CheckKey(metaTable);
			if (tableMapping.ContainsKey(metaTable) == true)
			{
				return;
			}
			tableMapping.Add(
								metaTable,
								new OaTableMetadata(
														entityType,
														entitySet));
		}

		/// <summary>
		/// GetEntityType has four overloads, one per map, and the compiler picks the map from the
		/// argument's declared type; a navigation member must be typed as MetaNavigationMember to
		/// reach oaNavigationMemberMapping.
		/// </summary>
		public EntityType GetEntityType(MetaTable metaTable)
		{
			CheckKey(metaTable);
			if (tableMapping.ContainsKey(metaTable) == false)
			{
				return null;
			}
			return tableMapping[metaTable].EntityType;
		}

		public EntitySet GetEntitySet(MetaTable metaTable)
		{
			CheckKey(metaTable);
			if (tableMapping.ContainsKey(metaTable) == false)
			{
				return null;
			}
			return tableMapping[metaTable].EntitySet;
		}

        /// <summary>
        /// Reference comparison returns the first table whose stored set is that exact object.
        /// Passing null matches a table registered with a null entity set; otherwise null is
        /// returned when nothing matches.
        /// </summary>
        public virtual MetaTable GetOaTableByEntitySet(EntitySet entitySet)
        {
            foreach (var pair in tableMapping)
            {
                if (object.ReferenceEquals(pair.Value.EntitySet, entitySet))
                {
                    return pair.Key;
                }
            }
            return null;
        }

		public virtual void AddOaTypeMetadata(MetaPersistentType metaPersistentType, EntityType entityType, CSEntityTypeMapping csEntityTypeMapping)
		{
			CheckKey(metaPersistentType);
			if (oaTypeMapping.ContainsKey(metaPersistentType) == true)
			{
				return;
			}
			oaTypeMapping.Add(
								metaPersistentType,
								new OaTypeMetadata(
													entityType,
													csEntityTypeMapping));
		}

		public virtual EntityType GetEntityType(MetaPersistentType metaPersistentType)
		{
			CheckKey(metaPersistentType);
			if (oaTypeMapping.ContainsKey(metaPersistentType) == false)
			{
				return null;
			}
			return oaTypeMapping[metaPersistentType].EntityType;
		}

		public virtual CSEntityTypeMapping GetCsEntityTypeMapping(MetaPersistentType metaPersistentType)
		{
			CheckKey(metaPersistentType);
			if (oaTypeMapping.ContainsKey(metaPersistentType) == false)
			{
				return null;
			}
			return oaTypeMapping[metaPersistentType].CsEntityTypeMapping;
		}

		/// <summary>
		/// Finds the member whose registered EDM property has the given name and declaring type
		/// name. Only members added through AddOaPrimitiveMemberMetadata have a property, so all
		/// others are skipped. Example: propertyName "Id" with declaringTypeName "Person" matches
		/// the member built from Person.Id. EdmType.Name is the short name, so declaringTypeName
		/// must carry no namespace.
		/// </summary>
		public virtual MetaMember GetPropertyByEdmNameAndEdmDeclaringType(MetaPersistentType metaPersistentType, string propertyName, string declaringTypeName)
		{
			foreach(MetaMember metaMember in  metaPersistentType.Members)
			{
				// Resolves to the MetaMember overload and reads oaPrimitiveTypeMapping; a null
				// entry in Members would throw here.
				EdmProperty edmProperty = GetEdmProperty(metaMember);
				if (edmProperty == null)
				{
					continue;
				}
				if (edmProperty.Name != propertyName)
				{
					continue;
				}
				if (edmProperty.DeclaringType.Name != declaringTypeName)
				{
					continue;
				}
				return metaMember;
			}
			return null;
		}

		public virtual MetaPersistentType GetPersistentTypeByCsdlEntityType(EntityType csdlEntityType)
		{
			// Guards null explicitly; otherwise the reference scan could match a type registered
			// with a null EntityType.
			if (csdlEntityType == null)
			{
				return null;
			}
			foreach (var pair in oaTypeMapping)
			{
				if (object.ReferenceEquals(pair.Value.EntityType, csdlEntityType))
				{
					return pair.Key;
				}
			}
			return null;
		}

		/// <summary>
		/// Columns map straight to an EdmProperty with no wrapper; a column already present keeps
		/// its first property.
		/// </summary>
		public void AddOaColumnMetadata(MetaColumn metaColumn, EdmProperty edmProperty)
		{
			CheckKey(metaColumn);
			if (oaColumnMapping.ContainsKey(metaColumn) == true)
			{
				return;
			}
			oaColumnMapping.Add(metaColumn, edmProperty);
		}

		public EdmProperty GetEdmProperty(MetaColumn metaColumn)
		{
			CheckKey(metaColumn);
			if (oaColumnMapping.ContainsKey(metaColumn) == false)
			{
				return null;
			}
			return oaColumnMapping[metaColumn];
		}

		/// <summary>
		/// The entity type is stored with the property, so GetEntityType(MetaPrimitiveMember)
		/// returns what was passed here, which is not necessarily the property's declaring type.
		/// </summary>
		public virtual void AddOaPrimitiveMemberMetadata(MetaPrimitiveMember metaPrimitiveMember, EdmProperty edmProperty, EntityType entityType)
		{
			CheckKey(metaPrimitiveMember);
			if (oaPrimitiveTypeMapping.ContainsKey(metaPrimitiveMember) == true)
			{
				return;
			}

			oaPrimitiveTypeMapping.Add(
				metaPrimitiveMember, 
				new OaPrimitiveMemberMetadata(
				edmProperty,
				entityType));	
		}

		public EntityType GetEntityType(MetaPrimitiveMember metaPrimitiveMember)
		{
			CheckKey(metaPrimitiveMember);
			if (oaPrimitiveTypeMapping.ContainsKey(metaPrimitiveMember) == false)
			{
				return null;
			}
			return oaPrimitiveTypeMapping[metaPrimitiveMember].EntityType;
		}

		/// <summary>
		/// Returns null for navigation members and for any member never passed to
		/// AddOaPrimitiveMemberMetadata.
		/// </summary>
		public EdmProperty GetEdmProperty(MetaMember metaMember)
		{
			CheckKey(metaMember);
			if (oaPrimitiveTypeMapping.ContainsKey(metaMember) == false)
			{
				return null;
			}
			return oaPrimitiveTypeMapping[metaMember].EdmProperty;
		}

		/// <summary>
		/// The constraint, navigation property and entity type are stored as given; a duplicate
		/// navigation member is ignored.
		/// </summary>
		public virtual void AddOaMetaNavigationMemberMetadata(MetaNavigationMember metaNavigationMember, ReferentialConstraint referentialConstraint, NavigationProperty navigationProperty, EntityType entityType)
		{
			CheckKey(metaNavigationMember);
			if (oaNavigationMemberMapping.ContainsKey(metaNavigationMember) == true)
			{
				return;
			}

			oaNavigationMemberMapping.Add(
				metaNavigationMember,
				new OaNavigationMemberMetadata(
				referentialConstraint,
				navigationProperty,
				entityType));
		}

		public EntityType GetEntityType(MetaNavigationMember metaNavigationMember)
		{
			CheckKey(metaNavigationMember);
			if (oaNavigationMemberMapping.ContainsKey(metaNavigationMember) == false)
			{
				return null;
			}
			return oaNavigationMemberMapping[metaNavigationMember].EntityType;
		}

		public NavigationProperty GetNavigationProperty(MetaNavigationMember metaNavigationMember)
		{
			CheckKey(metaNavigationMember);
			if (oaNavigationMemberMapping.ContainsKey(metaNavigationMember) == false)
			{
				return null;
			}
			return oaNavigationMemberMapping[metaNavigationMember].NavigationProperty;
		}

		public ReferentialConstraint GetReferentialConstraint(MetaNavigationMember metaNavigationMember)
		{
			CheckKey(metaNavigationMember);
			if (oaNavigationMemberMapping.ContainsKey(metaNavigationMember) == false)
			{
				return null;
			}
			return oaNavigationMemberMapping[metaNavigationMember].ReferentialConstraint;
		}

		/// <summary>
		/// Reports the parameter as item, whatever the caller's own parameter was named.
		/// </summary>
		private static void CheckKey(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item",  "Cannot be null.");
			}
		}	

		/// <summary>
		/// Value holders for the maps; private setters fix each entry once it is added, so the only
		/// way to change it is Clear followed by a new Add.
		/// </summary>
		protected class OaTableMetadata
		{
			public OaTableMetadata(EntityType entityType, EntitySet entitySet)
			{
				EntityType = entityType;
				EntitySet = entitySet;
			}

			public EntityType EntityType
			{
				get;
				private set;
			}

			public EntitySet EntitySet
			{
				get;
				private set;
			}
		}	

		protected class OaTypeMetadata
		{
			public OaTypeMetadata(EntityType entityType, CSEntityTypeMapping csEntityTypeMapping)
			{
				EntityType = entityType;
				CsEntityTypeMapping = csEntityTypeMapping;
			}

			public EntityType EntityType
			{
				get;
				private set;
			}

			public CSEntityTypeMapping CsEntityTypeMapping
			{
				get;
				private set;
			}
		}

		protected class OaPrimitiveMemberMetadata
		{
			public OaPrimitiveMemberMetadata(EdmProperty edmProperty, EntityType entityType)
			{
				EdmProperty = edmProperty;
				EntityType = entityType;
			}

			public EdmProperty EdmProperty
			{
				get;
				private set;
			}

			public EntityType EntityType
			{
				get;
				private set;
			}
		}

		/// <summary>
		/// Holds the three EF items recorded per navigation member, each read by its own getter.
		/// </summary>
		protected class OaNavigationMemberMetadata
		{
			public OaNavigationMemberMetadata(ReferentialConstraint referentialConstraint, NavigationProperty navigationProperty, EntityType entityType)
			{
				ReferentialConstraint = referentialConstraint;
				NavigationProperty = navigationProperty;
				EntityType = entityType;
			}

			public ReferentialConstraint ReferentialConstraint
			{
				get;
				private set;
			}

			public NavigationProperty NavigationProperty
			{
				get;
				private set;
			}

			public EntityType EntityType
			{
				get;
				private set;
			}
		}
	}
}
