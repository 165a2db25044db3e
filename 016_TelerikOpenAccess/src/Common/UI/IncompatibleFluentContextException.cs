using System;

namespace Telerik.OpenAccess.Common.UI
{
	[Serializable]
	public class IncompatibleFluentContextException : Exception
	{
		#region Constructors

		public IncompatibleFluentContextException()
		{
		}

		public IncompatibleFluentContextException(string message)
			: base(message)
		{
		}

        public IncompatibleFluentContextException(string message, System.Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Rebuilds the exception during deserialization, which a [Serializable] exception needs
		/// when crossing serialization boundaries.
		/// </summary>
		protected IncompatibleFluentContextException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
		
		#region Additional Properties

		/// <summary>
		/// Caption to show alongside HelpLink.
		/// </summary>
		public string HelpLinkTitle
		{
			get
			{
				return "Online Instructions";
			}
		}

		/// <summary>
		/// Always returns the fixed instructions address, so callers see the same link whatever was
		/// assigned.
		/// </summary>
		public override string HelpLink
		{
			get
			{
                //WORKAROUND: In some languages Visual Studio recornizes =* and =&. If the code compiled with such a compiler is parsed or indentified by VS it might throw an exception. 
				//By amending the redirection link we can provide a work-around for this issue.
                return "http" + "://" + "www" + "." + "orm-vendor.example" + "/" + "support" + "/" + "kb" + "/" + "orm" + "/" + "general" + "/" + "compatibility-of-fluent-context-and-generate-domain-model-service-wizard.aspx";
			}

			// Assigned values are discarded.
			set
			{
			}
		}

		#endregion
	}
}
