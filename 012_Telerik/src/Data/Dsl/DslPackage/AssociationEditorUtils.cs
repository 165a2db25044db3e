/*
 * Derives default navigation property names for both ends of an association and returns them
 * together in a small holder. The naming strategy comes from the bridge's worker context. Each end
 * is named either as a collection or as a single reference, depending on its flag, with the
 * opposite type and the optional foreign key member passed along. If both ends are the same type
 * and get the same name, the target name is given a suffix.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class AssociationEditorUtils
    {
        internal static SourceTargetNamesHelper GetNavigationPropertyNames(MetaPersistentType sourcePersistentType, MetaPersistentType targetPersistentType, DslBridge bridge, bool sourceEndCollection, bool targetEndCollection, MetaPrimitiveMember metaForeignKeyMember = null)
        {
            string sourcePropertyName = string.Empty;
            string targetPropertyName = string.Empty;

            // If either type or the bridge is null, both names stay empty and an empty pair is
            // returned rather than an exception.
            if (sourcePersistentType != null && targetPersistentType != null && bridge != null)
            {

                var namingStrategy = bridge.Worker.Context.NamingStrategy;

                if (sourceEndCollection)
                {
                    sourcePropertyName = namingStrategy.GetReferencePropertyCollectionName(sourcePersistentType, targetPersistentType, metaForeignKeyMember);
                }
                else
                {
                    sourcePropertyName = namingStrategy.GetReferencePropertyName(sourcePersistentType, targetPersistentType, metaForeignKeyMember);
                }

                if (targetEndCollection)
                {
                    targetPropertyName = namingStrategy.GetReferencePropertyCollectionName(targetPersistentType, sourcePersistentType, metaForeignKeyMember);
                }
                else
                {
                    targetPropertyName = namingStrategy.GetReferencePropertyName(targetPersistentType, sourcePersistentType, metaForeignKeyMember);
                }

                // For a self reference whose ends both came back as, say, "Parent", the target
                // becomes "Parent1", so the one type does not get two members with the same name.
                if (sourcePersistentType == targetPersistentType && string.Equals(sourcePropertyName, targetPropertyName))
                {
                    targetPropertyName += "1";
                }
            }

            return new SourceTargetNamesHelper() { SourcePropertyName = sourcePropertyName, TargetPropertyName = targetPropertyName };
        }
    }

    /// <summary>
    /// Plain holder for the two generated names; callers read them by property.
    /// </summary>
    internal class SourceTargetNamesHelper
    {
        public string SourcePropertyName { get; set;}
        public string TargetPropertyName { get; set; }
    }
}
