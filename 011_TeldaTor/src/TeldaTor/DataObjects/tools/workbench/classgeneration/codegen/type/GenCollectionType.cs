/*
 * Shared base for collection-valued field types, holding the collection interface and
 * implementation class that each subclass passes in. The name doubles as full name and ToString,
 * and the import list starts empty so subclasses can append their element types' imports to it.
 */
using System.Collections;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
	using TeldaTor.DataObjects.tools.workbench.model;
	using Telerik.OpenAccess.Sdk.Template;
	using Telerik.OpenAccess.Reflect;
	using Telerik.OpenAccess.RT;
	using Telerik.OpenAccess.Sdk.RT;

	#endregion

	/// <summary>
	/// Summary description for GenCollectionType.
	/// </summary>
	public abstract class GenCollectionType : GenTypeBase
	{
		/// <summary>
		/// Interface class
		/// </summary>
		protected internal Class colInterface;
		/// <summary>
		/// Class (implementation)
		/// </summary>
		protected internal Class colInstance;

		public GenCollectionType(Class colInterface, Class colInstance) 
		{
			this.colInterface = colInterface;
			this.colInstance = colInstance;
		}




        public override string getFullName()
		{
			return this.getName();
		}
          

		/// <summary>
		/// A new list is built on every call, so subclasses may append to the result without
		/// affecting other callers.
		/// </summary>
		public override System.Collections.IList getImportStr()
		{
			System.Collections.ArrayList importStr = new System.Collections.ArrayList();
			return importStr;
		}
    

		public override string ToString()
		{
			return this.getName();
		}

        /// <summary>
        /// Acts only on a GenClass; any other GenType passes through with no effect.
        /// </summary>
        internal virtual void checkClassPk(Object/*!*/ genType)
        {
            if (genType is GenClass)
            {
                GenClass genClass = (GenClass)genType;
                int pkCount = genClass.getPkFields().Count;
            }
        }
	}
}
