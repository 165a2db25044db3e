// Stands in for the older core's exception and helper types (TeldaTor: ExceptionWrapper,
// DataObjectsFatalUserException, ConversionHelper, ArrayRangeEnumerator; TeldaTor.common:
// BindingSupportImpl, Utils; TeldaTor.DataObjects.util: DataObjectsUserException), written from the callers.
using System;
using System.Collections;
using System.IO;

namespace TeldaTor
{
	/// <summary>
	/// Carries an exception so that it can be stored and rethrown later.
	/// </summary>
	public class ExceptionWrapper
	{
		private readonly Exception exception;

		public ExceptionWrapper(Exception exception)
		{
			this.exception = exception;
		}

		public virtual Exception get()
		{
			return exception;
		}

		/// <summary>
		/// The exception to throw: the wrapped one itself.
		/// </summary>
		public virtual Exception Throw()
		{
			return exception;
		}

		public override string ToString()
		{
			return exception == null ? "" : exception.Message;
		}
	}

	public class DataObjectsFatalUserException : Exception
	{
		public DataObjectsFatalUserException(string message) : base(message)
		{
		}

		public DataObjectsFatalUserException(string message, Exception cause) : base(message, cause)
		{
		}
	}

	public partial class ConversionHelper
	{
		/// <summary>
		/// Reads "key=value" (or "key:value") lines into the given dictionary, a new one if null.
		/// Blank lines and lines starting with '#' or '!' are skipped.
		/// </summary>
		public static IDictionary LoadProperties(Stream stream, IDictionary props)
		{
			if (props == null)
				props = new Hashtable();
			StreamReader reader = new StreamReader(stream);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line[0] == '#' || line[0] == '!')
					continue;
				int i = line.IndexOfAny(new char[] { '=', ':' });
				if (i < 0)
					props[line] = "";
				else
					props[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
			}
			return props;
		}

	}

	/// <summary>
	/// Enumerates the items of an array from a start index up to (not including) an end index.
	/// </summary>
	public class ArrayRangeEnumerator : IEnumerator
	{
		private readonly Array array;
		private readonly int start;
		private readonly int end;
		private int index;

		public ArrayRangeEnumerator(Array array, int start, int end)
		{
			this.array = array;
			this.start = start;
			this.end = end;
			this.index = start - 1;
		}

		public object Current
		{
			get { return array.GetValue(index); }
		}

		public bool MoveNext()
		{
			return ++index < end;
		}

		public void Reset()
		{
			index = start - 1;
		}
	}
}

namespace TeldaTor
{
	public interface PersistenceManagerFactory
	{
		void close(string reason);
	}
}

namespace TeldaTor.common
{
	/// <summary>
	/// Makes the core's exceptions; each is wrapped, and the caller throws what Throw() returns.
	/// </summary>
	public class BindingSupportImpl
	{
		private static readonly BindingSupportImpl instance = new BindingSupportImpl();

		public static BindingSupportImpl getInstance()
		{
			return instance;
		}

		public virtual ExceptionWrapper invalidOperation(string message)
		{
			return new ExceptionWrapper(new InvalidOperationException(message));
		}

		public virtual ExceptionWrapper internally(string message)
		{
			return new ExceptionWrapper(new TeldaTor.DataObjectsFatalUserException(message));
		}

		public virtual void PrintStackTraceErr(Exception e)
		{
			Console.Error.WriteLine(e);
		}
	}

	public class Utils
	{
		public const string URL_PREFIX = "valvirel:";

		/// <summary>
		/// A URL of the core's own form "valvirel:&lt;database kind&gt;:&lt;connection string&gt;".
		/// </summary>
		public static bool isValvirelURL(string url)
		{
			return url != null && url.StartsWith(URL_PREFIX, StringComparison.OrdinalIgnoreCase);
		}
	}
}

namespace TeldaTor.DataObjects.util
{
	public class DataObjectsUserException : Exception
	{
		public DataObjectsUserException(string message) : base(message)
		{
		}

		public DataObjectsUserException(string message, Exception cause) : base(message, cause)
		{
		}
	}
}
