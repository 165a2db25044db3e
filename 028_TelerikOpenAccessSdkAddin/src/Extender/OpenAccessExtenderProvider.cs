using System;

using EnvDTE;
using EnvDTE80;

using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Extender
{
	/// <summary>
	/// Summary description for OpenAccessExtenderProvider.
	/// </summary>
	[System.Runtime.InteropServices.ProgIdAttribute("OpenAccessExtenderProvider80")]
	internal class OpenAccessExtenderProvider : IExtenderProvider
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public OpenAccessExtenderProvider()
		{
		}

		/// <summary>
		/// Static and shared by all instances; CanExtend refuses everything until it is set.
		/// </summary>
		private static string supportedExtenderForAddin;

		/// <summary>
		/// Stores the name of the supported extender for addin.
		/// We use this, as different versions of our addin
		/// listen on different extender names.
		/// Eg:
		/// Version 60 - OpenAccessExtender60
		/// Version 70 - OpenAccessExtender70
		/// Version 80 - OpenAccessExtender80
		/// </summary>
		/// <param name="_supportedExtenderForAddin"></param>
		public static void SetSupportedExtenderForAddin(string _supportedExtenderForAddin)
		{
			supportedExtenderForAddin = _supportedExtenderForAddin;
		}

		/// <summary>
		/// Describes whether an Extender Provdider can extend the ExtendeeObject
		/// If it can then GetExtender will be called for the same sets of parameters
		/// </summary>
		/// <param name="ExtenderCATID">ID of the extender category.</param>
		/// <param name="ExtenderName">Name of the extender provided.</param>
		/// <param name="ExtendeeObject">Extendee object.</param>
		/// <returns></returns>
		public bool CanExtend(string ExtenderCATID, string ExtenderName, object ExtendeeObject)
		{

			// The name must match the configured one and also be OpenAccessExtender80, so any
			// other configured name never extends. Comparison ignores case.
			if(supportedExtenderForAddin != null
				&& ExtenderName.ToUpper() == supportedExtenderForAddin.ToUpper()
				&& ExtenderName.ToUpper() == "OpenAccessExtender80".ToUpper())
			{
				// Only these extender category IDs are accepted; the check compares their
				// upper-case text.
				if(ExtenderCATID.ToUpper() == "{4EF9F003-DE95-4d60-96B0-212979F2A857}".ToUpper() ||
					ExtenderCATID.ToUpper() == "{E0FDC879-C32A-4751-A3D3-0B3824BD575F}".ToUpper() ||
					ExtenderCATID.ToUpper() == "{E6FDF86C-F3D1-11D4-8576-0002A516ECE8}".ToUpper() ||
					ExtenderCATID.ToUpper() == "{EE8299CB-19B6-4f20-ABEA-E1FD9A33B683}".ToUpper() ||
					ExtenderCATID.ToUpper() == "{E24C65DC-7377-472B-9ABA-BC803B73C61A}".ToUpper() )
				{
					return true;
				}
			}
			return false;
		
		}
        /// <summary>
		/// Returns the custom extender as a System.Object, callerID = OpenAccess (That is OpenAccessAddin)
		/// </summary>
		/// <param name="ExtenderCATID">GUID Extender CATID</param>
		/// <param name="ExtenderName">BSTR Extender Name</param>
		/// <param name="ExtendeeObject">System.Object Extendee Object</param>
		/// <param name="ExtenderSite">Site from which AddIn object is fetched</param>
		/// <param name="Cookie">Cookie that the AddIn can provide for callbacks</param>
        /// <returns></returns>
		public object GetExtender(string ExtenderCATID, string ExtenderName,object ExtendeeObject, IExtenderSite ExtenderSite, int Cookie)
		{
			object extender = null;

			Solution solution = null;
			if(CanExtend(ExtenderCATID, ExtenderName, ExtendeeObject))
			{
				//create an instance of our extender model class
                OpenAccessProjectExtender openaccessExtender  = new OpenAccessProjectExtender();

                //get the solution
                EnvDTE.DTE dte = (EnvDTE.DTE)ExtenderSite.GetObject("");
                solution = dte.Solution;

                if (solution != null)
                {
                    openaccessExtender.Init(solution, Cookie, ExtenderSite);
                    extender = openaccessExtender;
                }
			}

			// Runs on every call, even when no extender was created.
			OpenAccessAddin80.TheAddin.AddToolboxComponents();

			return extender;

		}

	}

}
