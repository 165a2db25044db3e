// Stands in for the data-access runtime's metadata worker (Telerik.OpenAccess.Metadata): keeping the
// types' namespaces under the project's root namespace when that changes.
using System;

namespace Telerik.OpenAccess.Metadata
{
    public partial class MetadataWorker
    {
        /// <summary>
        /// Types (and the default namespace) that lay under the previous root namespace move under
        /// the container's current one.
        /// </summary>
        public static void SyncImplementationPropertiesOnNamespaceChanged(MetadataContainer container, string previousRootNamespace)
        {
            if (container == null || string.IsNullOrEmpty(previousRootNamespace))
            {
                return;
            }
            foreach (MetaPersistentType type in container.PersistentTypes)
            {
                type.Namespace = Rebase(type.Namespace, previousRootNamespace, container.RootNamespace);
            }
            container.DefaultNamespace = Rebase(container.DefaultNamespace, previousRootNamespace, container.RootNamespace);
        }

        private static string Rebase(string name, string oldRoot, string newRoot)
        {
            if (name == null || !(name == oldRoot || name.StartsWith(oldRoot + ".", StringComparison.Ordinal)))
            {
                return name;
            }
            string rest = name.Substring(oldRoot.Length).TrimStart('.');
            return string.IsNullOrEmpty(newRoot) ? rest : (rest.Length == 0 ? newRoot : newRoot + "." + rest);
        }
    }
}
