/*
 * Every property returns a fixed string. Most return their own name through Lookup, so
 * ArgumentNull reads ArgumentNull, and six return format strings whose placeholders callers fill
 * with string.Format. The getters share nothing but Lookup and keep no state, so a value depends
 * only on which property is read, never on culture or on earlier calls.
 */
using System.Runtime.CompilerServices;

namespace Telerik.OpenAccess.Common.UI.ExceptionHandling
{
    /// <summary>
    /// The exception texts of the tools. Their resources are not part of this build, so each
    /// lookup gives back the resource name, as a lookup of a missing entry does; the texts that
    /// the code fills in with arguments are written here.
    /// </summary>
    internal static class ExceptionMessages
    {
        /// <summary>
        /// When it is called with no argument, the compiler passes the name of the calling member,
        /// which inside a property getter is the property's name; that name arrives as a string
        /// literal, so each read returns the same interned string.
        /// </summary>
        private static string Lookup([CallerMemberName] string name = null)
        {
            return name;
        }

        /// <summary>
        /// Has one placeholder, the project name, set in quotes; formatting it with no argument
        /// makes string.Format throw FormatException.
        /// </summary>
        internal static string AddCodeBehindProjectAlreadyExists { get { return "The project '{0}' already exists in the solution."; } }
        /// <summary>
        /// Renaming a property that calls Lookup changes the text it returns, since the text is the
        /// name.
        /// </summary>
        internal static string ArgumentNull { get { return Lookup(); } }
        internal static string ArgumentNullOrEmptyString { get { return Lookup(); } }
        /// <summary>
        /// Lookup must be called directly in the getter: called through another helper, it would
        /// return that helper's name instead.
        /// </summary>
        internal static string CheckSettingsCodeBehindProjectIsNull { get { return Lookup(); } }
        internal static string CheckSettingsContextInfoIsNull { get { return Lookup(); } }
        internal static string CheckSettingsContextIsNull { get { return Lookup(); } }
        internal static string CheckSettingsContextMetadataIsNull { get { return Lookup(); } }
        /// <summary>
        /// Texts from Lookup hold no placeholders, so string.Format drops any arguments passed with
        /// them and shows the name as it is.
        /// </summary>
        internal static string CheckSettingsDALIsNull { get { return Lookup(); } }
        internal static string CheckSettingsEntitiesAreNull { get { return Lookup(); } }
        internal static string CheckSettingsServiceNameNullOrEmpty { get { return Lookup(); } }
        internal static string CheckSettingsSolutionIsNull { get { return Lookup(); } }
        internal static string CheckSettingsWebOutputProjectIsNull { get { return Lookup(); } }
        /// <summary>
        /// The MissingInState entries here and SolutionMissingInState and
        /// WebOutputProjectMissingInState also return their own names.
        /// </summary>
        internal static string CodeBehindProjectFolderMissingInState { get { return Lookup(); } }
        internal static string CodeBehindProjectMissingInState { get { return Lookup(); } }
        internal static string ContextMissingInState { get { return Lookup(); } }
        /// <summary>
        /// Takes one argument, placed after the colon; for argument E the text is No description is
        /// known for this error: E.
        /// </summary>
        internal static string NoExceptionDescriptionFound { get { return "No description is known for this error: {0}"; } }
        /// <summary>
        /// Each ODBC entry is the prefix ODBCErrorCode_ plus a code, and all of them except
        /// ODBCErrorCode_23000 return that full name, prefix included.
        /// </summary>
        internal static string ODBCErrorCode_01S00 { get { return Lookup(); } }
        internal static string ODBCErrorCode_01S01 { get { return Lookup(); } }
        internal static string ODBCErrorCode_01S02 { get { return Lookup(); } }
        internal static string ODBCErrorCode_01S06 { get { return Lookup(); } }
        internal static string ODBCErrorCode_01S07 { get { return Lookup(); } }
        internal static string ODBCErrorCode_01S08 { get { return Lookup(); } }
        internal static string ODBCErrorCode_01S09 { get { return Lookup(); } }
        internal static string ODBCErrorCode_07S01 { get { return Lookup(); } }
        internal static string ODBCErrorCode_08S01 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1002 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1003 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1004 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1006 { get { return Lookup(); } }
        internal static string ODBCErrorCode_1007 { get { return Lookup(); } }
        internal static string ODBCErrorCode_21S01 { get { return Lookup(); } }
        internal static string ODBCErrorCode_21S02 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22002 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22003 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22007 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22008 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22012 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22015 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22018 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22019 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22025 { get { return Lookup(); } }
        internal static string ODBCErrorCode_22026 { get { return Lookup(); } }
        /// <summary>
        /// The only ODBC code entry with written text has two placeholders, the SQL state and the
        /// native error; string.Format(text, "S", 5) gives Integrity constraint violation (SQL
        /// state S, native error 5).
        /// </summary>
        internal static string ODBCErrorCode_23000 { get { return "Integrity constraint violation (SQL state {0}, native error {1})."; } }
        internal static string ODBCErrorCode_24000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_25000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_25S01 { get { return Lookup(); } }
        internal static string ODBCErrorCode_25S02 { get { return Lookup(); } }
        internal static string ODBCErrorCode_25S03 { get { return Lookup(); } }
        internal static string ODBCErrorCode_28000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_34000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_3C000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_3D000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_3F000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_40001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_40002 { get { return Lookup(); } }
        internal static string ODBCErrorCode_40003 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42S01 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42S02 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42S11 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42S12 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42S21 { get { return Lookup(); } }
        internal static string ODBCErrorCode_42S22 { get { return Lookup(); } }
        internal static string ODBCErrorCode_44000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_7001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_7002 { get { return Lookup(); } }
        internal static string ODBCErrorCode_7005 { get { return Lookup(); } }
        internal static string ODBCErrorCode_7006 { get { return Lookup(); } }
        internal static string ODBCErrorCode_7009 { get { return Lookup(); } }
        internal static string ODBCErrorCode_8001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_8002 { get { return Lookup(); } }
        internal static string ODBCErrorCode_8003 { get { return Lookup(); } }
        internal static string ODBCErrorCode_8004 { get { return Lookup(); } }
        internal static string ODBCErrorCode_8007 { get { return Lookup(); } }
        /// <summary>
        /// Codes with letters, such as HY000, are spelled in the name as they are, so the returned
        /// text carries them unchanged.
        /// </summary>
        internal static string ODBCErrorCode_HY000 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY003 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY004 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY007 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY008 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY009 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY010 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY011 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY012 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY013 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY014 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY015 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY016 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY017 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY018 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY019 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY020 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY021 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY024 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY090 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY091 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY092 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY095 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY096 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY097 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY098 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY099 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY100 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY101 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY103 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY104 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY105 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY106 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY107 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY109 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY110 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HY111 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HYC00 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HYT00 { get { return Lookup(); } }
        internal static string ODBCErrorCode_HYT01 { get { return Lookup(); } }
        /// <summary>
        /// Each entry is a property, so reading one that is not declared fails at compile time
        /// rather than returning a name.
        /// </summary>
        internal static string ODBCErrorCode_IM001 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM002 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM003 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM004 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM005 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM006 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM007 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM008 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM009 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM010 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM011 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM012 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM013 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM014 { get { return Lookup(); } }
        internal static string ODBCErrorCode_IM015 { get { return Lookup(); } }
        /// <summary>
        /// Has three placeholders: code, native error and message; string.Format(text, "S", 7,
        /// "failed") gives ODBC error S (native error 7): failed.
        /// </summary>
        internal static string ODBCNativeErrorMessageFormat { get { return "ODBC error {0} (native error {1}): {2}"; } }
        internal static string SelectDomainModelSaveSelectedCodeBehindProjectIsNull { get { return Lookup(); } }
        internal static string SolutionMissingInState { get { return Lookup(); } }
        /// <summary>
        /// Names such as this one follow a full type name with its dots written as underscores, and
        /// they return that underscored spelling, not the type name.
        /// </summary>
        internal static string System_Data_Odbc_OdbcException { get { return Lookup(); } }
        internal static string System_OutOfMemoryException { get { return Lookup(); } }
        /// <summary>
        /// Has one placeholder, filled after for; literal braces added to any of these texts would
        /// have to be doubled for string.Format.
        /// </summary>
        internal static string TemplateGenerationNotSupported { get { return "Generating from templates is not supported for {0}."; } }
        /// <summary>
        /// Has one placeholder in quotes; for argument T the text is The template 'T' does not
        /// exist.
        /// </summary>
        internal static string TemplatePathDoesNotExists { get { return "The template '{0}' does not exist."; } }
        internal static string WebOutputProjectMissingInState { get { return Lookup(); } }
    }
}
