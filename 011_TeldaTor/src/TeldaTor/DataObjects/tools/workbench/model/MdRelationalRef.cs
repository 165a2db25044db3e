/*
 * Models one relational reference from a source table as a set of MdColumn objects whose settings
 * live in extension elements under a container MdElement. init chooses the kind of reference. With
 * a target class it builds foreign-key columns, one per application identity field of the target,
 * or a single column when the target has none. With no target it builds a polymorphic reference: a
 * class-id column, ref columns and a list of valid classes. Join mode and constraint name are read
 * from and written to extensions of the container. ValidClassWrapper stores each valid class as a
 * 'name' or 'name=id' value, and classWrapperMap finds the wrapper for a given class.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;
	using System.Collections;
	using System.Text;
	using TeldaTor.Relational.metadata;
	using Telerik.OpenAccess.Sdk.IDEMetaData;

	public class MdRelationalRef:GraphColumnRef,IMdRelationalRef,MdColumnOwner
	{
		/// <summary>
		/// Element whose extension children hold the ref, class-id, join, constraint and
		/// valid-class settings of this reference.
		/// </summary>
		private MdElement container;

		private GraphTable srcTable;
		private GraphTable destTable;

		/// <summary>
		/// Used only by polymorphic references; getClassIdCol returns null and addColsToTable skips
		/// it otherwise.
		/// </summary>
		private MdColumn classIdCol = new MdColumn();
		/// <summary>
		/// Starts as an empty array so getRefCols and addColsToTable work before init;
		/// resizeRefCols grows or shrinks it while keeping the existing entries.
		/// </summary>
		private MdColumn[] refCols = new MdColumn[0];

		/// <summary>
		/// A null target together with a non-null srcTable marks a polymorphic reference, see
		/// isPolyRef.
		/// </summary>
		private MdClass target;

		private MdDataStore srcStore;
		private MdPackage srcPackage;

		private bool oneToMany;
		/// <summary>
		/// When set, getComment leaves out the join sentence and ToString returns an empty string.
		/// </summary>
		private bool ignoreJoin;

		/// <summary>
		/// Ref extension elements of a polymorphic reference, in column order; only initPolyRef
		/// assigns it, and addRefColumn appends to it.
		/// </summary>
		private System.Collections.IList refExts;

		/// <summary>
		/// Maps an MdClass to its ValidClassWrapper; filled by initPolyRef and addValidClass, and
		/// used by the underscore methods to look up valid classes by class.
		/// </summary>
		private System.Collections.Hashtable classWrapperMap = new System.Collections.Hashtable();

		private static readonly GraphColumn[] EMPTY_COLS = new GraphColumn[0];

		public MdRelationalRef()
		{
		}

		/// <summary>
		/// isPolyRef reads srcTable and target, so the fields must be assigned before the branch.
		/// relationalCols may be null or shorter than needed; it supplies existing column metadata
		/// by position.
		/// </summary>
		public virtual void init(MdElement container,GraphTable srcTable,MdClass target,GraphTable destTable,MdDataStore srcStore,MdPackage srcPackage,RelationalColumn[] relationalCols)
		{
			this.container = container;
			this.srcTable = srcTable;
			this.destTable = destTable;
			this.target = target;

			this.srcStore = srcStore;
			this.srcPackage = srcPackage;

			if (isPolyRef())
			{
				initPolyRef(relationalCols);
			}
			else
			{
				initForeignKeyRef(relationalCols);
			}
		}

		/// <summary>
		/// Matches each identity field to an existing ref extension whose value attribute equals
		/// the field name, or creates one. Example: fields a and b, with extensions for b and c,
		/// reuse b, create a, and log c as invalid and remove it from its parent. A null target
		/// builds nothing.
		/// </summary>
		private void initForeignKeyRef(RelationalColumn[] relationalCols)
		{
			if (target == null)
			{
				return ;
			}

			MdField[] fields = target.getAppIdentityFields();
			// A target without application identity fields gets a single column bound directly to
			// the container instead of to a ref extension.
			if (fields==null)
			{
				resizeRefCols(1);
				refCols[0].init(srcStore,container,get(relationalCols,0),srcTable,this);
				return; // key generator
			}

			// Matched elements are removed from this copy, so after the loop it holds only the
			// extensions that name no identity field.
			System.Collections.IList extlist = new System.Collections.ArrayList(XmlUtils.findExtensions(container,XmlUtils.ref_NAME)); // mutable copy
			System.Collections.ArrayList reslist = new System.Collections.ArrayList();
			resizeRefCols(fields.Length);

			for (int i=0; i<fields.Length; ++i)
			{
				MdField fld = fields[i];

				string name = fld.getName();
				MdElement jdbcRef = findJdbcRef(extlist,name);

				if (jdbcRef != null)
				{
					extlist.Remove(jdbcRef);
					jdbcRef.setEmptyIfExtValue(true);
				}
				else
				{
					jdbcRef = XmlUtils.createExtension(XmlUtils.ref_NAME,name,container,true);
				}

				// Column i pairs with relational column i, or with null when relationalCols is
				// null or shorter.
				refCols[i].init(srcStore,jdbcRef,get(relationalCols,i),srcTable,this);
				refCols[i].setHelp("Foreign key reference for "+fields[i].getShortQName());

				// reslist keeps the elements in identity-field order for MdElement.link.
				reslist.Add(jdbcRef);
			}

			if (extlist.Count != 0)
			{
				System.Collections.IEnumerator xiter = extlist.GetEnumerator();

				while (xiter.MoveNext())
				{
					MdElement cmap = (MdElement) xiter.Current;
					error("Removing invalid jdbc-ref element: '"+cmap.getAttributeValue("value")+"'");
					cmap.getParent().removeContent(cmap);
				}
				extlist.Clear();
			}

			MdElement.link(reslist);
		}

		/// <summary>
		/// A wrapper function to return an object of RelationalColumn instead of null. 
		/// </summary>
		/// <param name="cols"></param>
		/// <param name="i"></param>
		/// <returns>RelationalColumn</returns>
		private static RelationalColumn get(RelationalColumn[] cols,int i)
		{
			// Returns null when the array is null or too short; for example, i = 2 on a
			// two-element array gives null.
			if (cols==null || i>=cols.Length)
			{
				return null;
			}
			else
			{
				return cols[i];
			}
		}

		/// <summary>
		/// For a polymorphic reference, relationalCols[0] describes the class-id column and
		/// elements 1 onward describe the ref columns, so ref column k takes relationalCols[k+1].
		/// </summary>
		private void initPolyRef(RelationalColumn[] relationalCols)
		{
			// initialize class_id-col

			classIdCol.init(srcStore,XmlUtils.findOrCreateExtension(container,XmlUtils.class_id_NAME),get(relationalCols,0),srcTable,this);
			classIdCol.setHelp("Identifier for type of referenced instance");

			refExts = new System.Collections.ArrayList(XmlUtils.findExtensions(container,XmlUtils.ref_NAME));

			// With no ref extensions yet, creates relationalCols.Length - 1 of them, or one when
			// relationalCols is null; three relational columns give two, and a one-element array
			// gives none.
			if (refExts.Count==0)
			{
				// no ref elements yet: create one per referenced column
				for (int j = relationalCols==null?1:relationalCols.Length-1, i=0;i<j;++i)
				{
					refExts.Add(XmlUtils.createExtension(XmlUtils.ref_NAME,container));
				}
			}
			// The count of ref extensions, not of relational columns, sets the column count;
			// surplus relational columns are ignored and missing ones become null.
			resizeRefCols(refExts.Count);
			int k;
			for (k=0; k<refCols.Length; ++k)
			{
				MdElement refLeaf = (MdElement) refExts[k];

				RelationalColumn rc;

				if (relationalCols!=null && k+1<relationalCols.Length)
				{
					rc = relationalCols[k+1];
				}
				else
				{
					rc = null;
				}
				refCols[k].init(srcStore,refLeaf,rc,srcTable,this);
				refCols[k].setHelp("Primary key of referenced instance");
			}

			MdElement.link(refExts);

			MdClass def = null;

			// Indexes the valid-class extensions by the class each name resolves to in srcPackage.
			// Names that resolve to no class stay out of the map, so _isValidClass reports false
			// for them while getValidClasses still lists them.
			System.Collections.IEnumerator iter = getValidClasses().GetEnumerator();

			while (iter.MoveNext())
			{
				ValidClassWrapper wrp = (ValidClassWrapper) iter.Current;
				def = wrp.getMdClass();

				if (def != null)
				{
					classWrapperMap[def]=wrp;
				}
			}
		}

		public virtual MdColumn getClassIdCol()
		{
			if (isPolyRef())
			{
                return classIdCol;
			}
			else
			{
				return null;
			}
		}

		public virtual MdColumn[] getRefCols()
		{
			return refCols;
		}

		public virtual GraphTable getSrcTable()
		{
			return srcTable;
		}

		public virtual GraphTable getDestTable()
		{
			return destTable;
		}

		/// <summary>
		/// Adds the class-id column first, then the ref columns in array order.
		/// </summary>
		public virtual void addColsToTable(MdTable table)
		{
			if (isPolyRef())
			{
				classIdCol.setTable(table);
				table.addCol(classIdCol);
			}

			for (int i=0; i<refCols.Length;++i)
			{
				refCols[i].setTable(table);

				table.addCol(refCols[i]);
			}
		}

		/// <summary>
		/// Keeps the first min(old, n) columns and fills new slots with fresh, uninitialised
		/// MdColumn objects; 2 to 4 keeps both and adds two, 4 to 1 keeps only the first.
		/// </summary>
		private void  resizeRefCols(int n)
		{
			if (refCols.Length < n)
			{
				// enlarge

				MdColumn[] newCols = new MdColumn[n];

				if (refCols.Length > 0)
				{
					Array.Copy(refCols, 0, newCols, 0, refCols.Length);
				}

				for (int i = refCols.Length; i < n; i++)
				{
					// ... as necessary
					newCols[i] = new MdColumn();
				}

				refCols = newCols;
			}
			else if (refCols.Length > n)
			{
				// shrink

				MdColumn[] newCols = new MdColumn[n];
				Array.Copy(refCols, 0, newCols, 0, n);

				refCols = newCols;
			}
		}

		/// <summary>
		/// Returns the first element whose value attribute equals fname exactly (ordinal,
		/// case-sensitive), or null.
		/// </summary>
		private MdElement findJdbcRef(System.Collections.IList extlist,string fname)
		{
			System.Collections.IEnumerator iter = extlist.GetEnumerator();

			while (iter.MoveNext())
			{
				MdElement e = (MdElement) iter.Current;
				string s = e.getAttributeValue("value");

				if (s!=null && s.Equals(fname))
				{
					return e;
				}
			}

			return null;
		}

		/// <summary>
		/// Logs through the project logger, and does nothing when the store, project or logger is
		/// missing.
		/// </summary>
		private void error(string msg)
		{
			if (srcStore!=null) 
			{
				MdProject prj = srcStore.getProject();
				if (prj!=null) 
				{
					Logger log = prj.getLogger();
					if (log!=null) 
					{
						log.error(msg);
					}
				}
			}
		}

		/// <summary>
		/// Compares table names, not table objects; a null source name never counts as a self
		/// reference.
		/// </summary>
		public virtual bool isSelfRef()
		{
			if (srcTable == null || destTable == null)
			{
				return false;
			}

			string srcName = srcTable.getName();
			return srcName!=null && srcName.Equals(destTable.getName());
		}

		public virtual bool isPolyRef()
		{
			return srcTable!=null && target == null;
		}

		public virtual GraphColumn[] getSrcColumns()
		{
			if (refCols!=null)
			{
				return refCols;
			}
			else
			{
                return EMPTY_COLS;
			}
		}

		/// <summary>
		/// For a self reference the source table's primary key columns are returned, otherwise the
		/// destination table's.
		/// </summary>
		public virtual GraphColumn[] getDestColumns()
		{
			if (srcTable == null || destTable == null)
			{
				return EMPTY_COLS;
			}

			if (!isSelfRef())
			{
				return destTable.getPkCols();
			}
			else
			{
				return srcTable.getPkCols();
			}
		}

		/// <summary>
		/// Example: join value 'inner' with no constraint value gives 'Use INNER JOIN when
		/// prefetching data. Generate foreign key constraint with automatic name.' A missing join
		/// value reads as OUTER JOIN, and the constraint value '{no}' suppresses the constraint.
		/// </summary>
		public virtual string getComment()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string s;

			if (!ignoreJoin)
			{
				s = getJdbcUseJoinStr();

				if ("no".Equals(s))
				{
					sb.Append("Do not join when prefetching data.");
				}
				else
				{
					if (s == null)
					{
						s = "OUTER JOIN";	// is the default
					}
					else
					{
						s = s.ToUpper() + " JOIN";
					}

					sb.Append("Use ");
					sb.Append(s);
					sb.Append(" when prefetching data.");
				}
				sb.Append(' ');
			}

			s = getJdbcConstraintStr();

			if ("{no}".Equals(s))
			{
				sb.Append("Do not generate foreign key constraint.");
			}
			else if (s == null)
			{
				sb.Append("Generate foreign key constraint with automatic name.");
			}
			else
			{
				sb.Append("Generate foreign key constraint named '" + s + "'.");
			}

			return sb.ToString();
		}

		public virtual bool isOneToMany()
		{
			return oneToMany;
		}

		public virtual void setOneToMany(bool oneToMany)
		{
			this.oneToMany = oneToMany;
		}

		public override string ToString()
		{
			// Missing join value gives OUTER, 'no' gives NO JOIN, and any other value is
			// upper-cased, e.g. 'inner' gives INNER.
			if (ignoreJoin)
			{
				return "";
			}

			string s = getJdbcUseJoinStr();

			if (s == null)
			{
				s = "OUTER";
			}
			else if (s.Equals("no"))
			{
				s = "NO JOIN";
			}
			else
			{
				s = s.ToUpper();
			}

			return s;
		}

		public virtual void setJdbcUseJoinStr(string s)
		{
			XmlUtils.setExtension(container, XmlUtils.join_NAME, s);
		}

		public virtual string getJdbcUseJoinStr()
		{
			return XmlUtils.getExtension(container,XmlUtils.join_NAME);
		}

		public virtual string getJdbcConstraintStr()
		{
			return XmlUtils.getExtension(container,XmlUtils.constraint_NAME);
		}

		public virtual void setJdbcConstraintStr(string s)
		{
			XmlUtils.setExtension(container, XmlUtils.constraint_NAME, s);
		}

		/// <summary>
		/// Creates a ref extension, appends it to refExts and relinks the list, then grows refCols
		/// by one and overwrites the placeholder slot with the initialised column; the new column
		/// has no relational metadata.
		/// </summary>
		public virtual void addRefColumn()
		{
			// Add a new column to a polyref
			if (!isPolyRef())
			{
				return ;
			}

			MdElement e = XmlUtils.createExtension(XmlUtils.ref_NAME,container);

			refExts.Add(e);
			MdElement.link(refExts);
			MdColumn newCol = new MdColumn();
			newCol.init(srcStore,e,null,srcTable,this);

			resizeRefCols(refCols.Length + 1);
			refCols[refCols.Length-1] = newCol;

			XmlUtils.makeDirty(container);
		}

		public virtual bool removeRefColumn()
		{
			if (!isPolyRef())
			{
				return false;
			}
            return true;
		}

		/// <summary>
		/// Builds fresh wrappers on every call, so they are not the instances held in
		/// classWrapperMap.
		/// </summary>
		public virtual System.Collections.IList getValidClasses()
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			System.Collections.IList extlist = XmlUtils.findExtensions(container,XmlUtils.cls_NAME);
			System.Collections.IEnumerator iter = extlist.GetEnumerator();

			while (iter.MoveNext())
			{
				result.Add(new ValidClassWrapper(this,(MdElement) iter.Current));
			}

			return result;
		}

		/// <summary>
		/// Classes in the source package are stored by simple name, others by qualified name; no
		/// duplicate check happens here, _addValidClass does that.
		/// </summary>
		public virtual void addValidClass(MdClass c)
		{
			string cn = (c.getMdPackage()==srcPackage ? c.getName() : c.getQName());

			MdElement wrapper = XmlUtils.createExtension(XmlUtils.cls_NAME , container);
			wrapper.setAttribute(XmlUtils.value_NAME, cn);
			XmlUtils.makeDirty(container);

			ValidClassWrapper w = new ValidClassWrapper(this,wrapper);

			classWrapperMap[c]=w;
		}

		public virtual void writeMappingsToMetaData()
		{
			if (isPolyRef())
			{
                this.classIdCol.writeNameToMetaData();
			}

			for (int i = 0; i<refCols.Length; ++i)
			{
				refCols[i].writeNameToMetaData();
			}
		}

		public virtual bool isIgnoreJoin()
		{
			return ignoreJoin;
		}

		public virtual void setIgnoreJoin(bool ignoreJoin)
		{
			this.ignoreJoin = ignoreJoin;
		}

		public virtual IMdColumn[] _getRefCols()
		{
			return getRefCols();
		}

		public virtual IMdColumn _getClassIdCol()
		{
			return getClassIdCol();
		}

		public virtual IList _getValidClasses()
		{
			ArrayList result = new ArrayList();
			foreach (ValidClassWrapper wrapper in getValidClasses())
			{
				MdClass mdClass = wrapper.getMdClass();
				if (mdClass != null)
				{
					result.Add(mdClass);
				}
			}
			return result;

		}

		public virtual bool _isValidClass(IMdClass mdClass)
		{
			return this.classWrapperMap[mdClass] != null;
		}

		public virtual void _addValidClass(IMdClass c)
		{
			ValidClassWrapper w = (ValidClassWrapper)this.classWrapperMap[c];
			if (w != null)
				return;
			this.addValidClass((MdClass)c);
		}

		public virtual void _removeValidClass(IMdClass c)
		{
			ValidClassWrapper w = (ValidClassWrapper)this.classWrapperMap[c];
			if (w != null)
			{
				w.clear();
				this.classWrapperMap.Remove(c);
			}
		}

		/// <summary>
		/// When the class is not in the map, returns an MdValue with null text.
		/// </summary>
		public virtual IMdValue _getValidClassId(IMdClass clazz)
		{
			MdValue result = new MdValue(null);
			ValidClassWrapper w = (ValidClassWrapper)this.classWrapperMap[clazz];
			if (w != null)
			{
				result = w.getClassId();
			}
			return result;
		}

		public virtual void _setValidClassId(IMdClass clazz, IMdValue v)
		{
			ValidClassWrapper w = (ValidClassWrapper)this.classWrapperMap[clazz];
			if (w != null)
			{
				w.setClassId((MdValue)v);
			}
		}

		public void columnEmptyChanged(MdColumn col)
		{
		}

		public void columnTypeChanged(MdColumn col)
		{
		}

		public string getDriverName()
		{
			// Empty string when there is no data store.
			string dn = "";
			if(this.srcStore!=null)
				dn = srcStore.getDbT();
			return dn;
		}

		public string GetUrl()
		{
			if (this.srcStore != null)
				return this.srcStore.getUrl();
			else
				return string.Empty;
		}

		/// <summary>
		/// Wraps one valid-class extension element whose value attribute has the form 'name' or
		/// 'name=id'.
		/// </summary>
		public class ValidClassWrapper
		{
			private void  InitBlock(MdRelationalRef enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public MdRelationalRef Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}

			}
			private MdRelationalRef enclosingInstance;
			private MdElement element;

			public ValidClassWrapper(MdRelationalRef enclosingInstance, MdElement element)
			{
				InitBlock(enclosingInstance);
				this.element = element;
			}
			
			/// <summary>
			/// Keeps the element attached to the container only while it is not empty: detaches it
			/// when empty, reattaches it otherwise, and marks the container dirty only when
			/// attachment changed.
			/// </summary>
			private void  updateEmpty()
			{
				bool made_dirty = false;
				
				if (XmlUtils.isEmpty(element))
				{
					if (element.getParent() != null)
					{
						Enclosing_Instance.container.removeContent(element);
						made_dirty = true;
					}
				}
				else
				{
					if (element.getParent() == null)
					{
						Enclosing_Instance.container.addContent(element);
						made_dirty = true;
					}
				}
				
				if (made_dirty)
				{
					XmlUtils.makeDirty(Enclosing_Instance.container);
				}
			}
			
			public virtual string getClassNameStr()
			{
				string v = element.getAttributeValue(XmlUtils.value_NAME);
				if (v == null)
				{
					return null;
				}
				
				// Text before the first '=' is the class name: 'Order=7' gives 'Order', and
				// 'Order' without '=' is returned whole.
				int i = v.IndexOf('=');
				if (i < 0)
				{
					// no id
					return v;
				}
				else
				{
					return v.Substring(0, i);
				}
			}
			
			public virtual string getClassIdStr()
			{
				string v = element.getAttributeValue(XmlUtils.value_NAME);
				if (v == null)
				{
					return null;
				}
				
				// 'Order=7' gives '7'; without '=' there is no id and null is returned.
				int i = v.IndexOf('=');
				if (i < 0)
				{
					// no id
					return null;
				}
				else
				{
					return v.Substring(i + 1);
				}
			}
			
			/// <summary>
			/// Rewrites the value as 'name=id', or as the bare name when id is null or empty; does
			/// nothing when the value is missing, since there is no name to keep.
			/// </summary>
			public virtual void  setClassIdStr(string id)
			{
				string cln = getClassNameStr();
				
				if (cln == null)
				{
					return ;
				}
				
				string v;
				
				if (id != null && id.Length > 0)
				{
					v = cln + "=" + id;
				}
				else
				{
					v = cln;
				}
				
				element.setAttribute(XmlUtils.value_NAME, v);
				XmlUtils.makeDirty(element);
			}
			
			/// <summary>
			/// After the value is removed, updateEmpty decides whether the element is detached from
			/// the container.
			/// </summary>
			public virtual void  clear()
			{
				element.removeAttribute(XmlUtils.value_NAME);
				updateEmpty();
			}
			
			// ====================================================
			
			public virtual MdValue getClassName()
			{
				MdClassValue c = new MdClassValue(getClassNameStr(), Enclosing_Instance.srcPackage);
				c.setColor(System.Drawing.Color.Black);
				return c;
			}
			
			public virtual MdClass getMdClass()
			{
				string cln = getClassNameStr();

				if (cln != null)
				{
					MdClass c = Enclosing_Instance.srcPackage.findClass(cln);
					
					if (c != null)
					{
						return c;
					}
				}
				
				return null;
			}
			
			/// <summary>
			/// An empty id is treated as no id. The default text is the class's default JDBC class
			/// id when the name resolves in srcPackage.
			/// </summary>
			public virtual MdValue getClassId()
			{
				string id = getClassIdStr();
				
				if (id != null && id.Length == 0)
				{
					id = null;
				}
				
				MdValue v = new MdValue(id);
				
				string cln = getClassNameStr();
				
				if (cln != null)
				{
					MdClass c = Enclosing_Instance.srcPackage.findClass(cln);
					
					if (c != null)
					{
						v.setDefText(c.getDefJdbcClassId());
					}
				}
				
				return v;
			}
			
			public virtual void  setClassId(MdValue v)
			{
				setClassIdStr(v.getText());
			}
		}
	}
}
