using System;

namespace Telerik.OpenAccess.Sdk.Addin
{
	/// <summary>
	/// The add-in's per-solution choices, kept as persisted solution globals: which menu set is
	/// shown and whether fetch groups, version fields and indexes are written as attributes.
	/// A host without solution globals leaves the defaults.
	/// </summary>
	internal class SolutionOptions
	{
		private const string Prefix = "OpenAccess.Options.";

		private readonly VASolution solution;

		public bool saveShowOldMenu;
		public bool saveFetchGroupUsingAttrib;
		public bool saveVersionFieldUsingAttrib;
		public bool saveIndexUsingAttrib;

		public SolutionOptions(VASolution solution)
		{
			this.solution = solution;
		}

		public void Load()
		{
			saveShowOldMenu = Read("ShowOldMenu", saveShowOldMenu);
			saveFetchGroupUsingAttrib = Read("FetchGroupUsingAttrib", saveFetchGroupUsingAttrib);
			saveVersionFieldUsingAttrib = Read("VersionFieldUsingAttrib", saveVersionFieldUsingAttrib);
			saveIndexUsingAttrib = Read("IndexUsingAttrib", saveIndexUsingAttrib);
		}

		public void Save()
		{
			Write("ShowOldMenu", saveShowOldMenu);
			Write("FetchGroupUsingAttrib", saveFetchGroupUsingAttrib);
			Write("VersionFieldUsingAttrib", saveVersionFieldUsingAttrib);
			Write("IndexUsingAttrib", saveIndexUsingAttrib);
		}

		private bool Read(string name, bool defaultValue)
		{
			try
			{
				EnvDTE.Globals globals = solution.DteSolution.Globals;
				if (globals.get_VariableExists(Prefix + name))
				{
					return Boolean.Parse(globals[Prefix + name].ToString());
				}
			}
			catch (Exception)
			{
			}
			return defaultValue;
		}

		private void Write(string name, bool value)
		{
			try
			{
				EnvDTE.Globals globals = solution.DteSolution.Globals;
				globals[Prefix + name] = value.ToString();
				globals.set_VariablePersists(Prefix + name, true);
			}
			catch (Exception)
			{
			}
		}
	}
}
