/*
 * Gives the wizards static access to the add-in's current solution. It resolves a project, either
 * the one passed in or the active one, and asks it for web service hosts, its default namespace or
 * a generated helper file. It also lists the field members of a code class and passes proxy and
 * helper-type lookups through to DesignTimeHelper. Every project-based call starts from
 * VSAddin.OpenAccessAddin80.TheAddin.Solution, so that add-in instance must already be set up.
 */
using System;
using System.Collections;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using EnvDTE;
using EnvDTE80;

namespace Telerik.OpenAccess.Sdk.Addin.API
{
	/// <summary> WebService Runtime support class methods for the wizards </summary>

    ///<exclude />
	class RuntimeSupport
	{
		public RuntimeSupport()
		{
			return ;
		}

        ///<exclude />
		public static ArrayList GetWebMethods(Project dteproject)
		{
			VASolution sol = VSAddin.OpenAccessAddin80.TheAddin.Solution;
			VAProject proj = null;

            // With no DTE project given, the solution's active project is used instead; if either
            // lookup yields null, the method returns null rather than an empty list.
            if (dteproject == null) // no active project selected
            { 
                proj = sol.GetActiveProject();
            }
            else
            {
                proj = sol.GetProject(dteproject);
            }

			if (proj == null)
				return null;

			ArrayList arr = new ArrayList();
			// The list handed to GetWebServiceHosts is the one returned, so an empty list means a
			// project was found but no hosts were added to it.
			proj.GetWebServiceHosts(arr);
			return arr;
		}

        ///<exclude />
		public static string GetProjectDefaultNamespace()
		{
			string defnamespace = null;
			// Any exception is swallowed and the method returns null, including the
			// NullReferenceException raised when there is no active project.
			try
			{
				VASolution sol = VSAddin.OpenAccessAddin80.TheAddin.Solution;
				VAProject proj = sol.GetActiveProject();
				defnamespace = proj.GetDefaultNamespace();
			}
			catch(Exception )
			{
				// ignored, value is null
			}
			return defnamespace;
		}

		//  Support for Default Data Code generation
		//  Will use default active project 
        ///<exclude />
		public static int GenerateHelperFileDefaultName()
		{
			VASolution sol = VSAddin.OpenAccessAddin80.TheAddin.Solution;
			VAProject proj = sol.GetActiveProject();
		    return ProjectEnabler.GenerateHelperFile(proj, null, false, null);
		}

        ///<exclude />
        public static ArrayList GetMemberOfClass(CodeType codeType)
        {
            ArrayList ar = new ArrayList();

            // For a partial class the members of every part are gathered, part by part in the
            // order of Parts; otherwise only the type's own Members are scanned. Either way only
            // CodeVariable elements are kept, in enumeration order.
            if (codeType is CodeClass2 && ((CodeClass2)codeType).DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial)
            {
                CodeClass2 codeClass = (CodeClass2)codeType;
                foreach (CodeElement element in codeClass.Parts)
                {
                    codeType = element as CodeType;
                    foreach (CodeElement member in codeType.Members)
                    {
                        if (member is CodeVariable)
                        {
                            ar.Add(member);
                        }
                    }
                }
            }
            else
            {
                foreach (CodeElement member in codeType.Members)
                {
                    if (member is CodeVariable)
                    {
                        ar.Add(member);
                    }
                }
            }

            return ar;
        }

        ///<exclude />
		public static IDictionary GetProxyTypes()
		{
			return DesignTimeHelper.GetProxyTypes();
		}

        ///<exclude />
        public static string[] GetHelperTypeNames()
        {
            return DesignTimeHelper.GetHelperTypeNames();
        }
	}
}
