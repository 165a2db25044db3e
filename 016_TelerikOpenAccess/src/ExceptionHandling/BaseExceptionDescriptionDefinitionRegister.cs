/*
 * Keeps three static lookup tables of exception description definitions. They are keyed by
 * exception type, by ODBC error code, and by ODBC driver name with an optional native error code.
 * Every register method refuses a duplicate key and returns false, leaving the existing entry in
 * place. Every unregister method returns false when the key is absent, and every get method
 * returns null when it finds nothing.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;
using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    #region class BaseExceptionDescriptionDefinitionRegister

	public static class BaseExceptionDescriptionDefinitionRegister
	{
		#region Data

		/// <summary>
		/// Keyed by exact Type; there is no fallback to base exception types.
		/// </summary>
		private static Dictionary<Type, BaseExceptionDescriptionDefinition> definitions = new Dictionary<Type, BaseExceptionDescriptionDefinition>();
		
		/// <summary>
		/// Keys are stored lower-cased by the string overloads, so lookups by error code ignore
		/// case.
		/// </summary>
		private static Dictionary<string, BaseExceptionDescriptionDefinition> odbcDefinitions = new Dictionary<string, BaseExceptionDescriptionDefinition>();
		/// <summary>
		/// Keys come from BuildODBCDriverKey, combining driver name and optional native code.
		/// </summary>
		private static Dictionary<string, BaseExceptionDescriptionDefinition> odbcProviderDefinitions = new Dictionary<string, BaseExceptionDescriptionDefinition>();

        #endregion

        #region Methods

        /// <summary>
        /// To replace a definition, unregister the type first; a duplicate register call leaves the
        /// old definition in place and returns false.
        /// </summary>
        public static bool RegisterDefinition(Type exceptionType, BaseExceptionDescriptionDefinition definition)
		{
			if (definitions.ContainsKey(exceptionType))
			{
				return false;
			}

			definitions.Add(exceptionType, definition);
			return true;
		}

		public static bool UnregisterDefinition(Type exceptionType)
		{
			if (!definitions.ContainsKey(exceptionType))
			{
				return false;
			}

            definitions.Remove(exceptionType);
			return true;
		}

		/// <summary>
		/// A null result is what BaseErrorMessageBuilder treats as "no definition", which leads to
		/// the generic description.
		/// </summary>
		public static BaseExceptionDescriptionDefinition GetDefinition(Type exceptionType)
		{
			if (!definitions.ContainsKey(exceptionType))
			{
				return null;
			}

			return definitions[exceptionType];
		}

		/// <summary>
		/// errorCode must be non-null because ToLower is called on it; "HY000" and "hy000" map to
		/// the same entry.
		/// </summary>
		public static bool RegisterDefinition(string errorCode, BaseExceptionDescriptionDefinition definition)
		{
			string code = errorCode.ToLower();
			if (odbcDefinitions.ContainsKey(code))
			{
				return false;
			}

			odbcDefinitions.Add(code, definition);
			return true;
		}

		public static bool UnregisterDefinition(string errorCode)
		{
			string code = errorCode.ToLower();
			if (!odbcDefinitions.ContainsKey(code))
			{
				return false;
			}

			odbcDefinitions.Remove(code);
			return true;
		}

		public static BaseExceptionDescriptionDefinition GetDefinition(string errorCode)
		{
			string code = errorCode.ToLower();
			if (!odbcDefinitions.ContainsKey(code))
			{
				return null;
			}

			return odbcDefinitions[code];
		}

		/// <summary>
		/// A null or empty nativeErrorCode registers a driver-wide entry, keyed by the driver name
		/// alone.
		/// </summary>
		public static bool RegisterDefinition(string odbcDriverName, string nativeErrorCode, BaseExceptionDescriptionDefinition definition)
		{
			string key = BuildODBCDriverKey(odbcDriverName, nativeErrorCode);
			if (odbcProviderDefinitions.ContainsKey(key))
			{
				return false;
			}

			odbcProviderDefinitions.Add(key, definition);
			return true;
		}

		public static bool UnregisterDefinition(string odbcDriverName, string nativeErrorCode)
		{
			string key = BuildODBCDriverKey(odbcDriverName, nativeErrorCode);
			if (!odbcProviderDefinitions.ContainsKey(key))
			{
				return false;
			}

			odbcProviderDefinitions.Remove(key);
			return true;
		}

		public static BaseExceptionDescriptionDefinition GetDefinition(string odbcDriverName, string nativeErrorCode)
		{
			string key = BuildODBCDriverKey(odbcDriverName, nativeErrorCode);
			if (!odbcProviderDefinitions.ContainsKey(key))
			{
				return null;
			}

			return odbcProviderDefinitions[key];
		}

		/// <summary>
		/// For example, "MyDriver" with code "208" gives "mydriver:208", and "MyDriver" with an
		/// empty code gives "mydriver". The driver name must be non-null.
		/// </summary>
		internal static string BuildODBCDriverKey(string odbcDriverName, string nativeErrorCode)
		{
			return odbcDriverName.ToLower() + (string.IsNullOrEmpty(nativeErrorCode) ? string.Empty : (":" + nativeErrorCode.ToLower()));
		}

		#endregion
	}

	#endregion
}
