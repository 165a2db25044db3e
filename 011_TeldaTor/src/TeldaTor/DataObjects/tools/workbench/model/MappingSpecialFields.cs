/*
 * Defines field-model entries that stand for something other than a real persistent field.
 * MdSpecialField keeps its value in the "value" attribute of its element and answers NA for the
 * mapping properties it overrides, with nulls defaulting to false and no primary-key role.
 * MdClassIdField builds on it for the class-id column: it reports a fixed name and int type, and
 * takes its column from the class's relational store class. It also supplies help text and an HTML
 * summary for the workbench.
 */
using System;
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	[Serializable]
	public abstract class MdSpecialField:MdField
	{
		/// <summary>
		/// The value is kept as the "value" attribute of the backing element, so the getter and
		/// setter below share that attribute name.
		/// </summary>
		public virtual string getValue()
		{
			return element.getAttributeValue("value");
		}
		
		public virtual void  setValue(string s)
		{
			element.setAttribute("value", s);
		}
		
		public override string getPersistenceModifierStr()
		{
			return "-";
		}
		public override MdValue getPersistenceModifier()
		{
			return MdValue.NA;
		}
		public override MdValue getNullValue()
		{
			return MdValue.NA;
		}
		public override MdValue getDefaultFetchGroup()
		{
			return MdValue.NA;
		}
		public virtual MdValue getEmbedded()
		{
			return MdValue.NA;
		}
		public override MdValue getAutoSet()
		{
			return MdValue.NA;
		}
		public override MdValue getDependent()
		{
			return MdValue.NA;
		}		
		public override MdValue getKeysDependent()
		{
			return MdValue.NA;
		}
		public override MdValue getKeyType()
		{
			return MdValue.NA;
		}
		public override MdValue getEmbeddedKey()
		{
			return MdValue.NA;
		}
		public override MdValue getValueType()
		{
			return MdValue.NA;
		}
		public override MdValue getEmbeddedValue()
		{
			return MdValue.NA;
		}
		public override MdValue getJdbcUseJoin()
		{
			return MdValue.NA;
		}
		public override MdValue getFetchGroup()
		{
			return MdValue.NA;
		}
		public override MdValue getElementType()
		{
			return MdValue.NA;
		}
		public override MdValue getEmbeddedElement()
		{
			return MdValue.NA;
		}
		public override MdValue getOrdered()
		{
			return MdValue.NA;
		}
		public override MdValue getInverse()
		{
			return MdValue.NA;
		}
		public override MdValue getJdbcLinkTableName()
		{
			return MdValue.NA;
		}
		/// <summary>
		/// Unlike the NA answers above, nulls is a real MdValue with no text and default text
		/// "false", so callers get false rather than NA.
		/// </summary>
		public override MdValue getNulls()
		{
			MdValue v = createMdValue(null);
			v.setDefText("false");
			return v;
		}
		public override bool isPrimaryKeyField()
		{
			return false;
		}

		public override MdValue getPrimaryKey()
		{
			return MdValue.NA;
		}
	}


	
	// In class model, but not a real field
	// Added automatically when mapped with a discriminator

	[Serializable]
	public class MdClassIdField:MdSpecialField
	{
		/// <summary>
		/// The base analysis runs first, and then category is set to 2, replacing whatever the base
		/// assigned.
		/// </summary>
		override public void  analyze()
		{
			base.analyze();
			category = 2;
		}
		
		public override string getName()
		{
			return "<internal-class-id>";
		}
		
		public override string getTypeStr()
		{
			return "int";
		}
		public override string getShortTypeStr()
		{
			return "int";
		}
		public override MdValue getJdbcConstraint()
		{
			return MdValue.NA;
		}

		/// <summary>
		/// Points the column model at the class-id column of the class's store class. With no
		/// column nothing happens. With no metadata or no store class, the column's JDBC column is
		/// cleared to null.
		/// </summary>
		public override void  setClassMetaData(ClassMetaData classMetaData)
		{
			if (col == null)
				return ;
			if (classMetaData == null)
			{
				col.setJdbcColumn(null);
				return ;
			}

			// storeClass is cast to RelationalClass, so a store class of any other type throws
			// InvalidCastException here.
			TeldaTor.Relational.metadata.RelationalClass baseClass = (TeldaTor.Relational.metadata.RelationalClass)classMetaData.storeClass;
            if (baseClass == null)
            {
                col.setJdbcColumn(null);
                return;
            }
			
			col.setJdbcColumn(baseClass.ClassIdColumn);
		}
		
		private static readonly string DIALOG_HELP = "Telerik Data Access supports inheritance by mapping all classes in the hierarchy to the table for the base class. A 'int' class-id (also known as a discriminator) column is added to the table to identify the type of each row.";
		
		/// <summary>
		/// When the class's data store reports isVds, a fixed short message replaces the general
		/// help text.
		/// </summary>
		public override string getDialogHelp()
		{
			if (mdClass.getMdDataStore().isVds())
				return "VDS does not use classid";
			return DIALOG_HELP;
		}
		
		/// <summary>
		/// Builds an HTML snippet: two non-breaking spaces and the mini qualified name, passed
		/// through cleanupHTML and shown in bold code, followed by a fixed sentence.
		/// </summary>
		public override string getMiniClassDef()
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			b.Append("<html><b><code>&nbsp;&nbsp;");
			b.Append(cleanupHTML(getMiniQName()));
			b.Append("</code></b>");
			b.Append(" Automatically added descriminator column to identify the type of each row" );
			b.Append("</body></html>");
			return b.ToString();
		}
		
		public override string getTreeIcon()
		{
			return ICON_CLASS_ID;
		}
	}
}
