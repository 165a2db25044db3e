// Stands in for the older core's text helpers (TeldaTor.util: StringList, StringListParser,
// CharBuf): a delimited list writer and its reader, and a string buffer; written from the callers.
using System;
using System.Globalization;
using System.Text;

namespace TeldaTor.util
{
	/// <summary>
	/// Writes values as one comma separated line; quoted values keep commas and quotes.
	/// </summary>
	public class StringList
	{
		private readonly StringBuilder s = new StringBuilder();
		private bool first = true;

		private StringBuilder next()
		{
			if (!first)
				s.Append(',');
			first = false;
			return s;
		}

		public virtual void append(object value)
		{
			next().Append(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Null is written as an empty item, anything else in double quotes with '"' and '\' escaped.
		/// </summary>
		public virtual void appendQuoted(string value)
		{
			StringBuilder b = next();
			if (value != null)
				b.Append('"').Append(value.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
		}

		public virtual void reset()
		{
			s.Length = 0;
			first = true;
		}

		public override string ToString()
		{
			return s.ToString();
		}
	}

	/// <summary>
	/// Reads back the items of a line written by StringList.
	/// </summary>
	public class StringListParser
	{
		private string s;
		private int pos;
		private readonly char delim;

		public StringListParser() : this(null, ',')
		{
		}

		public StringListParser(string s) : this(s, ',')
		{
		}

		public StringListParser(string s, char delim)
		{
			this.delim = delim;
			setString(s);
		}

		public virtual void setString(string s)
		{
			this.s = s;
			this.pos = 0;
		}

		public virtual bool hasNext()
		{
			return s != null && pos <= s.Length;
		}

		private void expectMore()
		{
			if (!hasNext())
				throw new DataObjectsFatalUserException("Expected more items: '" + s + "'");
		}

		public virtual string nextString()
		{
			expectMore();
			int end = s.IndexOf(delim, pos);
			if (end < 0)
				end = s.Length;
			string item = s.Substring(pos, end - pos);
			pos = end + 1;
			return item;
		}

		/// <summary>
		/// An empty item gives null.
		/// </summary>
		public virtual string nextQuotedString()
		{
			expectMore();
			if (pos == s.Length || s[pos] != '"')
			{
				string item = nextString();
				return item.Length == 0 ? null : item;
			}
			StringBuilder b = new StringBuilder();
			int i = pos + 1;
			for (; i < s.Length && s[i] != '"'; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
					i++;
				b.Append(s[i]);
			}
			if (i >= s.Length)
				throw new DataObjectsFatalUserException("Unterminated quoted item: '" + s + "'");
			pos = i + 2;
			return b.ToString();
		}

		public virtual int nextInt()
		{
			string item = nextString();
			try
			{
				return int.Parse(item.Trim(), CultureInfo.InvariantCulture);
			}
			catch (FormatException ex)
			{
				throw new DataObjectsFatalUserException("Expected int: " + item, ex);
			}
		}

		public virtual bool nextBoolean()
		{
			return bool.Parse(nextString().Trim());
		}
	}

	/// <summary>
	/// A growing character buffer.
	/// </summary>
	public class CharBuf
	{
		private readonly StringBuilder b;

		public CharBuf()
		{
			b = new StringBuilder();
		}

		public CharBuf(string s)
		{
			b = new StringBuilder(s);
		}

		public virtual CharBuf append(object value)
		{
			b.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			return this;
		}

		public override string ToString()
		{
			return b.ToString();
		}
	}
}

namespace TeldaTor.util
{
	/// <summary>A setting that is false, true, or could not be read.</summary>
	public enum TriState
	{
		Error = 0,
		False = 1,
		True = 2,
	}
}
