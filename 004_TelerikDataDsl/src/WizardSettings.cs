#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// WizardSettings
	/// </summary>
	public class WizardSettings
	{
		#region constructor, finalizer
		/// <summary>
		///	Constructor
		/// </summary>
		public WizardSettings()
		{
			// Procedures and functions are shown by default. Every other flag starts false and the
			// title starts null, so callers must set any wizard option they want turned on.
			this.ShowProceduresAndFunctions = true;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// WizardTitle
		/// </summary>
		public string WizardTitle { get; set; }

		/// <summary>
		/// ShowOverwriteFilesOption
		/// </summary>
		public bool ShowOverwriteFilesOption { get; set; }

		/// <summary>
		/// ShowDiagramPerSchemaOption
		/// </summary>
		public bool ShowDiagramPerSchemaOption { get; set; }

		/// <summary>
		/// ShowFluentMappingType
		/// </summary>
		public bool ShowFluentMappingType { get; set; } 

		/// <summary>
		/// ShowProceduresAndFunctions
		/// </summary>
		public bool ShowProceduresAndFunctions { get; set; }

		/// <summary>
		/// IsOneTimeFluentModel
		/// </summary>
		public bool IsOneTimeFluentModel { get; set; }
		#endregion
	}
}
#pragma warning restore 1591
