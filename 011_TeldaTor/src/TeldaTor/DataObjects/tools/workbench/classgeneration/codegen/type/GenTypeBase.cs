/*
 * Common base that binds a GenType to its owning field. It carries the declaration and access
 * template directories and descriptions, which each subclass fills in during construction. The
 * naming, import, parameter and mapping members stay abstract, so each concrete type decides how
 * it is named and mapped, while the template lookups and the default assembly are shared here.
 */
using System.Collections;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type
{
    using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
    using TeldaTor.DataObjects.tools.workbench.model;
    using Telerik.OpenAccess.Sdk.Template;
    using Telerik.OpenAccess.Reflect;
    using Telerik.OpenAccess.RT;
    using Telerik.OpenAccess.Sdk.RT;

    

    /// <summary>
    /// Summary description for GenTypeBase.
    /// </summary>
    public abstract class GenTypeBase : GenType
    {

        /// <summary>
        /// The owning field; subclasses call its generate method after changing their element, key
        /// or value types.
        /// </summary>
        private GenField genField;
        
        /// <summary>
        /// These stay empty until a subclass constructor assigns them, and the getters return them
        /// as they are.
        /// </summary>
        protected internal string declareTemplateDir = "";
		protected internal string accessTemplateDir = "";
		protected internal string declareTemplateDescr = "";
		protected internal string accessTemplateDescr = "";

        public abstract System.Collections.IList getImportStr();

        public abstract string getFullName();

        public abstract string getName();

        public abstract void putParams(System.Collections.IDictionary param1);

        public abstract System.Collections.IList getMappingFields(GenField param1);

        public GenTypeBase()
        {
        }

        public virtual GenField getGenField()
        {
            return this.genField;
        }

        public virtual void setGenField(GenField genField)
        {
            this.genField = genField;
        }

        public virtual string getDeclareTemplateDir()
        {
            return this.declareTemplateDir;
        }

        public virtual string getAccessTemplateDir()
        {
            return this.accessTemplateDir;
        }

        /// <summary>
        /// Adds the type's current name, e.g. 'Building the Map declaration for field map:
        /// K--&gt;V'.
        /// </summary>
        public virtual string getDeclareTemplateDescr()
        {
            return this.declareTemplateDescr + " for field " + this.getName();
        }

        public virtual string getAccessTemplateDescr()
        {
            return this.accessTemplateDescr + " for field " + this.getName();
        }

        /// <summary>
        /// No assembly by default; GenDefaultType overrides this with the assembly of its reflected
        /// type.
        /// </summary>
        public virtual System.Reflection.AssemblyName AssemblyName
        {
            get
            {
                return null;
            }
        }
    }
}
