/*
 * Declares the contract that code generation uses to describe a field's type: short and full names
 * for emitted code, imports, mapping fields, template parameters and the defining assembly.
 * GenMapper adds the long and short descriptions used when mappings are listed.
 */
using System.Collections;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{
    using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
    using TeldaTor.DataObjects.tools.workbench.model;
    using Telerik.OpenAccess.Sdk.Template;
    using Telerik.OpenAccess.Reflect;
    using Telerik.OpenAccess.RT;
    using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
    using Telerik.OpenAccess.Sdk.RT;
    using Telerik.OpenAccess;

    #region GenType Interface

    public interface GenType
    {
        string getFullName();

        string getName();

        System.Collections.IList getImportStr();

        /// <summary>
        /// Returns the items that map the given field when this type is that field's type.
        /// </summary>
        System.Collections.IList getMappingFields(GenField genField);

        void putParams(System.Collections.IDictionary props);

        System.Reflection.AssemblyName AssemblyName { get; }
    }

    public interface GenMapper
    {
        string getMappingDescr();

        string getMappingShortDescr();
    }
    #endregion

      
}
