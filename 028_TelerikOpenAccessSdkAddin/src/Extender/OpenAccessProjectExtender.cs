/*
 * Exposes a project's OpenAccess build settings as COM-visible properties in the Visual Studio
 * property grid. Each setting is stored as a project global variable named "OpenAccess_" plus the
 * property name, marked to persist with the project. Init must run first: it saves the extender
 * site and cookie, and binds to a project only when exactly one project is active. Until a project
 * is bound, getters return their defaults and setters do nothing. Strings go through
 * GetString/SetString and Booleans through GetBool/SetBool. UseMSBuild mixes the two, reading as a
 * string and writing as a Boolean.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using EnvDTE;
using EnvDTE80;
using extensibility = EnvDTE;

namespace Telerik.OpenAccess.Sdk.Addin.Extender
{
	/// <summary>
	/// ClassInterfaceType.None generates no class interface, so COM callers reach members only
	/// through IOpenAccessProjectExtender; the fixed Guid keeps the COM identity stable.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), Guid("0A8011C8-DF6B-41a3-A9EA-847173FCB164")]
	public class OpenAccessProjectExtender : IOpenAccessProjectExtender
	{
		/// <summary>
		/// Make a cookie for use in the extender site, so that we can later unadvise.
		/// </summary>
		private int Cookie;
		/// <summary>
		/// Save off the extender site in case we need to do anything when we've been deleted.
		/// </summary>
		private IExtenderSite Site;
		/// <summary>
		/// Save off the solution object in case we need it.
		/// </summary>
		private Solution Sol;
		/// <summary>
		/// Save off our project.
		/// </summary>
		private Project theProject;
		/// <summary>
		/// Save the name of the project to be returned as the extender's name.
		/// </summary>
		private string projectName;

		/// <summary>
		/// True until Init has bound a project; every accessor checks it first.
		/// </summary>
		private bool Ignored()
		{
		    return theProject == null;
		}

		/// <summary>
		/// Returns the default when no project is bound, the variable does not exist, or its value
		/// is null; otherwise it returns the stored value's ToString. For example, ConnectionId
		/// with no stored variable yields "".
		/// </summary>
		private string GetString(string propertyName, string propertyDefault)
		{
			if (Ignored())
				return propertyDefault;

			// All four accessors build the same prefixed key, so a value written by one is found
			// by the others under the same name.
			string prop = "OpenAccess_" + propertyName;
			string val = null;
			if (theProject != null)
			{
				Globals globals = theProject.Globals;
				if (globals != null && globals.get_VariableExists(prop))
					val = globals[prop].ToString();
				if (val == null)
					val = propertyDefault;
			}
			return val;
		}

		/// <summary>
		/// With allowUpdate false, an existing non-empty value is kept; every caller in this class
		/// passes true, so a write always replaces the value.
		/// </summary>
		private void SetString(string propertyName, object value, bool allowUpdate)
		{
			if (Ignored())
				return;

			string prop = "OpenAccess_" + propertyName;
			bool doSet = true;
			Globals globals = theProject.Globals;
			if (!allowUpdate && globals[prop].ToString().Length > 0)
				doSet = false;
			if (theProject != null)
			{
				if (doSet)
				{
					globals[prop] = value;
					// Marking the variable as persistent makes Visual Studio save it with the
					// project instead of keeping it only for the session.
					globals.set_VariablePersists(prop, true);
				}
			}
		}

		/// <summary>
		/// Returns false when unbound or when the variable is missing. Otherwise bool.Parse accepts
		/// "True"/"False" in any letter case and throws on any other text.
		/// </summary>
		private bool GetBool(string propertyName)
		{
			if (Ignored())
				return false;

			string prop = "OpenAccess_" + propertyName;
			bool val = false;
			if (theProject != null)
			{
				Globals globals = theProject.Globals;
				if (globals.get_VariableExists(prop))
				{
					string vals = globals[prop].ToString();
					val = bool.Parse(vals);
				}
			}
			return val;
		}

		/// <summary>
		/// Stores bool.TrueString/FalseString ("True"/"False") so that GetBool and the UseMSBuild
		/// getter can read the value back. The value must be a boxed bool, or the cast throws.
		/// </summary>
		private void SetBool(string propertyName, object value)
		{
			if (Ignored())
				return;

			string prop = "OpenAccess_" + propertyName;
			if (theProject != null)
			{
				Globals globals = theProject.Globals;
				if ((bool)value)
					globals[prop] = bool.TrueString;
				else
					globals[prop] = bool.FalseString;
				globals.set_VariablePersists(prop, true);
			}
		}

		[Category("OpenAccess"),
		Description("Use MSBuild Integration.\n" +
			"If set to true, MSBuild targets instead of the VS integration are used.\n" +
			"Please see help topic 'Telerik.OpenAccess MSBuild integration' for more information."),
		DefaultValue(false), ComVisible(true)]
		public bool UseMSBuild
		{
			get
			{
				// The comparison is exact: "true" or "True" gives true, while "TRUE" gives false,
				// unlike GetBool, which ignores case.
				string ret = GetString("UseMSBuild", "false");
				return ret != null && (ret.Equals("true") || ret.Equals("True"));
			}
			set
			{
				SetBool("UseMSBuild", value);
			}
		}

		[Category("OpenAccess"),
		Description("Create/update schema/database during build.\n"),
		DefaultValue(false), ComVisible(true)]
		public bool UpdateDatabase
		{
			get
			{
				return GetBool("UpdateDatabase");
			}
			set
			{
				SetBool("UpdateDatabase", value);
			}
		}

		[Category("OpenAccess"),
		Description("Enhance project assembly during build.\n"),
		DefaultValue(false), ComVisible(true)]
		public bool Enhancing
		{
			get
			{
				return GetBool("Enhancing");
			}
			set
			{
				SetBool("Enhancing", value);
			}
		}

		[Category("OpenAccess"),
		Description("Name of the database connection."),
		DefaultValue(""), ComVisible(true)]
		public string ConnectionId
		{
			get
			{
				return GetString("ConnectionId", "");
			}
			set
			{
				SetString("ConnectionId", value, true);
			}
		}

		[Category("OpenAccess"),
		Description("Verbosity of the enhancement process. Recognized values are:\n" +
			"0=Prints minimal output. Suppressing most messages.\n" +
			"1=Prints default output. (default)\n" +
			"2=Prints additional output about the enhancement process.\n" +
			"3=Prints additional output about project handling.\n" +
			"4=Prints additional output about temporary file handling.\n"),
		DefaultValue("1"), ComVisible(true)]
		public int EnhancementOutputLevel
		{
			get
			{
				int level = 1;
				string defLevel = level.ToString();
				// The default "1" is used when nothing is stored; int.Parse throws on non-numeric
				// text. The setter stores value.ToString(), so 3 is saved as "3".
				return int.Parse(GetString("EnhancementOutputLevel", defLevel));
			}
			set
			{
				SetString("EnhancementOutputLevel", value.ToString(), true);
			}
		}

		[Category("OpenAccess"),
		Description("Configuration file name where mapping information is stored.\n"),
		DefaultValue(""), ComVisible(true)]
		public string ConfigFile
		{
			get
			{
				return GetString("ConfigFile", "");
			}
			set
			{
				SetString("ConfigFile", value, true);
			}
		}

		/// <summary>
		/// Initialize the extender object, saving off whatever we might need
		/// </summary>
		public void Init(EnvDTE.Solution sln, int ExtenderCookie, EnvDTE.IExtenderSite ExtenderSite)
		{
			this.Site = ExtenderSite;
			this.Cookie = ExtenderCookie;
			this.Sol = sln;

			// The object the extender site returns is cast to the DTE automation root so the
			// active projects can be read.
			DTE dte = (DTE)Site.GetObject("");
			Array projects = (Array)dte.ActiveSolutionProjects;
			// Binding happens only when exactly one project is selected; with none or several,
			// theProject stays null and every property falls back to its default.
			if (projects.Length == 1)
			{
				theProject = (Project)projects.GetValue(0);
				projectName = theProject.Name;
			}
		}

		/// <summary>
		/// A destructor, just to let us know we're going away
		/// </summary>
		~OpenAccessProjectExtender()
		{
			// Passing the saved cookie to NotifyDelete lets the site drop this extender; any
			// exception is swallowed so none escapes the finalizer.
			try
			{
				if (Site != null)
					Site.NotifyDelete(Cookie);
			}
			catch (Exception)
			{
			}
		}
	}
}
