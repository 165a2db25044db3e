/*
 * Offers a drop-down of context type names for a data source property in the designer.
 * GetStandardValuesSupported uses ITypeDiscoveryService to find the concrete types deriving from
 * OpenAccessContext and stores them, sorted. GetStandardValues turns that stored list into full
 * names, so the list is filled only after the supported check has run. Typed values outside the
 * list are still accepted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using Telerik.OpenAccess;

namespace Telerik.OpenAccess.Web.Design
{
    internal class OpenAccessLinqDataSourceContextTypeConverter : StringConverter
    {
        public OpenAccessLinqDataSourceContextTypeConverter()
        {
        }

        internal OpenAccessLinqDataSourceContextTypeConverter(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}


		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Returns null until GetStandardValuesSupported has stored a non-empty list.
			if (this.contextTypes == null || this.contextTypes.Count <= 0)
			{
				return null;
			}
			string[] values = new string[contextTypes.Count];
			for (int i = 0; i < this.contextTypes.Count; i++)
			{
				values[i] = this.contextTypes[i].FullName;
			}
			return new StandardValuesCollection(values);
		}

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// A service provider given to the constructor takes precedence over the data source's
			// own Site; the instance must be an OpenAccessLinqDataSource or the cast throws.
			OpenAccessLinqDataSource dataSource = (OpenAccessLinqDataSource)context.Instance;
			IServiceProvider service;
			if (this.serviceProvider != null)
			{
				service = this.serviceProvider;
			}
			else
			{
				service = dataSource.Site;
			}
			contextTypes = GetSiteContexts(service);
			return contextTypes != null && contextTypes.Count > 0;
		}

		#region IComparer<Type> Members
		class TypeComparer : IComparer<Type>
		{
			public int Compare(Type x, Type y)
			{
				// Null types sort before any named type; the rest order by full name with
				// culture-sensitive string comparison.
				if ((x == null) && (y == null))
				{
					return 0;
				}
				if (x == null)
				{
					return -1;
				}
				if (y == null)
				{
					return 1;
				}
				return x.FullName.CompareTo(y.FullName);
			}
		}
		#endregion

		public static List<Type> GetSiteContexts(IServiceProvider serviceProvider)
		{
			var service = serviceProvider.GetService(typeof(ITypeDiscoveryService)) as ITypeDiscoveryService;
			if (service == null)
			{
				return null;
			}

			// The true argument excludes types from the global assembly cache.
			var types = service.GetTypes(typeof(OpenAccessContext), true);

			List<Type> contextTypes = new List<Type>();
			foreach (Type t in types)
			{
				if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition) continue;
				contextTypes.Add(t);
			}

			var comparer = new TypeComparer();
			contextTypes.Sort(comparer);
			return contextTypes;
		}



		#region fields

		private List<Type> contextTypes;
		private IServiceProvider serviceProvider;
		#endregion
	}
}
