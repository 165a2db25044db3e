/*
 * Pairs an SCO class name with the factory class used for it in a data store, and offers the
 * factory as an editable value. getFactoryClassName loads the SCO class through the project. When
 * it loads, the store's default factory and list of valid factories become the default text and
 * pick list. Free text is allowed either way, and instances sort by SCO class name using ordinal
 * comparison.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;

	using Telerik.OpenAccess.Sdk.CodeModelWrapper;

	public class MdSCOMapping:System.IComparable
	{
		private MdDataStore mdDataStore;
		private string scoClassName;
		private string factoryClassName;

		public MdSCOMapping(MdDataStore mdDataStore, string scoClass, string factoryClass)
		{
			this.mdDataStore = mdDataStore;
			this.scoClassName = scoClass;
			this.factoryClassName = factoryClass;
		}

		public virtual MdDataStore getMdDataStore()
		{
			return mdDataStore;
		}

		public virtual string getScoClassName()
		{
			return scoClassName;
		}

		public virtual string getFactoryClassNameStr()
		{
			return factoryClassName;
		}

		public virtual MdValue getFactoryClassName()
		{
			MdClassNameValue ft = new MdClassNameValue(factoryClassName);
			CMWClass msch = mdDataStore.getProject().loadClass(scoClassName);

			if (msch != null)
			{
				ft.setDefText(mdDataStore.getOriginalDefaultSCOFactory(msch));
				ft.setPickList(mdDataStore.getValidSCOFactoryList(msch));
			}

			ft.setOnlyFromPickList(false);
			return ft;
		}

		public virtual void setFactoryClassName(MdValue v)
		{
			factoryClassName = v.getText();
		}

		public virtual int CompareTo(object o)
		{
			return System.String.CompareOrdinal(scoClassName, ((MdSCOMapping) o).scoClassName);
		}
	}
}
