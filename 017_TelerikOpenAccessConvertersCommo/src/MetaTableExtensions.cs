/*
 * Returns a persistent type's first member whose property name matches when both are lowercased,
 * or null when none matches.
 */
using System;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
	public static class MetaTableExtensions
	{
		public static MetaMember GetMemberByPropertyName(this MetaPersistentType metaPersistentType, string propertyName)
		{
			foreach (var member in metaPersistentType.Members)
			{
				if (member.PropertyName.ToLower() == propertyName.ToLower())
				{
					return member;
				}
			}

			return null;
		}
	}
}
