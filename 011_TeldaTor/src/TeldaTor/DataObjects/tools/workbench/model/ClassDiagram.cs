/*
 * Keeps the layout of one diagram: a map of entries with positions and an order, a legend
 * position, and a Settings object holding the display flags. Class entries are keyed by qualified
 * name string and table entries by their GraphTable object. Adding, removing and clearing entries,
 * renaming, and moving an entry all set the dirty flag, which only clearDirty resets. Loading
 * happens in two steps: load keeps the raw class lines, and finishLoad later resolves them against
 * the project into ClassInfo entries. save calls finishLoad first and then writes only class
 * entries, never table entries.
 */
using System;
using System.Collections;
using System.Drawing;

using MdClass = TeldaTor.DataObjects.tools.workbench.model.MdClass;
using StringList = TeldaTor.util.StringList;
using StringListParser = TeldaTor.util.StringListParser;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class ClassDiagram
	{
		/// <summary>
		/// Used to turn qualified names back into MdClass objects in finishLoad,
		/// findClassInfo(string) and getClasses.
		/// </summary>
		private MdProject project;
		
		/// <summary>
		/// The legend stays at 600,460 until load or the legend setters change it.
		/// </summary>
		private int legendX = 600;
		private int legendY = 460;
		
		/// <summary>
		/// A mix of keys: string qualified names map to ClassInfo and GraphTable objects map to
		/// TableInfo. getClasses relies on this, treating every string key as a class name.
		/// </summary>
		private IDictionary infoMap = new Hashtable();
		/// <summary>
		/// Not null only between load and finishLoad. Each element is one saved class line: a
		/// qualified name followed by the fields that the entry's save wrote.
		/// </summary>
		private ArrayList linesFromLoad;
		
		private bool dirty;
		
		private Settings settings;
		
		public ClassDiagram(MdProject project)
		{
			settings = new Settings();
			this.project = project;
		}
		
		/// <summary>
		/// The copy's settings are copied and then renamed, so a diagram named "Main" yields "Copy
		/// of Main". The copy does not set the dirty flag.
		/// </summary>
		public ClassDiagram(ClassDiagram s)
		{
            settings = new Settings();
            
			project = s.project;
			
			settings.fillFrom(s.settings);
			settings.setName("Copy of " + s.settings.getName());
			
			legendX = s.legendX;
			legendY = s.legendY;
			
			if (s.linesFromLoad != null)
			{
				// A shallow Clone is enough here because the elements are strings, and the copy
				// resolves these lines itself when its own finishLoad runs.
				linesFromLoad = (ArrayList) s.linesFromLoad.Clone();
			}
			else
			{
				// Each source entry is rebuilt so that it belongs to this diagram. Any entry that
				// is not a ClassInfo is treated as a TableInfo.
				System.Collections.IEnumerator it = (new SupportClass.HashSetSupport(s.infoMap)).GetEnumerator();
				while (it.MoveNext())
				{
					System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry) it.Current;
					System.Object info = entry.Value;
					if (info is ClassInfo)
					{
						info = new ClassInfo(this, (ClassInfo) info);
					}
					else
					{
						info = new TableInfo(this, (TableInfo) info);
					}
					infoMap[entry.Key] = info;
				}
			}
		}

		public virtual MdProject getProject()
		{
			return project;
		}

		public virtual bool isDirty()
		{
			return dirty;
		}
		
		/// <summary>
		/// Adding a class that is already present throws an exception. A new entry's order is the
		/// current entry count, so with 2 entries present the new one gets order 2 and sorts last
		/// in getInfos.
		/// </summary>
		public virtual ClassInfo addClass(MdClass mdClass)
		{
			if (infoMap.Contains(mdClass.getQName()))
			{
				throw new System.ArgumentException("Class already in diagram: " + mdClass);
			}
			ClassInfo info = new ClassInfo(this, mdClass);
			info.setOrder(infoMap.Count);
			infoMap[mdClass.getQName()] = info;
			makeDirty();
			return info;
		}
		
		/// <summary>
		/// Returns null when the class was not in the map, yet still marks the diagram dirty. The
		/// orders of the remaining entries are not renumbered.
		/// </summary>
		public virtual ClassInfo removeClass(MdClass mdClass)
		{
			System.Object info = infoMap[mdClass.getQName()];
			infoMap.Remove(mdClass.getQName());
			ClassInfo theInfo = (ClassInfo) info;
			makeDirty();
			return theInfo;
		}
		
		/// <summary>
		/// Unlike addClass, adding a table that is already present returns the existing entry and
		/// leaves the dirty flag unchanged.
		/// </summary>
		public virtual TableInfo addTable(GraphTable table)
		{
			TableInfo info = (TableInfo) infoMap[table];
			if (info == null)
			{
				info = new TableInfo(this, table);
				info.setOrder(infoMap.Count);
				infoMap[table] = info;
				makeDirty();
			}
			return info;
		}
		
		/// <summary>
		/// Returns null when the table was not present; still marks the diagram dirty.
		/// </summary>
		public virtual TableInfo removeTable(GraphTable table)
		{
			System.Object info = infoMap[table];
			infoMap.Remove(table);
			TableInfo theInfo = (TableInfo) info;
			makeDirty();
			return theInfo;
		}
		
		/// <summary>
		/// Pending load lines are left alone, so a later finishLoad will rebuild the class entries
		/// from them.
		/// </summary>
		public virtual void  clear()
		{
			infoMap.Clear();
			makeDirty();
		}
		
		/// <summary>
		/// Writes the diagram under keys that start with prefix. For example, with prefix "d" the keys
		/// are d.name, d.legend, d.general, d.class, d.field, d.class.count, d.class0, d.class1 and
		/// so on.
		/// </summary>
		public virtual void save(PropertySaver p, System.String prefix)
		{
			// Resolves any pending load lines first. Without this step, a diagram that was loaded
			// but never finished would save no classes. Classes the project no longer knows are
			// dropped here.
			finishLoad();
			
			p.add(prefix + ".name", settings.getName());
			StringList l = new StringList();
			l.append(legendX);
			l.append(legendY);
			p.add(prefix + ".legend", l.ToString());
			
			settings.save(p, prefix);
			
			
			ArrayList infos = new ArrayList();
			for (System.Collections.IEnumerator ie = getClassInfos(); ie.MoveNext(); )
			{
				infos.Add(ie.Current);
			}
			// ClassInfo.CompareTo sorts by ordinal qualified name, so the numbering follows names,
			// not diagram order. For example, "a.Z" is written as class0 and "b.A" as class1.
			infos.Sort();
			int classCount = infos.Count;
			p.add(prefix + ".class.count", classCount);
			for (int b = 0; b < classCount; b++)
			{
				ClassInfo ci = (ClassInfo) infos[b];
				// The list is reused for each line: the qualified name, then what Info.save
				// appends (x and then y).
				l.reset();
				l.append(ci.getMdClass().getQName());
				ci.save(l);
				p.add(prefix + ".class" + b, l.ToString());
			}
		}
		
		/// <summary>
		/// A missing name becomes null. A missing legend is parsed as "0,0", which puts the legend
		/// at 0,0 rather than at the default position. The map is emptied at once, and class
		/// entries only appear after finishLoad. The dirty flag is left unchanged.
		/// </summary>
		public virtual void load(System.Collections.IDictionary p, System.String prefix)
		{
			settings.setName(getProperty(p, prefix + ".name"));
			System.String pp = getProperty(p, prefix + ".legend");
			StringListParser lp = new StringListParser(pp == null?"0,0":pp);
			legendX = lp.nextInt();
			legendY = lp.nextInt();
			
			settings.load(p, prefix);
			
			infoMap.Clear();
			System.String classKey = prefix + ".class";
			// A count that is missing or not an integer falls back to 50. Missing lines are
			// skipped instead of stopping the loop, so with class.count 3 and no class1, two lines
			// are kept.
			int classCount = getInt(p, classKey + ".count", 50);
			
			linesFromLoad = new ArrayList(classCount);
			
			for (int b = 0; b < classCount; b++)
			{
				System.String line = getProperty(p, classKey + b);
				if (line != null)
				{
					linesFromLoad.Add(line);
				}
			}
		}
		
		/// <summary>
		/// Does nothing once the pending lines have been consumed, so it can be called any number
		/// of times. The first token of each line is the qualified name; lines for classes the
		/// project cannot find are dropped without notice. Loaded entries keep order 0, because
		/// setOrder is not called here.
		/// </summary>
		public virtual void  finishLoad()
		{
			if (linesFromLoad == null)
			{
				return ;
			}
			
			infoMap.Clear();
			
			int size = linesFromLoad.Count;
			StringListParser p = new StringListParser();
			for (int i = 0; i < size; i++)
			{
				p.setString((System.String) linesFromLoad[i]);
				System.String qname = p.nextString();
				
				MdClass cls = project.findClass(qname);
				if (cls != null)
				{
					ClassInfo ci = new ClassInfo(this, cls);
					ci.load(p);
					infoMap[ci.getMdClass().getQName()] = ci;
				}
			}
			
			// Clearing the lines marks the load as finished; save, dump and the copy constructor
			// test for this.
			linesFromLoad = null;
		}
		
		/// <summary>
		/// Returns null for an absent key. A value that is not a string makes the cast throw.
		/// </summary>
		internal static System.String getProperty(System.Collections.IDictionary p, System.String key)
		{
			if (p.Contains(key))
			{
				return (System.String) p[key];
			}
			return null;
		}
		
		/// <summary>
		/// Returns def for a missing value or one that is not a number. An OverflowException from
		/// Int32.Parse, for example on "99999999999", is not caught.
		/// </summary>
		internal static int getInt(System.Collections.IDictionary p, System.String s, int def)
		{
			System.String value = getProperty(p, s);
			if (value == null)
			{
				return def;
			}
			try
			{
				return System.Int32.Parse(value);
			}
			catch (System.FormatException)
			{
				return def;
			}
		}
		
		public virtual System.String getName()
		{
			return settings.getName();
		}
		
		/// <summary>
		/// The name change marks the diagram dirty, while the legend setters below do not.
		/// </summary>
		public virtual void  setName(System.String name)
		{
			settings.setName(name);
			makeDirty();
		}
		
		public virtual int getLegendY()
		{
			return legendY;
		}
		
		public virtual void  setLegendY(int legendY)
		{
			this.legendY = legendY;
		}
		
		public virtual int getLegendX()
		{
			return legendX;
		}
		
		public virtual void  setLegendX(int legendX)
		{
			this.legendX = legendX;
		}
		
		public virtual ClassInfo findClassInfo(MdClass mdClass)
		{
			// Returns null when the class has no entry.
			return (ClassInfo) infoMap[mdClass.getQName()];
		}
		
		/// <summary>
		/// Returns null when the project does not know the name, even if a stale entry is still
		/// stored under it.
		/// </summary>
		public virtual ClassInfo findClassInfo(System.String qname)
		{
			MdClass cls = project.findClass(qname);
			if (cls == null)
			{
				return null;
			}
			return findClassInfo(cls);
		}
		
		public virtual TableInfo findTableInfo(GraphTable table)
		{
			return (TableInfo) infoMap[table];
		}
		
		/// <summary>
		/// Returns a new list of both class and table entries, sorted by ascending order.
		/// ArrayList.Sort is not stable, so entries with equal orders, such as freshly loaded ones
		/// that all have order 0, come back in no fixed sequence.
		/// </summary>
		public virtual ICollection getInfos()
		{
            System.Collections.ArrayList list = new System.Collections.ArrayList(infoMap.Values);
			list.Sort(new InfoComparer());
			return list;
		}
		
		/// <summary>
		/// Returns a snapshot of only the ClassInfo entries, in hash table order and unsorted.
		/// </summary>
		public virtual System.Collections.IEnumerator getClassInfos()
		{
			System.Collections.ArrayList coll = new System.Collections.ArrayList();
            System.Collections.IEnumerator it = infoMap.Values.GetEnumerator();
			while (it.MoveNext())
			{
                System.Object o = it.Current;
                if (o is ClassInfo)
                {
                    coll.Add(o);
                }
			}
			return coll.GetEnumerator();
		}
		
		/// <summary>
		/// Gets the classes.</summary>
		/// <returns></returns>
		public virtual SupportClass.SetSupport getClasses()
		{
			SupportClass.HashSetSupport classes = new SupportClass.HashSetSupport();
            System.Collections.IEnumerator it = (new SupportClass.HashSetSupport(infoMap.Keys)).GetEnumerator();
			while (it.MoveNext())
			{
				System.Object o = it.Current;
				if (o is System.String)
				{
					MdClass cls = project.findClass((System.String) o);
					if (cls != null)
					{
						classes.Add(cls);
					}
				}
			}
			return classes;
		}
		
		/// <summary>
		/// Set by add, remove, clear, setName and Info.setX or setY; cleared only by clearDirty.
		/// </summary>
		private void  makeDirty()
		{
			dirty = true;
		}
		
		///<summary> Clears the dirty flag.</summary>
		public virtual void  clearDirty()
		{
			dirty = false;
		}
		
		/// <summary>
		/// Returns a string representation of the receiver.
		/// </summary>
		public override System.String ToString()
		{
			return base.ToString() + " " + getName();
		}
		
        public virtual Settings getSettings()
        {
            return settings;
        }
		
		/// <summary>
		/// Prints the raw lines while a load is still pending and the class entries otherwise. It
		/// does not call finishLoad, so printing leaves the state unchanged.
		/// </summary>
		public virtual void  dump()
		{
			System.Console.Out.WriteLine(this);
			if (linesFromLoad != null)
			{
				System.Console.Out.WriteLine("finishLoad not called yet");
				int size = linesFromLoad.Count;
				for (int i = 0; i < size; i++)
				{
					System.Console.Out.WriteLine(linesFromLoad[i]);
				}
			}
			else
			{
				System.Collections.IEnumerator it = getClassInfos();
				while (it.MoveNext())
				{
					System.Console.Out.WriteLine(it.Current);
				}
			}
			System.Console.Out.WriteLine("---");
		}
		
		/// <summary>
		/// Helper class for sorting
		/// </summary>
		class InfoComparer : System.Collections.IComparer
		{
            /// <summary>
            /// Subtracts the orders: for orders 3 and 1 it returns 2, so the entry with order 3
            /// sorts after the one with order 1.
            /// </summary>
            public virtual int Compare(System.Object o1, System.Object o2)
            {
            	Info i1 = (Info) o1;
            	Info i2 = (Info) o2;
            	return i1.order - i2.order;
            }
		}
		
		//	 data classes
		
		/// <summary>
		/// Describes an item in the diagram.
		/// </summary>
		public abstract class Info : System.IComparable
		{
			/// <summary>
			/// Returns whatever object a caller attached through setCell; it is null until one is
			/// attached.
			/// </summary>
			abstract public System.Object getCell();

			private ClassDiagram diagram;
			
			private int x;
			private int y;
			
			/// <summary>
			/// Internal so that InfoComparer can read it directly.
			/// </summary>
			internal int order;
			
			/// <summary>
			/// Neither save nor load includes this flag, and the copy constructors do not copy it.
			/// </summary>
			private bool under;
			
			public Info(ClassDiagram d)
			{
				this.diagram = d;
			}
			
			/// <summary>
			/// Copies only the position and the owning diagram; order and the under flag keep their
			/// defaults of 0 and false.
			/// </summary>
			public Info(Info s)
			{
				x = s.x;
				y = s.y;
				diagram = s.diagram;
			}
			
			/// <summary>
			/// Copies the position from the source entry but binds the entry to the given diagram.
			/// </summary>
			public Info(ClassDiagram d, Info s):this(s)
			{
				diagram = d;
			}

			public virtual int getX()
			{
				return x;
			}

			/// <summary>
			/// Marks the owning diagram dirty, so every entry needs a non-null diagram before it is
			/// moved.
			/// </summary>
			public virtual void  setX(int x)
			{
				this.x = x;
				diagram.makeDirty();
			}

			public virtual int getY()
			{
				return y;
			}

			public virtual void  setY(int y)
			{
				this.y = y;
				diagram.makeDirty();
			}

			/// <summary>
			/// A rectangle of zero size located at the entry's position.
			/// </summary>
			public virtual Rectangle getRect()
			{
				return new Rectangle(x, y, 0, 0);
			}

			public virtual int getOrder()
			{
				return order;
			}

			/// <summary>
			/// Unlike setX and setY, this does not mark the diagram dirty.
			/// </summary>
			public virtual void  setOrder(int order)
			{
				this.order = order;
			}

			public virtual bool isUnder()
			{
				return under;
			}

			public virtual void  setUnder(bool under)
			{
				this.under = under;
			}
			
			/// <summary>
			/// Appends x and then y; load must read them back in that same order.
			/// </summary>
			public virtual void  save(StringList l)
			{
				l.append(x);
				l.append(y);
			}
			
			public virtual void  load(StringListParser p)
			{
				x = p.nextInt();
				y = p.nextInt();
			}
			
			/// <summary>
			/// Used by the Sort in ClassDiagram.save to order entries for writing.
			/// </summary>
			abstract public int CompareTo(System.Object obj);
			/// <summary>
			/// Returns a string representation of the receiver.
			/// </summary>
			public override System.String ToString()
			{
				return "(" + x + ", " + y + ")";
			}
		}
		
		/// <summary>
		/// Describes a class in the diagram.
		/// </summary>
		public class ClassInfo : Info
		{
			private MdClass mdClass;
			private System.Object cell;
			
			public ClassInfo(ClassDiagram enclosingInstance, MdClass mdClass):base(enclosingInstance)
			{
				this.mdClass = mdClass;
			}
			
			public ClassInfo(ClassDiagram enclosingInstance, ClassInfo s):base(enclosingInstance, s)
			{
				mdClass = s.mdClass;
			}

			public virtual MdClass getMdClass()
			{
				return mdClass;
			}

			/// <summary>
			/// Returns a string representation of the receiver.
			/// </summary>
			public override System.String ToString()
			{
				return mdClass.getName() + base.ToString();
			}
			
			public virtual void  setCell(System.Object cell)
			{
				this.cell = cell;
			}
			
			/// <summary>
			/// Compares by ordinal qualified name. Comparing against a TableInfo makes the cast
			/// throw.
			/// </summary>
			public override int CompareTo(System.Object o)
			{
				ClassInfo i = (ClassInfo) o;
				return string.CompareOrdinal(mdClass.getQName(), i.mdClass.getQName());
			}

			public override System.Object getCell()
			{
				return cell;
			}
		}
		
		/// <summary>
		/// Describes a table in the diagram.
		/// </summary>
		public class TableInfo : Info
		{
			public virtual GraphTable getTable()
			{
				return table;
			}
			
			private GraphTable table;
			private System.Object cell;
			
			public TableInfo(ClassDiagram enclosingInstance, GraphTable table):base(enclosingInstance)
			{
				this.table = table;
			}
			
			public TableInfo(ClassDiagram enclosingInstance, TableInfo s):base(enclosingInstance, s)
			{
				table = s.table;
			}
			
			/// <summary>
			/// Returns a string representation of the receiver.
			/// </summary>
			public override System.String ToString()
			{
				return table.getName() + base.ToString();
			}
			
			/// <summary>
			/// Compares tables by ordinal name. Comparing against a ClassInfo makes the cast throw.
			/// </summary>
			public override int CompareTo(System.Object o)
			{
				TableInfo i = (TableInfo) o;
				return string.CompareOrdinal(table.getName(), i.table.getName());
			}

			public override System.Object getCell()
			{
				return cell;
			}

			public virtual void setCell(System.Object cell)
			{
				this.cell = cell;
			}
		}
		
		/// <summary>
		/// Settings for the display.
		/// </summary>
		public class Settings
		{
			/// <summary>
			/// Key suffixes appended after the prefix by save and load.
			/// </summary>
			public const System.String KEY_GENERAL = "general";
			public const System.String KEY_CLASS = "class";
			public const System.String KEY_FIELD = "field";
			/// <summary>
			/// Values stored in style; a new Settings starts with STYLE_BEZIER.
			/// </summary>
			public const int STYLE_ORTHOGONAL = 11;
			public const int STYLE_QUADRATIC = 12;
			public const int STYLE_BEZIER = 13;
			private System.String name;
			private int style = STYLE_BEZIER;
			private bool showLegend = true;
			private bool printHeader = true;
			private bool className = true;
			private bool classPackage;
			private bool classTable = true;
			private bool classTableFirst;
			private bool classPseudoFields;
			private bool classSimpleFields = true;
			private bool classCache;
			private bool classDeleteOrphans = true;
			private bool classDatastore;
			private bool classClassID;
			private bool classJDBCClassID;
			private bool classDoNotCreateTable;
			private bool classKeyGenerator;
			private bool classOptLocking;
			private bool classUseJoin;
			private bool classJdoFile;
			private bool classObjectIdClass;
			private bool fieldName = true;
			private bool fieldType = true;
			private bool fieldColumnName;
			private bool fieldJDBCType;
			private bool fieldSQLType;
			private bool fieldShowLinkTables;

            public Settings()
			{
            }
			
			public Settings(Settings src)
			{
				fillFrom(src);
			}
			
			/// <summary>
			/// Copies every field, including the name, so callers that want a different name have
			/// to set it afterwards.
			/// </summary>
			public virtual void  fillFrom(Settings s)
			{
				name = s.name;
				
				style = s.style;
				showLegend = s.showLegend;
				printHeader = s.printHeader;
				
				className = s.className;
				classPackage = s.classPackage;
				classTable = s.classTable;
				classTableFirst = s.classTableFirst;
				classPseudoFields = s.classPseudoFields;
				classSimpleFields = s.classSimpleFields;
				classCache = s.classCache;
				classDeleteOrphans = s.classDeleteOrphans;
				classDatastore = s.classDatastore;
				classClassID = s.classClassID;
				classJDBCClassID = s.classJDBCClassID;
				classDoNotCreateTable = s.classDoNotCreateTable;
				classKeyGenerator = s.classKeyGenerator;
				classOptLocking = s.classOptLocking;
				classUseJoin = s.classUseJoin;
				classJdoFile = s.classJdoFile;
				classObjectIdClass = s.classObjectIdClass;
				
				fieldName = s.fieldName;
				fieldType = s.fieldType;
				fieldColumnName = s.fieldColumnName;
				fieldJDBCType = s.fieldJDBCType;
				fieldSQLType = s.fieldSQLType;
				fieldShowLinkTables = s.fieldShowLinkTables;
			}
			
			/// <summary>
			/// Writes the style, then showLegend, then printHeader; decodeGeneral reads them back
			/// in this order.
			/// </summary>
			private System.String encodeGeneral()
			{
				StringList l = new StringList();
				l.append(style);
				l.append(showLegend);
				l.append(printHeader);
				return l.ToString();
			}

            /// <summary>
            /// Null or empty input leaves the current values in place. If parsing fails partway,
            /// the fields read before the failure keep their new values: for example, a valid style
            /// followed by an invalid showLegend updates only the style.
            /// </summary>
            private void decodeGeneral(System.String s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return;
                }
                StringListParser p = new StringListParser(s);
                try
                {
                    style = p.nextInt();
                    showLegend = p.nextBoolean();
                    printHeader = p.nextBoolean();
                }
                catch (System.Exception e)
                {
                    System.Console.Out.WriteLine(e.ToString());
                }
            }
			
			/// <summary>
			/// Writes 17 flags in a fixed order that decodeClass must follow exactly; adding a flag
			/// means changing both methods in step.
			/// </summary>
			private System.String encodeClass()
			{
				StringList l = new StringList();
				l.append(className);
				l.append(classPackage);
				l.append(classTable);
				l.append(classTableFirst);
				l.append(classPseudoFields);
				l.append(classSimpleFields);
				l.append(classCache);
				l.append(classDeleteOrphans);
				l.append(classDatastore);
				l.append(classClassID);
				l.append(classJDBCClassID);
				l.append(classDoNotCreateTable);
				l.append(classKeyGenerator);
				l.append(classOptLocking);
				l.append(classUseJoin);
				l.append(classJdoFile);
				l.append(classObjectIdClass);
				return l.ToString();
			}
			
			/// <summary>
			/// Empty input leaves the flags unchanged. On a parse error, the flags read before it
			/// stay updated and the exception is only printed.
			/// </summary>
			private void  decodeClass(System.String s)
			{
				if (s == null || s.Length == 0)
				{
					return ;
				}
				StringListParser p = new StringListParser(s);
				try
				{
					className = p.nextBoolean();
					classPackage = p.nextBoolean();
					classTable = p.nextBoolean();
					classTableFirst = p.nextBoolean();
					classPseudoFields = p.nextBoolean();
					classSimpleFields = p.nextBoolean();
					classCache = p.nextBoolean();
					classDeleteOrphans = p.nextBoolean();
					classDatastore = p.nextBoolean();
					classClassID = p.nextBoolean();
					classJDBCClassID = p.nextBoolean();
					classDoNotCreateTable = p.nextBoolean();
					classKeyGenerator = p.nextBoolean();
					classOptLocking = p.nextBoolean();
					classUseJoin = p.nextBoolean();
					classJdoFile = p.nextBoolean();
					classObjectIdClass = p.nextBoolean();
				}
				catch (System.Exception e)
				{
					System.Console.Out.WriteLine(e.ToString());
				}
			}
			
			/// <summary>
			/// Writes 6 flags, including fieldJDBCType, in the order decodeField reads them.
			/// </summary>
			private System.String encodeField()
			{
				StringList l = new StringList();
				l.append(fieldName);
				l.append(fieldType);
				l.append(fieldColumnName);
				l.append(fieldJDBCType);
				l.append(fieldSQLType);
				l.append(fieldShowLinkTables);
				return l.ToString();
			}
			
			/// <summary>
			/// Same rules as decodeClass: empty input changes nothing, and a failure keeps the
			/// flags already read.
			/// </summary>
			private void  decodeField(System.String s)
			{
				if (string.IsNullOrEmpty(s))
				{
					return;
				}
				StringListParser p = new StringListParser(s);
				try
				{
					fieldName = p.nextBoolean();
					fieldType = p.nextBoolean();
					fieldColumnName = p.nextBoolean();
					fieldJDBCType = p.nextBoolean();
					fieldSQLType = p.nextBoolean();
					fieldShowLinkTables = p.nextBoolean();
				}
				catch (System.Exception e)
				{
					System.Console.Out.WriteLine(e.ToString());
				}
			}
			
			/// <summary>
			/// Keys are prefix + "." + general, class or field.
			/// </summary>
			public virtual void  save(PropertySaver p, System.String prefix)
			{
				// With the prefix "d", the keys become "d.general", "d.class" and "d.field".
				prefix += ".";
				p.add(prefix + KEY_GENERAL, encodeGeneral());
				p.add(prefix + KEY_CLASS, encodeClass());
				p.add(prefix + KEY_FIELD, encodeField());
			}

			public virtual void  load(System.Collections.IDictionary p, System.String prefix)
			{
				prefix += ".";
				decodeGeneral(getProperty(p, prefix + KEY_GENERAL));
				decodeClass(getProperty(p, prefix + KEY_CLASS));
				decodeField(getProperty(p, prefix + KEY_FIELD));
			}
			
			/// <summary>
			/// Uses the bare keys with no prefix but the same encodings as the prefixed save.
			/// </summary>
			public virtual void  save(System.Collections.IDictionary p)
			{
				p[KEY_GENERAL] = encodeGeneral();
				p[KEY_CLASS] = encodeClass();
				p[KEY_FIELD] = encodeField();
			}
			
			/// <summary>
			/// Missing keys give null, which the decoders treat as nothing to change.
			/// </summary>
			public virtual void  load(System.Collections.IDictionary p)
			{
				decodeGeneral(getProperty(p, KEY_GENERAL));
				decodeClass(getProperty(p, KEY_CLASS));
				decodeField(getProperty(p, KEY_FIELD));
			}
			
			//	model
			
			public virtual System.String getName()
			{
				return name;
			}
			
			public virtual void  setName(System.String name)
			{
				this.name = name;
			}
			
			public virtual int getStyle()
			{
				return style;
			}
			
			public virtual void  setStyle(int style)
			{
				this.style = style;
			}
			
			public virtual bool isPrintHeader()
			{
				return printHeader;
			}
			
			public virtual void  setPrintHeader(bool printHeader)
			{
				this.printHeader = printHeader;
			}
			
			public virtual bool isClassName()
			{
				return className;
			}
			
			public virtual void  setClassName(bool className)
			{
				this.className = className;
			}
			
			public virtual bool isClassPackage()
			{
				return classPackage;
			}
			
			public virtual void  setClassPackage(bool classPackage)
			{
				this.classPackage = classPackage;
			}

			public virtual bool isClassTable()
			{
				return classTable;
			}
			
			public virtual void  setClassTable(bool classTable)
			{
				this.classTable = classTable;
			}
			
			public virtual bool isClassTableFirst()
			{
				return classTableFirst;
			}
			
			public virtual void  setClassTableFirst(bool classTableFirst)
			{
				this.classTableFirst = classTableFirst;
			}

			public virtual bool isClassPseudoFields()
			{
				return classPseudoFields;
			}
			
			public virtual void  setClassPseudoFields(bool classPseudoFields)
			{
				this.classPseudoFields = classPseudoFields;
			}
			
			public virtual bool isClassSimpleFields()
			{
				return classSimpleFields;
			}
			
			public virtual void  setClassSimpleFields(bool classSimpleFields)
			{
				this.classSimpleFields = classSimpleFields;
			}
			
			public virtual bool isFieldName()
			{
				return fieldName;
			}
			
			public virtual void  setFieldName(bool fieldName)
			{
				this.fieldName = fieldName;
			}
			
			public virtual bool isFieldType()
			{
				return fieldType;
			}
			
			public virtual void  setFieldType(bool fieldType)
			{
				this.fieldType = fieldType;
			}
			
			public virtual bool isFieldColumnName()
			{
				return fieldColumnName;
			}
			
			public virtual void  setFieldColumnName(bool fieldColumnName)
			{
				this.fieldColumnName = fieldColumnName;
			}
			
			public virtual bool isFieldJDBCType()
			{
				return fieldJDBCType;
			}
			
			public virtual void  setFieldJDBCType(bool fieldJDBCType)
			{
				this.fieldJDBCType = fieldJDBCType;
			}
			
			public virtual bool isFieldSQLType()
			{
				return fieldSQLType;
			}
			
			public virtual void  setFieldSQLType(bool fieldSQLType)
			{
				this.fieldSQLType = fieldSQLType;
			}
			
			public virtual bool isFieldShowLinkTables()
			{
				return fieldShowLinkTables;
			}
			
			public virtual void  setFieldShowLinkTables(bool fieldShowLinkTables)
			{
				this.fieldShowLinkTables = fieldShowLinkTables;
			}
			
			public virtual bool isClassCache()
			{
				return classCache;
			}
			
			public virtual void  setClassCache(bool classCache)
			{
				this.classCache = classCache;
			}
			
			public virtual bool isClassDeleteOrphans()
			{
				return classDeleteOrphans;
			}
			
			public virtual void  setClassDeleteOrphans(bool classDeleteOrphans)
			{
				this.classDeleteOrphans = classDeleteOrphans;
			}
			
			public virtual bool isClassDatastore()
			{
				return classDatastore;
			}
			
			public virtual void  setClassDatastore(bool classDatastore)
			{
				this.classDatastore = classDatastore;
			}
			
			public virtual bool isClassClassID()
			{
				return classClassID;
			}
			
			public virtual void  setClassClassID(bool classClassID)
			{
				this.classClassID = classClassID;
			}
			
			public virtual bool isClassJDBCClassID()
			{
				return classJDBCClassID;
			}
			
			public virtual void  setClassJDBCClassID(bool classJDBCClassID)
			{
				this.classJDBCClassID = classJDBCClassID;
			}
			
			public virtual bool isClassDoNotCreateTable()
			{
				return classDoNotCreateTable;
			}
			
			public virtual void  setClassDoNotCreateTable(bool classDoNotCreateTable)
			{
				this.classDoNotCreateTable = classDoNotCreateTable;
			}
			
			public virtual bool isClassKeyGenerator()
			{
				return classKeyGenerator;
			}
			
			public virtual void  setClassKeyGenerator(bool classKeyGenerator)
			{
				this.classKeyGenerator = classKeyGenerator;
			}
			
			public virtual bool isClassOptLocking()
			{
				return classOptLocking;
			}
			
			public virtual void  setClassOptLocking(bool classOptLocking)
			{
				this.classOptLocking = classOptLocking;
			}

			public virtual bool isClassUseJoin()
			{
				return classUseJoin;
			}

			public virtual void  setClassUseJoin(bool classUseJoin)
			{
				this.classUseJoin = classUseJoin;
			}
			
			public virtual bool isClassJdoFile()
			{
				return classJdoFile;
			}
			
			public virtual void  setClassJdoFile(bool classJdoFile)
			{
				this.classJdoFile = classJdoFile;
			}
			
			public virtual bool isClassObjectIdClass()
			{
				return classObjectIdClass;
			}
			
			/// <summary>
			/// Sets whether the OID class is to be shown.
			/// </summary>
			public virtual void  setClassObjectIdClass(bool classObjectIdClass)
			{
				this.classObjectIdClass = classObjectIdClass;
			}

            /// <summary>
            /// Gets a value indicating whether any class extra is set.
            /// </summary>
            public virtual bool isAnyClassExtraSet()
            {
                // Counts only the extra class flags, not the name, package, table, pseudo-field or
                // simple-field display flags. Because classDeleteOrphans defaults to true, a new
                // Settings returns true here.
                return classCache || classDeleteOrphans || classDatastore
                    || classClassID || classJDBCClassID || classDoNotCreateTable
                    || classKeyGenerator || classOptLocking
                    || classUseJoin || classJdoFile || classObjectIdClass;
            }
						
			/// <summary>
			/// fieldName and fieldType always count; fieldColumnName and fieldSQLType count only
			/// when isJDBC is true; fieldJDBCType and fieldShowLinkTables never count. With the
			/// defaults the result is 2, and with fieldColumnName also set it becomes 3 for JDBC
			/// and stays 2 otherwise.
			/// </summary>
			public virtual int countFieldFlags(bool isJDBC)
			{
				int count = 0;
				if (fieldName)
				{
					count++;
				}
				if (fieldType)
				{
					count++;
				}
				if (fieldColumnName)
				{
					if (isJDBC)
					{
						count++;
					}
				}
				if (fieldSQLType)
				{
					if (isJDBC)
					{
						count++;
					}
				}
				return count;
			}
			
		
			/// <summary>
			/// Part of the general settings, so it is saved and loaded together with style and
			/// printHeader.
			/// </summary>
			public virtual bool isShowLegend()
			{
				return showLegend;
			}
			
			public virtual void  setShowLegend(bool showLegend)
			{
				this.showLegend = showLegend;
			}
		}
	}
}
