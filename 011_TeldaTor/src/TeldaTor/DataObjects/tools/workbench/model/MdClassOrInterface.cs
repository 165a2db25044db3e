/*
 * Abstract base for a user-defined class or interface in the workbench model, holding its metadata
 * element, project, package and datastore. Subclasses supply the name, code-model class, analysis,
 * icon, mapping info and error state. This class builds the qualified name, string form and sort
 * order on top of getName. The constructor does not set the datastore, so it stays null until
 * setMdDataStore is called.
 */
using System;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.datamapper;
using TeldaTor.DataObjects.tools.util;
using TeldaTor.Java;
using TeldaTor.metadata;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Dom;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    /// <summary>
    /// This class represents an user defined class or interface.
    /// </summary>
    public abstract class MdClassOrInterface : MdBase, IComparable, MdProjectProvider
    {
        protected internal MdElement element;
        protected internal MdProject mdProject;
        protected internal MdPackage mdPackage;
        protected internal MdDataStore mdDataStore;

        public abstract Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass getCls();
        public abstract string getClsPackage();
        public abstract string getName();
        public abstract void setName(string name);
        public abstract void analyze(bool notifyDatastore);
        public abstract string getTreeIcon();

        public abstract String getMappingInfo();

        public abstract bool hasErrors();

        public MdClassOrInterface(MdProject mdProject, MdPackage mdPackage, MdElement element)
        {
            this.element = element;
            this.mdProject = mdProject;
            this.mdPackage = mdPackage;
        }

        public virtual MdDataObjectsFile getMdJdoFile()
        {
            // Reads through the package, so a class built with a null package throws
            // NullReferenceException here and in getQName.
            return mdPackage.getJdoFile();
        }

        public virtual MdProject getMdProject()
        {
            return mdProject;
        }

        public virtual MdPackage getMdPackage()
        {
            return mdPackage;
        }

        public virtual MdDataStore getMdDataStore()
        {
            return mdDataStore;
        }

        public virtual void setMdDataStore(MdDataStore mdDataStore)
        {
            this.mdDataStore = mdDataStore;
        }


        public virtual MdElement getElement()
        {
            return element;
        }

        /// <summary>
        /// Example: package "a.b" and name "C" give "a.b.C"; a null or empty package name gives
        /// just "C".
        /// </summary>
        public virtual String getQName()
        {
            String p = mdPackage.getName();
            if (string.IsNullOrEmpty(p))
            {
                return getName();
            }
            return p + '.' + getName();
        }

        public override string ToString()
        {
            return getName();
        }

        /// <summary>
        /// o is cast directly, so a null or a different type throws. Null names sort before
        /// non-null ones, and the rest compare ordinally and case-sensitively: "Zeta" sorts before
        /// "alpha" because uppercase letters have lower code points.
        /// </summary>
        public virtual int CompareTo(object o)
        {
            String n1 = getName();
            String n2 = ((MdClassOrInterface)o).getName();
            if (n1 == null && n2 == null)
            {
                return 0;
            }
            if (n1 == null)
            {
                return -1;
            }
            if (n2 == null)
            {
                return 1;
            }
            return string.CompareOrdinal(n1, n2);
        }
    }
}
