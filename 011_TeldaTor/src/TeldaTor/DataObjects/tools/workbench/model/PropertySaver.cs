/*
 * Edits a properties file in place. load records every line of the file in order and notes the key
 * of each property line; later add, remove and println calls change that list or append to it.
 * Lines live as PropLine objects in lines, values maps each key to its current text, and each
 * PropLine looks its key up in values when written. A key whose value is still null, as load
 * leaves it, is written back as its original text, so untouched properties, comments and layout
 * survive a load/store round trip. The fill mode decides whether values that are null or equal to
 * a default are dropped, kept only when already present, or always written. load, setProperty and
 * store lock on the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TeldaTor.metadata;
using TeldaTor.Appl.ltm;
using TeldaTor.util;
using TeldaTor.DataObjects.util;

namespace TeldaTor.DataObjects.tools.workbench.model
{
		/// <summary> PropertySaver is a properties store that saves empty properties
		/// when specified to do so.
		/// </summary>
		public class PropertySaver
		{

            /// <summary>
            /// One line of the file. line holds raw text for loaded lines, comments and blanks; key
            /// is set for property lines, and setProperty creates key-only PropLines for new
            /// properties.
            /// </summary>
            private class PropLine
            {
                private PropertySaver propSaver;

                internal String line;

                internal String key;
                /// <summary>
                /// Next physical line of a backslash-continued property; removeLine follows this
                /// chain so continuations are removed together with their first line.
                /// </summary>
                internal PropLine nextPropLine;

                public PropLine(PropertySaver enclosingInstance)
                {
                    propSaver = enclosingInstance;
                }
                /// <summary>
                /// A key with a non-null value is rewritten as escaped "key=value", and a loaded
                /// key not yet changed returns its original text. A key absent from values prints
                /// as "key=" in verbose mode; in other modes it prints its raw line, which is null
                /// for lines made by setProperty.
                /// </summary>
                override public String ToString()
                {
                    if (key != null)
                    {
                        if (propSaver.values.Contains(key))
                        {
                            String value = (String)propSaver.values[key];
                            if (value == null)
                                return line;
                            return
                            propSaver.saveConvert(key, true) + "=" + propSaver.saveConvert(value, false);
                        }
                        else if (propSaver.mode == PROP_FILL_MODE_VERBOSE)
                        {
                            return propSaver.saveConvert(key, true) + "=";
                        }
                    }
                    return line;
                }

                public virtual void setNextLine(PropLine nextPropLine)
                {
                    this.nextPropLine = nextPropLine;
                }
            }

			
			public const System.String Encoding = "utf-8";
			
			private static readonly char[] hexDigit = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
			/// <summary> The property is removed from the saver</summary>
			public const int PROP_FILL_MODE_MIN = 0;
			/// <summary> Property without default value will not be saved.</summary>
			public const int PROP_FILL_MODE_KEEP = 1;
			/// <summary> All properties will be saved.</summary>
			public const int PROP_FILL_MODE_VERBOSE = 2;
			
			private IDictionary filterTokens;
			
			/// <summary>
			/// Characters that end a key while loading; a backslash placed before one keeps it in
			/// the key.
			/// </summary>
			private const System.String keyValueSeparators = "=: \t\r\n\f";
			
			/// <summary> The file may contain comments and empty lines. These will be lost, unless
			/// they are stored in a PropLine.
			/// </summary>
			private ArrayList lines = new ArrayList();
			/// <summary>
			/// Starts in KEEP mode, where a null or default value updates a key that is already
			/// present but never adds a new one.
			/// </summary>
			private int mode = PROP_FILL_MODE_KEEP;
			/// <summary>
			/// Characters escaped with a backslash on save, adding '#' and '!' so saved text cannot
			/// start a comment.
			/// </summary>
			private const System.String specialSaveChars = "=: \t\r\n\f#!";
			private const System.String whiteSpaceChars = " \t\r\n\f";
			
			/// <summary>
			/// Maps each key to its current text; null marks a key read by load and not set since.
			/// </summary>
			private Hashtable values = new Hashtable();
						
			
			public PropertySaver()
			{
			}
			
			public virtual IDictionary getFilterTokens()
			{
				return filterTokens;
			}
			
			public virtual void setFilterTokens(IDictionary filterTokens)
			{
				this.filterTokens = filterTokens;
			}
			
			private System.String filter(System.String value)
			{
				if (filterTokens != null && value != null)
				{
					if (value.StartsWith("@", StringComparison.Ordinal) && value.EndsWith("@", StringComparison.Ordinal))
					{
					String filtervalue = ClassDiagram.getProperty(filterTokens, value.Substring(1, (value.Length - 2) - (1)));
					if (filtervalue != null)
					{
						value = filtervalue;
					}
					}
				}
				return value;
			}
			
			/// <summary> Adds a property</summary>
			/// <param name="property">Property key
			/// </param>
			/// <param name="value">Property value which may be null.
			/// </param>
			/// <param name="defaultValue">Property default value which value is saved if the property's value
			/// is null. Null is treated like an empty string.
			/// </param>
			
			public virtual void  add(System.String property, System.String value, System.String defaultValue)
			{
				// A null value takes the default, so the comparison below treats it as unchanged.
				if (value == null)
				{
					value = defaultValue;
				}
				// Example in KEEP mode with default "10": add("p", "10", "10") does nothing for a
				// new key but rewrites "p=10" if p was loaded. In MIN mode the same call deletes p
				// and its lines, and in VERBOSE mode it is always written.
				if (mode != PROP_FILL_MODE_VERBOSE)
				{
					if (defaultValue != null && defaultValue.Equals(value))
					{
						if (mode == PROP_FILL_MODE_MIN)
						{
							removeProperty(property);
							return ;
						}
						else if (mode == PROP_FILL_MODE_KEEP)
						{
							if (!values.ContainsKey(property))
							{
								return ;
							}
						}
					}
				}
				add(property, value);
			}

            /// <summary> Removes a property from the saver object.</summary>
            /// <param name="property">The key, the property name. This must not be a wild card!
            /// </param>
            private void removeProperty(String property)
            {
                // Deletes the key from values and every line carrying it, together with each
                // line's continuation chain.
                values.Remove(property);
                {
                    for (var i = 0; i < lines.Count; i++)
                    {
                        PropLine propLine = (PropLine)lines[i];
                        if (propLine.key != null && propLine.key.Equals(property))
                        {
                            removeLine(propLine);
                            // Removal shifted later lines down by one, so this index is checked
                            // again on the next pass.
                            i--;
                        }
                    }
                }
            }
			
			/// <summary> Removes a line including the chained following comment lines.</summary>
			/// <param name="propLine">
			/// </param>
			/// <returns> The number of removed lines.
			/// </returns>
			private int removeLine(PropLine propLine)
			{
				// Walks the continuation chain from propLine and removes each line from lines; the
				// match is by reference, since PropLine does not override Equals.
				int n = 0;
				for (; propLine != null; propLine = propLine.nextPropLine)
				{
					lines.Remove(propLine);
					n++;
				}
				return n;
			}

            /// <summary> Removes all properties with the prefix in the key.
            /// 
            /// The treatment as prefix/wild card is done at the wirte time.
            /// </summary>
            /// <param name="property">
            /// </param>	
            public virtual void removePropertyWild(System.String property)
            {
                // Removes the exact key first, then every key starting with the prefix.
                values.Remove(property);
                {
                    {
                        {
                            // wild card
                            List<String> found = new List<String>();
                            {
                                // Keys are collected first and removed afterwards, because a
                                // Hashtable cannot be changed while its key enumerator is running.
                                System.Collections.IEnumerator _enum = values.Keys.GetEnumerator();
                                while (_enum.MoveNext())
                                {
                                    System.String key = (System.String)_enum.Current;
                                    if (key != null && key.StartsWith(property, StringComparison.Ordinal))
                                    {
                                        found.Add(key);
                                    }
                                }
                            }
                            System.Collections.IEnumerator _enum2 = found.GetEnumerator();
                            while (_enum2.MoveNext())
                            {
                                System.String key = (System.String)_enum2.Current;
                                values.Remove(key);
                            }
                        }
                        {
                            for (var i = 0; i < lines.Count; i++)
                            {
                                PropLine propLine = (PropLine)lines[i];
                                
                                // Lines are matched on raw text as well as on key, so a comment
                                // line beginning with the prefix text is removed too; the value of
                                // any matched key is cleared as well.
                                if ((propLine.line != null && propLine.line.StartsWith(property, StringComparison.Ordinal))
                                    || (propLine.key != null && propLine.key.StartsWith(property, StringComparison.Ordinal)))
                                {
                                    removeLine(propLine);
                                    i--;
                                    if (propLine.key != null)
                                        values.Remove(propLine.key);
                                }
                            }
                        }
                    }
                }
            }
			
			/// <summary> Adds and saves a property ignoring the property value if it is equal to the default
			/// value.
			/// </summary>
			/// <seealso cref="#add(String,String,String)">
			/// </seealso>
			public virtual void  add(System.String property, System.String value, int defaultValue)
			{
				// Delegates with the integer's text, so add("p", "5", 5) counts as the default.
				System.String defaultValueStr = System.Convert.ToString(defaultValue);
				add(property, value, defaultValueStr);
			}
			
			/// <summary> Adds and saves a property ignoring the property value if it is equal to the default
			/// value.
			/// </summary>
			/// <seealso cref="#add(String,String,String)">
			/// </seealso>
			public virtual void  add(System.String property, System.String value, bool defaultValue)
			{
				// Uses lower-case "true"/"false", the same text the bool add writes, so the
				// default comparison matches exactly.
				System.String defaultValueStr = defaultValue?"true":"false";
				add(property, value, defaultValueStr);
			}
			
			/// <summary> Adds a property</summary>
			/// <param name="property">Property key
			/// </param>
			/// <param name="value">Property value which may be null. May be ignored if
			/// <code>mode</code> is not <code>PROP_FILL_MODE_KEEP</code>.
			/// </param>
			public virtual void  add(System.String property, System.String value)
			{
				// Outside VERBOSE, a null value makes MIN remove the property and makes KEEP leave
				// an absent key untouched while clearing a present one to "". In VERBOSE, null
				// reaches setProperty and is saved as an empty value.
				if (mode != PROP_FILL_MODE_VERBOSE)
				{
					if (value == null)
					{
						if (mode == PROP_FILL_MODE_MIN)
						{
							removeProperty(property);
							return ;
						}
						else if (mode == PROP_FILL_MODE_KEEP)
						{
							// preserve empty properties and comments
							if (!values.ContainsKey(property))
							{
								return ;
							}
						}
					}
				}
				// filter runs only on values that will be stored, and setProperty turns null into
				// "".
				setProperty(property, filter(value));
			}
			
			/// <summary> Adds a property</summary>
			/// <param name="property">Property key
			/// </param>
			/// <param name="value">Property value.
			/// </param>
			/// <param name="defaultValue">Default value.
			/// </param>
			public virtual void  add(System.String property, bool value, bool defaultValue)
			{
				// Applies the same mode rules as the string overload, using the bool before it is
				// turned into text.
				if (value == defaultValue)
				{
					if (mode == PROP_FILL_MODE_MIN)
					{
						removeProperty(property);
						return ;
					}
					else if (mode == PROP_FILL_MODE_KEEP)
					{
						// preserve empty properties and comments
						if (!values.ContainsKey(property))
						{
							return ;
						}
					}
				}
				add(property, value?"true":"false");
			}
			
			/// <summary> @see #add(String,String)</summary>
			public virtual void  add(System.String property, int value)
			{
				// No default comparison is made and the text is never null, so in every mode the
				// value is stored.
				add(property, System.Convert.ToString(value));
			}
			
			
			/// <summary>
			/// Merges defaults with props, props winning on shared keys. It then writes
			/// property=cname and each merged entry as "property.key", passing the matching default
			/// so that entries equal to it follow the mode rules. Example: property "cache" with
			/// props {size=5} and defaults {size=5} writes no cache.size line in MIN mode, or in
			/// KEEP mode when it was not loaded.
			/// </summary>
			public virtual void  add(System.String property, System.String cname, IDictionary props, IDictionary defaults)
			{
				// Combine defaults and set values
				IDictionary m = new Hashtable(defaults != null ? defaults.Count : 0);
				if (defaults != null)
				{
					global::SupportClass.MapSupport.PutAll(m, defaults);
				}
				// Copied in after defaults, so a key set in both maps takes the props value.
				global::SupportClass.MapSupport.PutAll(m, props);
				props = m;
				
				// cname goes through the two-argument add, so a null class name follows that
				// mode's null rules.
				add(property, cname);
				if (props.Count != 0)
				{
					System.Collections.IEnumerator _enum = ((ArrayList) new global::SupportClass.HashSetSupport(props)).GetEnumerator();
					while (_enum.MoveNext())
					{
						System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry) _enum.Current;
						System.String key = (System.String) de.Key;
						// Values and defaults are cast to String, so both maps must hold string
						// values.
						add(property + "." + key, (System.String) de.Value, defaults != null ? (System.String) defaults[key] : null);
					}
				}
			}
			
			/// <summary> Print a line of comment to the <code>PropertySaver</code> file.
			/// If the line of comment already exists then it is not writen again.
			/// </summary>
			/// <param name="s"> a <code>String</code> object comment.
			/// </param>
			public virtual void  println(System.String s)
			{
				// The prefixed text is compared against every raw line, so the same comment is
				// added only once.
				s = "# " + s;
				System.Collections.IEnumerator it = lines.GetEnumerator();
				while (it.MoveNext())
				{
					PropLine l = (PropLine) it.Current;
					if (l.line != null && l.line.Equals(s))
						return ;
				}
				addLine(s);
			}
			
			/// <summary> Print a line of comment to PropertySaver file.
			/// </summary>
			private PropLine addLine(System.String s)
			{
				// Creates a keyless line; load and println use the returned object to attach a key
				// or a continuation chain.
				PropLine l = new PropLine(this);
				l.line = s;
				lines.Add(l);
				return l;
			}
			
			/// <summary> Print a blank line to the <code>PropertySaver</code> file.</summary>
			public virtual void  println()
			{
				// Not checked for duplicates; store later folds runs of blank lines into one.
				addLine("");
			}
			
			public virtual int getMode()
			{
				return mode;
			}
			
			
			
			/// <param name="mode">one of the PROP_FILL_MODE_* constants.
			/// </param>
			public virtual void  setMode(int mode)
			{
				this.mode = mode;
			}


            /// <summary> Reads a property list</summary>
            /// <param name="inStream">The input stream.
            /// </param>
            public virtual void load(System.IO.Stream inStream)
            {
                System.IO.StreamReader br;

                {
                    lock (this)
                    {
                        // Both inner readers wrap inStream with UTF-8, and the outer reader takes
                        // the base stream and that encoding, so the file is read as UTF-8.
                        br = new System.IO.StreamReader(new System.IO.StreamReader(inStream, System.Text.Encoding.GetEncoding(Encoding)).BaseStream, new System.IO.StreamReader(inStream, System.Text.Encoding.GetEncoding(Encoding)).CurrentEncoding);
                        try
                        {
                            // Only lines is reset; values keeps entries from earlier calls, and
                            // keys found below are set back to null.
                            lines.Clear();

                            while (true)
                            {
                                System.String line, key;
                                line = br.ReadLine();
                                if (line == null)
                                    break;
                                // Every physical line is kept, including blanks and comments,
                                // before it is parsed.
                                PropLine propLine = addLine(line);

                                if (line.Length > 0)
                                {
                                    // Find start of key
                                    int len = line.Length;
                                    int keyStart;
                                    for (keyStart = 0; keyStart < len; keyStart++)
                                        if (whiteSpaceChars.IndexOf(line[keyStart]) == - 1)
                                            break;
                                    // Blank lines are ignored

                                    if (keyStart != len)
                                    {

                                        // Continue lines that end in slashes if they are not comments
                                        char firstChar = line[keyStart];
                                        // Lines whose first non-blank character is '#' or '!' are
                                        // comments and get no key.
                                        if (firstChar != '#' && firstChar != '!')
                                        {

                                            PropLine lastPropLine = propLine;
                                            // Each continuation line is stored as its own
                                            // PropLine, chained to the previous one, and joined
                                            // into the logical line without the trailing backslash
                                            // or the next line's leading blanks: "a=1\" followed
                                            // by "   2" becomes "a=12".
                                            while (continueLine(line))
                                            {
                                                System.String nextLine = br.ReadLine();
                                                PropLine nextPropLine = addLine(nextLine);
                                                lastPropLine.setNextLine(nextPropLine);
                                                lastPropLine = nextPropLine;
                                                // At end of file the chain gets a line with null
                                                // text, and the join adds nothing.
                                                if (nextLine == null)
                                                    nextLine = "";
                                                System.String loppedLine = line.Substring(0, (len - 1) - (0));
                                                // Advance beyond whitespace on new line
                                                int startIndex;
                                                for (startIndex = 0; startIndex < nextLine.Length; startIndex++)
                                                    if (whiteSpaceChars.IndexOf(nextLine[startIndex]) == - 1)
                                                        break;
                                                nextLine = nextLine.Substring(startIndex, (nextLine.Length) - (startIndex));
                                                line = new System.Text.StringBuilder(loppedLine + nextLine).ToString();
                                                len = line.Length;
                                            }

                                            // Find separation between key and value
                                            int separatorIndex;
                                            for (separatorIndex = keyStart; separatorIndex < len; separatorIndex++)
                                            {
                                                char currentChar = line[separatorIndex];

                                                // Skips the escaped character, so "my\ key=v" keeps
                                                // "my\ key" as the key.
                                                if (currentChar == '\\')
                                                    separatorIndex++;

                                                else if (keyValueSeparators.IndexOf(currentChar) != - 1)
                                                    break;
                                            }

                                            // Get the key
                                            key = line.Substring(keyStart, (separatorIndex) - (keyStart));

                                            // Only the key is parsed; the value stays null, so the
                                            // line is written back as read until something sets
                                            // it.
                                            values[key] = null;

                                            // propLine.key holds the unescaped form, for example
                                            // "my key", while values above is keyed by the text as
                                            // read.
                                            propLine.key = loadConvert(key);

                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Closing the reader also closes the caller's stream.
                            br.Close();
                        }
                    }
                }
            }

            /*@param line A line which includes both comment or not.
            */
            private bool continueLine(System.String line)
            {
                // Counts trailing backslashes, and an odd count means the last one escapes the
                // line break: "a=x\" continues, while "a=x\\" ends with an escaped backslash and
                // does not.
                int slashCount = 0;
                int index = line.Length - 1;
                while (index >= 0 && line[index--] == '\\')
                    slashCount++;
                return (slashCount % 2 == 1);
            }

            /// <summary> Converts encoded \\uxxx to unicode chars
            /// and changes special saved chars to their original forms
            /// </summary>
            private System.String loadConvert(System.String theString)
            {
                char aChar;
                int len = theString.Length;
                System.Text.StringBuilder outBuffer = new System.Text.StringBuilder(len);

                for (int x = 0; x < len; )
                {
                    aChar = theString[x++];
                    // After a backslash, "u" starts a four-hex-digit code and t, r, n, f map to
                    // control characters; any other escaped character, such as "\=", is kept
                    // without the backslash.
                    if (aChar == '\\')
                    {
                        aChar = theString[x++];
                        if (aChar == 'u')
                        {
                            // Read the xxxx
                            int value = 0;
                            for (int i = 0; i < 4; i++)
                            {
                                aChar = theString[x++];
                                switch (aChar)
                                {

                                    case '0':
                                    case '1':
                                    case '2':
                                    case '3':
                                    case '4':
                                    case '5':
                                    case '6':
                                    case '7':
                                    case '8':
                                    case '9':
                                        value = (value << 4) + aChar - '0';
                                        break;

                                    case 'a':
                                    case 'b':
                                    case 'c':
                                    case 'd':
                                    case 'e':
                                    case 'f':
                                        value = (value << 4) + 10 + aChar - 'a';
                                        break;

                                    case 'A':
                                    case 'B':
                                    case 'C':
                                    case 'D':
                                    case 'E':
                                    case 'F':
                                        value = (value << 4) + 10 + aChar - 'A';
                                        break;

                                    default:
                                        // A non-hex character among the four digits stops the load
                                        // with ArgumentException.
                                        throw new System.ArgumentException("Malformed \\uxxxx encoding.");
                                }

                            }
                            outBuffer.Append((char)value);
                        }
                        else
                        {
                            if (aChar == 't')
                                aChar = '\t';
                            else if (aChar == 'r')
                                aChar = '\r';
                            else if (aChar == 'n')
                                aChar = '\n';
                            else if (aChar == 'f')
                                aChar = '\f';
                            outBuffer.Append(aChar);
                        }
                    }
                    else
                        outBuffer.Append(aChar);
                }
                return outBuffer.ToString();
            }

            /// <summary> Converts unicodes to encoded &#92;uxxxx and writes out any of the
            /// characters in specialSaveChars with a preceding slash
            /// </summary>

            private System.String saveConvert(System.String theString, bool escapeSpace)
            {
                // Escapes text for writing, reversing what loadConvert does on reading.
                int len = theString.Length;
                System.Text.StringBuilder outBuffer = new System.Text.StringBuilder(len * 2);

                for (int x = 0; x < len; x++)
                {
                    char aChar = theString[x];
                    switch (aChar)
                    {

                        case ' ':
                            // Spaces are escaped everywhere in keys but only at the start of
                            // values: "a b" saves as "a\ b" when it is a key and as "a b" when it
                            // is a value, while " x" as a value becomes "\ x".
                            if (x == 0 || escapeSpace)
                                outBuffer.Append('\\');
                            outBuffer.Append(' ');
                            break;

                        case '\\':
                            outBuffer.Append('\\');
                            outBuffer.Append('\\');
                            break;

                        case '\t':
                            outBuffer.Append('\\');
                            outBuffer.Append('t');
                            break;

                        case '\n':
                            outBuffer.Append('\\');
                            outBuffer.Append('n');
                            break;

                        case '\r':
                            outBuffer.Append('\\');
                            outBuffer.Append('r');
                            break;

                        case '\f':
                            outBuffer.Append('\\');
                            outBuffer.Append('f');
                            break;

                        default:
                            if (aChar < 0x0020 || aChar > 0x007e)
                            {
                                outBuffer.Append('\\');
                                outBuffer.Append('u');
                                outBuffer.Append(toHex((aChar >> 12) & 0xF));
                                outBuffer.Append(toHex((aChar >> 8) & 0xF));
                                outBuffer.Append(toHex((aChar >> 4) & 0xF));
                                outBuffer.Append(toHex(aChar & 0xF));
                            }
                            else
                            {
                                // '=', ':', '#' and '!' get a backslash so they are not read back
                                // as a separator or a comment marker.
                                if (specialSaveChars.IndexOf(aChar) != - 1)
                                    outBuffer.Append('\\');
                                outBuffer.Append(aChar);
                            }
                            break;

                    }
                }
                return outBuffer.ToString();
            }

            private static char toHex(int nibble)
            {
                // Masks to the low four bits, so any int selects a valid hex digit.
                return (char)hexDigit[(nibble & 0xF)];
            }

            public virtual void setProperty(System.String key, System.String value)
            {
                lock (this)
                {
                    // A null key is ignored, and a null value is stored as an empty string.
                    if (key != null)
                    {
                        if (value == null)
                        {
                            value = "";
                        }

                        // A new key gets a PropLine without raw text at the end of the file; an
                        // existing key keeps its place and only its value changes.
                        if (!values.ContainsKey(key))
                        {
                            PropLine newLine = new PropLine(this);
                            lines.Add(newLine);
                            newLine.key = key;
                        }

                        values[key] = value;
                    }
                }
            }

            public virtual void store(System.IO.Stream stream)
            {
                System.IO.StreamWriter writer;

                {
                    lock (this)
                    {
                        // Same wrapping as in load, so output is encoded as UTF-8 onto the
                        // caller's stream.
                        writer = new System.IO.StreamWriter(new System.IO.StreamWriter(stream, System.Text.Encoding.GetEncoding(Encoding)).BaseStream, new System.IO.StreamWriter(stream, System.Text.Encoding.GetEncoding(Encoding)).Encoding);
                        try
                        {
                            bool lastLineWasEmpty = false;
                            System.Collections.IEnumerator it = lines.GetEnumerator();
                            while (it.MoveNext())
                            {
                                PropLine propLine = (PropLine)it.Current;

                                // ToString supplies either the current "key=value" text or the
                                // original line.
                                System.String line = propLine.ToString();

                                // Null or empty text counts as blank. A run of blanks is written
                                // as a single empty line, and only when more text follows, so
                                // trailing blanks are dropped.
                                if (MdUtils.isStringNotEmpty(line))
                                {
                                    if (lastLineWasEmpty)
                                    {
                                        writer.WriteLine();
                                        lastLineWasEmpty = false;
                                    }
                                    writer.Write(line);
                                    writer.WriteLine();
                                }
                                else
                                {
                                    lastLineWasEmpty = true;
                                }
                            }
                        }
                        finally
                        {
                            // The writer is flushed but never closed, leaving the stream open for
                            // the caller.
                            writer.Flush();
                        }
                    }
                }
            }
		}
	}
