using System;
using System.IO;
using System.Text;
using System.Collections;
using Microsoft.Win32;
using System.Windows.Forms;
using TeldaTor.common;
using TeldaTor.metadata;
using TeldaTor;
using BindingSupportImpl = TeldaTor.common.BindingSupportImpl;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary> <code>MdUtils</code> provides a bunch of static utility methods for the
	/// metadata.*, tools.workbench.model.* and tools.workbench.ui.* packages.
	/// <p><u>Static methods in this class for external use:</u>
	/// <ul>
	/// <li><CODE>putClassNameFirst(String)</CODE> reverses a class name
	/// (package names first, class name last) so that the class name is the
	/// first part.</li>
	/// <li><CODE>getErrorHtml(Object)</CODE> returns this exception as a HTML
	/// string.
	/// </li>
	/// <li><CODE>getClass(String)</CODE> returns a "pretty" class name.
	/// Example for such a conversion: '<CODE>System.Int32</CODE>' is
	/// converted to '<CODE>int</CODE>'.
	/// </li>
	/// <li><CODE>parseProperties(String, Hashtable)</CODE> parses a String
	/// holding key-value pairs (key=value ; key=value ; key=value) and
	/// puts these mappings into a HashTable.
	/// </li>
	/// <li><CODE>isStringNotEmpty(String)</CODE> returns true if the supplied
	/// string is not null and not empty (""). If only whitechars are
	/// found, <CODE>false</CODE> is returned.</li>
	/// </ul>
	/// </p>
	/// </summary>
	public class MdUtils
	{
		
		/// <summary> Returns the qualified part of the supplied class name.
		/// E.g. for "<CODE>java.lang.StringBuffer</CODE>" this method
		/// returns "<CODE>java.lang</CODE>". If the class name contains
		/// no '.', this method returns an empty String ("").
		/// </summary>
		/// <param name="cname">A class name (i.e.
		/// "<CODE>java.lang.StringBuffer</CODE>")
		/// </param>
		/// <returns> Qualified part ("<CODE>java.lang</CODE>").
		/// </returns>
		public static System.String getPackage(System.String cname)
		{
			// For example, "a.b.C" gives "a.b". With no dot the result is "".
			int lastDot = cname.LastIndexOf('.');
			if (lastDot < 0)
			{
				return "";
			}
			return cname.Substring(0, (lastDot) - (0));
		}
		
		/// <summary>
		/// The argument must be an Exception, since the cast throws for any other type. A null
		/// message is replaced by the type name, and the stack trace is printed.
		/// </summary>
		public static System.String getErrorHtml(System.Object ex)
		{
			if (ex == null)
			{
				return null;
			}
			System.Exception ex2 = (System.Exception) ex;
			System.String text = ex2.Message;
			if (text == null)
			{
				text = ex2.GetType().FullName;
				TeldaTor.common.BindingSupportImpl.getInstance().PrintStackTraceErr(ex2);
			}
			System.Text.StringBuilder b = new System.Text.StringBuilder("<html><font color=\"red\">");
			
			SupportClass.Tokenizer t = new SupportClass.Tokenizer(text, "\n", false);
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			System.String str;
			while (t.HasMoreTokens())
			{
				str = t.NextToken();
				// Blank lines are replaced with a placeholder instead of being dropped, unlike the
				// string overload.
				if (str == null || str.Trim().Length == 0)
				{
					str = "No error message found.";
				}
				// Lines starting with "--> " are left out. Only '<' is escaped, so the text cannot
				// open tags.
				if (!str.StartsWith("--> ", System.StringComparison.Ordinal))
				{
					str = replace(str, "<", "&lt;");
					v.Add(str);
				}
			}
			
			for (int i = 0; i < v.Count; i++)
			{
				if (i > 0)
				{
					b.Append("<br>");
				}
				b.Append((System.String) v[i]);
			}
			b.Append("</font></html>");
			return b.ToString();
		}
		
		/// <summary> Returns this string with the class name (at the end) first.
		/// E.g.: "java.lang.String" is transformed to "String java.lang"
		/// </summary>
		/// <param name="s">A class name ("<CODE>java.util.Calendar</CODE>")
		/// </param>
		/// <returns> Reversed string ("<CODE>Calendar java.util</CODE>")
		/// </returns>
		public static System.String putClassNameFirst(System.String s)
		{
			if (s == null)
			{
				return s;
			}
			int pei = packageEndIndex(s);
			if (pei < 0)
			{
				return s;
			}
			return s.Substring(pei + 1) + " " + s.Substring(0, (pei) - (0));
		}
		
		/// <returns> Index of the '.' precedung the class name. If this is not a fully
		/// qualified class name, -1 is returned.
		/// </returns>
		public static int packageEndIndex(System.String s)
		{
			int i = s.LastIndexOf('.');
			if (i > 0 && i < s.Length - 1)
			{
				while (true)
				{
					int i2 = s.LastIndexOf('.', i - 1);
					if (i2 <= 0)
					{
						break;
					}
					char c = s[i2 + 1];
					if (c < 'A' || c > 'Z')
					{
						break;
					}
					i = i2;
				}
				return i;
			}
			return - 1;
		}
		
		/// <summary>
		/// Parses "k=v;k2=v2". Each value keeps what follows the delimiter, and Substring(1) drops
		/// the '='. Later duplicate keys overwrite earlier ones.
		/// </summary>
		public static void  parseProperties(System.String ps, System.Collections.IDictionary props)
		{
			if (ps == null)
			{
				return ;
			}
			SupportClass.Tokenizer t = new SupportClass.Tokenizer(ps, "=", false);
			while (t.HasMoreTokens())
			{
				System.String key;
				try
				{
					key = t.NextToken("=");
					if (key != null && key.Length > 0 && key[0] == ';')
					{
						key = key.Substring(1);
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					// A missing next key ends parsing quietly. A key without a value raises a user
					// error.
					break;
				}
				System.String value;
				try
				{
					value = t.NextToken(";").Substring(1);
				}
				catch (ArgumentOutOfRangeException)
				{
					throw new DataObjectsFatalUserException("Expected semicolon delimited property=value pairs: '" + ps + "'");
				}
				props[key] = value;
			}
		}
		
		/// <summary> Checks whether the specified String is <CODE>null</CODE>, empty
		/// ("") or only whitechars were found within the string.
		/// </summary>
		/// <param name="str">The to be checked String.
		/// </param>
		/// <returns> <CODE>true</CODE> iff <CODE>str</CODE> is not
		/// <CODE>null</CODE> and not empty.
		/// </returns>
		public static bool isStringNotEmpty(System.String str)
		{
			return str != null && str.Trim().Length > 0;
		}

		/// <summary>
		/// Strips "System.", takes the element type out of a Nullable name at '[' + 2, and maps to
		/// C# keywords. For example, "System.Int32[]" gives "int[]".
		/// </summary>
		public static System.String getClass(System.String cname)
		{
			System.String result;
			bool isArray = false;
			System.String className = cname;
			if (className.StartsWith("System.", System.StringComparison.Ordinal))
				className = className.Substring(7);
			
			if (className.EndsWith("[]", System.StringComparison.Ordinal))
			{
				className = className.Substring(0, (className.Length - 2) - (0));
				isArray = true;
			}
			bool isNullable = false;
			if (className.StartsWith("Nullable", System.StringComparison.Ordinal))
			{
				isNullable = true;
                // This expects the assembly-qualified form "Nullable`1[[T, ...]]". Without a ','
                // in the name, Substring throws.
                int cType = className.IndexOf('[') + 2;
                int cTypeLen = className.IndexOf(',') - cType;
                className = className.Substring(cType, cTypeLen - (0));
				if (className.StartsWith("System.", System.StringComparison.Ordinal))
					className = className.Substring(7);
			}
			
			switch (className)
			{
				
				case "Int32": 
					result = "int";
					break;
				
				case "String": 
					result = "string";
					break;
				
				case "Byte": 
					result = "byte";
					break;
				
				case "SByte": 
					result = "sbyte";
					break;
				
				case "Int16": 
					result = "short";
					break;
				
				case "Char": 
					result = "char";
					break;
				
				case "Boolean": 
					result = "bool";
					break;

				case "Single": 
					result = "float";
					break;
				
				case "Double": 
					result = "double";
					break;
				
				case "Int64": 
					result = "long";
					break;
				
				case "UInt16": 
					result = "ushort";
					break;
				
				case "UInt32": 
					result = "uint";
					break;
				
				case "UInt64": 
					result = "ulong";
					break;
				
				case "Decimal": 
					result = "decimal";
					break;
				
				case "DateTime": 
					result ="DateTime";
					break;
				
				default: 
					int index = className.LastIndexOf('.');
					if (index < 0)
						result = className;
					else
						result = className.Substring(index+1);
					break;                
			}
			if (isNullable)
				result += '?';
			if (isArray && !result.EndsWith("[]", System.StringComparison.Ordinal))
			{
				result += "[]";
			}
			return result;
		}
		
		/// <summary> Converts the given error message into a html error message.
		/// </summary>
		/// <param name="errorMessage">the error message to be handled.
		/// </param>
		/// <returns> error message as a html text.
		/// 
		/// </returns>
		public static System.String getErrorHtml(System.String errorMessage)
		{
			if (errorMessage == null)
			{
				return null;
			}
			System.Text.StringBuilder b = new System.Text.StringBuilder("<html><font color=\"red\">");
			
			SupportClass.Tokenizer t = new SupportClass.Tokenizer(errorMessage, "\n", false);
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			System.String str;
			while (t.HasMoreTokens())
			{
				str = t.NextToken();
				if (str != null && str.Trim().Length != 0)
				{
					str = replace(str, "<", "&lt;");
					v.Add(str);
				}
			}
			
			for (int i = 0; i < v.Count; i++)
			{
				if (i > 0)
				{
					b.Append("<br>");
				}
				b.Append((System.String) v[i]);
			}
			b.Append("</font></html>");
			return b.ToString();
		}
		
		/// <summary>
		/// Each element must be a FileInfo. Paths of existing directories get a trailing slash, so
		/// they resolve as directories in file URIs.
		/// </summary>
		public static System.Uri[] toURLArray(System.Collections.IList cp)
		{
			int size = cp.Count;
			System.Uri[] result = new System.Uri[size];
			for (int i = 0; i < size; i++)
			{
				System.IO.FileInfo file = (System.IO.FileInfo) cp[i];
				UriBuilder b = new UriBuilder("file","");
                b.Path = slashify(file.FullName, System.IO.Directory.Exists(file.FullName));
				
                result[i] = b.Uri;
			}
			return result;
		}
		
		private static System.String slashify(System.String path, bool isDirectory)
		{
			System.String p = path;
			if (System.IO.Path.DirectorySeparatorChar != '/')
			{
				p = p.Replace(System.IO.Path.DirectorySeparatorChar, '/');
			}
            if (!p.StartsWith("/", System.StringComparison.Ordinal))
			{
				p = "/" + p;
			}
            if (!p.EndsWith("/", System.StringComparison.Ordinal))
			{
				if (isDirectory)
				{
					p = p + "/";
				}
			}
			return p;
		}
		
		public static System.String getVersion()
		{
			return null;
		}
		
		/// <param name="fPath">A file path.
		/// </param>
		/// <param name="fDir">The reference dir for relative path calcualtion.
		/// </param>
		/// <returns> If absolute, <CODE>fPath</CODE>. Otherwise the
		/// path relative to <CODE>fDir</CODE>.
		/// </returns>
		public static System.String toRelativePath(System.IO.FileInfo fPath, System.IO.FileInfo fDir)
		{
			System.String path = fPath.FullName;
			System.String dir = fDir.FullName;
			
			// also rel'ise absolute paths with drive letter!
			bool canAlwaysRel = true;
			if (!canAlwaysRel && path.IndexOf(':') > 0)
			{
				return path;
			}
			
			path = path.Replace('\\', '/');
			dir = dir.Replace('\\', '/');
			
            if (!dir.EndsWith("/", System.StringComparison.Ordinal))
			{
				dir = dir + "/";
			}

            if (System.IO.Directory.Exists(fPath.FullName) && !path.EndsWith("/", System.StringComparison.Ordinal))
			{
				path = path + "/";
			}
			int dirLen = dir.Length;
			int pathLen = path.Length;
			int i = 0;
			for (; i < dirLen && i < pathLen; i++)
			{
				char pc = path[i];
				char dc = dir[i];
				if (pc != dc)
				{
					// On a mismatch, goes back to the last common separator so that no partial
					// directory name is kept.
					int lastSep = System.Math.Min(path.LastIndexOf('/', i), dir.LastIndexOf('/', i));
					if (lastSep < 0)
					{
						break;
					}
					i = lastSep + 1;
					break;
				}
			}
			
			if (i == pathLen && i < dirLen && dir[i] != '/')
			{
				i = path.LastIndexOf('/', i - 1) + 1;
			}
			
			if (i == 0)
			{
				return path;
			}
			
			// dirLen - 1 also matches when the path equals the dir without its added trailing
			// slash, in which case the result is ".".
			if (i == dirLen || i == dirLen - 1)
			{
				if (i == pathLen)
				{
					return ".";
				}
				return path.Substring(i);
			}
			
			System.Text.StringBuilder buff = new System.Text.StringBuilder(pathLen + dirLen);
			// Adds one "../" for each remaining separator in dir after the common prefix.
			for (int k = i; ; )
			{
				int j = dir.IndexOf('/', k);
				if (j < 0)
				{
					break;
				}
				buff.Append("../");
				k = j + 1;
			}
			buff.Append(path.Substring(i));
			
			return buff.ToString();
		}
		
		/// <summary> Expand a path relative to a reference directory into an absolut path
		/// The returned path might contain '..'
		/// </summary>
		public static System.String toAbsolutePath(System.String path, System.String dir)
		{
			if (path == null)
			{
				return null;
			}
			
			path = path.Replace('\\', '/');
            if (path.StartsWith("/", System.StringComparison.Ordinal) || path.IndexOf(':') >= 0)
			{
				return path;
			}
			
			dir = dir.Replace('\\', '/');
			if (dir.EndsWith("/", System.StringComparison.Ordinal))
			{
				dir = dir.Substring(0, (dir.Length - 1) - (0));
			}
			
			int dirLen = dir.Length;
			int i = dirLen;
			int j = 0;
			for (; ; )
			{
				int k = path.IndexOf("../", j);
				if (k != j)
				{
					break;
				}
				i = dir.LastIndexOf('/', i - 1);
				if (i < 0)
				{
					return path;
				}
				j += 3;
			}
			
			System.IO.FileInfo f;
			if (i == dirLen)
			{
				if (".".Equals(path))
				{
					f = new System.IO.FileInfo(dir);
				}
				else
				{
					f = new System.IO.FileInfo(dir + "\\" + path);
				}
			}
			else
			{
				f = new System.IO.FileInfo(dir.Substring(0, (i) - (0)) + "\\" + path.Substring(j));
			}
			
			// FileInfo normalises the path, so the result uses platform separators even though the
			// inputs used '/'.
			return f.ToString();
		}
		
		/// <summary> Determine the length of a common prefix of a list of strings.
		/// The result is always the number of characters prior the last occurence
		/// of <CODE>sep</CODE>.
		/// 
		/// </summary>
		/// <param name="list">List of Strings.
		/// </param>
		/// <param name="sep">Seperator.
		/// </param>
		/// <returns> Length of common prefix.
		/// </returns>
		public static int getCommonPrefixLength(System.Collections.ArrayList list, char sep)
		{
			
			list.Sort();
			
			int size = list.Count;
			if (size == 0)
			{
				return 0;
			}
			
			int result = 0;
			
			if (size == 1)
			{
				System.String str = (System.String) list[0];
				result = str.LastIndexOf(sep) + 1;
			}
			else
			{
				
				// first run: find differerences ;-)
				char[][] chars = new char[size][];
				int minlen = System.Int32.MaxValue; // minimum string length;
				
				for (int i = 0; i < size; i++)
				{
					System.String str = (System.String) list[i];
					chars[i] = str.ToCharArray();
					int len = chars[i].Length;
					if (len < minlen)
					{
						minlen = len;
					}
				}
				
				result = 0;
				bool differs = false;
				for (int i = 0; i < minlen && !differs; i++)
				{
					char c = chars[0][i];
					for (int j = 1; j < size; j++)
					{
						if (chars[j][i] != c)
						{
							differs = true;
							break;
						}
					}
					if (!differs)
					{
						result++;
					}
				}
				
				// step backwards to the last separator
				do 
				{
					result--;
				}
				while (result > 0 && chars[0][result] != sep);
				if (result < 0)
				{
					result = 0;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// The search is culture-sensitive. An empty repl would loop forever, so callers pass a
		/// non-empty one.
		/// </summary>
		public static System.String replace(System.String text, System.String repl, System.String with)
		{
			if (text == null)
			{
				return null;
			}
			System.Text.StringBuilder buf = new System.Text.StringBuilder(text.Length);
			int start = 0, end = 0;
			while ((end = text.IndexOf(repl, start)) != - 1)
			{
				buf.Append(text.Substring(start, (end) - (start))).Append(with);
				start = end + repl.Length;
			}
			buf.Append(text.Substring(start));
			return buf.ToString();
		}
		
		/// <summary> Fills the 'PC Superclass' attribute from the superclass
		/// of each class, if that superclass is part of the supplied list.
		/// </summary>
		/// <param name="allClasses">list of previecously created MdXxxx objects
		/// foreach class of the project.
		/// </param>
		/// <returns> <CODE>true</CODE> if at least one value was filled
		/// with a generated value.
		/// 
		/// </returns>
		public static bool fillPCSuperclassAttr(System.Collections.IList allClasses)
		{
			
			bool foundEnhancable = false;
			// first pass: find a persistence-capable superclass
			
			for (int i = allClasses.Count - 1; i >= 0; i--)
			{
				System.Object o = allClasses[i];
				if (o is MdClass)
				{
					MdClass elm = (MdClass) o;
					
					Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls = elm.getCls();

					
					if (cls != null)
					{
						Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass superclass = cls.getSuperclass();
						if (superclass != null)
						{
							System.String superclassStr = superclass.getName();
							// walk through the list and find the corresponding 'MdXxxx' object:
							for (int j = allClasses.Count - 1; j >= 0; j--)
							{
								// Elements that are not MdClass are skipped here, as in the
								// outer loop.
								MdClass md = allClasses[j] as MdClass;
								if (md != null && md.getQName().Equals(superclassStr))
								{
									// Inside the same package the short name is enough. Otherwise
									// the qualified name is kept.
									if (md.getMdPackage() == elm.getMdPackage())
									{
										// in the same package - cut the package name of the 'extends' value:
										superclassStr = md.getName();
									}
									// different package - leave qualified name
									
									// found the PC superclass - fill the attribute
									elm.setPcSuperclass(new MdValue(superclassStr));
									foundEnhancable = true;
									break;
								}
							}
						}
					}
				}
			}
			
			return foundEnhancable;
		}
		
		public static bool isWindowsPlatform()
		{
			System.String osDescr = System.Environment.GetEnvironmentVariable("OS");
			return osDescr != null && osDescr.StartsWith("Windows", System.StringComparison.Ordinal);
		}
	}
}
