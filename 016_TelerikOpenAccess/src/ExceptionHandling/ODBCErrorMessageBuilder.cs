/*
 * Turns an ODBC exception into a chain of readable error messages, one for each driver error it
 * carries. The static constructor fills a shared description register with format strings keyed by
 * SQLSTATE, plus one entry keyed by a driver source name and native error number. GetErrorMessage
 * later reads that register. For each OdbcError it first looks for the source-and-native-code
 * entry, then falls back to the SQLSTATE entry. If neither exists, it builds a generic text from
 * the raw state, number and message. The results are linked as nested inner messages under a root
 * message that names the exception type.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace Telerik.OpenAccess.ExceptionHandling
{
	/// <summary>
	/// Implements IErrorMessageBuilder for OdbcException. The class holds no instance fields, so
	/// one instance can serve any number of calls. All lookup data lives in the static register
	/// filled below, which every instance shares.
	/// </summary>
	public class ODBCErrorMessageBuilder : IErrorMessageBuilder
	{
		/// <summary>
		/// C# runs this static constructor once, before the first instance is created or any static
		/// member is used. The entries added here therefore exist only after this type has been
		/// touched. Every registration creates a new definition whose FormatString is read from a
		/// resource property, so the text the user sees comes from those resources, not from this
		/// file.
		/// </summary>
		static ODBCErrorMessageBuilder()
		{
			#region Register exception descriptions for SQLState
			// Keys in the 01 class are ODBC warning states. Like every entry except 23000, only
			// FormatString is set here. ExceptionPropertyNames is left at the definition's
			// default, so BuildDescription gets no property list for these keys.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S00", new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S00
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S01
				});

			// The entries in this file may be reordered freely without changing what
			// GetErrorMessage produces. Each key is registered in a separate statement, and the
			// method looks keys up by value rather than by position.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S02",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S02
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S06",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S06
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S07",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S07
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S08",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S08
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("01S09",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_01S09
				});

			// This key is looked up only through GetDefinition(error.SQLState), after the
			// source-specific lookup for the same error has found nothing.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("07S01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_07S01
				});

			// 08S01 is the only five-character key here that starts with 08, the class of
			// connection exceptions. Other connection-related states reported by a driver fall
			// through to the generic fallback text unless they appear elsewhere in this table.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("08S01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_08S01
				});

			// Each registration builds a fresh definition object, so changing the properties of
			// one entry never changes another key's text or property list.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1002",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1002
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1003",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1003
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1004",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1004
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1006",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1006
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("1007",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_1007
				});

			// Keys in the 21 class are cardinality-violation states, for example a mismatch
			// between the number of values and the number of columns. As with the other SQLSTATE
			// entries, the key must equal the SQLState string the driver reports for
			// GetErrorMessage to choose it.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("21S01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_21S01
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("21S02",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_21S02
				});

			// Keys in the 22 class are data exceptions, such as values that do not fit or cannot
			// be converted. The run continues through 22026.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22002",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22002
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22003",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22003
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22007",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22007
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22008",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22008
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22012",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22012
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22015",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22015
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22018",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22018
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22019",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22019
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22025",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22025
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("22026",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_22026
				});

			// This is the only definition that also lists ExceptionPropertyNames. The two names
			// match the SQLState and NativeError properties of OdbcError. GetErrorMessage passes
			// that OdbcError to BuildDescription together with this definition, so this message
			// has those two values available alongside its format string.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("23000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_23000,
					ExceptionPropertyNames = new List<string>() {"SQLState", "NativeError"}
				});

			// 24000 is the invalid-cursor-state code. Like its neighbours, it carries only a
			// format string.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("24000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_24000
				});

			// Keys in the 25 class concern transaction state. 25000 and the 25S variants that
			// follow are separate keys, each with its own resource text.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("25000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_25000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("25S01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_25S01
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("25S02",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_25S02
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("25S03",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_25S03
				});

			// 28000 is the invalid-authorization code. Connection failures that a driver reports
			// under this state get this text, unless a source-specific entry for the same native
			// code is found first.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("28000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_28000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("34000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_34000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("3C000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_3C000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("3D000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_3D000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("3F000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_3F000
				});

			// Keys in the 40 class are transaction-rollback states. GetErrorMessage treats them
			// like any other SQLSTATE key and applies no special handling or retry.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("40001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_40001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("40002",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_40002
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("40003",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_40003
				});

			// 42000 is the general syntax-or-access class code. The 42S keys that follow are
			// distinct keys. GetErrorMessage makes a single SQLSTATE lookup with no class
			// fallback, so a reported 42S02 never falls back to the 42000 text.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42000
				});
			// The 42S entries refine the 42 class with ODBC-specific states. Each one needs its
			// own registration to get a specific text.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42S01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42S01
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42S02",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42S02
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42S11",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42S11
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42S12",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42S12
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42S21",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42S21
				});
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("42S22",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_42S22
				});
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("44000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_44000
				});

			// The keys from here through 8007 have four characters. They are registered exactly as
			// written and, like every key in this region, are reached only through
			// GetDefinition(error.SQLState).
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("7001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_7001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("7002",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_7002
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("7005",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_7005
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("7006",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_7006
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("7009",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_7009
				});

			// This group continues the four-character keys. Each one builds its own definition and
			// resource reference, just like the five-character entries.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("8001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_8001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("8002",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_8002
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("8003",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_8003
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("8004",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_8004
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("8007",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_8007
				});

			// Keys in the HY class are ODBC general errors, and HY000 is the class's catch-all
			// state. A state that no entry covers still gets the fallback text in GetErrorMessage
			// rather than being matched to HY000.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY000",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY000
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY003",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY003
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY004",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY004
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY007",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY007
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY008",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY008
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY009",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY009
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY010",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY010
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY011",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY011
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY012",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY012
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY013",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY013
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY014",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY014
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY015",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY015
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY016",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY016
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY017",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY017
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY018",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY018
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY019",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY019
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY020",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY020
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY021",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY021
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY024",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY024
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY090",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY090
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY091",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY091
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY092",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY092
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY095",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY095
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY096",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY096
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY097",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY097
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY098",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY098
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY099",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY099
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY100",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY100
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY101",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY101
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY103",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY103
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY104",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY104
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY105",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY105
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY106",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY106
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY107",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY107
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY109",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY109
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY110",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY110
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HY111",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HY111
				});

			// HYC00, HYT00 and HYT01 also belong to the HY class. They are registered after the
			// numbered HY keys, which makes no difference to lookup.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HYC00",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HYC00
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HYT00",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HYT00
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("HYT01",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_HYT01
				});
			// Keys in the IM class are raised by the ODBC Driver Manager rather than by a data
			// source. They are resolved the same way, through the SQLSTATE lookup.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM001",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM001
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM002",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM002
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM003",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM003
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM004",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM004
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM005",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM005
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM006",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM006
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM007",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM007
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM008",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM008
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM009",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM009
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM010",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM010
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM011",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM011
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM012",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM012
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM013",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM013
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM014",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM014
				});

			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("IM015",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCErrorCode_IM015
				});


			#endregion

			#region MSSQL specific errors
			// This entry uses the three-argument overload, keyed by driver source name plus native
			// error number. The number is given as a string because GetErrorMessage passes
			// NativeError.ToString() to the lookup. The source-specific lookup runs before the
			// SQLSTATE lookup. So when an OdbcError reports this Source and native number, this
			// MSSQL text replaces whatever its SQLSTATE entry would have given.
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition("SQLSRV32.DLL", "547",
				new BaseExceptionDescriptionDefinition()
				{
					FormatString = Telerik.OpenAccess.Common.UI.ExceptionHandling.MSSQLErrorDescriptions.SQL_547
				});
			#endregion
		}

		/// <summary>
		/// Returns a root message whose ExceptionDescription names the exception type, with one
		/// nested InnerErrorMessage for each OdbcError, in the order of the Errors collection.
		/// Example: two errors give root, then the message for Errors[0], then the message for
		/// Errors[1]. An empty collection gives the root alone. The method relies on ex being an
		/// OdbcException, because the loop reads Errors from the cast result.
		/// </summary>
		public ErrorMessage GetErrorMessage(Exception ex)
		{
			OdbcException odbcException = ex as OdbcException;
			ErrorMessage errorMessage = new ErrorMessage();
			// The root carries only the generic exception-type description. The specific texts
			// live in the inner chain beneath it.
			errorMessage.ExceptionDescription = Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.System_Data_Odbc_OdbcException;
			// currentError is the tail of the chain. It starts at the root, so the first error's
			// message becomes the root's inner message.
			ErrorMessage currentError = errorMessage;
			BaseExceptionDescriptionDefinition definition = null;
			for (int i = 0; i < odbcException.Errors.Count; i++)
			{
				OdbcError error = odbcException.Errors[i];
				// The source-specific entry is tried first, keyed by driver Source and the native
				// code as a decimal string. For example, an error whose Source is SQLSRV32.DLL and
				// whose NativeError is 547 would hit the last registration in the static
				// constructor. The variable is reassigned on every iteration, so a match from an
				// earlier error never carries over.
				definition = BaseExceptionDescriptionDefinitionRegister.GetDefinition(error.Source, error.NativeError.ToString());
				if (definition == null)
				{
					// The SQLSTATE key decides only when no source-specific entry exists. A single
					// lookup is made, with no fallback to a broader class code.
					definition = BaseExceptionDescriptionDefinitionRegister.GetDefinition(error.SQLState);
				}

				// A new message is created for each error, so each OdbcError keeps its own node
				// even when two errors resolve to the same definition.
				ErrorMessage message = new ErrorMessage();
				if (definition != null)
				{
					// BuildDescription receives the raw OdbcError along with the definition. A
					// definition that lists ExceptionPropertyNames, which here is only 23000,
					// therefore has that error's values available.
					message.ExceptionDescription = BaseExceptionDescriptionDefinitionUtility.BuildDescription(error, definition);
				}
				else
				{
					// This is the fallback when neither key is registered. The outer format
					// receives SQLState, then NativeError, then the NoExceptionDescriptionFound
					// text already formatted with the driver's own message, so the driver's text
					// still reaches the user. Both formats are resource strings, and string.Format
					// throws FormatException if either one uses a placeholder index beyond the
					// arguments supplied.
					message.ExceptionDescription = string.Format(Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.ODBCNativeErrorMessageFormat, error.SQLState, error.NativeError, string.Format(Telerik.OpenAccess.Common.UI.ExceptionHandling.ExceptionMessages.NoExceptionDescriptionFound, error.Message));
				}

				// Linking first and then advancing the tail appends the messages in collection
				// order. If these two lines were swapped, the new message would become its own
				// inner message.
				currentError.InnerErrorMessage = message;
				currentError = message;
			}

			// The root is returned, not the tail, so callers walk InnerErrorMessage from the top
			// to reach each error's text.
			return errorMessage;
		}
	}
}
