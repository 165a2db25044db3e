/*
 * Exception for SQL-related user errors, carrying a message and an inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Telerik.OpenAccess.Sdk.Addin.Sql
{
	/// <summary>
	/// Summary description for SQLUserException.
	/// </summary>
	[Serializable]
	internal class SQLUserException : Exception
	{
		public SQLUserException(String errTxt, Exception innerException) : base(errTxt, innerException)
		{
		}

		/// <summary>
		/// Needed for [Serializable] exceptions so they can be rebuilt from serialized data.
		/// </summary>
		protected SQLUserException(SerializationInfo info, StreamingContext ctx) : base(info, ctx)
		{
		}
	}
}
