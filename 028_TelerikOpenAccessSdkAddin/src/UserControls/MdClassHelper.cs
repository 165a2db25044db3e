using System;
using System.Collections;
using EnvDTE;
using TeldaTor.DataObjects.tools.workbench.model;
using Telerik.OpenAccess.Config;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Metadata.Flattening;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.Xml;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Util.BackendConsts;
using System.Windows.Forms;
using TeldaTor.util.classhelper;
using Telerik.OpenAccess.Runtime.Schema.Export.Xml;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	/// <summary>
	/// Methods for getting mapping data for a specific project
	/// </summary>
	class MdClassHelper
	{
		//this will be the category number when a DataStorePK is selected
		public const int CATEGORY_DATASTORE_PK = 1;

		//this will be the category number when a ClassId is selected
		public const int CATEGORY_CLASS_ID = 2;
		
		public const int CATEGORY_OPT_LOCKING = 3;

		//this will be the category number when a Simple is selected
		public const int CATEGORY_SIMPLE = 4;

		//this will be the category number when a Reference is selected
		public const int CATEGORY_REF = 5;

		//this will be the category number when a Polymorphic Reference is selected
		public const int CATEGORY_POLYREF = 6;

		//this will be the category number when a Collection is selected
		public const int CATEGORY_COLLECTION = 7;

		//this will be the category number when an Array is selected
		public const int CATEGORY_ARRAY = 8;

		//this will be the category number when a Map is selected
		public const int CATEGORY_MAP = 9;

		//this will be the category number when a Transactional is selected
		public const int CATEGORY_TRANSACTIONAL = 10;

		//this will be the category number when a None is selected
		public const int CATEGORY_NONE = 11;

		//this will be the category number when a Externalized is selected
		public const int CATEGORY_EXTERNALIZED = 12;

		//this will be the primitive component code if the member is an array
		public const int PC_ARRAY = -1;

		//this will be the code for an array of strings
		public const int STRING_ARRAY = 17;

		//this will be the code for an array of datetimes
		public const int DATETIME_ARRAY = 43;

		//this will be the code for an array of decimals
		public const int DECIMAL_ARRAY = 48;

		//this will be the code for when the Primitive Component type is none
		public const int COMPONENT_TYPE_NONE = 0;


		/// <summary>
		/// This function gets the appropriate IMdClass for the given VSMetadata object
		/// If an appropriate class is not found, the return value is null
		/// </summary> 
		public static IMdClass GetMdClass(VSMetadata metadata)
		{
			IMdProject mdProject = MdProjectHelper.GetMdProject(metadata.Project);
			VSCodeElement codeElement = metadata.CodeElement;
			if (codeElement != null)
			{
				IEnumerator enumerator = mdProject.getAllClasses().GetEnumerator();
				while (enumerator.MoveNext())
				{
					IMdClass mdClass = (IMdClass) enumerator.Current;
					String name = mdClass.getName();
					// Matches on the short class name only, so the first class with that name wins
					// when two namespaces hold classes of the same name.
					if (name == codeElement.Name) 
                    {
						return mdClass;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Finds a class by its short name in the metadata's own model, not in the cache. Returns
        /// null when nothing matches.
        /// </summary>
        public static IMdClass GetMdClassByName(VSMetadata metadata, String className)
        {

            IMdProject mdProject = metadata.MdProject;
            IEnumerator enumerator = mdProject.getAllClasses().GetEnumerator();
            while (enumerator.MoveNext())
            {
                IMdClass mdClass = (IMdClass)enumerator.Current;
                String name = mdClass.getName();
                if (name.Equals(className))
                {
                    return mdClass;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a class by namespace plus name. A class with no package matches on its bare name
        /// alone.
        /// </summary>
        public static IMdClass GetMdClassByFullName(IMdProject mdProject, String className)
        {
            foreach (IMdClass mdClass in mdProject.getAllClasses())
            {
                String name = mdClass.getName();
                // Cheap suffix test first, so the full name is only built for classes that could
                // match.
                if (className.EndsWith(name, StringComparison.Ordinal))
                {
                    String clSname = mdClass.getClsPackage() ?? "";
                    if (clSname.Length > 0)
                    {
                        clSname += ".";
                    }
                    clSname += name;
                    if (clSname.Equals(className))
                    {
                        return mdClass;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True for framework, java and OpenAccess namespaces, for common primitive keywords, and
        /// for any type that resolves to an enum at design time.
        /// </summary>
        public static bool isBasicType(String typeName)
        {
            if (typeName.StartsWith("System.", StringComparison.Ordinal) || typeName.StartsWith("java.", StringComparison.Ordinal) || typeName.StartsWith("Telerik.OpenAccess", StringComparison.Ordinal))
            {
                return true;
            }

            // The keyword list is only checked for names without a dot. A dotted name outside the
            // prefixes above can only pass through the enum lookup.
            if (typeName.IndexOf('.') == -1)
            {
                // The value is upper-cased despite its name, so the cases must stay upper case.
                // For example "DateTime" becomes "DATETIME" and matches.
                var typeNameLower = typeName.ToUpperInvariant();
                switch (typeNameLower)
                {
                    case "INT":
                    case "UINT":
                    case "ULONG":
                    case "USHORT":
                    case "UBYTE":
                    case "SBYTE":
                    case "DECIMAL":
                    case "SINGLE":
                    case "CHAR":
                    case "STRING":
                    case "DOUBLE":
                    case "LONG":
                    case "SHORT":
                    case "BYTE":
                    case "FLOAT":
                    case "BOOLEAN":
                    case "OBJECT":
                    case "INTEGER":
                    case "BOOL":
                    case "INT16":
                    case "DATETIME":
                    case "GUID":
                        return true;
                }
            }


          // A type that cannot be resolved throws, and that counts as not basic instead of
          // stopping the caller.
          try
            {
                var typeInfo = ClassHelper.DesigntimeImpl.classForName(typeName, false);
                return typeInfo != null && typeInfo.isEnum();
            }
            catch (Exception )
            {
            }
            return false;
        }

        /// <summary>
        /// A type counts as persistent when the model holds it under either its short name or its
        /// full name.
        /// </summary>
        public static bool isPersistent(VSMetadata metadata, String type)
        {        
            IMdClass mdClass = GetMdClassByName(metadata, type);
            if (mdClass == null)
            {
                mdClass = GetMdClassByFullName(metadata.MdProject, type);
                if (mdClass == null)
                {
                    return false;
                }
            }
            return true;
        }
	}
}
