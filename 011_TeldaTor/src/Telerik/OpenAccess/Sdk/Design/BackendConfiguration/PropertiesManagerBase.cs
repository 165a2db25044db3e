using System.Collections;
using Telerik.OpenAccess.Sdk.Design.Core;

namespace Telerik.OpenAccess.Sdk.Design.BackendConfiguration
{
	/// <summary>
	/// The backend configuration properties (name to PropertySpec), shared by every properties
	/// manager, and the drivers each backend can be used with.
	/// </summary>
	public abstract class PropertiesManagerBase
	{
		public const string CLRMappingProperty = "clrTypeMapping";
		public const string ADOMappingProperty = "adoTypeMapping";

		protected static readonly Hashtable backendProps = new Hashtable();

		/// <summary>
		/// Backend name (as listed in AddinDefs.BackendStrings) to its drivers; the first is the
		/// one chosen when the backend changes.
		/// </summary>
		protected static readonly Hashtable backendDriverMap = new Hashtable();

		static PropertiesManagerBase()
		{
			foreach (string backend in AddinDefs.BackendStrings)
			{
				ArrayList drivers = new ArrayList();
				drivers.Add("genericADO2");
				if (backend == AddinDefs.BackendVOA_MSSQLStr)
					drivers.Add("ntds");
				if (backend == AddinDefs.BackendVOA_OracleStr)
					drivers.Add("odp");
				backendDriverMap[backend] = drivers;
			}
		}

		public static UIBinding.PropertySpec GetProperty(string key)
		{
			return (UIBinding.PropertySpec)backendProps[key];
		}

		/// <summary>
		/// The drivers of a backend, or null for an unknown one.
		/// </summary>
		public static ArrayList GetDrivers(object backend)
		{
			return backend == null ? null : (ArrayList)backendDriverMap[backend];
		}

		/// <summary>
		/// The key under which a property is stored in the configuration; the keys are stored as
		/// they are written.
		/// </summary>
		protected static string convert(string key)
		{
			return key;
		}

	}
}
