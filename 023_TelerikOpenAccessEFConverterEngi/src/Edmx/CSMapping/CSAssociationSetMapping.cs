/*
 * Holds one association set mapping read from the msl: the association type name, the store entity
 * set it maps to, and its end properties. Both lookups scan EndProperties linearly and throw
 * InvalidOperationException instead of returning null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSAssociationSetMapping : EdmxItem
    {
		internal CSAssociationSetMapping() {}

		internal CSAssociationSetMapping(string name, string typeName, string storeEntitySet, List<CSEndProperty> endProperties)
		{
			this.Name = name;

			this.TypeName = typeName;
			this.StoreEntitySet = storeEntitySet;

			this.EndProperties = endProperties;
		}

		public string TypeName
		{
			get;
			protected set;
		}

		public string StoreEntitySet
		{
			get;
			protected set;
		}

		public List<CSEndProperty> EndProperties
		{
			get;
			protected set;
		}

		public CSEndProperty GetPropertyByName(string name)
		{
			CSEndProperty p = EndProperties.FirstOrDefault(
				delegate(CSEndProperty e)
				{
					return e.Name == name;
				});

			if (p == null)
			{
				throw new InvalidOperationException(string.Format("Cannot find the '{0}.{1}' property in the C-S Mapping.", TypeName, name));
			}
			return p;
		}

		/// <summary>
		/// Matches on the column of each end's scalar property; if two ends map the same column,
		/// the first in list order is returned.
		/// </summary>
		public CSEndProperty GetPropertyByColumnName(string columnName)
		{
			CSEndProperty p = EndProperties.FirstOrDefault(
				delegate(CSEndProperty e)
				{
					return e.ScalarProperty.ColumnName == columnName;
				});

			if (p == null)
			{
				throw new InvalidOperationException(string.Format("Cannot find property in '{0}' mapped to the '{1}' column.", TypeName, columnName));
			}
			return p;
		}
	}
}
