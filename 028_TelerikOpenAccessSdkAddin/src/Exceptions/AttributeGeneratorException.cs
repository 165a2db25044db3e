/*
 * Exception for attribute generation failures, carrying a message and the inner exception that
 * caused it.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Addin.Exceptions
{
	/// <summary>
	/// Summary description for AttributeGeneratorException.
	/// </summary>
	[Serializable]
	internal class AttributeGeneratorException : Exception
	{
		public AttributeGeneratorException(System.String errTxt, System.Exception e) : base(errTxt,e)
		{
		}
	}
}
