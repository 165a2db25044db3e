/*
 * Filters a persistent type's members down to its navigation members, keeping member order; the as
 * cast skips every other member kind. Each call builds a new list, empty when the type has no
 * navigation members, so callers can change it without touching the type.
 */
using System.Collections.Generic;

using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.EFConverter.Engine
{
    static class MetaPersistentTypeExtensions
    {
        public static List<MetaNavigationMember> GetMetaNavigationMembers(this MetaPersistentType metaPersistentType)
        {
            List<MetaNavigationMember> result = new List<MetaNavigationMember>();

            foreach (MetaMember metaMember in metaPersistentType.Members)
            {
                MetaNavigationMember metaNavigationMember = metaMember as MetaNavigationMember;
                if (metaNavigationMember != null)
                {
                    result.Add(metaNavigationMember);
                }
            }

            return result;
        }
    }
}
