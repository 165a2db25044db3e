/*
 * Makes an EnvDTE project reference each assembly that a metadata container requires. Update gets
 * the required assembly list and drops entries that are already referenced or that share the
 * project's name. It then adds references to the rest by full name. Finally, it adds the 35
 * Extensions assembly from the product install folder, if that file exists and is not referenced
 * yet, and marks the reference copy-local.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Telerik.OpenAccess.Tools.MappingMigration;
using Telerik.OpenAccess.Metadata;
using Telerik.VS.Data.Design.CommonHelpers;
using System.IO;

namespace Telerik.VS.Data.Design.TypeConverterAssemblyResolver
{
    class ProjectItem : UpdateItem
    {
        private Telerik.OpenAccess.Metadata.MetadataContainer container;
        private EnvDTE.Project project;

        public ProjectItem(Telerik.OpenAccess.Metadata.MetadataContainer container, EnvDTE.Project project)
            : base(null)
        {
            // Only the project is checked. The container is passed to GetRequiredAssemblies as it
            // is, and the base receives no UpdateContext.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            this.project = project;
            this.container = container;
        }

        public override void Update()
        {
            IList<AssemblyName> requiredAssemblies = Telerik.OpenAccess.Metadata.MetadataWorker.GetRequiredAssemblies(container);
            VSLangProj80.VSProject2 vsProject = this.project.Object as VSLangProj80.VSProject2;
            // Projects whose automation object is not a VSProject2 are left unchanged.
            if (vsProject == null)
            {
                return;
            }

            string projectName = project.Name;

            // The assemblies referenced by the project are removed from the resolution list.
            int count = requiredAssemblies.Count;
            // Iterating backwards keeps RemoveAt from shifting entries that have not been visited
            // yet. For example, with three entries, removing index 2 and then index 1 leaves index
            // 0 still valid.
            for (int i = count - 1; i > -1; i--)
            {
                AssemblyName asmName = requiredAssemblies[i];
                // Matching uses only the simple name, so an existing reference with a different
                // version still counts as present, and the project's own output assembly is never
                // referenced.
                if (projectName == asmName.Name ||
                    DteHelperEx.IsAssemblyReferenced(vsProject, asmName.Name))
                {
                    requiredAssemblies.RemoveAt(i);
                }
            }

            foreach (AssemblyName name in requiredAssemblies)
            {
                // The full name carries version, culture and public key token, so the reference
                // targets that exact identity.
                DteHelperEx.AddReferenceForProject(vsProject, name.FullName);
            }

            Add35ExtensionsAssemblyReference(vsProject);
        }

        private void Add35ExtensionsAssemblyReference(VSLangProj80.VSProject2 vsProject)
        {
            string installPath = Utils.GetProductInstallDirectoryFromRegistry();
            // The install path is concatenated directly, so it must end with a separator. For
            // example, "C:\Product\" gives "C:\Product\bin\Telerik.OpenAccess.35.Extensions.dll".
            string assemblyLocation = installPath + @"bin\" + "Telerik.OpenAccess.35.Extensions" + ".dll";
            if (!File.Exists(assemblyLocation))
            {
                return;
            }

            if (!DteHelperEx.IsAssemblyReferenced(vsProject, "Telerik.OpenAccess.35.Extensions"))
            {
                DteHelperEx.AddReferenceForProject(vsProject, assemblyLocation);
                // The reference is added by file path, then found again by its simple name so
                // CopyLocal can be set.
                VSLangProj.Reference extensionAsmRef = vsProject.References.Find("Telerik.OpenAccess.35.Extensions");
                if (extensionAsmRef != null)
                {
                    extensionAsmRef.CopyLocal = true;
                }
            }
        }
    }
}
