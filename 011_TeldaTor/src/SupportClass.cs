using System;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// Helpers that the Java to C# conversion of this part's code calls: a string tokenizer, a set
/// kept in a list, and collection, map and stack trace helpers with the Java library's behaviour.
/// </summary>
public class SupportClass
{
	/// <summary>
	/// Splits a string into tokens at any of the delimiter characters, as Java's StringTokenizer:
	/// empty tokens are skipped, and with returnDelims each delimiter is a token of its own.
	/// </summary>
	public class Tokenizer
	{
		private readonly string source;
		private string delimiters;
		private readonly bool returnDelims;
		private int position;

		public Tokenizer(string source, string delimiters, bool returnDelims)
		{
			this.source = source ?? "";
			this.delimiters = delimiters;
			this.returnDelims = returnDelims;
		}

		public Tokenizer(string source, string delimiters) : this(source, delimiters, false)
		{
		}

		private bool isDelimiter(int i)
		{
			return delimiters.IndexOf(source[i]) >= 0;
		}

		private int skipDelimiters(int i)
		{
			if (!returnDelims)
				while (i < source.Length && isDelimiter(i))
					i++;
			return i;
		}

		public bool HasMoreTokens()
		{
			return skipDelimiters(position) < source.Length;
		}

		public string NextToken()
		{
			int start = skipDelimiters(position);
			if (start >= source.Length)
				throw new InvalidOperationException("No more tokens.");
			int end = start;
			if (returnDelims && isDelimiter(start))
				end++;
			else
				while (end < source.Length && !isDelimiter(end))
					end++;
			position = end;
			return source.Substring(start, end - start);
		}

		/// <summary>
		/// Switches to the new delimiters, then returns the next token.
		/// </summary>
		public string NextToken(string delimiters)
		{
			this.delimiters = delimiters;
			return NextToken();
		}
	}

	/// <summary>
	/// A set: a collection without duplicate items.
	/// </summary>
	public interface SetSupport : IList
	{
	}

	/// <summary>
	/// A set kept in insertion order in a list; adding an item it holds already changes nothing.
	/// </summary>
	public class HashSetSupport : ArrayList, SetSupport
	{
		public HashSetSupport()
		{
		}

		public HashSetSupport(int capacity) : base(capacity)
		{
		}

		public HashSetSupport(ICollection items)
		{
			foreach (object item in items)
				Add(item);
		}

		public override int Add(object item)
		{
			int i = IndexOf(item);
			return i >= 0 ? i : base.Add(item);
		}
	}

	public class ICollectionSupport
	{
		/// <summary>
		/// Adds every item of the source to the target; true if the target changed.
		/// </summary>
		public static bool AddAll(IList target, ICollection source)
		{
			bool changed = false;
			foreach (object item in source)
			{
				int count = target.Count;
				target.Add(item);
				changed |= target.Count != count;
			}
			return changed;
		}

		/// <summary>
		/// Removes the item; true if the list held it.
		/// </summary>
		public static bool Remove(IList list, object item)
		{
			if (!list.Contains(item))
				return false;
			list.Remove(item);
			return true;
		}
	}

	public class MapSupport
	{
		public static void PutAll(IDictionary target, IDictionary source)
		{
			foreach (DictionaryEntry e in source)
				target[e.Key] = e.Value;
		}
	}

	public class EqualsSupport
	{
		/// <summary>
		/// Two maps are equal when they hold the same keys with equal values.
		/// </summary>
		public static bool Equals(IDictionary a, IDictionary b)
		{
			if (a == b)
				return true;
			if (a == null || b == null || a.Count != b.Count)
				return false;
			foreach (DictionaryEntry e in a)
				if (!b.Contains(e.Key) || !object.Equals(e.Value, b[e.Key]))
					return false;
			return true;
		}
	}

	/// <summary>
	/// The list written as Java does, e.g. "[a, b]".
	/// </summary>
	public static string ListToString(IList list)
	{
		StringBuilder s = new StringBuilder("[");
		for (int i = 0; i < list.Count; i++)
			s.Append(i > 0 ? ", " : "").Append(list[i]);
		return s.Append(']').ToString();
	}

	public static void WriteStackTrace(Exception e, TextWriter writer)
	{
		writer.WriteLine(e.ToString());
		writer.Flush();
	}
}
