/*
 * Merges a template file with a dictionary of values line by line, writing the result to a
 * StreamWriter. It substitutes $name, ${name} and $(name). It handles #if over boolean-like
 * variables joined by && or ||, and #foreach over a collection, whose body is buffered and
 * replayed once per element. It also handles #error, #region and #endregion, all closed by #end.
 * Block state lives in fields shared across calls: open-block flags, the buffered loop body, the
 * loop variable and collection names, and the map. Only one level of #if or #foreach is allowed,
 * except that an #if or #error inside a loop is buffered and evaluated on each replay.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using static SupportClass;

namespace Telerik.OpenAccess.Sdk.Template
{
	internal sealed class Template
	{
		private readonly bool debug;
		private readonly string template;
		internal bool openIf;
		internal bool openIfIsFalse;
		internal bool openForeach;
		internal bool nestedOpenIf;
		internal bool nestedOpenError;
		internal bool openRegion;
		internal bool openError;
		/// <summary>
		/// Body of the open #foreach, kept as raw text with "\r\n" line ends. It is created at
		/// #foreach and set to null after replay.
		/// </summary>
		internal StringWriter linesCollection;
		internal string variable;
		internal string set;
		/// <summary>
		/// Supplies the $ values. merge writes usedTemplate into it, and loops write their variable
		/// and ISNOTLAST, so the caller's dictionary is changed.
		/// </summary>
		internal IDictionary map;

		internal Template(string template)
		{
			this.template = template;
		}

		private void init()
		{
			openIf = false;
			openForeach = false;
			openIfIsFalse = false;
			openRegion = false;
			openError = false;
		}

		internal void merge(IDictionary mapParam, StreamWriter writer)
		{
			init();
			map = mapParam;
			StreamReader reader = null;

			try
			{
				// template is a file path, read with the system default encoding.
				reader = new StreamReader(template, Encoding.Default);

				// Set before any line is read, so templates may reference $usedTemplate.
				mapParam["usedTemplate"] = Path.GetFullPath(template);

				if (debug)
					Console.Out.WriteLine("processing: " + template);

				string line;
				while ((line = reader.ReadLine()) != null)
					processLine(line, writer);

				// An #if or #foreach still open at end of file fails the merge.
				if (openIf || openForeach)
					throw new System.InvalidOperationException("#if or #foreach not closed");
			}
			catch (FileNotFoundException)
			{
				// A missing template is rethrown unchanged; any other error is wrapped with the
				// template file name.
				throw;
			}
			catch (System.Exception e)
			{
				throw new System.InvalidOperationException(e.Message + ", in template file - " + template, e);
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Skips space and tab tokens; if the line ends first, it throws.
		/// </summary>
		private static string nextNonBlank(Tokenizer t)
		{
			while (t.HasMoreTokens())
			{
				string tok = t.NextToken();
				if (!tok.Equals(" ") && !tok.Equals("\t"))
					return tok;
			}
			throw new System.InvalidOperationException("unexpected end of line");
		}

		/// <summary>
		/// Does not skip blanks, so the two characters of &amp;&amp; and || must be written with no
		/// space between them.
		/// </summary>
		private static string next(Tokenizer t)
		{
			if (!t.HasMoreTokens())
				throw new System.InvalidOperationException("unexpected end of line");
			return t.NextToken();
		}

		/// <summary>
		/// Called after the "$" token. ${name} and $(name) read the bracket first and then require
		/// the matching closer; plain $name consumes nothing more. A missing or null value throws.
		/// </summary>
		private string getValue(Tokenizer t)
		{
			string closeCharacter = null;

			if (!t.HasMoreTokens())
				throw new System.InvalidOperationException("unexpected end of line");
			string macroName = t.NextToken();

			// allow for ${name} and $( name ) syntax in order to ensure free-marker style syntax works as native velocity macros
			if (macroName.Equals("{") || macroName.Equals("("))
			{
				// remember what we need to close with
				closeCharacter = macroName.Equals("{") ? "}" : ")";

				// find the macro name, should be 2 tokens ahead
				if (!t.HasMoreTokens())
					throw new System.InvalidOperationException("unexpected end of line");
				macroName = t.NextToken();
			}

			object val = map[macroName];
			if (val == null)
				throw new System.InvalidOperationException("no value found for: " + macroName);

			// now make sure we close out the right character. Only a single close brace or paren will exist
			// due to the way we find the macro name above
			consume(t, closeCharacter);

			return val.ToString();
		}

		private static void consume(Tokenizer t, string what)
		{
			if (what == null)
				return;
			string tok = nextNonBlank(t);
			if (!tok.Equals(what))
				throw new System.InvalidOperationException("expected: " + what + " but found: " + tok);
		}

		private void processLine(string line, StreamWriter writer)
		{
			// Delimiters come back as single tokens, which is why the code compares tokens with
			// "#", "$" and " ". Other text passes through as it is.
			Tokenizer t = new Tokenizer(line, "#$(){} \t\n\r\f;.,&|![]<>_", true);
			while (t.HasMoreTokens())
			{
				string c = t.NextToken();
				if (c.Equals("#"))
				{
					if (!t.HasMoreTokens())
						throw new System.InvalidOperationException("unexpected '#'!");
					string cmd = t.NextToken();
					if (cmd.Equals("if"))
					{
						// An #if inside a loop is copied into the body and evaluated on each
						// replay. An #if inside another #if is refused.
						if (openIf)
							throw new System.InvalidOperationException("nested #if or #foreach not supported!");
						if (openForeach)
						{
							linesCollection.Write("#if");
							nestedOpenIf = true;
						}
						else
						{
							openIf = true;
							openIfIsFalse = !evaluateIfCondition(t);
						}
					}
					else if (cmd.Equals("foreach"))
					{
						if (openIf || openForeach)
							throw new System.InvalidOperationException("nested #if or #foreach not supported!");
						// Expected form: #foreach ($item in $list). Only the names are stored
						// here; the collection is looked up at the closing #end.
						consume(t, "(");
						consume(t, "$");
						variable = nextNonBlank(t);
						consume(t, "in");
						consume(t, "$");
						set = nextNonBlank(t);
						consume(t, ")");
						openForeach = true;
						linesCollection = new StringWriter();
					}
					else if (cmd.Equals("error"))
					{
						if (openForeach)
						{
							linesCollection.Write("#error");
							nestedOpenError = true;
						}
						else
						{
							openError = true;
							// #error is written out as text, followed by the rest of the line,
							// unless it sits inside a false #if.
							if (!openIfIsFalse)
								writer.Write("#" + cmd);
						}
					}
					else if (cmd.Equals("end"))
					{
						// #end closes the innermost kind in this order: a nested #if or #error in
						// the loop body, then the loop itself, a region, an #error, and finally
						// the #if.
						if (!openIf && !openForeach && !openRegion && !openError)
							throw new System.InvalidOperationException("unexpected '#end'");

						if (openForeach)
						{
							if (nestedOpenIf)
							{
								linesCollection.Write("#end");
								nestedOpenIf = false;
							}
							else if (nestedOpenError)
							{
								linesCollection.Write("#end");
								nestedOpenError = false;
							}
							else
							{
								writeForeach(writer);
							}
						}
						else if (openRegion)
						{
							// just skip it, don't write #end
							openRegion = false;
						}
						else if (openError)
						{
							openError = false;
						}
						else
						{
							openIf = false;
							openIfIsFalse = false;
						}
					}
					else if (cmd.Equals("region") || cmd.Equals("endregion"))
					{
						// Both #region and #endregion open a region that lasts until the next
						// #end. Inside it, text is copied without $ substitution.
						openRegion = true;
						if (!openIfIsFalse)
							writer.Write("#" + cmd);
					}
					else
					{
						throw new System.InvalidOperationException("unknown command: " + cmd);
					}
				}
				else
				{
					if (openForeach)
					{
						linesCollection.Write(c);
					}
					else if (openRegion)
					{
						if (!openIfIsFalse)
							writer.Write(c);
					}
					else if (!openIfIsFalse)
					{
						writer.Write(replace(t, c));
					}
				}
			}
			// Line ends go to the loop body or to the output. Lines inside a false #if vanish
			// completely.
			if (openForeach)
			{
				linesCollection.Write("\r\n");
			}
			else if (!openIfIsFalse)
			{
				writer.Write("\r\n");
			}
		}

		private string replace(Tokenizer t, string tok)
		{
			if (tok.Equals("$"))
				return getValue(t);
			return tok;
		}

		private void writeForeach(StreamWriter writer)
		{
			// Cleared first so that the replayed lines are written to the output and a nested #if
			// is evaluated rather than buffered again.
			openForeach = false;

			// The collection must be an ICollection of strings. A missing one emits the body zero
			// times.
			System.Collections.ICollection coll = (System.Collections.ICollection)map[this.set];
			string oldValue = (string)map[variable];
			if (coll != null)
			{
				int index = 0;
				int collSize = coll.Count;
				IEnumerator it = coll.GetEnumerator();
				while (it.MoveNext())
				{
					string val = (string)it.Current;
					map[variable] = val;
					// ISNOTLAST is true for every element but the last; for three elements it runs
					// true, true, false.
					if (++index == collSize)
					{
						map["ISNOTLAST"] = false;
					}
					else
					{
						map["ISNOTLAST"] = true;
					}
					using (StringReader stReader = new StringReader(linesCollection.ToString()))
					{
						string line;
						while ((line = stReader.ReadLine()) != null)
							processLine(line, writer);
					}
				}
			}
			// Restores whatever the variable held before the loop, or null if it held nothing.
			map[variable] = oldValue;
			linesCollection = null;
		}

		private static bool EqualsIgnoreCase(string a, string b)
		{
			return StringComparer.OrdinalIgnoreCase.Equals(a, b);
		}

		/// <summary>
		/// Accepted forms are ($a), ($a &amp;&amp; $b ...) and ($a || $b ...); &amp;&amp; and ||
		/// cannot be mixed. A value counts as true only if its text is "true" in any casing, so a
		/// bool false, whose ToString is "False", reads as false. Operands fold left to right: with
		/// $a = "true" and $b = "no", &amp;&amp; gives false and || gives true.
		/// </summary>
		private bool evaluateIfCondition(Tokenizer t)
		{
			bool and = false;
			bool or = false;
			consume(t, "(");
			consume(t, "$");
			string left = getValue(t);
			bool res = EqualsIgnoreCase(left, "true");
			string tok = nextNonBlank(t);

			while (!tok.Equals(")"))
			{
				if (tok.Equals("&"))
				{
					tok = next(t);
					if (!tok.Equals("&"))
						throw new System.InvalidOperationException("'&&' expected, but found: " + tok);
					if (or)
						throw new System.InvalidOperationException("expression not supported");
					and = true;

				}
				else if (tok.Equals("|"))
				{
					tok = next(t);
					if (!tok.Equals("|"))
						throw new System.InvalidOperationException("'||' expected, but found: '" + tok + "'");
					if (and)
						throw new System.InvalidOperationException("expression not supported");
					or = true;

				}
				else if (tok.Equals("$"))
				{
					bool val = EqualsIgnoreCase(getValue(t), "true");
					if (and)
					{
						res = (res ? val : false);
					}
					else
					{
						res = (res ? true : val);
					}
				}
				else
				{
					throw new System.InvalidOperationException("invalid character: " + tok);
				}

				tok = nextNonBlank(t);
			}
			return res;
		}
	}
}
