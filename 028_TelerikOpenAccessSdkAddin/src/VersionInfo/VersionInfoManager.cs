using System;

using System.Globalization;
using System.Reflection;

using Telerik.OpenAccess.Sdk.Design.UIBinding;


namespace Telerik.OpenAccess.Sdk.Addin.VersionInfo
{
	/// <summary>
	/// VersionInfoManager class is a singleton wrapper to gather and provide 
	/// the information about the versions of all OpenAccess profiles, run-times and assemblies.
	/// </summary>
	class VersionInfoManager
	{
		/// <summary>
		/// Shared by ShowDialog and Update as a scratch list; it is set to null again once it has
		/// been bound to the grid.
		/// </summary>
		private static GridBindingList allInfos;

		public VersionInfoManager()
		{
		}

		/// <summary>
		/// Static method implements usual way to show a dialog, refreshing information about the
		/// OpenAccess' version.
		/// </summary>
		public static void ShowDialog()
		{
			VersionInfo dlg = new VersionInfo();
			allInfos = new GridBindingList();

			Assembly addinAssembly = Assembly.GetExecutingAssembly();

			// The add-in always comes first in the grid, ahead of the assemblies that share its
			// key.
			allInfos.Add(GetAddinVersionInfo(addinAssembly));
			AddSDKAndRuntimeAssemblies(addinAssembly);
			dlg.VersionInfoGrid.DataSource = allInfos;

			dlg.ShowDialog();

			// The grid keeps its own reference to the list, so clearing the field has no effect on
			// the dialog, which is closed by this point.
			allInfos = null;
		}

		private static void AddSDKAndRuntimeAssemblies(Assembly addinAssembly)
		{
		    Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly ass in assemblies)
            {
                byte[] key1 = ass.GetName().GetPublicKey();
                byte[] key2 = addinAssembly.GetName().GetPublicKey();
			    // The add-in is skipped because it has already been added. An unsigned assembly
			    // has an empty key, so it matches only when the add-in is also unsigned.
			    if (ass != addinAssembly && EqualKeys(key1, key2))
			    {
			        allInfos.Add(GetAddinVersionInfo(ass));
			    }
			}
		}

        private static bool EqualKeys(byte[] curKey, byte[] addinKey)
        {
            if (curKey.Length == addinKey.Length)
            {
                // The index is an int, so keys of any length are compared in full.
                for (int i = 0; i < curKey.Length; i++)
                {
                    if (curKey[i] != addinKey[i])
                        return false;
                }
                return true;
            }
            return false;
        }

		/// <summary>
		/// The Addin.dll assembly (and resources) is locate at the same folder
		/// as ORMapViewer assembly.
		/// </summary>
		/// <returns>String with the Addin.dll assembly's full path.</returns>
		public static string GetAddinPath()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();

			string path = "";

			string fullpath = assembly.Location;
			AssemblyName an = assembly.GetName();
			string assname = an.Name;
			// The search is case-insensitive and takes the last place the name appears in the
			// full path, so the file name itself is matched rather than a folder named like the assembly.
			int j = fullpath.ToUpper(CultureInfo.InvariantCulture).LastIndexOf(assname.
				ToUpper(CultureInfo.InvariantCulture),StringComparison.InvariantCulture);
			if ( j > 0 )
			{
				// Uses j-1 to drop the separator in front of the name. If no match is found, or
				// the name is at the very start, an empty string is returned.
				path = fullpath.Substring(0,j-1);
			}
			return path;
		}

		/// <summary>
		/// Method returns the version information of the given assembly.
		/// </summary>
		/// <param name="assembly"></param>
		private static OneVersionInfo GetAddinVersionInfo(Assembly assembly)
		{
			AssemblyName an = assembly.GetName();
			// CodeBase is a URI, so the result uses forward slashes and any escaping stays as it
			// is.
			string path = TrimLocation(an.CodeBase);
			string asdate = AssemblyDate(path);
			return new OneVersionInfo(an.Name, an.Version.ToString(), asdate, path);
		}

		private static string AssemblyDate(string assemblyFullPath)
		{
			DateTime asdate = DateTime.Today;
			try
			{
				asdate = System.IO.File.GetLastWriteTime(assemblyFullPath);
			}
			catch(Exception)
			{
				// If the date cannot be read, the grid cell is left blank instead of stopping the
				// dialog.
				return "";
			}
			return asdate.ToString();
		}

		/// <summary>
		/// The CodeBase property of the assembly returns something like
		/// "file:///C:/Files/Program Files/Telerik/OpenAccess 2007.2/Addins/VisualStudio08/Addin/2007.2.315.0/Addin.dll"
		/// and we have to cut off the "file:///" prefix
		/// </summary>
		/// <param name="fullLocationString"></param>
		/// <returns></returns>
		private static string TrimLocation( string fullLocationString )
		{
			const string prefix = "file:///"; 
			if ( fullLocationString.StartsWith(prefix) )
				return fullLocationString.Substring(8,fullLocationString.Length-8);
			else
				return fullLocationString;
		}

		/// <summary>
		/// Reads again OpenAccess versions and refreshes the grid.
		/// </summary>
		public static void Update(VersionInfo dlg, bool all)
		{
			allInfos = new GridBindingList();
			// When all is true, every assembly in the AppDomain is listed, whatever key it is
			// signed with.
			if (all)
			{
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				foreach (Assembly ass in assemblies)
				{
					allInfos.Add(GetAddinVersionInfo(ass));
				}
			}
			else
			{
				Assembly addinAssembly = Assembly.GetExecutingAssembly();
				allInfos.Add(GetAddinVersionInfo(addinAssembly));
				AddSDKAndRuntimeAssemblies(addinAssembly);
			}
			dlg.VersionInfoGrid.DataSource = allInfos;
			allInfos = null;
		}
	}
}
