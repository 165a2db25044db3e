/*
 * Holds the options that drive class generation. SettingsHelper fills it from the project file and
 * writes it back there. Most flags are public fields, each starting at a matching DEFAULT_
 * constant; partial is private and is reached through getPartial/setPartial. CopyTo overwrites
 * every field of this instance from another instance.
 */
namespace TeldaTor.DataObjects.tools.workbench.classgeneration
{
	/// <summary> settings for the classgeneration.</summary>
	public class Settings
	{
		/// <summary>
		/// Both schema lists start as empty arrays, so the getters return a non-null array unless a
		/// setter or CopyTo stores null.
		/// </summary>
		public string[] allSchemata = new string[0]; //all Schemata available  in the database
		public string[] usedSchemata = new string[0]; //Schemata used in the persistent classes
		
		public bool mapViews=DEFAULT_MAPVIEWS;
		public bool mapTables=DEFAULT_MAPTABLES;
		public bool generateFKIDField = DEFAULT_GENERATE_FKID_FIELD;
        public bool generateVersionField = DEFAULT_GENERATE_VERSION_FIELD;

		/// <summary>
		/// This is the only private flag, so code outside this class must use getPartial and
		/// setPartial.
		/// </summary>
		private bool partial=DEFAULT_PARTIAL;
		public bool explicitIDClass=DEFAULT_EXPLICIT_ID_CLASS;
		/// <summary>
		/// The three stored-procedure flags share the one private default DEFAULT_CREATE_SP, which
		/// is false.
		/// </summary>
		public bool createInsertSP=DEFAULT_CREATE_SP;
		public bool createDeleteSP=DEFAULT_CREATE_SP;
		public bool createUpdateSP=DEFAULT_CREATE_SP;

        public const bool DEFAULT_PARTIAL=false;
        public const bool DEFAULT_EXPLICIT_ID_CLASS=false;
        const bool DEFAULT_CREATE_SP=false; 
        public const bool DEFAULT_GENERATE_FKID_FIELD = true;
        public const bool DEFAULT_GENERATE_VERSION_FIELD = true;
        /// <summary>
        /// mapTables defaults to true and mapViews to false. SettingsHelper.parseGeneralSettings
        /// keeps the same asymmetry when an attribute is missing.
        /// </summary>
        public const bool DEFAULT_MAPVIEWS=false;
        public const bool DEFAULT_MAPTABLES=true;

		/// <summary>
		/// Despite the name, this copies from other into this instance. The schema arrays are
		/// shared by reference, not duplicated.
		/// </summary>
		public virtual void  CopyTo(Settings other)
		{
			this.partial=other.partial;
			this.explicitIDClass=other.explicitIDClass;
            this.generateFKIDField = other.generateFKIDField;
            this.generateVersionField = other.generateVersionField;
            this.createInsertSP=other.createInsertSP;
			this.createUpdateSP=other.createUpdateSP;
			this.createDeleteSP=other.createDeleteSP;
			this.allSchemata=other.allSchemata;
			this.usedSchemata=other.usedSchemata;
			this.mapViews= other.mapViews;
			this.mapTables= other.mapTables;
		}
		
		public virtual string[] getAllSchemata()
		{
			return allSchemata;
		}
		public virtual string[] getUsedSchemata()
		{
			return usedSchemata;
		}
		public virtual void setAllSchemata(string[] schemata)
		{
			this.allSchemata=schemata;
		}
		public virtual void setUsedSchemata(string[] schemata)
		{
			this.usedSchemata=schemata;
		}
		public virtual bool getPartial()
		{
			return this.partial;
		}
		
		public virtual void setPartial(bool value)
		{
			this.partial=value;
        }
	}
}
