/*
 * Renames a class in the project's code model by loading it by name and calling its rename. Any
 * exception from loading or renaming is caught and discarded, so the caller gets no signal that
 * the rename failed.
 */
using System;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility
{
    class CodeModelHelper
    {
        public static void renameClass(VAProject project, String className, String newClassName)
        {
            try
            {
                String cName = className;
                CMWClass cmwClass = null;
                cmwClass = CMWClass.loadClass(cName, new EnvDTE.CodeModel[] { project.CodeModel });

                if (project.IsVB())
                {
                    // For VB projects, everything up to and including the first dot is dropped:
                    // "NS.Customer" becomes "Customer". With no dot, IndexOf gives -1,
                    // Substring(0) keeps the whole name.
                    int jib = newClassName.IndexOf(".");
                    newClassName = newClassName.Substring(jib + 1);
                }
                cmwClass.renameClass(newClassName);

            }
            catch (Exception)
            {
            }
        }
    }
}
