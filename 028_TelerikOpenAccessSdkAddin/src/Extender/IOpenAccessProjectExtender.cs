using System.Runtime.InteropServices;


namespace Telerik.OpenAccess.Sdk.Addin.Extender
{
	/// <summary>
	/// Project automation extensions
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IOpenAccessProjectExtender
	{
		/// <summary>
		/// When enabled, enhancement happens as post build action in commandline mode
		/// </summary>
		bool Enhancing { get; set; }

		/// <summary>
		/// The path to the configuration file used for enhancement
		/// </summary>
		string ConfigFile { get; set; }

		/// <summary>
		/// Specifies the settings/connection which should be used for enhancment. It is the connection file name.
		/// </summary>
		string ConnectionId { get; set; }

		/// <summary>
		/// The members below have no documentation and take their meaning from how the project
		/// extension uses them.
		/// </summary>
		bool UpdateDatabase { get; set; }

		int EnhancementOutputLevel { get; set; }

		bool UseMSBuild { get; set; }

	}
}
