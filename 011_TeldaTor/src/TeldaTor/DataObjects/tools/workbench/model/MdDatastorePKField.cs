using System;
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// In class model, but not a real field: the primary key column the data store generates for
	/// a class that has no application identity.
	/// </summary>
	[Serializable]
	public class MdDatastorePKField:MdSpecialField
	{
		override public void  analyze()
		{
			base.analyze();
			category = MdStatics.CATEGORY_DATASTORE_PK;
		}

		public override string getName()
		{
			return "<internal-pk>";
		}

		/// <summary>
		/// Links the column to the primary key column of the store class's table; with no column
		/// nothing happens, and with no metadata or key the link is cleared.
		/// </summary>
		public override void  setClassMetaData(ClassMetaData classMetaData)
		{
			if (col == null)
				return ;
			TeldaTor.Relational.metadata.RelationalClass storeClass = classMetaData == null ? null : (TeldaTor.Relational.metadata.RelationalClass)classMetaData.storeClass;
			if (storeClass == null || storeClass.table == null || storeClass.table.pk == null || storeClass.table.pk.Length == 0)
			{
				col.setJdbcColumn(null);
				return ;
			}
			col.setJdbcColumn(storeClass.table.pk[0]);
		}
	}
}
