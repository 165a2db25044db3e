using System;
using System.Collections;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// An XML namespace: a prefix and a URI. Instances are shared per prefix and URI, so
	/// NO_NAMESPACE can be compared by reference.
	/// </summary>
	public sealed class Namespace
	{
		private static readonly Hashtable namespaces = new Hashtable();

		public static readonly Namespace NO_NAMESPACE = getNamespace("", "");

		private readonly string prefix;
		private readonly string uri;

		private Namespace(string prefix, string uri)
		{
			this.prefix = prefix;
			this.uri = uri;
		}

		public static Namespace getNamespace(string prefix, string uri)
		{
			prefix = prefix ?? "";
			uri = uri ?? "";
			string key = prefix + "&" + uri;
			lock (namespaces)
			{
				Namespace ns = (Namespace) namespaces[key];
				if (ns == null)
				{
					ns = new Namespace(prefix, uri);
					namespaces[key] = ns;
				}
				return ns;
			}
		}

		public static Namespace getNamespace(string uri)
		{
			return getNamespace("", uri);
		}

		public string Prefix
		{
			get { return prefix; }
		}

		public string URI
		{
			get { return uri; }
		}

		/// <summary>
		/// Namespaces are equal when their URIs are.
		/// </summary>
		public override bool Equals(object ob)
		{
			Namespace other = ob as Namespace;
			return other != null && other.uri == uri;
		}

		public override int GetHashCode()
		{
			return uri.GetHashCode();
		}
	}
}
