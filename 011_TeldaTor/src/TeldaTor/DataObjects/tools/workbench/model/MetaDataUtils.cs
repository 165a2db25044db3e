/*
 * Classifies code-model types and fields for persistence: whether a type is persistent by default,
 * belongs in the default fetch group or is embedded, and which category code a field gets. Type
 * sets from the base class are checked against the unwrapped reflection class. The store and
 * externalized sets hold code-model classes and grow through registerStoreType and
 * registerExternalizedType, so registrations change the answers of later calls.
 */
using System;
using System.Collections;
using TeldaTor.metadata;
using TeldaTor.util;
using TeldaTor.util.classhelper;
using BindingSupportImpl = TeldaTor.common.BindingSupportImpl;
using Telerik.OpenAccess.RT;
using Field = Telerik.OpenAccess.Reflect.Field;
using Class = Telerik.OpenAccess.Reflect.Class;
using Modifier = Telerik.OpenAccess.Reflect.Modifier;
using CMWField = Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField;
using CMWClass = Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass;


namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class MetaDataUtils : TeldaTor.metadata.MetaDataUtils
	{
		/// <summary>
		/// Persistence-modifier codes accepted by getFieldCategory; any other code makes it throw.
		/// </summary>
		private const int MODIFIER_PERSISTENT = 1;
		private const int MODIFIER_TRANSACTIONAL = 2;
		private const int MODIFIER_PERS_NOT_PRIMARY = 3;
		
		/// <summary>
		/// Category codes returned by getFieldCategory.
		/// </summary>
		private const int CATEGORY_FCO = 4;
		private const int CATEGORY_HOLLOW = 5;
		private const int CATEGORY_EXTFCO = 6;
		private const int CATEGORY_COLLECTION = 7;
		private const int CATEGORY_ARRAY = 8;
		private const int CATEGORY_MAP = 9;
		private const int CATEGORY_TX = 10;
		private const int CATEGORY_NOTPRIM = 11;
		private const int CATEGORY_EXTERNALIZED = 12;
		private const int CATEGORY_STREAM = 13;

		/// <summary>
		/// True when tbl is assignable from the type, from its generic type definition, or from any
		/// superclass below System.Object, searched recursively; the comparisons with type itself
		/// keep a class from recursing into itself.
		/// </summary>
		private static bool isUserDefinedCollectionType(CMWClass type, CMWClass tbl)
		{
            if (tbl.isAssignableFrom(type))
                return true;
			CMWClass genericTypeDefinition = type.GetGenericTypeDefinition();
			if (genericTypeDefinition != null && genericTypeDefinition != type && isUserDefinedCollectionType(genericTypeDefinition, tbl))
				return true;

			CMWClass super = type.getSuperclass();
			if (super != null && !"System.Object".Equals(super.getName()) && super != type)
			{
				if (isUserDefinedCollectionType(super, tbl))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Any failure while loading gives null instead of an exception.
		/// </summary>
		private static CMWClass getClassNoExc(System.String name)
		{
            try
            {
                return CMWClass.loadClass(name, CMWClass.getCodeModels());				
            }
            catch (Exception)
            {
                return null;
            }
		}
		
		public static bool isUserDefinedType(CMWClass type)
		{
                       
			if (type.getName().StartsWith("System.Nullable", System.StringComparison.Ordinal))
				return false;
			// If the tracked-collection type cannot be loaded, no type counts as user defined.
			CMWClass tbl = getClassNoExc("Telerik.OpenAccess.SPI.ITrackedCollection");
		   	if (tbl != null)
		   	{
		   		if (isUserDefinedCollectionType(type,tbl))
		   			return true;
		   	}
			return false;
		}
		
		public virtual bool isDefaultPersistentType(CMWClass type, System.Collections.IDictionary classMap)
		{
			Class cType = CMWClass.unwrap(type);
			if (PM_PERSISTENT_TYPES.Contains(cType) || classMap.Contains(type) || isStoreTypeRegistered(type) || externalizedTypes.Contains(type))
			{
				return true;
			}
			if (isUserDefinedType(type))
			{
				return true;
			}
			// An array type that fails the checks on itself is tested by its element type against
			// a narrower set, without the user-defined and externalized checks.
			type = type.getComponentType();
			if (type == null)
			{
				return false;
			}
			cType = CMWClass.unwrap(type);
			return PM_PERSISTENT_TYPES.Contains(cType) || classMap.Contains(type) || isStoreTypeRegistered(type);
		}
		
		public virtual bool isPersistentType(CMWClass type, System.Collections.IDictionary classMap)
		{
			// Widens the default answer to Object, every interface and every array, whatever its
			// element type.
			return isDefaultPersistentType(type, classMap) || type == CMWClass.ObjectClass || type.isInterface() || type.getComponentType() != null;
		}
		
		public virtual bool isPersistableOnlyUsingExternalization(CMWClass type, System.Collections.IDictionary classMap)
		{
			// The type's own externalized registration is removed for the check, so the answer
			// shows whether it could be persistent without externalization; the registration is
			// restored afterwards.
			bool wasExternalized = externalizedTypes.Contains(type);
			if (wasExternalized)
			{
				externalizedTypes.Remove(type);
			}
			bool temp = !isPersistentType(type, classMap);
			if (wasExternalized)
			{
				externalizedTypes.Add(type);
			}
			return temp;
		}
		
		public virtual bool isDefaultPersistentField(CMWField f, System.Collections.IDictionary classMap)
		{
			return !isEnhancerAddedField(f.getName()) && TeldaTor.metadata.MetaDataUtils.isDefaultPersistentModifiers(f.getModifiers()) && isDefaultPersistentType(f.getType(), classMap);
		}
		
		public virtual bool isPersistableField(CMWField f, System.Collections.IDictionary classMap)
		{
			// Unlike isDefaultPersistentField, the field's type and classMap play no part here.
			return !isEnhancerAddedField(f.getName()) && TeldaTor.metadata.MetaDataUtils.isPersistentModifiers(f.getModifiers());
		}
		
		public virtual bool isDefaultFetchGroupType(CMWClass type)
		{
			Class cType = CMWClass.unwrap(type);
			return DFG_TYPES.Contains(cType) || this.isStoreTypeRegistered(type) || this.externalizedTypes.Contains(type);
		}
		
		public virtual bool isEmbeddedType(CMWClass type)
		{
			Class cType = CMWClass.unwrap(type);
			if (DFG_TYPES.Contains(cType) || externalizedTypes.Contains(type))
			{
				return true;
			}
			// User-defined collection types are never embedded, even though they count as
			// persistent by default.
			if (isUserDefinedType(type))
			{
				return false;
			}
			type = type.getComponentType();
			return type != null && EMBEDDED_ARRAY_TYPES.Contains(CMWClass.unwrap(type));
		}
		
		public virtual int getFieldCategory(int persistenceModifier, CMWClass type, System.Collections.IDictionary classMap)
		{
			switch (persistenceModifier)
			{
				
				case MODIFIER_PERSISTENT: 
					// The order of checks decides the category: an externalized type wins over an
					// array, and a class in classMap wins over map and collection. An interface in
					// classMap gives CATEGORY_EXTFCO (6), while other mapped classes give
					// CATEGORY_HOLLOW (5). A type matching none of the earlier checks is
					// CATEGORY_EXTERNALIZED when not persistent and CATEGORY_FCO otherwise.
					if (externalizedTypes.Contains(type))
					{
						return CATEGORY_EXTERNALIZED;
					}
					if (type.getComponentType() != null)
					{
						return CATEGORY_ARRAY;
					}
					if (classMap.Contains(type))
					{
						return type.isInterface()?CATEGORY_EXTFCO:CATEGORY_HOLLOW;
					}
					if (type.IsMap())
					{
						return CATEGORY_MAP;
					}
					if (type.IsCollection())
					{
						return CATEGORY_COLLECTION;
					}
					if (type.isInterface() || type == CMWClass.ObjectClass)
					{
						return CATEGORY_EXTFCO;
					}
					if (type.IsStream())
					{
                        return CATEGORY_STREAM;
					}
					if (!isPersistentType(type, classMap))
					{
						return CATEGORY_EXTERNALIZED;
					}
					else
					{
						return CATEGORY_FCO;
					}
				
				case MODIFIER_TRANSACTIONAL: 
					return CATEGORY_TX;
				
				case MODIFIER_PERS_NOT_PRIMARY: 
					return CATEGORY_NOTPRIM;
				
				default: 
					throw BindingSupportImpl.getInstance().internally("Bad persistence-modifier code: " + persistenceModifier).Throw();
				
			}
		}
		
		public virtual void  registerStoreType(CMWClass type)
		{
			storeTypes.Add(type);
		}
		
		public virtual bool isStoreTypeRegistered(CMWClass type)
		{
			return storeTypes.Contains(type);
		}
		
		/// <summary>
		/// These three lookups return null for every field.
		/// </summary>
		public static CMWClass getGenericElementType(CMWField field)
		{
			return null;
		}
		
		public static CMWClass getGenericKeyType(CMWField field)
		{
			return null;
		}
		
		public static CMWClass getGenericValueType(CMWField field)
		{
            return null;
		}
		
		public virtual void  registerExternalizedType(Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass t)
		{
			externalizedTypes.Add(t);
		}
	}
}
