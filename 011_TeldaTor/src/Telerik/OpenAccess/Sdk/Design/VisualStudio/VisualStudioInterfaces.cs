using System;

namespace Telerik.OpenAccess.Sdk.Design.VisualStudio
{
	/// <summary>
	/// A project as the settings checks see it.
	/// </summary>
	public interface IProject
	{
		String Name { get; }
		bool IsEnabled();
		bool IsWebSite();
	}

	/// <summary>
	/// Settings that a property grid edits (Project, Solution).
	/// </summary>
	public interface IPropertyGridBinding
	{
	}

	/// <summary>
	/// Settings stored in a file that can change on disk (Project, Solution).
	/// </summary>
	public interface ISaveReload
	{
	}
}
