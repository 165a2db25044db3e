using System;

namespace Telerik.OpenAccess.Sdk.Addin.Exceptions
{
	/// <summary>
	/// Summary description for AttributeUserException.
	/// </summary>
	[Serializable]
	internal class AttributeUserException : Exception
	{
		/// <summary>
		/// Wraps the message text and the cause as given.
		/// </summary>
		public AttributeUserException(System.String errTxt, System.Exception e) : base(errTxt,e)
		{
		}
	}
}
