using System;
using System.Collections;
using Telerik.OpenAccess.Sdk.Design.UIBinding;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.Expert
{
	/// <summary>
	/// The settings the expert form shows in its property table, in display order: flags as
	/// booleans, everything else as text.
	/// </summary>
	public static class ExpertPropertiesManager
	{
		private static readonly string[] names = { "backend", "servername", "databasename", "integratedSecurity", "user", "password", "connectionParams", "ConnectionId", "Enhancer", "UpdateDatabase", "useConnectionString", "connectionString" };
		private static readonly string[] flags = { "integratedSecurity", "Enhancer", "UpdateDatabase", "useConnectionString" };

		public static ICollection GetProperties()
		{
			return names;
		}

		public static PropertySpec GetPropertySpec(string name)
		{
			return new PropertySpec(name, name, Array.IndexOf(flags, name) >= 0 ? typeof(bool) : typeof(string));
		}
	}
}
