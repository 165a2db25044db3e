/*
 * Maps exception types to the builders that turn them into ErrorMessages. The static constructor
 * registers an ODBC-specific builder for OdbcException. GetBuilder returns one shared
 * BaseErrorMessageBuilder for any type without its own entry, so callers never receive null.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class ErrorMessageBuilderRegister

	public static class ErrorMessageBuilderRegister
	{
		#region Data

		/// <summary>
		/// Creating this instance also runs BaseErrorMessageBuilder's static constructor, which
		/// registers its OutOfMemoryException definition.
		/// </summary>
		private static BaseErrorMessageBuilder defaultBuilder = new BaseErrorMessageBuilder();
        private static Hashtable builders = new Hashtable();

        #endregion

        #region Constructor

        static ErrorMessageBuilderRegister()
		{
			RegisterBuilder(typeof(OdbcException), new ODBCErrorMessageBuilder());
		}

		#endregion

		#region Methods

		/// <summary>
		/// Duplicate types are refused with false; unregister first to swap a builder.
		/// </summary>
		public static bool RegisterBuilder(Type exceptionType, IErrorMessageBuilder builder)
		{
            if (builders.ContainsKey(exceptionType))
			{
				return false;
			}

            builders.Add(exceptionType, builder);
			return true;
		}

        public static bool UnregisterBuilder(Type exceptionType)
		{
            if (!builders.ContainsKey(exceptionType))
			{
				return false;
			}

            builders.Remove(exceptionType);
			return true;
		}

		/// <summary>
		/// The match is by exact type, so a subclass of OdbcException gets the default builder.
		/// </summary>
		public static IErrorMessageBuilder GetBuilder(Type exceptionType)
		{
            if (!builders.ContainsKey(exceptionType))
			{
				return defaultBuilder;
			}

			return (IErrorMessageBuilder)builders[exceptionType];
		}

        #endregion

    }

	#endregion
}
