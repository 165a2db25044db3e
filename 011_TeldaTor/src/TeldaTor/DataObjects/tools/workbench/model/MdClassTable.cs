/*
 * Builds the diagram table for a persistent class. It walks up the persistent superclass chain to
 * the class that owns the table, labels the table and fills it with that class's columns. It then
 * recursively builds a linked table for each further superclass. The "do not create" setting falls
 * back to the class's data store when the class sets none.
 */
using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class MdClassTable:MdTable
	{		
		private MdClassTable superTable = null;
		private MdClass mdClass = null;


		public virtual void  init(MdClass cls)
		{
			init(cls, false);
		}
		
		public virtual void  init(MdClass cls, bool allColumns)
		{
			initImp(cls, allColumns, true);
		}
		
		/// <summary>
		/// Private so that the recursion can pass superClasses explicitly. Every recursive call
		/// passes true, so the whole superclass chain is built.
		/// </summary>
		private void  initImp(MdClass cls, bool allColumns, bool superClasses)
		{
			element = cls.getElement();
			// Climbs while the class has a persistent superclass and no vertical inheritance, so
			// the table is named after the topmost class reached this way.
			while (!cls.isNoPCSuperclass() && !cls.isVerticalInheritance())
			{
				MdClass tmp = cls.getPcSuperclassMdClass();
				if (tmp == null)
					break;
				cls = tmp;
			}
			mdClass = cls;
			TeldaTor.metadata.ClassMetaData cmd = cls.getClassMetaData();
			// The relational table is taken from the runtime store metadata when it exists;
			// otherwise the base table gets null and getDefTableName returns null.
			TeldaTor.Relational.metadata.RelationalClass rc = (cmd == null)?null:(TeldaTor.Relational.metadata.RelationalClass) cmd.storeClass;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Table for ");
			sb.Append(cls.getName());
			if (cls.getJdbcDoNotCreateTableBool())
			{
				sb.Append(" (do not create in schema)");
			}
			base.init(cls.getElement(), (rc == null)?null:rc.table, cls.getName(), sb.ToString());
			// Columns come from the class getTableClass returns, which can differ from the class
			// used for the label above.
			cls = cls.getTableClass();
			if (allColumns)
			{
				cls.addColumnsToTable(this);
			}
			else
			{
				cls.addPKColumnsToTable(this);
			}
			if (superClasses)
			{
				MdClass superClass = cls.getPcSuperclassMdClass();
				if (superClass == null)
				{
					superTable = null;
				}
				else
				{
					// An existing super table object is reused; MdTable.init clears its columns
					// and refs before it is filled again.
					if (superTable == null)
						superTable = new MdClassTable();
					superTable.initImp(superClass, allColumns, true);
					// addRef also records the reference in the super table's target refs, so both
					// ends know the link.
					addRef(cls.getSuperRef(this, superTable));
				}
			}
		}
		
		public virtual MdClassTable getSuperTable()
		{
			return superTable;
		}

		public override MdValue getJdbcDoNotCreateTable()
		{
			MdValue v = new MdValue(getJdbcDoNotCreateTableStr());
			v.setPickList(PickLists.BOOLEAN);
			if (mdClass != null && mdClass.getMdDataStore() != null)
				v.setDefText(mdClass.getMdDataStore().getJdbcDoNotCreateTableStr());
			return v;
		}
		
		public override bool isDoNotCreate()
		{
			System.String doNotCreate = getJdbcDoNotCreateTableStr();
			// The class-level extension wins; only when it is absent is the data store setting
			// consulted.
			if (doNotCreate == null && mdClass != null && mdClass.getMdDataStore() != null )
			{
				doNotCreate = mdClass.getMdDataStore().getJdbcDoNotCreateTableStr();
			}
			
			return "true".Equals(doNotCreate);
		}

		internal MdClass MdClass
		{
			get
			{
				return mdClass;
			}
			
		}
	}
}
