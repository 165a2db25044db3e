/*
 * Keeps the layout of one diagram: a map from MdClass or GraphTable keys to Info entries holding
 * position and insertion order, plus the legend position, a dirty flag and a Settings object of
 * display options. Loading happens in two phases. load stores the saved class lines in
 * linesFromLoad, and finishLoad later resolves each qualified name through the project into
 * ClassInfo entries; save, the copy constructor and dump each handle a load that has not been
 * finished. Only class entries survive save and load, while table entries exist only in memory.
 */
using System;
using System.Collections;
using System.Drawing;
using TeldaTor.util;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class MdClassDiagram
	{
		private MdProject project;
		
		/// <summary>
		/// Keys are MdClass objects mapped to ClassInfo and GraphTable objects mapped to TableInfo.
		/// The copy constructor and getClassInfos tell the two apart by the type of the value.
		/// </summary>
		private System.Collections.IDictionary infoMap = new System.Collections.Hashtable();
		
		/// <summary>
		/// Non-null only between load and finishLoad. It holds the raw saved class lines, whose
		/// names are not yet resolved to MdClass objects.
		/// </summary>
		private System.Collections.ArrayList linesFromLoad;
		/// <summary>
		/// Starting legend position. load replaces it, using 0,0 when the legend key is missing.
		/// </summary>
		private int legendX = 600;
		private int legendY = 460;
		private bool dirty;
		private Settings settings;

		public MdClassDiagram(MdProject project)
		{
			settings = new Settings();
			this.project = project;
		}

		/// <summary>
		/// Copies another diagram under a new name, so "Main" becomes "Copy of Main". The rest of
		/// the settings are copied by fillFrom.
		/// </summary>
		public MdClassDiagram(MdClassDiagram s)
		{
			settings = new Settings();
			project = s.project;
			settings.fillFrom(s.settings);
			settings.setName("Copy of " + s.settings.getName());
			
			legendX = s.legendX;
			legendY = s.legendY;
			
			// If the source still has unresolved lines, the copy clones those lines and leaves its
			// own map empty, so its own finishLoad builds the entries later.
			if (s.linesFromLoad != null)
			{
				linesFromLoad = (ArrayList) (s.linesFromLoad.Clone());
				return ;
			}
			
			// Each value is replaced by a new entry of the same kind built from it and bound to
			// this diagram. The keys, the MdClass and GraphTable objects, are shared with the
			// source.
			IEnumerator it = new global::SupportClass.HashSetSupport(s.infoMap).GetEnumerator();
			while (it.MoveNext())
			{
				System.Collections.DictionaryEntry e = (System.Collections.DictionaryEntry) it.Current;
				System.Object o = e.Value;
				if (o is ClassInfo)
				{
					o = new ClassInfo(this, (ClassInfo) o);
				}
				else
				{
					o = new TableInfo(this, (TableInfo) o);
				}
				infoMap[e.Key] = o;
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
		/// Throws ArgumentException if the class is already present. The order is the map size
		/// before insertion, so with two entries present the new one gets order 2 and sorts last in
		/// getInfos.
		/// </summary>
		public virtual ClassInfo addClass(MdClass mdClass)
		{
			if (infoMap.Contains(mdClass))
				throw new System.ArgumentException("Class already in diagram: " + mdClass);

			ClassInfo info = new ClassInfo(this, mdClass);
			info.setOrder(infoMap.Count);
			infoMap[mdClass] = info;
			makeDirty();
			return info;
		}
		
		/// <summary>
		/// Returns the removed ClassInfo, or null if the class was not in the map. The diagram is
		/// marked dirty in either case.
		/// </summary>
		public virtual ClassInfo removeClass(MdClass mdClass)
		{
			System.Object old = infoMap[mdClass];
			infoMap.Remove(mdClass);
			ClassInfo info = (ClassInfo) old;
			makeDirty();
			return info;
		}
		
		/// <summary>
		/// Unlike addClass, adding a table that is already present returns its existing entry, with
		/// no error and without marking the diagram dirty.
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
		/// Same as removeClass: returns null for an absent table and still marks the diagram dirty.
		/// </summary>
		public virtual TableInfo removeTable(GraphTable table)
		{
			System.Object old = infoMap[table];
			infoMap.Remove(table);
			TableInfo info = (TableInfo) old;
			makeDirty();
			return info;
		}
		
		public virtual void  clear()
		{
			infoMap.Clear();
			makeDirty();
		}
		
		private const string LEGEND = ".legend";
		
		/// <summary>
		/// finishLoad runs first so that lines from a pending load are resolved and written back.
		/// Otherwise the map, which load cleared, would be saved with no classes.
		/// </summary>
		public virtual void  save(PropertySaver p, string prefix)
		{
			finishLoad();
			p.add(prefix + ".name", settings.getName());
			StringList l = new StringList();
			l.append(legendX);
			l.append(legendY);
			p.add(prefix + LEGEND, l.ToString());
			
			settings.save(p, prefix);
			
			// Only class entries are saved; table entries are left out.
			System.Collections.ArrayList sorted = new System.Collections.ArrayList();
			for (System.Collections.IEnumerator ie = getClassInfos(); ie.MoveNext(); )
			{
				sorted.Add(ie.Current);
			}
			// ClassInfo.CompareTo compares qualified names ordinally, so the numbered keys come
			// out in name order and not in hash order.
			sorted.Sort();
			int n = sorted.Count;
			
			// Writes keys such as "prefix.class.count" and "prefix.class0", "prefix.class1"; each line
			// is the qualified name followed by the x and y from Info.save.
			p.add(prefix + ".class.count", n);
			for (int i = 0; i < n; i++)
			{
				ClassInfo i2 = (ClassInfo) sorted[i];
				l.reset();
				l.append(i2.getMdClass().getQName());
				i2.save(l);
				p.add(prefix + ".class" + i, l.ToString());
			}
		}

		/// <summary>
		/// Reads the name, legend and settings at once but only stores the class lines, clearing
		/// every existing entry, tables included. Entries appear once finishLoad runs, either
		/// directly or through save.
		/// </summary>
		public virtual void  load(System.Collections.IDictionary p, string prefix)
		{
			settings.setName(getProperty(p,prefix + ".name"));
			string legend = getProperty(p, prefix + LEGEND);
			StringListParser pp = new StringListParser(legend == null?"0,0":legend);
			legendX = pp.nextInt();
			legendY = pp.nextInt();
			
			settings.load(p, prefix);
			
			infoMap.Clear();
			
			string nbase = prefix + ".class";
			int i;
			// Each number below the count is tried as a key, and keys that yield null are skipped,
			// so gaps in the numbering do not end the loop.
			int n = getInt(p, nbase + ".count", 50);
			linesFromLoad = new ArrayList(n);
			for (i = 0; i < n; i++)
			{
				string s = getProperty(p, nbase + i);
				if (s != null)
					linesFromLoad.Add(s);
			}
		}
		
		/// <summary>
		/// Does nothing unless a load is pending. Each line starts with the qualified class name
		/// and continues with the values read by Info.load. Names the project cannot find are
		/// dropped without notice, and resetting linesFromLoad to null makes later calls do
		/// nothing.
		/// </summary>
		public virtual void  finishLoad()
		{
			if (linesFromLoad == null)
				return ;

			infoMap.Clear();
			
			int n = linesFromLoad.Count;
			StringListParser pp = new StringListParser();
			for (int i = 0; i < n; i++)
			{
				pp.setString((string) linesFromLoad[i]);
				string fqname = pp.nextString();
				MdClass qd = project.findClass(fqname);
				if (qd != null)
				{
					ClassInfo ci = new ClassInfo(this, qd);
					ci.load(pp);
					infoMap[ci.getMdClass()] = ci;
				}
			}
			linesFromLoad = null;
		}
		
		private static string getProperty(System.Collections.IDictionary p, string s)
		{
			return global::TeldaTor.DataObjects.tools.workbench.model.ClassDiagram.getProperty(p, s);
		}
		
		private static int getInt(System.Collections.IDictionary p, string s, int def)
		{
			return global::TeldaTor.DataObjects.tools.workbench.model.ClassDiagram.getInt(p, s, def);
		}
		
		
		public virtual string getName()
		{
			return settings.getName();
		}
		
		/// <summary>
		/// Renaming marks the diagram dirty, while the legend setters below do not.
		/// </summary>
		public virtual void  setName(string name)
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
			return (ClassInfo) infoMap[mdClass];
		}
		
		/// <summary>
		/// Resolves the name through the project first. Returns null when the project has no such
		/// class or the class is not in this diagram.
		/// </summary>
		public virtual ClassInfo findClassInfo(string qname)
		{
			MdClass mc = project.findClass(qname);
			if (mc == null)
				return null;
			return findClassInfo(mc);
		}

		public virtual TableInfo findTableInfo(GraphTable table)
		{
			return (TableInfo) infoMap[table];
		}
		
		/// <summary>
		/// Returns a new list holding every class and table entry, sorted by ascending order value,
		/// which is the map size at the time each entry was added.
		/// </summary>
		public virtual System.Collections.ICollection getInfos()
		{
			System.Collections.ArrayList l = new System.Collections.ArrayList(infoMap.Values);
			l.Sort(new InfoOrderComparator());
			return l;
		}

		/// <summary>
		/// Copies the ClassInfo values into a fresh list, so the returned enumerator walks that
		/// copy and not the live map.
		/// </summary>
		public virtual System.Collections.IEnumerator getClassInfos()
		{
			System.Collections.ArrayList l = new System.Collections.ArrayList();
			System.Collections.IEnumerator it = infoMap.Values.GetEnumerator();
			while (it.MoveNext())
			{
				System.Object o = it.Current;
				if (o is ClassInfo)
				{
					l.Add(o);
				}
			}
			return l.GetEnumerator();
		}
		
		/// <summary>
		/// Returns only the MdClass keys and skips the GraphTable keys.
		/// </summary>
		public virtual global::SupportClass.SetSupport getClasses()
		{
			global::SupportClass.SetSupport s = new global::SupportClass.HashSetSupport();
			System.Collections.IEnumerator it = new global::SupportClass.HashSetSupport(infoMap.Keys).GetEnumerator();
			while (it.MoveNext())
			{
				System.Object o = it.Current;
				if (o is MdClass)
				{
					s.Add(o);
				}
			}
			return s;
		}
		
		/// <summary>
		/// Set by add, remove, clear, setName and the Info position setters. setLegendX,
		/// setLegendY, setOrder and setUnder leave it unchanged.
		/// </summary>
		private void  makeDirty()
		{
			dirty = true;
		}
		
		public virtual void  clearDirty()
		{
			dirty = false;
		}
		
		public override string ToString()
		{
			return base.ToString() + " " + getName();
		}
		
		public virtual Settings getSettings()
		{
			return settings;
		}

		/// <summary>
		/// Writes to standard output. It prints the raw pending lines when finishLoad has not run,
		/// and otherwise prints each ClassInfo as its name followed by its position.
		/// </summary>
		public virtual void  dump()
		{
			System.Console.Out.WriteLine(this);
			if (linesFromLoad != null)
			{
				System.Console.Out.WriteLine("finishLoad not called yet");
				int n = linesFromLoad.Count;
				for (int i = 0; i < n; i++)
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
		/// Base for a diagram entry. It holds a position, an order read by InfoOrderComparator, an
		/// under flag, and the diagram whose dirty flag its position setters raise. Subclasses
		/// supply CompareTo for sorting by name.
		/// </summary>
		public abstract class Info : System.IComparable
		{
			public abstract int CompareTo(System.Object obj);
			private int x;
			private int y;
			internal int order;
			private bool under;
			private MdClassDiagram diag;
			
			public Info(MdClassDiagram d)
			{
				diag = d;
			}
			
			public Info(Info s)
			{
				x = s.x;
				y = s.y;
				diag = s.diag;
			}
			
			/// <summary>
			/// Copies position from the source entry but binds the entry to the given diagram.
			/// </summary>
			public Info(MdClassDiagram d, Info s):this(s)
			{
				diag = d;
			}
			
			public virtual int getX()
			{
				return x;
			}
			
			public virtual void  setX(int x)
			{
				this.x = x;
				diag.makeDirty();
			}
			
			public virtual int getY()
			{
				return y;
			}
			
			public virtual void  setY(int y)
			{
				this.y = y;
				diag.makeDirty();
			}
			
			/// <summary>
			/// A rectangle of zero width and height at the entry's position.
			/// </summary>
			public virtual Rectangle getRect()
			{
				return new Rectangle(x, y, 0, 0);
			}
			
			public virtual int getOrder()
			{
				return order;
			}
			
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
			/// Appends x and then y. load reads them back in the same order, and in a saved class
			/// line these values follow the qualified name.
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
			
			public override string ToString()
			{
				return "(" + x + ", " + y + ")";
			}
		}
		
		public class ClassInfo:Info
		{
			public ClassInfo(MdClassDiagram enclosingInstance, MdClass mdClass):base(enclosingInstance)
			{
				this.mdClass = mdClass;
			}
			/// <summary>
			/// The copy is bound to enclosingInstance, so moving it marks that diagram dirty.
			/// </summary>
			public ClassInfo(MdClassDiagram enclosingInstance, ClassInfo s):base(enclosingInstance, s)
			{
				mdClass = s.mdClass;
			}
			
			public virtual MdClass getMdClass()
			{
				return mdClass;
			}
			
			public override string ToString()
			{
				return mdClass.getName() + base.ToString();
			}
			
			/// <summary>
			/// Accepts only ClassInfo arguments, because the cast fails for any other Info.
			/// </summary>
			public override int CompareTo(System.Object o)
			{
				ClassInfo m = (ClassInfo) o;
				return System.String.CompareOrdinal(mdClass.getQName(), m.mdClass.getQName());
			}
			private MdClass mdClass;
		}

		public class TableInfo:Info
		{
			public TableInfo(MdClassDiagram enclosingInstance, GraphTable table):base(enclosingInstance)
			{
				this.table = table;
			}
			public TableInfo(MdClassDiagram enclosingInstance, TableInfo s):base(enclosingInstance, s)
			{
				table = s.table;
			}
			
			public virtual GraphTable getTable()
			{
				return table;
			}
			
			public override string ToString()
			{
				return table.getName() + base.ToString();
			}
			
			public override int CompareTo(System.Object o)
			{
				TableInfo m = (TableInfo) o;
				return System.String.CompareOrdinal(table.getName(), m.table.getName());
			}
			private GraphTable table;
		}

		/// <summary>
		/// Sorts by ascending order using subtraction. For orders 3 and 1 it returns 2, so the
		/// entry with order 1 comes first.
		/// </summary>
		private class InfoOrderComparator : IComparer
		{
			public virtual int Compare(System.Object o1, System.Object o2)
			{
				Info i1 = (Info) o1;
				Info i2 = (Info) o2;
				return i1.order - i2.order;
			}
		}
		
		/// <summary>
		/// Display options of a diagram, saved as three encoded strings under the prefix with
		/// ".general", ".class" and ".field" added. The name is not written here; the diagram
		/// writes it itself.
		/// </summary>
		public class Settings
		{
			public const int STYLE_ORTHOGONAL = 11;
			public const int STYLE_QUADRATIC = 12;
			public const int STYLE_BEZIER = 13;
			public Settings()
			{
			}
			
			public Settings(Settings src)
			{
				fillFrom(src);
			}
			
			/// <summary>
			/// Copies every option, the name included. The diagram's copy constructor then
			/// overwrites the name.
			/// </summary>
			public virtual void fillFrom(Settings s)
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
			
			private string encodeGeneral()
			{
				StringList l = new StringList();
				l.append(style);
				l.append(showLegend);
				l.append(printHeader);
				return l.ToString();
			}
			
			/// <summary>
			/// A null or empty string keeps the current values. On a parse failure the exception is
			/// printed, and the fields read before it keep their new values. The reads must follow
			/// encodeGeneral's order: style, then showLegend, then printHeader.
			/// </summary>
			private void  decodeGeneral(string s)
			{
				if (String.IsNullOrEmpty(s))
				{
					return ;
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
			/// Seventeen booleans in a fixed order. decodeClass reads them back in that same order,
			/// so a new flag must go at the same position in both.
			/// </summary>
			private string encodeClass()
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
			/// Handles empty input and parse errors the same way decodeGeneral does.
			/// </summary>
			private void  decodeClass(string s)
			{
				if (String.IsNullOrEmpty(s))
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
			/// Six field flags, read back by decodeField in the same order.
			/// </summary>
			private string encodeField()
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
			
			private void  decodeField(string s)
			{
				if (String.IsNullOrEmpty(s))
				{
					return ;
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
			
			private const string KEY_GENERAL = "general";
			private const string KEY_CLASS = "class";
			private const string KEY_FIELD = "field";
			
			/// <summary>
			/// With the prefix "diagram0" this writes the keys diagram0.general, diagram0.class and
			/// diagram0.field.
			/// </summary>
			public virtual void  save(PropertySaver p, string prefix)
			{
				prefix += ".";
				p.add(prefix + KEY_GENERAL, encodeGeneral());
				p.add(prefix + KEY_CLASS, encodeClass());
				p.add(prefix + KEY_FIELD, encodeField());
			}

			public virtual void  load(System.Collections.IDictionary p, string prefix)
			{
				prefix += ".";
				decodeGeneral(global::TeldaTor.DataObjects.tools.workbench.model.ClassDiagram.getProperty(p, prefix + KEY_GENERAL));
				decodeClass(global::TeldaTor.DataObjects.tools.workbench.model.ClassDiagram.getProperty(p, prefix + KEY_CLASS));
				decodeField(global::TeldaTor.DataObjects.tools.workbench.model.ClassDiagram.getProperty(p, prefix + KEY_FIELD));
			}
			
			public virtual string getName()
			{
				return name;
			}
			
			public virtual void  setName(string name)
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
			
			public virtual void  setClassObjectIdClass(bool classObjectIdClass)
			{
				this.classObjectIdClass = classObjectIdClass;
			}

			/// <summary>
			/// True when any of the eleven class options after the basic display flags is set. With
			/// default values it is true, because classDeleteOrphans starts as true.
			/// </summary>
			public virtual bool isAnyClassExtraSet()
			{
				return classCache || classDeleteOrphans || classDatastore || classClassID || classJDBCClassID || classDoNotCreateTable || classKeyGenerator || classOptLocking || classUseJoin || classJdoFile || classObjectIdClass;
			}
			
			/// <summary>
			/// Counts four flags: name, type, column name and SQL type. fieldJDBCType and
			/// fieldShowLinkTables are not counted. With default values it returns 2.
			/// </summary>
			public virtual int countFieldFlags()
			{
				int n = 0;
				if (fieldName)
					n++;
				if (fieldType)
					n++;
				if (fieldColumnName)
					n++;
				if (fieldSQLType)
					n++;
				return n;
			}
			
			/// <summary>
			/// These defaults apply to a new Settings and to any value a decode does not reach.
			/// </summary>
			private string name;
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
