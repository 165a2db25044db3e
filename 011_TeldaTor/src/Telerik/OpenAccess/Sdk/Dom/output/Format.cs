namespace Telerik.OpenAccess.Sdk.Dom.output
{
	/// <summary>
	/// How an XMLOutputter lays out the XML: the indent per level (null writes everything on one
	/// line) and the encoding named in the declaration.
	/// </summary>
	public class Format
	{
		private string indent;
		private string encoding = "UTF-8";

		private Format(string indent)
		{
			this.indent = indent;
		}

		/// <summary>
		/// Two spaces per level, one element per line.
		/// </summary>
		public static Format getPrettyFormat()
		{
			return new Format("  ");
		}

		/// <summary>
		/// No added whitespace.
		/// </summary>
		public static Format getRawFormat()
		{
			return new Format(null);
		}

		public virtual Format setIndent(string indent)
		{
			this.indent = indent;
			return this;
		}

		public virtual string getIndent()
		{
			return indent;
		}

		public virtual string getEncoding()
		{
			return encoding;
		}
	}
}
