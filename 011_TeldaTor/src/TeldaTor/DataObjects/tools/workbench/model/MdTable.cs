/*
 * Models one table for the schema diagram. It holds its columns, its primary key columns, and the
 * references leaving and entering it. Table settings such as the name and "do not create" are read
 * from and written to extensions of a metadata element. init resets all state, so one instance can
 * be refilled, and subclasses call it before adding columns and refs.
 */
using System;
using System.Collections;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class MdTable:GraphTable
	{
		protected internal MdElement element = null;
		protected internal TeldaTor.Relational.metadata.RelationalTable relationalTable = null;
        private System.Collections.ArrayList pkCols = new System.Collections.ArrayList();
		private System.Collections.ArrayList cols = new System.Collections.ArrayList();
		private System.Collections.ArrayList refs = new System.Collections.ArrayList();
		private System.Collections.ArrayList targetRefs = new System.Collections.ArrayList();
		private string comment = null;
        private string text = null;


        /// <summary>
        /// Clears all columns and both ref lists, so refs other tables made into this one are
        /// dropped from targetRefs too.
        /// </summary>
        public virtual void init(MdElement element, TeldaTor.Relational.metadata.RelationalTable relationalTable, System.String text, System.String comment)
		{
			this.element = element;
			this.relationalTable = relationalTable;
            this.text = text;
			this.comment = comment;
			pkCols.Clear();
			cols.Clear();
			refs.Clear();
			targetRefs.Clear();
		}
		
		
		public virtual void  addCol(GraphColumn c)
		{
			if (c != null)
			{
				// Primary key columns are recorded before the name check, so pkCols can hold a
				// column that cols does not.
				if (c.isPrimaryKey())
				{
					pkCols.Add(c);
				}
				System.String thisName = c.getColumnName();
				// Columns without a name are not added to cols, and a name already present keeps
				// the first column added under it.
				if (thisName != null)
				{
					System.Collections.IEnumerator e = cols.GetEnumerator();
					while (e.MoveNext())
					{
						GraphColumn gc = (GraphColumn) e.Current;
						if (thisName.Equals(gc.getColumnName()))
						{
							return ;
						}
					}
					cols.Add(c);
				}
			}
		}
		
		
		public virtual void  addRef(GraphColumnRef columnRef)
		{
			if (columnRef != null)
			{
				refs.Add(columnRef);
				GraphTable t = columnRef.getDestTable();
				// Stores the ref at the destination too, so each table can list the references
				// pointing at it.
				if (t is MdTable)
				{
					((MdTable) t).targetRefs.Add(columnRef);
				}
			}
		}
		

		public virtual System.String getName()
		{
			// Resolution order: explicit extension, then the relational table's canonic name, then
			// "{default}". With no element, the result is "<no element>".
			System.String name = getTableNameStr();
			if (name == null)
			{
				name = getDefTableName();
			}
			if (name == null)
				name = "{default}";

			return name;
		}

		public virtual System.String getTableNameStr()
		{
			if (element == null)
				return "<no element>";

			return XmlUtils.getExtension(element, TeldaTor.metadata.MDStatics.JDBC_TABLE_NAME_EXT);
		}	
		public virtual void  setTableNameStr(System.String s)
		{
			XmlUtils.setExtension(element, 126, s);
		}
		public virtual System.String getDefTableName()
		{
			if (relationalTable != null)
			{
				return relationalTable.getCanonicName();
			}
			return null;
		}
		public virtual MdValue getTableName()
		{
			MdValue v = new MdValue(getTableNameStr());
			v.setDefText(getDefTableName());
			v.setOnlyFromPickList(false);

			// When database metadata exists, the name must come from the database's table list,
			// compared without case; an unmatched name raises a warning.
			if (MdClass.getDatabaseMetaData() != null)
			{
				v.setCaseSensitive(false);
				v.setWarningOnError(true);
				v.setOnlyFromPickList(true);
				v.setPickList(MdClass.getDatabaseMetaData().getAllTableNames());
			}
			return v;
		}
		public virtual void  setTableName(MdValue v)
		{
			setTableNameStr(v.getText());
		}
		public virtual System.String getComment()
		{
			return comment;
		}
		public virtual void  setComment(System.String comment)
		{
			this.comment = comment;
		}

		public virtual GraphColumn[] getPkCols()
		{
			// The array getters return copies; getSourceRefs and getTargetRefs return the live
			// lists.
			GraphColumn[] gc = new GraphColumn[pkCols.Count];
			pkCols.CopyTo(gc, 0);
			return gc;
		}
		public virtual GraphColumn[] getCols()
		{
			GraphColumn[] gc = new GraphColumn[cols.Count];
			cols.CopyTo(gc, 0);
			return gc;
		}
		public virtual GraphColumnRef[] getRefs()
		{
			GraphColumnRef[] gcr = new GraphColumnRef[refs.Count];
			refs.CopyTo(gcr, 0);
			return gcr;
		}

		public override System.String ToString()
		{
            return text;
		}

		/// <summary>
		/// Compares resolved names case-sensitively; two tables with no explicit or default name
		/// both resolve to "{default}" and count as the same.
		/// </summary>
		public virtual bool isSameTable(MdTable t)
		{
			if (t == null)
				return false;

			System.String myName = getName();		
			System.String tName = t.getName();		
			if (myName == null || tName == null)
				return false;
			return myName.Equals(tName);
		}

		public virtual void  dump()
		{
		}
		
		public virtual System.String getJdbcDoNotCreateTableStr()
		{
			if (element == null)
				return null;

			return XmlUtils.getExtension(element, TeldaTor.metadata.MDStatics.JDBC_CREATE_TABLE_EXT);
		}
		
		public virtual MdValue getJdbcDoNotCreateTable()
		{
			MdValue v = new MdValue(getJdbcDoNotCreateTableStr());
			v.setPickList(PickLists.BOOLEAN);
			// The base default is "false"; MdClassTable replaces it with the data store setting.
			v.setDefText("false");
			return v;
		}

		public virtual void  setJdbcDoNotCreateTable(MdValue v)
		{
			XmlUtils.setExtension(element, 141, v.getText());
		}
		
		public virtual bool isDoNotCreate()
		{
			// Only the exact string "true" counts; null or other text means the table is created.
			return "true".Equals(getJdbcDoNotCreateTableStr());
		}

		public virtual System.Collections.ArrayList getSourceRefs()
		{
			return refs;
		}

		public virtual System.Collections.ArrayList getTargetRefs()
		{
			return targetRefs;
		}
	}
}
