/*
 * Builds display entries for relational tables and their columns and renders them as sorted,
 * column-aligned text lists. The constructor fills two hashtables keyed by the lowercased canonic
 * table name: one holds the table's FieldDisplay and the other holds its column FieldDisplays.
 * unmap and remap rewrite the mapping text stored in those entries. Every list method first resets
 * the shared static FieldDisplay.BIGGEST_LENGHT, then widens it over the entries it will show,
 * then sorts. Because the width is shared by all instances, the text of any entry depends on the
 * most recent list call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TeldaTor.Relational.metadata;
using TeldaTor.util;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class DatabaseMetaData
	{
		/// <summary>
		/// Keys are lowercased canonic names. Values here are ArrayLists of column FieldDisplays in
		/// the table's cols order, while classToTable holds one table FieldDisplay for each key.
		/// </summary>
		private Hashtable classToColumns = new Hashtable();
		private Hashtable classToTable = new Hashtable();

		/// <summary>
		/// If two tables share a canonic name after lowercasing, the later one overwrites the
		/// earlier. toLowerCase changes only the displayed names and never the keys.
		/// </summary>
		public DatabaseMetaData(Dictionary<string, RelationalTable> classes, bool toLowerCase)
		{
			foreach (RelationalTable rt in classes.Values)
			{
				String canonic = rt.getCanonicName().ToLowerInvariant();
				classToTable[canonic] = new FieldDisplay(rt, toLowerCase);

				ArrayList columns = new ArrayList();
				for (int i = 0; i < rt.cols.Length; i++)
				{
					RelationalColumn rc = rt.cols[i];
					columns.Add (new FieldDisplay(rc, toLowerCase));
				}
				classToColumns[canonic] = columns;
			}
		}

		/// <summary>
		/// Removes all mapping information.
		/// </summary>
		public virtual void unmap()
		{
			// Iterates over a set built from the keys rather than over the live key collection.
			SupportClass.SetSupport it = new SupportClass.HashSetSupport(classToTable.Keys);
			FieldDisplay table = null;
			ArrayList columns = null;

			foreach (string canonic in it)
			{
				table = (FieldDisplay) classToTable[canonic];
				table.setMapping( null);

				columns = (ArrayList) classToColumns[canonic];
				foreach (FieldDisplay column in columns)
				{
					table = (FieldDisplay) column;
					table.setMapping( null);
				}
			}
		}


		public virtual void remap(List<RelationalTable> newMapping)
		{
			// Clearing first means any table missing from newMapping, and all of its columns, end
			// up with a null mapping.
			unmap();

			FieldDisplay table = null;
			ArrayList columns = null;

			for (int tableIndex = newMapping.Count, i = 0; i < tableIndex; i++)
			{
				RelationalTable rt = newMapping[i];
				String canonic = rt.getCanonicName().ToLowerInvariant();

				table = (FieldDisplay) classToTable[canonic];
				if (table != null)
				{
					// Tables get the shortened name from getMapping, but the columns below get the
					// raw comment. Tables that are not in the map are skipped.
					table.setMapping(getMapping(rt.comment));
					columns = (ArrayList) classToColumns[canonic];
					if (columns != null)
					{
						RelationalColumn[] rcs = rt.cols;
						foreach (FieldDisplay column in columns)
						{
							table = (FieldDisplay) column;
							if (table != null)
							{
								for (int j = 0; j < rcs.Length; j++)
								{
									RelationalColumn c = rcs[j];
									// The match ignores case, so display names that were
									// lowercased still match the original column names.
									if (String.Equals(c.name, table.getName(), StringComparison.InvariantCultureIgnoreCase))
									{
										table.setMapping(c.comment);
									}
								}
							}
						}
					}
				}
			}
		}

		public virtual IList getAllTableNames()
		{
			ICollection values = classToTable.Values;
			// The width must be reset and then recomputed before ToString is called, because pad
			// reads it.
			FieldDisplay.BIGGEST_LENGHT = 0;
			foreach (FieldDisplay display in values)
			{
				display.setLenght();
			}
			ArrayList list = new ArrayList();
			foreach (FieldDisplay display in values)
			{
				list.Add(display.ToString());
			}
			list.Sort();
			return list;
		}

		public virtual IList getAllTableNamesForDisplay()
		{
			ICollection values = this.classToTable.Values;
			FieldDisplay.BIGGEST_LENGHT = 0;
			foreach (FieldDisplay display in values)
			{
				display.setLenght();
			}
			// This returns the FieldDisplay objects rather than strings, so their text is worked
			// out later using whatever BIGGEST_LENGHT holds at that moment.
			ArrayList list = new ArrayList(values);
			list.Sort();
			return list;
		}

		public virtual IList getTableNames(string tableName)
		{
			ICollection values = classToTable.Values;
			FieldDisplay.BIGGEST_LENGHT = 0;
			foreach (FieldDisplay display in values)
			{
				// Only unmapped tables and the table named tableName are shown and counted toward
				// the width.
				if (display.getMapping() == null || EqualsIgnoreCase(display.getName(), tableName))
				{
					display.setLenght();
				}
			}

			ArrayList list = new ArrayList();
			foreach (FieldDisplay display in values)
			{
				if (display.getMapping() == null || EqualsIgnoreCase(display.getName(), tableName))
				{
					list.Add(display.ToString());
				}
			}
			list.Sort();
			return list;
		}


		public virtual IList getAllColumnNames (string tableName)
		{
			if (tableName == null)
			{
				return new ArrayList();
			}

			tableName = tableName.ToLowerInvariant();
			// An unknown or null table gives an empty list here, whereas
			// getAllColumnNamesForDisplay returns null.
			if (classToColumns[tableName] == null)
			{
				return new ArrayList();
			}

			ArrayList list = (ArrayList) classToColumns[tableName];
			FieldDisplay.BIGGEST_LENGHT = 0;
			foreach (FieldDisplay display in list)
			{
				display.setLenght();
			}
			ArrayList names = new ArrayList();
			foreach (FieldDisplay display in list)
			{
				names.Add(display.ToString());
			}
			names.Sort();
			return names;
		}

		public virtual IList getAllColumnNamesForDisplay(string tableName)
		{
			if (tableName == null)
			{
				return null;
			}
			tableName = tableName.ToLowerInvariant();
			if (classToColumns[tableName] == null)
			{
				return null;
			}
			ArrayList list = (ArrayList)this.classToColumns[tableName];
			FieldDisplay.BIGGEST_LENGHT = 0;
			foreach (FieldDisplay display in list)
			{
				display.setLenght();
			}
			// This sorts the stored list in place, which reorders the entries held in
			// classToColumns.
			list.Sort();
			return list;
		}

		public virtual bool containsTable(string tableName)
		{
			if (tableName == null)
			{
				return false;
			}
			tableName = tableName.ToLowerInvariant();
			if (classToTable[tableName] == null)
			{
				return false;
			}
			return true;
		}

		private static bool EqualsIgnoreCase (string a, string b)
		{
		    return StringComparer.OrdinalIgnoreCase.Equals(a, b);
		}

		public virtual IList getColumnNames(string tableName, string columnName)
		{
			if (tableName != null)
			{
				tableName = tableName.ToLowerInvariant();
			}
			if (tableName == null || classToColumns[tableName] == null)
			{
				return new ArrayList();
			}

			var list = (ArrayList) classToColumns[tableName];
			FieldDisplay.BIGGEST_LENGHT = 0;
			foreach (FieldDisplay display in list)
			{
				if (display.getMapping() == null || EqualsIgnoreCase(display.getName(), columnName))
				{
					display.setLenght();
				}
			}
			var names = new ArrayList();
			foreach (FieldDisplay display in list)
			{
				if (display.getMapping() == null || EqualsIgnoreCase(display.getName(), columnName))
				{
					names.Add(display.ToString());
				}
			}
			names.Sort();
			return names;
		}

		public class FieldDisplay : IComparable
		{
			public string name;
			public string type;
			public string mapping;
			public const int SPACE_LENGHT = 4;
			/// <summary>
			/// This is static, so it is one width shared by every instance.
			/// </summary>
			public static int BIGGEST_LENGHT;

			public FieldDisplay(RelationalTable table, bool toLowerCase)
			{
				if (toLowerCase)
				{
					this.name = table.getCanonicName().ToLowerInvariant();
				}
				else
				{
					this.name = table.getCanonicName();
				}
				this.mapping = DatabaseMetaData.getMapping(table.comment);
				setLenght();
			}

			public FieldDisplay(RelationalColumn c, bool toLowerCase)
			{
				if (toLowerCase)
				{
					this.name = c.name.ToLowerInvariant();
				}
				else
				{
					this.name = c.name;
				}
				this.mapping = c.comment;

				CharBuf sb = new CharBuf();
				sb.append(c.sqlType);
				// For example, VARCHAR with length 20 gives "VARCHAR(20)", and DECIMAL with length
				// 10 and scale 2 gives "DECIMAL(10,2)".
				if ((c.length != 0) || (c.scale != 0))
				{
					sb.append('(');
					sb.append(c.length);
					if (c.scale != 0)
					{
						sb.append(',');
						sb.append(c.scale);
					}
					sb.append(')');
				}
				this.type = sb.ToString();
				setLenght();
			}

			public virtual string getName()
			{
				return this.name;
			}

			public virtual FieldDisplay getDisplay()
			{
				return this;
			}

			public virtual string getDisplayName()
			{
				return (this.name + this.pad()) + this.mapping;
			}

			private int getNameLenght()
			{
				return this.name.Length;
			}

			public virtual void setName(string name)
			{
				this.name = name;
			}

			private int getMappingLenght()
			{
				// The extra 3 covers the parentheses and the space that ToString puts around the
				// mapping.
				return this.mapping.Length + 3;
			}

			private int getTypeLenght()
			{
				return this.type.Length;
			}

			public virtual string getMapping()
			{
				return this.mapping;
			}

			public virtual void setMapping(string mapping)
			{
				this.mapping = mapping;
			}

			public override string ToString()
			{
				if ((this.mapping == null) && (this.type == null))
				{
					return this.name;
				}
				if ((this.mapping != null) && (this.type == null))
				{
					return (((this.name + this.pad()) + " (") + this.mapping) + ")";
				}
				if ((this.mapping == null) && (this.type != null))
				{
					return (this.name + this.pad()) + this.type;
				}
				// When both mapping and type are set, the output is name, padding, "(mapping) ",
				// then type.
				return ((((this.name + this.pad()) + "(") + this.mapping) + ") ") + this.type;
			}

			/// <summary>
			/// Sorting is ordinal over the rendered text, so the padding and the case of the text
			/// affect the order.
			/// </summary>
			public virtual int CompareTo(object a)
			{
				return String.CompareOrdinal(this.ToString(), a.ToString());
			}

			private int getLenght()
			{
				if ((this.mapping == null) && (this.type == null))
				{
					return this.getNameLenght();
				}
				if ((this.mapping == null) && (this.type != null))
				{
					return this.getNameLenght() + this.getTypeLenght();
				}
				if ((this.mapping != null) && (this.type == null))
				{
					return this.getNameLenght() + this.getMappingLenght();
				}
				if ((this.mapping != null) && (this.type != null))
				{
					return ((this.getNameLenght() + this.getMappingLenght()) + this.getTypeLenght());
				}
				return this.getNameLenght();
			}

			public virtual void setLenght()
			{
				if (BIGGEST_LENGHT < this.getLenght())
				{
					BIGGEST_LENGHT = this.getLenght();
				}
			}

			private string pad()
			{
				// If BIGGEST_LENGHT is 10 and the entry "id" with type "int" has length 5, this
				// adds 9 spaces. That makes "id" plus the spaces plus "int" 14 characters long,
				// which is the width plus 4. The 4 has the same value as SPACE_LENGHT.
				char[] spaces = new char[(Math.Max(BIGGEST_LENGHT, this.getLenght()) - this.getLenght()) + 4];
				for (int i = 0; i < spaces.Length; i++)
				{
					spaces[i] = ' ';
				}
				return new string(spaces);
			}

			public override int GetHashCode()
			{
				return this.name.GetHashCode();
			}

			/// <summary>
			/// Equality and hashing use only the name.
			/// </summary>
			public override bool Equals(object obj)
			{
				return this.name.Equals(((FieldDisplay) obj).name);
			}
		}

		public static string getMapping(string comment)
		{
			if (comment != null)
			{
				if (comment.StartsWith("java.util.", StringComparison.Ordinal))
				{
					// For example, "java.util.List" keeps the last two segments and gives
					// "util.List". Any other dotted comment such as "a.b.Foo" gives "Foo", a
					// comment without dots is returned unchanged, and null gives null.
					int secondLastDot = comment.Substring(0, comment.LastIndexOf('.')).LastIndexOf('.');
					return comment.Substring(secondLastDot + 1, comment.Length - (secondLastDot + 1));
				}
				if (comment.LastIndexOf('.') != -1)
				{
					return comment.Substring(comment.LastIndexOf('.') + 1, comment.Length - (comment.LastIndexOf('.') + 1));
				}
				return comment;
			}
			return null;
		}
	}
}
