/*
 * Holds the editor model of one persistent field: an MdElement with its metadata attributes and
 * vendor extensions, the code-model field it describes, and, once class metadata is attached, the
 * runtime relational field and link table. The expected order is init, then analyze to derive the
 * type strings, category and column, then analyzePass2 once every class of the project is known so
 * references can resolve their target class and embedded members, then setClassMetaData to bind
 * the runtime mapping. Most property pairs read or write one attribute or extension on the
 * element, and the MdValue getters add a pick list and default text for display. Many accessors
 * switch on the category to reach collection, array or map variants, and setters that change
 * persistence or externalization call analyze again so category and column stay in step.
 */
namespace TeldaTor.DataObjects.tools.workbench.model {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using Telerik.OpenAccess.Sdk;
	using Telerik.OpenAccess.Sdk.CodeModelWrapper;
	using Telerik.OpenAccess.Sdk.IDEMetaData;
	using TeldaTor;
	using TeldaTor.metadata;
	using TeldaTor.metadata.parser;
	using TeldaTor.Relational.metadata;
	[Serializable()]
	public partial class MdField: IComparable, MdColumnOwner, MdProjectProvider, IMdField {
        /// <summary>
        /// Icon file names returned by getTreeIcon, which picks one from the category and, for
        /// collections, arrays, references and basic fields, from inverse, embedding and
        /// primary-key state.
        /// </summary>
        public const string ICON_CLASS_ID = "ClassID16.gif";
        public const string ICON_PRIMARY_KEY = "PrimaryKey16.gif";
        public const string ICON_VERSION = "Version16.gif";
        public const string ICON_SIMPLE = "Simple16.gif";
        public const string ICON_EXTERNALIZED = "Externalized16.gif";
        public const string ICON_REF = "Reference16.gif";
        public const string ICON_LINK_TABLE = "LinkTable16.gif";
        public const string ICON_MAP = "TreeMap16.gif";
        public const string ICON_TRANSACTIONAL = "Transactional16.gif";
        public const string ICON_NOT_PERSISTENT = "NotPersistent16.gif";
        public const string ICON_ONE_TO_MANY = "OneToMany16.gif";
        public const string ICON_MANY_TO_MANY = "ManyToMany16.gif";
        public const string ICON_POLYREF = "PolyRef16.gif";
        public const string ICON_UNKNOWN = "Unknown16.gif";
        public const string ICON_EMBEDDED = "Embedded16.gif";

		
		/// <summary>
		/// Owning class model; name qualification, package lookups, the data store and the project
		/// are all reached through it.
		/// </summary>
		protected internal MdClass               mdClass;
		/// <summary>
		/// Metadata element that stores this field's attributes and extensions; every get/set pair
		/// below reads or writes through it, so it must be set by init before any other call.
		/// </summary>
		protected internal MdElement             element;
		/// <summary>
		/// The single column of this field in the class table, rebuilt by findCol whenever analyze
		/// or selectedDBChanged runs; null for categories that map to no column, to several columns
		/// or to a link table.
		/// </summary>
		protected internal MdColumn              col;
		/// <summary>
		/// Code-model field this model describes; null when the metadata names a field with no
		/// source, in which case analyze marks the category unknown.
		/// </summary>
		protected internal CMWField            field;
		/// <summary>
		/// Declared type of the code-model field including any array dimension, set by analyze;
		/// null when there is no code-model field.
		/// </summary>
		protected internal CMWClass            fieldType;
		/// <summary>
		/// Full type name set by analyze: the array component name with "[]" appended for arrays,
		/// or "(unknown)" without a code-model field.
		/// </summary>
		protected internal string              typeStr;
		/// <summary>
		/// Type name with the package dropped when it matches the owning class's package, plus "[]"
		/// for arrays; used for display and generic type text.
		/// </summary>
		protected internal string              shortTypeStr;
		/// <summary>
		/// One of the MdStatics.CATEGORY_ values set by analyze; it decides column creation, which
		/// nested element (collection, array, map) the category-switching accessors use, and the
		/// tree icon.
		/// </summary>
		protected internal int                 category;
		/// <summary>
		/// Target class of a reference, resolved by analyzePass2Ref from typeStr; stays null until
		/// that pass runs or when the project has no class of that name.
		/// </summary>
		protected internal MdClass               refClass;
		/// <summary>
		/// Runtime field metadata found by name in the attached class metadata; source of error
		/// information and the store field.
		/// </summary>
		protected internal FieldMetaData       fmd;
		/// <summary>
		/// Store field of fmd when it is relational; gives the main-table columns that the column
		/// model and references bind to.
		/// </summary>
		protected internal RelationalField  relationalField;
		/// <summary>
		/// Set only when the relational field is a link-collection field; its linkTable is copied
		/// to linkTable.
		/// </summary>
		private RelationalLinkCollectionField  linkField;
	    /// <summary>
	    /// Runtime link table of a collection, array or map field; supplies default link-table
	    /// names and is passed to MdLinkTable.
	    /// </summary>
	    private RelationalTable linkTable;
		/// <summary>
		/// Member models of an embedded reference, one per embeddable field of the referenced
		/// class; built by analyzePass2Ref and left null for every other field.
		/// </summary>
		private IList embeddedFields;

		/// <summary>
		/// Creates an empty model; one of the init overloads must run before use, since nearly
		/// every member goes through element or mdClass.
		/// </summary>
		public MdField() {}

	    /// <summary>
	    /// Binds this model to its class and metadata element and clears every derived value, so a
	    /// re-initialised model does not keep a column, type or runtime mapping from before;
	    /// analyze must be called afterwards to derive them again.
	    /// </summary>
	    public virtual void init(MdClass mdClass, MdElement element)
		{
			this.mdClass = mdClass;
			this.element = element;
			// The field element is linked to the class element as its virtual parent, which lets
			// it reach its class context without being added to it as content.
			element.setVirtualParent(mdClass.getElement());
			col = null;
			field = null;
			fieldType = null;
			typeStr = null;
			shortTypeStr = null;
			category = 0;
			refClass = null;
			fmd = null;
			relationalField = null;
			linkField = null;
		    linkTable = null;
		}

		/// <summary>
		/// Builds a fresh field element for a code-model field that has no metadata yet, names it
		/// after that field and stores the field; category and column still come from a later
		/// analyze call.
		/// </summary>
		public virtual void init(MdClass mdClass, CMWField rf)
		{
			init(mdClass, createElement());
			setName(rf.getName());
			setField(rf);
		}

		/// <summary>
		/// Virtual so subclasses can supply another element; analyzePass2Ref calls it on each new
		/// embedded member model.
		/// </summary>
		protected internal virtual MdElement createElement() {
			return new MdElement(MDStatics.DOM_FIELD);
		}
		/// <summary>
		/// Runtime link table set by findFieldMetaData; null until class metadata is attached or
		/// when the field is not a link-collection field.
		/// </summary>
		public virtual RelationalTable getLinkTable()
		{
			return linkTable;
		}
		
		/// <summary>
		/// Derives typeStr, shortTypeStr and category from the code-model field and persistence
		/// settings, then rebuilds the column for the selected database. The category must be set
		/// first because findCol switches on it.
		/// </summary>
		public virtual void  analyze()
		{
			// No code-model field: the type is shown as "(unknown)" and the category as unknown,
			// which findCol's default case still gives a column.
			if (field == null)
			{
				fieldType = null;
				shortTypeStr = typeStr = "(unknown)";
				category = MdStatics.CATEGORY_UNKNOWN_FIELD;
			}
			else
			{
				// Arrays are described by their component type so the package test below works on
				// a real class name; "[]" is added back afterwards.
				CMWClass ft = fieldType = field.getType();
				bool isArray = ft.isArray();
				if (isArray)
				{
					ft = ft.getComponentType();
				}
				shortTypeStr = typeStr = ft.getName();
				// Example: with class package "shop" and type "shop.Order[]", the component name
				// is "shop.Order", lastPeriod is 4 and the package part "shop" matches, so
				// shortTypeStr becomes "Order[]" while typeStr is "shop.Order[]".
				int lastPeriod = typeStr.LastIndexOf('.');
				if (lastPeriod >= 0)
				{
					String packageName = typeStr.Substring(0, (lastPeriod) - (0));
					if (packageName.Equals(getMdClass().getClsPackage()))
					{
						shortTypeStr = typeStr.Substring(lastPeriod + 1);
					}
				}
				// The suffix is appended after the package test so the test never sees the
				// brackets.
				if (isArray)
				{
					shortTypeStr += "[]";
					typeStr += "[]";
				}
				// An unrecognised persistence modifier text yields PM_UNKNOWN and is handled like
				// "none", so the field is categorised as not persistent.
				int pm = getPersistenceModifierInt();
				if (pm == MdStatics.PM_NONE || pm == MdStatics.PM_UNKNOWN)
				{
					category = MdStatics.CATEGORY_NOT_PERSISTENT_FIELD;
				}
				else if (getExternalizerStr() != null)
				{
					// An externalizer extension overrides the type-based category; the value is
					// stored through its externalizer rather than as a reference, collection or
					// basic column.
					category = MdStatics.CATEGORY_EXTERNALIZED_FIELD;
				}
				else
				{
					// The class decides from the declared type, not the component type, so arrays
					// are classified as arrays here.
					category = getMdClass().getFieldCategory(pm, field.getType());
				}
			}
			// Rebuilds the column last, once category and type strings are final.
			selectedDBChanged(getMdClass().getSelectedDB());
		}
		
		/// <summary>
		/// Rebuilds the column for a newly selected database and passes the change to each embedded
		/// member, whose columns live in the same table.
		/// </summary>
		public virtual void  selectedDBChanged(String selectedDB)
		{
			findCol(selectedDB);
			// Embedded members exist only after analyzePass2Ref; before that this loop is skipped.
			if (isEmbeddedRef() && embeddedFields != null)
			{
				System.Collections.IEnumerator it = embeddedFields.GetEnumerator();
				while (it.MoveNext())
				{
					MdEmbeddedField mef = (MdEmbeddedField) it.Current;
					mef.selectedDBChanged(selectedDB);
				}
			}
		}
		
		/// <summary>
		/// Decides whether this field owns a single column in the class table. Collections, maps,
		/// polymorphic references, transactional and non-persistent fields never do. An array has one only when it is
		/// stored embedded. A reference has one unless it is embedded or points to a class with a
		/// composite primary key; those take several columns, handled elsewhere. Every other
		/// category gets a column.
		/// </summary>
		private void  findCol(String selectedDB)
		{
			bool b = true;
			switch (category)
			{
				// An array gets a single column only when its values are stored inside the owning
				// row.
				case MdStatics.CATEGORY_ARRAY: 
					b = isEmbedded();
					break;
				
				
				case MdStatics.CATEGORY_COLLECTION: 
				case MdStatics.CATEGORY_MAP: 
				case MdStatics.CATEGORY_TRANSACTIONAL_FIELD: 
				case MdStatics.CATEGORY_NOT_PERSISTENT_FIELD: 
				case MdStatics.CATEGORY_POLY_REFERENCE: 
					b = false;
					break;
				
				case MdStatics.CATEGORY_REFERENCE: 
					// isCompositePkRef looks the target class up from typeStr itself, so this test
					// works during analyze, before analyzePass2Ref has set refClass.
					b = !isCompositePkRef() && !isEmbedded();
					break;
				}
			if (b)
			{
				// The column element is found or created under this field's element for the
				// selected database, so each database keeps its own column settings.
				col = new MdColumn(XmlUtils.findOrCreateColElement(element, selectedDB));
				col.setOwner(this);
				// Binds the column to the first main-table column of the runtime field when class
				// metadata is already attached; otherwise the binding is null until
				// setClassMetaData.
				col.setJdbcColumn(relationalField == null?null:relationalField.mainTableCols == null?null:relationalField.mainTableCols[0]);
				// Reference columns take their defaults from the referenced class's primary key,
				// which analyzePass2Ref applies; other columns get defaults from the field's
				// mapping type now.
				if (category != MdStatics.CATEGORY_REFERENCE)
				{
					getMdClass().getMdDataStore().updateColDefs(getMappingTypeStr(), col);
				}
			}
			else
			{
				col = null;
			}
		}


        /// <summary>
        /// Second analysis pass; only references need it, and it must follow analyze of every class
        /// because it looks up the referenced class in the project.
        /// </summary>
        public virtual void  analyzePass2()
		{
			if (category == MdStatics.CATEGORY_REFERENCE)
			{
				analyzePass2Ref();
			}
		}
		
		/// <summary>
		/// Resolves the referenced class and then either builds embedded member models or sets the
		/// reference column's defaults. Also called from columnTypeChanged, so it must be safe to
		/// repeat: embeddedFields is rebuilt from scratch each time.
		/// </summary>
		internal virtual void  analyzePass2Ref()
		{
			// typeStr is a full name, so findClass gets the qualified type; null when the project
			// has no such class.
			refClass = getMdClass().getMdProject().findClass(typeStr);

            // An embedded reference stores the referenced object's fields as columns of this row,
            // so it gets member models instead of one column.
            if (isEmbeddedRef())
            {
                if (refClass != null)
                {
                    // Member models already described in the metadata are gathered by name first,
                    // so the loop over the referenced class below can reuse their settings instead
                    // of creating new ones.
                    System.Collections.Hashtable names = new System.Collections.Hashtable();
                    embeddedFields = new System.Collections.ArrayList(refClass.getFieldList().Count);
                    // it will have at least that many fields
                    System.Collections.IEnumerator it = getElement()
                        .getChildren(MDStatics.DOM_EXTENSION).GetEnumerator();
                    while (it.MoveNext())
                    {
                        MdElement childElement = (MdElement)it.Current;
                        String vendorName = childElement
                            .getAttributeValue(MDStatics.DOM_VENDORNAME);
                        // Only extension elements of this product's vendor name with the field key
                        // describe embedded members; other extensions are left alone.
                        if (vendorName != null && MetaDataParser.isOurVendorName(vendorName))
                        {
                            String extensionKey = childElement.getAttributeValue(MDStatics
                                .DOM_KEY);
                            if (extensionKey != null && extensionKey.Equals(MDStatics.DOM_FIELD))
                            {
                                MdEmbeddedField mef = new MdEmbeddedField(this);
                                mef.init(getMdClass(), childElement);
                                // When two extension elements carry the same name, both are added
                                // to the list but only the later one is found by name below.
                                names[mef.getName()] = mef;
                                embeddedFields.Add(mef);
                            }
                        }
                    }

                    // the fields from the class that the element refers to
                    System.Collections.IEnumerator fieldsEnumerator = refClass.getFieldList()
                        .GetEnumerator();
                    while (fieldsEnumerator.MoveNext())
                    {
                        MdField f = (MdField)fieldsEnumerator.Current;
                        // Identity, version, datastore key and class id fields of the referenced
                        // class belong to that class's own table and are not copied into the
                        // owning row.
                        if (f.isPrimaryKeyField() || f is MdOptLockingField || f is MdDatastorePKField || f is MdClassIdField)
                        {
                            // primary key field, version field, datastore generated primary key or class id
                            // should NOT be embedded so they will be ingnored
                            continue;
                        }
                        String name = f.getName();
                        // Hashtable returns null for an absent key, which selects creating a fresh
                        // member model.
                        MdEmbeddedField mef = (MdEmbeddedField)names[name];

                        if (mef == null)
                        {
                            mef = new MdEmbeddedField(this);
                            // A member with no metadata yet gets a new element, initialised
                            // against this field's class, whose table receives its column.
                            mef.init(getMdClass(), mef.createElement());
                            mef.setName(name);
                            embeddedFields.Add(mef);
                        }
                        // Each member keeps a link to the referenced class's field it mirrors, and
                        // takes its code-model field when there is one.
                        mef.setDefaultField(f);
                        CMWField cmwField = f.field;
                        if (cmwField != null)
                        {
                            mef.setField(cmwField);
                        }
                    }
                    // Each member is analysed in both passes here because the owner's pass has
                    // already run; nested embedded references resolve in the same way.
                    System.Collections.IEnumerator efIterator = embeddedFields.GetEnumerator();
                    while (efIterator.MoveNext())
                    {
                        MdEmbeddedField mef = (MdEmbeddedField)efIterator.Current;
                        mef.analyze();
                        mef.analyzePass2();
                    }
                }
                // An embedded reference has no single column of its own even when the referenced
                // class was not found.
                col = null;
            }

            // Fields without a column, including every embedded reference, are done at this point.
            if (col == null)
            {
                return;
            }

            // Without a resolved target class there is no primary key to copy, so the column keeps
            // no defaults.
            if (refClass == null)
            {
                col.setDef(null);
                return;
            }

            // the user can override type, sqlType, scale, length, nulls
            if (col.getTypeStr() != null)
            {
                // The user set the column type explicitly, so defaults are recomputed from that
                // type, using the referenced class's primary-key type when it has a single key
                // column.
                MdColumn pkColumn = refClass.getPkColumn();
                getMdClass().getMdDataStore().updateColDefsJdbc(col,
                    pkColumn == null ? null : pkColumn.getType().ToString());
                return;
            }
			// No explicit type: the column's defaults follow the referenced class's primary key
			// through RefColDefaults.
			col.setDef(new RefColDefaults(refClass));
		}

        /// <summary>
        /// Column defaults for a reference column, read from the referenced class's single
        /// primary-key column on each call, so later changes to that key show through. Every getter
        /// returns null when the class has no such column.
        /// </summary>
        public class RefColDefaults :MdColumn.Defaults
		{
			public RefColDefaults(MdClass c)
			{
				this.c = c;
			}
			
			public override String getType()
			{
				MdColumn pkCol = c.getPkColumn();
				return pkCol == null?null:pkCol.getType().ToString();
			}
			
			public override String getSqlType()
			{
				MdColumn pkCol = c.getPkColumn();
				return pkCol == null?null:pkCol.getSqlType().ToString();
			}
			
			public override String getLength()
			{
				MdColumn pkCol = c.getPkColumn();
				return pkCol == null?null:pkCol.getLength().ToString();
			}
			
			public override String getScale()
			{
				MdColumn pkCol = c.getPkColumn();
				return pkCol == null?null:pkCol.getScale().ToString();
			}
			
			public override String getNulls()
			{
				MdColumn pkCol = c.getPkColumn();
				return pkCol == null?null:pkCol.getNulls().ToString();
			}
			
			public override String getConverter()
			{
				MdColumn pkCol = c.getPkColumn();
				return pkCol == null?null:pkCol.getJdbcConverter().ToString();
			}
			
			private MdClass c;
		}
		
		/// <summary>
		/// Referenced class resolved by analyzePass2Ref; null before that pass, for non-references
		/// and for unknown target types.
		/// </summary>
		public virtual MdClass getRefClass()
		{
			return refClass;
		}
		
		/// <summary>
		/// Resolves the map key type in this class's package; null when no key type is known or no
		/// such class is found.
		/// </summary>
		public virtual MdClass getKeyClass()
		{
			String n = getKeyTypeStr();
			return n == null?null:getMdClass().getMdPackage().findClass(n);
		}
		
		/// <summary>
		/// Same as getKeyClass for the map value type.
		/// </summary>
		public virtual MdClass getValueClass()
		{
			String n = getValueTypeStr();
			return n == null?null:getMdClass().getMdPackage().findClass(n);
		}
		
		public virtual MdProject getMdProject()
		{
			return getProject();
		}
		
		/// <summary>
		/// Part of the column-owner contract; a column becoming empty needs no update on this
		/// field.
		/// </summary>
		public virtual void  columnEmptyChanged(MdColumn c)
		{
			// no-op
		}
		
		/// <summary>
		/// Finds the field on the element class whose inverse names this field and whose element
		/// type is this class, the other side of a many-to-many where that side owns the inverse.
		/// Fields are scanned from last to first, so the last matching field wins; null when the
		/// element class, this name or this class name is unknown.
		/// </summary>
		public virtual MdField findCollectionFieldWithInverse()
		{
			String collectionFieldName = getName();
			String thisQName = getMdClass().getQName();
			MdClass c = getColElementTypeMdClass();
			if (c != null && collectionFieldName != null && thisQName != null)
			{
				IList fields = c.getFieldList();
				for (int i = fields.Count - 1; i >= 0; i--)
				{
					MdField f = (MdField) fields[i];
					String inv = f.getInverseStr();
					// Both tests are needed: the name alone could match an inverse declared for a
					// different class that happens to use the same field name.
					if (inv != null && inv.Equals(collectionFieldName) && thisQName.Equals(f.getElementQType()))
					{
						return f;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Called when the user changes a column's type: ordinary columns recompute their defaults
		/// from the mapping type, while references rerun pass two so an explicit type or the
		/// referenced key defaults are applied again.
		/// </summary>
		public virtual void  columnTypeChanged(MdColumn col)
		{
			if (category != MdStatics.CATEGORY_REFERENCE)
			{
				getMdClass().getMdDataStore().updateColDefs(getMappingTypeStr(), col);
			}
			else
			{
				analyzePass2Ref();
			}
		}
		
		public virtual MdClass getMdClass()
		{
			return mdClass;
		}
		
		public virtual MdElement getElement()
		{
			return element;
		}
		
		public virtual void  setField(CMWField field)
		{
			this.field = field;
		}
		
		public virtual CMWField getField()
		{
			return field;
		}
		
		/// <summary>
		/// The name lives on the metadata element, not on the code-model field, so it exists even
		/// for fields without source.
		/// </summary>
		public virtual String getName()
		{
			return element.getAttributeValue(MDStatics.DOM_NAME);
		}
		
		public virtual void  setName(String name)
		{
			element.setAttribute(MDStatics.DOM_NAME, name);
		}
		
		public virtual String getQName()
		{
			return getMdClass().getQName() + "." + getName();
		}
		
		public virtual String getMiniQName()
		{
			return getMdClass().getName() + "." + getName();
		}

        /// <summary>
        /// Qualifies the name with the class name only when the class has a persistent superclass,
        /// where inherited fields could share names; e.g. "Order.id" instead of "id".
        /// </summary>
        public virtual String getShortQName() {
            if (getMdClass().getPcSuperclassMdClass() != null) {
                return getMdClass().getName() + "." + getName();
            }
            return getName();
        }

        public virtual String getTypeStr()
		{
			return typeStr;
		}

        public virtual String getTypeAndName() {
            return typeStr + " " + getName();
        }

		/// <summary>
		/// Adds generic arguments from the code-model field to the short type for collections and
		/// maps; other categories, and fields without source, return shortTypeStr unchanged.
		/// Example: shortTypeStr "Map" with key "java.lang.String" and value "shop.Item" gives
		/// "Map&lt;String, shop.Item&gt;".
		/// </summary>
		public virtual String getGenericTypeStr()
		{
			if (field == null)
			{
				return shortTypeStr;
			}

            switch (category)
            {
                case MdStatics.CATEGORY_COLLECTION: {
                        // A collection without a generic element type, or a map missing either
                        // generic type, falls back to the plain short type.
                        CMWClass componentType = MetaDataUtils.getGenericElementType(field);
                        if (componentType == null)
                        {
                            // no generic element type, return the collection type only
                            return shortTypeStr;
                        }
                        else
                        {
                            // an object is contained at the list or collection
                            return shortTypeStr + "<" + removeJavaLang(componentType.getName()) + ">";
                        }
                    }

                case MdStatics.CATEGORY_MAP: { 
                        CMWClass keyType = MetaDataUtils.getGenericKeyType(field);
                        if (keyType == null) {
                            // no generic key type, return the map type only
                            return shortTypeStr;
                        } else {
                            // a key type is contained in the Map
                            CMWClass valueType = MetaDataUtils.getGenericValueType(field);
                            if (valueType == null) {
                                // no generic value type, return the map type only
                                return shortTypeStr;
                            } else {
                                // a key and a value type are contained in the Map
                                return shortTypeStr + "<" + removeJavaLang(keyType.getName()) + ", " + removeJavaLang(valueType.getName()) + ">";
                            }
                        }
                    }

                default: {
                        // for any other categories (single valued fields, Strings, etc.) nothing extra is required
                        return shortTypeStr;
                    }
            }
		}
		
        /// <summary>
        /// Strips the "java.lang." prefix, whose 10 characters are removed by Substring(10); the
        /// ordinal comparison keeps culture rules out of it. "java.lang.Integer" becomes "Integer";
        /// any other name is returned as is.
        /// </summary>
        private String removeJavaLang(String s)
        {
            if (s.StartsWith("java.lang.", StringComparison.Ordinal))
            {
                return s.Substring(10);
            }

            return s;
        }
		
		/// <summary>
		/// Builds a one-line HTML label of the form "Class.field  Type" in bold code font; both
		/// parts go through cleanupHTML so generic brackets display as text.
		/// </summary>
		public virtual String getMiniClassDef()
		{
			StringBuilder b = new StringBuilder();
			b.Append("<html>");
			b.Append("<b><code>&nbsp;&nbsp;");
			b.Append(cleanupHTML(getMiniQName()));
			b.Append("&nbsp;&nbsp;");
			b.Append(cleanupHTML(getGenericTypeStr()));
			b.Append("</code></b>");
			b.Append("</body></html>");
			return b.ToString();
		}
		
		/// <summary>
		/// Escapes only '&lt;' and '&gt;' so generic type names such as "List&lt;Item&gt;" become
		/// "List&amp;lt;Item&amp;gt;"; every other character is copied unchanged. Throws on null
		/// input.
		/// </summary>
		protected internal virtual String cleanupHTML(String s)
		{
			StringBuilder res = new StringBuilder();
			for (int i = 0, end = s.Length; i < end; i++)
			{
				char c = s[i];
				switch (c)
				{
					
					case '<':  res.Append("&lt;"); break;
					
					case '>':  res.Append("&gt;"); break;
					
					default:  res.Append(c); break;
				}
			}
			return res.ToString();
		}

        /// <summary>
        /// Type name used to look up column defaults; virtual so subclasses can map by a different
        /// type. Here it is typeStr, including any "[]".
        /// </summary>
        public virtual String getMappingTypeStr() { 
            return getTypeStr();
        }

		public virtual String getShortTypeStr()
		{
			return shortTypeStr;
		}

        protected internal virtual MdValue createMdValue(String text) {
            return fix(new MdValue(text));
        }
		
		/// <summary>
		/// Hook applied to every MdValue created through createMdValue and to column values; the
		/// base returns the value unchanged.
		/// </summary>
		protected internal virtual MdValue fix(MdValue v)
		{
			return v;
		}

		/// <summary>
		/// Turns the stored persistence-modifier attribute into an MdStatics.PM_ value. A missing
		/// attribute means the default: persistent when the project treats the field's type as
		/// persistent by default, otherwise none.
		/// </summary>
		public virtual int getPersistenceModifierInt()
		{
			String str = getPersistenceModifierStr();
			if (str == null)
			{
				return isDefaultPersistentField() ? MdStatics.PM_PERSISTENT : MdStatics.PM_NONE;
			}
			if (str.Equals(MDStatics.DOM_PERSISTENT))
			{
				return MdStatics.PM_PERSISTENT;
			}
			if (str.Equals(MDStatics.DOM_TRANSACTIONAL))
			{
				return MdStatics.PM_TRANSACTIONAL;
			}
			if (str.Equals(MDStatics.DOM_NONE))
			{
				return MdStatics.PM_NONE;
			}
			// Any other text is reported as unknown, which analyze treats like "none".
			return MdStatics.PM_UNKNOWN;
		}
		
		/// <summary>
		/// Stores a persistence modifier, writing text only when it differs from the default
		/// getPersistenceModifierInt would infer. Example: persistent on a default-persistent field
		/// and none on any other field both pass null, so the metadata stays minimal. analyze then
		/// recomputes category and column.
		/// </summary>
		public virtual void setPersistenceModifierInt(int pm)
		{
			String s = MDStaticUtils.toPersistenceModifierString(pm);
			// preferred: skip persModAttr iff you're persistent AND you're a default persistent field
			if (isDefaultPersistentField())
			{
				if (pm == MdStatics.PM_PERSISTENT)
				{
					s = null;
				}
			}
			else if (pm == MdStatics.PM_NONE)
			{
				s = null;
			}
			// XmlUtils.setAttribute receives null in the two default cases above.
			XmlUtils.setAttribute(element, MDStatics.DOM_PERSMOD, s);
			analyze();
		}

		public virtual String getPersistenceModifierStr()
		{
			return element.getAttributeValue(MDStatics.DOM_PERSMOD);
		}
		
		/// <summary>
		/// Raw attribute text wrapped for display, with "persistent" shown as default whatever the
		/// field type.
		/// </summary>
		public virtual MdValue getPersistenceModifier()
		{
			MdValue v = createMdValue(getPersistenceModifierStr());
			v.setPickList(PickLists.PERSISTENCE_MODIFIER);
			v.setDefText(MDStatics.DOM_PERSISTENT);
			return v;
		}


        /// <summary>
        /// Writes the chosen text as is, without the default elision of setPersistenceModifierInt,
        /// then re-analyses so the category follows the new modifier.
        /// </summary>
        public virtual void  setPersistenceModifier(MdValue v)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_PERSMOD, v.getText());
			analyze();
		}


        /// <summary>
        /// Only basic-category fields qualify as primary-key candidates.
        /// </summary>
        public virtual bool isPossiblePrimaryKeyField()
		{
			return category == MdStatics.CATEGORY_BASIC;
		}
		
		/// <summary>
		/// Primary-key status comes from the code-model field, not from the DOM_PK attribute that
		/// setPrimaryKeyStr writes; false without a code-model field.
		/// </summary>
		public virtual bool isPrimaryKeyField()
		{
			return field == null?false:field.isPrimaryKeyField();
		}
		
		/// <summary>
		/// bool.ToString gives "True" or "False" with a capital letter, which is the text stored in
		/// the attribute.
		/// </summary>
		public virtual void  setIsPrimaryKeyField(bool b)
		{
			setPrimaryKeyStr(b.ToString());
		}
		
		public virtual String getPrimaryKeyStr()
		{
			return element.getAttributeValue(MDStatics.DOM_PK);
		}
		
		/// <summary>
		/// Writes the primary-key attribute; when the code-model field reports a primary key, the
		/// auto-set extension is cleared, in line with isValidAutoSetField rejecting key fields.
		/// </summary>
		public virtual void  setPrimaryKeyStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_PK, s);
			if (isPrimaryKeyField())
			{
				setAutoSetStr(null);
			}
		}

        /// <summary>
        /// Writes the behavior attribute text unchanged; null passes through to
        /// XmlUtils.setAttribute.
        /// </summary>
        public virtual void SetBehavior(IMdValue v) {
            XmlUtils.setAttribute(element, MDStatics.DOM_BEHAVIOR, v.getText());
        }

        /// <summary>
        /// The choices depend on the class behavior: a read-only class offers the read-only list
        /// with read-only as default, an insert-only class the read/insert list with insert-only as
        /// default, and any other class the full list with read-write as default.
        /// </summary>
        public virtual IMdValue GetBehavior()
        {
            MdValue v = createMdValue(element.getAttributeValue(MDStatics.DOM_BEHAVIOR));
            String classBehavior = getMdClass().getElement().getAttributeValue(
                MDStatics.DOM_BEHAVIOR);
            if (MDStatics.DOM_BEHAVIOR_READONLY.Equals(classBehavior))
            {
                v.setPickList(PickLists.BEHAVIORS_R);
                v.setDefText(MDStatics.DOM_BEHAVIOR_READONLY);
            }
            else if (MDStatics.DOM_BEHAVIOR_INSERTONLY.Equals(classBehavior))
            {
                v.setPickList(PickLists.BEHAVIORS_RI);
                v.setDefText(MDStatics.DOM_BEHAVIOR_INSERTONLY);
            }
            else
            {
                v.setPickList(PickLists.BEHAVIORS);
                v.setDefText(MDStatics.DOM_BEHAVIOR_READWRITE);
            }
            return v;
        }
		
		/// <summary>
		/// Boolean value for display; an absent attribute is shown as the default false.
		/// </summary>
		public virtual MdValue getPrimaryKey()
		{
			MdValue v = createMdValue(getPrimaryKeyStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}

        public virtual void  setPrimaryKey(MdValue v)
		{
			setPrimaryKeyStr(v.getText());
		}
		
		public virtual String getNullValueStr()
		{
			return element.getAttributeValue(MDStatics.DOM_NV);
		}
		
		public virtual void  setNullValueStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_NV, s);
		}
		
		public virtual MdValue getNullValue()
		{
			MdValue v = createMdValue(getNullValueStr());
			v.setPickList(PickLists.NULL_VALUE);
			v.setDefText(MDStatics.DOM_DEFAULT);
			return v;
		}
		
		public virtual void  setNullValue(MdValue v)
		{
			setNullValueStr(v.getText());
		}

        public virtual String getDefaultFetchGroupStr()
        {
            return element.getAttributeValue(MDStatics.DOM_DFG);
        }
		
		/// <summary>
		/// The default shown depends on the code-model field type; with no code-model field it is
		/// the literal "maybe".
		/// </summary>
		public virtual MdValue getDefaultFetchGroup()
		{
			MdValue v = createMdValue(getDefaultFetchGroupStr());
			v.setPickList(PickLists.BOOLEAN);
			String defVal;
			if (field != null)
			{
				defVal = isDFGFieldByDefault()?MDStatics.DOM_TRUE:MDStatics.DOM_FALSE;
			}
			else
			{
				defVal = "maybe";
			}
			v.setDefText(defVal);
			return v;
		}
		
		/// <summary>
		/// True without a code-model field; otherwise the project decides per data store name and
		/// field.
		/// </summary>
		public virtual bool isDefaultPersistentField()
		{
			return field == null?true:getMdClass().getMdProject().isDefaultPersistentField(getMdClass().getMdDataStore().getName(), field);
		}
		
		/// <summary>
		/// False without a code-model field; otherwise the class's utilities decide from the
		/// declared type.
		/// </summary>
		public virtual bool isDFGFieldByDefault()
		{
			return field == null?false:getMdClass().getMdutils().isDefaultFetchGroupType(field.getType());
		}
		
		public virtual void setDefaultFetchGroup(MdValue v)
		{
			setDefaultFetchGroupStr(v.getText());
		}
		
		public virtual void  setDefaultFetchGroupStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_DFG, s);
		}
		
		public virtual void setIndexed(String aString)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_INDEXED, aString);
		}
		
		public virtual String getIndex()
		{
			return element.getAttributeValue(MDStatics.DOM_INDEXED);
		}


        /// <summary>
        /// Reports embedding from the field's type: arrays of primitives through isAlwaysEmbedded,
        /// and types the project marks as embedded through isDefaultEmbedded. findCol, getTreeIcon
        /// and the array accessors depend on it.
        /// </summary>
        public virtual bool isEmbedded() {
            if (isAlwaysEmbedded()) {
                return true;
            }
            else if (isDefaultEmbedded())
            {
                return true;
            }
            else
            {
                String s = null;
                return s != null && s.Equals(MDStatics.DOM_TRUE);
            }
        }


        /// <summary>
        /// Gets the list of embedded fields.
        /// </summary>
        /// <returns>IList with embedded fields. May be null.</returns>
        public virtual IList getEmbeddedFields() {
            return embeddedFields;
        }

        /// <summary>
        /// True for an embedded reference, or when the resolved target class is a struct. The
        /// struct test reads refClass, which stays null until analyzePass2Ref runs, so before pass
        /// two only the first test can succeed.
        /// </summary>
        public virtual bool isEmbeddedRef() {
            return (isEmbedded() && category == MdStatics.CATEGORY_REFERENCE) || (getRefClass() != null && getRefClass().getCls() != null && getRefClass().getCls().IsStruct());
        }

        /// <summary>
        /// False until analyze has set fieldType; afterwards the project decides from the declared
        /// type.
        /// </summary>
        public virtual bool isDefaultEmbedded()
		{
			return fieldType != null && getMdClass().getMdProject().isEmbeddedField(fieldType);
		}
		
		/// <summary>
		/// getFieldType is non-null here because the array category is only set when analyze found
		/// a code-model field.
		/// </summary>
		public virtual bool isAlwaysEmbedded()
		{
			return category == MdStatics.CATEGORY_ARRAY && getFieldType().getComponentType().isPrimitive();
		}
		
		/// <summary>
		/// Auto-set values apply only to basic, non-key fields whose type is the date type or one
		/// of int, short and byte.
		/// </summary>
		public virtual bool isValidAutoSetField()
		{
			if (category != MdStatics.CATEGORY_BASIC)
				return false;
			return !isPrimaryKeyField() && (isJavaUtilDate() || isNumericAutoSetType());
		}
		
		/// <summary>
		/// Exact match on the full type name, so an array of that type does not count.
		/// </summary>
		public virtual bool isJavaUtilDate()
		{
			return typeStr != null && typeStr.Equals("java.util.Date");
		}
		
		/// <summary>
		/// Matches primitive names only; wrapper type names do not count.
		/// </summary>
		public virtual bool isNumericAutoSetType()
		{
			return typeStr != null && (typeStr.Equals("int") || typeStr.Equals("short") || typeStr.Equals("byte"));
		}
		
		/// <summary>
		/// The auto-set extension holds created, modified, both or nothing; this reads the created
		/// part.
		/// </summary>
		public virtual bool isAutoSetCreated()
		{
			String ass = getAutoSetStr();
			return ass != null && (ass.Equals(MDStatics.DOM_CREATED) || ass.Equals(MDStatics.DOM_BOTH));
		}

        /// <summary>
        /// Moves the auto-set value between the four states, keeping the modified part. Examples:
        /// "modified" plus on gives "both"; "both" minus on gives "modified"; nothing plus on gives
        /// "created"; "created" minus on gives null.
        /// </summary>
        public virtual void setAutoSetCreated(bool on)
        {
			// Nothing is written when the state already matches.
			if (on == isAutoSetCreated())
			{
				return ;
			}
			String s = getAutoSetStr();
			if (on)
			{
				if (MDStatics.DOM_MODIFIED.Equals(s))
				{
					s = MDStatics.DOM_BOTH;
				}
				else
				{
					s = MDStatics.DOM_CREATED;
				}
			}
			else
			{
				if (MDStatics.DOM_BOTH.Equals(s))
				{
					s = MDStatics.DOM_MODIFIED;
				}
				else
				{
					s = null;
				}
			}
			setAutoSetStr(s);
		}
		
		public virtual bool isAutoSetModified()
		{
			String ass = getAutoSetStr();
			return ass != null && (ass.Equals(MDStatics.DOM_MODIFIED) || ass.Equals(MDStatics.DOM_BOTH));
		}
		
		/// <summary>
		/// Mirror of setAutoSetCreated for the modified part: "created" plus on gives "both",
		/// "both" minus on gives "created", otherwise "modified" or null.
		/// </summary>
		public virtual void  setAutoSetModified(bool on)
		{
			if (on == isAutoSetModified())
			{
			    return;
			}
			String s = getAutoSetStr();
			if (on)
			{
				if (MDStatics.DOM_CREATED.Equals(s))
				{
					s = MDStatics.DOM_BOTH;
				}
				else
				{
					s = MDStatics.DOM_MODIFIED;
				}
			}
			else
			{
				if (MDStatics.DOM_BOTH.Equals(s))
				{
					s = MDStatics.DOM_CREATED;
				}
				else
				{
					s = null;
				}
			}
			setAutoSetStr(s);
		}
		
		/// <summary>
		/// Auto-set is stored as a vendor extension on the field element, not as an attribute.
		/// </summary>
		public virtual String getAutoSetStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_KEY_AUTO_SET_VALUE);
		}
		
		public virtual void  setAutoSetStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_KEY_AUTO_SET_VALUE, s);
		}
		
		public virtual MdValue getAutoSet()
		{
			MdValue v = createMdValue(getAutoSetStr());
			v.setPickList(PickLists.AUTOSET);
			v.setDefText(MDStatics.DOM_NO);
			return v;
		}

		public virtual void  setAutoSet(MdValue v)
		{
			setAutoSetStr(v.getText());
		}
		
		public virtual MdValue getNullIfNotFound()
		{
			MdValue v = createMdValue(XmlUtils.getExtension(element, MDStatics.DOM_NIASINGLE));
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}
		
		public virtual void  setNullIfNotFound(MdValue v)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_NIASINGLE, v.getText());
		}
		
		public virtual String getDependentStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_DEPENDENT);
		}
		
		/// <summary>
		/// Only the exact DOM_TRUE text counts; an absent extension or any other text gives false.
		/// </summary>
		public virtual bool getDependentBool()
		{
			String s = getDependentStr();
			return s != null && s.Equals(MDStatics.DOM_TRUE);
		}
		
		public virtual MdValue getDependent()
		{
			MdValue v = createMdValue(getDependentStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}
		
		public virtual void  setDependent(MdValue v)
		{
			setDependentStr(v.getText());
		}
		public virtual void setDependentStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_DEPENDENT, s);
		}


        public virtual String getKeysDependentStr() {
            return XmlUtils.getExtension(element, MDStatics.DOM_KEY_KEYS_DEPENDENT);
		}
		
		public virtual bool getKeysDependentBool()
		{
			String s = getKeysDependentStr();
			return s != null && s.Equals(MDStatics.DOM_TRUE);
		}
		
		public virtual MdValue getKeysDependent()
		{
			MdValue v = createMdValue(getKeysDependentStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}

        public virtual void  setKeysDependent(MdValue v)
		{
			setKeysDependentStr(v.getText());
		}
		
		public virtual void setKeysDependentStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_KEY_KEYS_DEPENDENT, s);
		}


        /// <summary>
        /// Explicit collection item type recorded on the code-model field; null without a field or
        /// when none was recorded.
        /// </summary>
        public virtual String getColElementTypeStrRaw()
		{
			return field == null ? null : field.getCollectionItemType();
		}
		
		/// <summary>
		/// Uses the explicit item type when there is one, and otherwise the generic element type of
		/// the declared collection; null when neither exists.
		/// </summary>
		public virtual String getColElementTypeStr()
		{
			String n = getColElementTypeStrRaw();
			if (field == null || n != null)
			{
				return n;
			}
            CMWClass elementType = MetaDataUtils.getGenericElementType(field);
			if (elementType != null)
			{
                return elementType.getName();
			}
			return null;
		}



        /// <summary>
        /// Component type name of an array; null without a code-model field or when the type has no
        /// component type.
        /// </summary>
        public virtual String getArrayElementTypeStr()
		{
			if (field == null)
			{
				return null;
			}
            CMWClass arrayComponentType = field.getType().getComponentType();
			if (arrayComponentType != null) {
                return arrayComponentType.getName();
			}
			return null;
		}
		
		/// <summary>
		/// Display value of the explicit item type; it becomes a generic value when the declared
		/// collection has a generic element type, otherwise a plain element value resolved in this
		/// class's package.
		/// </summary>
		public virtual MdValue getColElementType()
		{
			String s = getColElementTypeStrRaw();
            CMWClass generic = field == null ? null : MetaDataUtils.getGenericElementType(field);
			return generic == null?(MdValue) new MdElementValue(s, getMdClass().getMdPackage()):new MdGenericValue(s, getMdClass().getMdPackage(), generic);
		}
		
		/// <summary>
		/// Writes the item type on the code-model field, so field must be non-null.
		/// </summary>
		public virtual void  setColElementType(MdValue v)
		{
			field.setCollectionItemType(v.getText());
			// The previous inverse named a field of the old element class, so it is cleared.
			setColInverseStr(null); // punt
			// Dependent deletion only makes sense for a persistent element class, so the setting
			// is cleared when the new type is not a known class.
			if (getColElementTypeMdClass() == null)
			{
				setDependentStr(null);
			}
		}
		
		/// <summary>
		/// Resolves getColElementTypeStr through the class's findClass; null when no element type
		/// is known or found.
		/// </summary>
		public virtual MdClass getColElementTypeMdClass()
		{
			String s = getColElementTypeStr();
			return s == null?null:getMdClass().findClass(s);
		}
		
		public virtual MdClass getElementTypeMdClass()
		{
			String s = getElementTypeStr();
			return s == null?null:getMdClass().findClass(s);
		}

        /// <summary>
        /// Embedded-element flag stored as an attribute of the nested collection element.
        /// </summary>
        public virtual String getColEmbeddedElementStr()
        {
            return XmlUtils.getAttribute(element, MDStatics.DOM_COLL, MDStatics.DOM_EMBELEM);
        }
		public virtual void  setColEmbeddedElementStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_COLL, MDStatics.DOM_EMBELEM, s);
		}
		
		public virtual MdValue getColEmbeddedElement()
		{
			MdValue v = createMdValue(getColEmbeddedElementStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}

        public virtual void  setColEmbeddedElement(MdValue v)
		{
			setColEmbeddedElementStr(v.getText());
		}

        /// <summary>
        /// Qualifies an undotted key type with this class's package, e.g. "Item" becomes
        /// "shop.Item"; dotted names and null are returned unchanged.
        /// </summary>
        public virtual String getKeyQType()
		{
			String n = getKeyTypeStr();
			return n == null || n.IndexOf('.') >= 0?n:getMdClass().getMdPackage().getName() + "." + n;
		}
		
		public virtual String getKeyTypeStrRaw()
		{
			return field == null ? null : field.getMapKeyType();
		}
		
		/// <summary>
		/// Explicit map key type first, then the generic key type of the declared map; null when
		/// neither exists.
		/// </summary>
		public virtual String getKeyTypeStr()
		{
			String n = getKeyTypeStrRaw();
			if (field == null || n != null)
			{
				return n;
			}
            CMWClass keyType = MetaDataUtils.getGenericKeyType(field);
			if (keyType != null)
			{
                return keyType.getName();
			}
			return null;
		}
		
		public virtual MdValue getKeyType()
		{
			String s = getKeyTypeStrRaw();
            CMWClass generic = field == null ? null : MetaDataUtils.getGenericKeyType(field);
			return generic == null?(MdValue) new MdElementValue(s, getMdClass().getMdPackage()):new MdGenericValue(s, getMdClass().getMdPackage(), generic);
		}

        /// <summary>
        /// Writes the key type on the code-model field, so field must be non-null.
        /// </summary>
        public virtual void setKeyType(MdValue v)
		{
			field.setMapKeyType(v.getText());
		}

        public virtual String getEmbeddedKeyStr()
        {
            return XmlUtils.getAttribute(element, MDStatics.DOM_MAP, MDStatics.DOM_EMBKEY);
        }
		public virtual void  setEmbeddedKeyStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_MAP, MDStatics.DOM_EMBKEY, s);
		}
		
		public virtual MdValue getEmbeddedKey()
		{
			MdValue v = createMdValue(getEmbeddedKeyStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}
		
		public virtual void  setEmbeddedKey(MdValue v)
		{
			setEmbeddedKeyStr(v.getText());
		}


        public virtual String getValueTypeStrRaw()
		{
			return field == null ? null : field.getMapValueType();
		}
		
		public virtual String getValueTypeStr()
		{
			String n = getValueTypeStrRaw();
			if (field == null || n != null)
			{
				return n;
			}
            CMWClass valueType = MetaDataUtils.getGenericValueType(field);
			if (valueType != null)
			{
				return valueType.getName();
			}
			return null;
		}
		
		public virtual MdValue getValueType()
		{
			String s = getValueTypeStrRaw();
            CMWClass generic = field == null ? null : MetaDataUtils.getGenericValueType(field);
            return generic == null ? (MdValue)new MdElementValue(s, getMdClass().getMdPackage()) : new MdGenericValue(s, getMdClass().getMdPackage(), generic);
		}
		
		/// <summary>
		/// Writes the value-type attribute on the nested map element; getValueTypeStrRaw and
		/// setValueType work on the code-model field instead.
		/// </summary>
		public virtual void setValueTypeStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_MAP, MDStatics.DOM_VALUETYPE, s);
		}

        /// <summary>
        /// Writes the value type on the code-model field, so field must be non-null.
        /// </summary>
        public virtual void setValueType(MdValue v) {
            field.setMapValueType(v.getText());
        }

		
		public virtual String getEmbeddedValueStr()
		{
			return XmlUtils.getAttribute(element, MDStatics.DOM_MAP, MDStatics.DOM_EMBVALUE);
		}
		
		public virtual void  setEmbeddedValueStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_MAP, MDStatics.DOM_EMBVALUE, s);
		}
		
		public virtual MdValue getEmbeddedValue()
		{
			MdValue v = createMdValue(getEmbeddedValueStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}
		
		public virtual void  setEmbeddedValue(MdValue v)
		{
			setEmbeddedValueStr(v.getText());
		}


        public virtual String getArrayEmbeddedElementStr()
        {
            return XmlUtils.getAttribute(element, MDStatics.DOM_ARRAY, MDStatics.DOM_EMBELEM);
        }
		public virtual void  setArrayEmbeddedElementStr(String s)
		{
			XmlUtils.setAttribute(element, MDStatics.DOM_ARRAY, MDStatics.DOM_EMBELEM, s);
		}
		
		public virtual MdValue getArrayEmbeddedElement()
		{
			MdValue v = createMdValue(getArrayEmbeddedElementStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_FALSE);
			return v;
		}
		
		public virtual void  setArrayEmbeddedElement(MdValue v)
		{
			setArrayEmbeddedElementStr(v.getText());
		}


        /// <summary>
        /// Collections whose declared type is a list are ordered unless metadata says otherwise.
        /// </summary>
        public virtual bool getColOrderedDefault()
		{
			return category == MdStatics.CATEGORY_COLLECTION && fieldType != null && fieldType.IsList();
		}
		
		/// <summary>
		/// An explicit extension wins; only the exact DOM_TRUE text counts as ordered, and absence
		/// falls back to the list-based default.
		/// </summary>
		public virtual bool getColOrderedBool()
		{
			String s = getColOrderedStr();
			return s == null?getColOrderedDefault():s.Equals(MDStatics.DOM_TRUE);
		}
		
		public virtual String getColOrderedStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_ORDERED);
		}
		
		public virtual String getArrayOrderedStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_ORDERED);
		}
		
		public virtual void  setColOrderedStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_ORDERED, s);
		}
		
		public virtual void  setArrayOrderedStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_ORDERED, s);
		}
		
		/// <summary>
		/// Routes to the collection or array extension; calls on other categories are ignored.
		/// </summary>
		public virtual void  setOrderedStr(String s)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColOrderedStr(s);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayOrderedStr(s);
					break;
				
				}
		}
		
		/// <summary>
		/// Null for categories other than collection and array.
		/// </summary>
		public virtual String getOrderedStr()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColOrderedStr();
				
				case MdStatics.CATEGORY_ARRAY: 
					return getArrayOrderedStr();
				}
			return null;
		}
		
		/// <summary>
		/// When the declared type is not a list, the pick list is PickLists.FALSE instead of the
		/// boolean list, with false as the default.
		/// </summary>
		private MdValue getColOrdered()
		{
			MdValue v = createMdValue(getColOrderedStr());
			bool bDef = getColOrderedDefault();
			v.setPickList(bDef?PickLists.BOOLEAN:PickLists.FALSE);
			v.setDefText(bDef?MDStatics.DOM_TRUE:MDStatics.DOM_FALSE);
			return v;
		}
		
		private void  setColOrdered(MdValue v)
		{
			setColOrderedStr(v.getText());
		}


        public virtual String getColInverseStr()
        {
            return XmlUtils.getExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_INVERSE);
		}
		
		public virtual void  setColInverseStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_INVERSE, s);
		}
		
		public virtual void  setInverseStr(String s)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColInverseStr(s);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayInverseStr(s);
					break;
				
				}
		}

        public virtual void setArrayInverseStr(String s)
        {
            XmlUtils.setExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_INVERSE, s);
		}
		
		/// <summary>
		/// Value listing candidate inverse fields of the element class; the element class is null
		/// when the element type is unknown.
		/// </summary>
		private MdValue getColInverse()
		{
			String ct = getColElementTypeStr();
			return new MdFieldValue(getColInverseStr(), ct == null?null:getMdClass().getMdPackage().findClass(ct), getMdClass().getQName(), true);
		}
		
		private void  setColInverse(MdValue v)
		{
			setColInverseStr(v.getText());
		}
		
		/// <summary>
		/// Pick list of inverse candidates headed by the "no field" entry; built with new MdValue,
		/// so fix is not applied.
		/// </summary>
		public virtual MdValue getInverseOneToMany()
		{
			MdValue v = new MdValue(getInverseStr());
			IList l = new ArrayList(10);
			l.Add(FieldMetaData.NO_FIELD_TEXT);
			System.Collections.IEnumerator it = getPossibleOneToManyInverseFields().GetEnumerator();
			while (it.MoveNext())
			{
				MdField fichOneToMany = (MdField) it.Current;
				l.Add(fichOneToMany.getName());
			}
			v.setPickList(l);
			return v;
		}
		
		/// <summary>
		/// Collects reference fields on the element class and its persistent superclasses that
		/// point back at this field's class, the candidates for the foreign key of a one-to-many.
		/// </summary>
		public virtual IList getPossibleOneToManyInverseFields()
		{
			ArrayList result = new ArrayList();
			MdClass c = getMdClass();
			MdClass cc = getElementTypeMdClass();
			while (cc != null)
			{
				IList fields = cc.getFieldList();
				int len = fields.Count;
				for (int i = 0; i < len; i++)
				{
					MdField rfTest = (MdField) fields[i];
					// The class is compared by identity; embedded references are skipped since
					// they have no foreign key column of their own.
					if (rfTest.getCategory() == MdStatics.CATEGORY_REFERENCE && rfTest.getRefClass() == c && !rfTest.isEmbeddedRef())
					{
						// A reference already serving as the inverse of another collection is
						// offered only when that collection is this field.
						MdField otherField = rfTest.getFieldWeAreInverseFor();
						if (otherField == null || otherField == this)
						{
							result.Add(rfTest);
						}
					}
				}
				// Superclass fields are added after the subclass's own fields.
				cc = cc.getPcSuperclassMdClass();
			}
			return result;
		}
		
		public virtual void  setInverseOneToMany(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColInverse(v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayInverse(v);
					break;
				
				}
		}

        public virtual void setInverseOneToMany(String v)
        {
            switch (category)
            {

                case MdStatics.CATEGORY_COLLECTION:
                    setColInverseStr(v);
                    break;

                case MdStatics.CATEGORY_ARRAY:
                    setArrayInverseStr(v);
                    break;

            }
        }

		
		/// <summary>
		/// Label text naming the element class, falling back to the raw element type and then to
		/// the DOM_ELEMTYPE text when no type is known.
		/// </summary>
		public virtual String getColInverseOneToManyLabel()
		{
			String n;
			MdClass mdClass = getElementTypeMdClass();
			if (mdClass != null)
			{
				n = mdClass.getName();
			}
			else
			{
				n = getElementTypeStr();
				if (n == null)
				{
					n = MDStatics.DOM_ELEMTYPE;
				}
			}
			return "Reference field on " + n + " to use to complete the collection";
		}

        public virtual String getOtherSideOfManyToManyLabel()
        {
			MdClass mdClass = getElementTypeMdClass();
            String n = mdClass == null?getElementTypeStr():mdClass.getName();
			return "Collection field on " + n + " side of the many-to-many";
		}

        /// <summary>
        /// Shows the name of the other collection of a many-to-many: this field's own inverse when
        /// set, otherwise the field on the element class whose inverse names this field.
        /// </summary>
        public virtual MdValue getOtherSideOfManyToMany()
        {
			String s = getColInverseStr();
			MdField f;
			if (s == null)
			{
				f = findCollectionFieldWithInverse();
                s = f == null ? null : f.getName();
			}
			
			String ct = getColElementTypeStr();
			return new MdFieldValue(s, ct == null?null:getMdClass().getMdPackage().findClass(ct), getMdClass().getQName(), true);
		}
		
		/// <summary>
		/// Sets the other side of a many-to-many. If this side holds the inverse it is rewritten;
		/// otherwise the named field on the element class takes over the inverse, after the
		/// previous holder is cleared, so only one field there names this one.
		/// </summary>
		public virtual void  setOtherSideOfManyToMany(MdValue v)
		{
			String s = v.getText();
			if (getColInverseStr() != null)
			{
				setColInverseStr(s);
			}
			else
			{
				MdClass cc = getColElementTypeMdClass();
				MdField f = cc == null?null:cc.findField(s);
				if (f == null)
				{
					// Throws MdVetoException when the element class is unknown or has no field of
					// that name, leaving the metadata unchanged.
					throw new MdVetoException("Field '" + s + "' not found on " + (cc == null?MDStatics.DOM_ELEMTYPE:cc.getName()));
				}
				MdField ff = findCollectionFieldWithInverse();
				if (ff != null)
				{
					ff.setColInverseStr(null);
				}
				f.setColInverseStr(getName());
			}
		}
		
		/// <summary>
		/// Resolves the collection inverse to a field of the element class; null when the element
		/// type, its class or the inverse name is missing.
		/// </summary>
		private MdField getColInverseField()
		{
			String ct = getColElementTypeStr();
			if (ct == null)
			{
				return null;
			}
			MdClass cMd = getMdClass().findClass(ct);
			if (cMd == null)
			{
				return null;
			}
			ct = getColInverseStr();
			return ct == null?null:cMd.findField(ct);
		}
		
		private MdField getArrayInverseField()
		{
			String ct = getArrayElementTypeStr();
			if (ct == null)
			{
				return null;
			}
			MdClass cMd = getMdClass().findClass(ct);
			if (cMd == null)
			{
				return null;
			}
			ct = getArrayInverseStr();
			return ct == null?null:cMd.findField(ct);
		}
		
		/// <summary>
		/// Routes to the collection or array inverse index extension; null for other categories.
		/// </summary>
		public virtual String getInverseJdbcIndexStr()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColInverseJdbcIndexStr();
				
				case MdStatics.CATEGORY_ARRAY: 
					return getArrayInverseJdbcIndexStr();
				}
			return null;
		}
		
		public virtual void  setInverseJdbcIndexStr(String s)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColInverseJdbcIndexStr(s);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayInverseJdbcIndexStr(s);
					break;
				
				}
		}
		
		public virtual String getColInverseJdbcIndexStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_INVERSE, MDStatics.DOM_KEY_INVERSE_TABLE_JDBCINDEX);
		}
		
		public virtual String getArrayInverseJdbcIndexStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_INVERSE, MDStatics.DOM_KEY_INVERSE_TABLE_JDBCINDEX);
		}

        protected internal virtual void setArrayInverseJdbcIndexStr(String s)
        {
            XmlUtils.setExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_INVERSE, MDStatics.DOM_KEY_INVERSE_TABLE_JDBCINDEX, s);
		}
		
		protected internal virtual void setColInverseJdbcIndexStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_INVERSE, MDStatics.DOM_KEY_INVERSE_TABLE_JDBCINDEX, s);
		}
		
		/// <summary>
		/// Built with new MdValue, so fix is not applied; default text DOM_AUTO, and free text is
		/// accepted beside the pick list.
		/// </summary>
		public virtual MdValue getColInverseJdbcIndex()
		{
			MdValue v = new MdValue(getColInverseJdbcIndexStr());
			v.setPickList(PickLists.NO);
			v.setDefText(MDStatics.DOM_AUTO);
			v.setOnlyFromPickList(false);
			return v;
		}
		
		public virtual void  setColInverseJdbcIndex(MdValue v)
		{
			setColInverseJdbcIndexStr(v.getText());
		}
		
		/// <summary>
		/// The index setting lives on the side that holds the inverse: this field's own when it has
		/// an inverse, otherwise that of the field whose inverse points here; null when there is
		/// none.
		/// </summary>
		public virtual MdValue getColInverseJdbcIndexMM()
		{
			if (getColInverseStr() != null)
			{
				// this is "one-to-x" side
				return getColInverseJdbcIndex();
			}
			else
			{
				// this is "many-to-one" side
				MdField fInverse = getFieldWeAreInverseFor();
				if (fInverse != null)
				{
					return fInverse.getColInverseJdbcIndex();
				}
			}
			return null;
		}
		
		/// <summary>
		/// Writes to the same side getColInverseJdbcIndexMM reads; nothing is written when neither
		/// side holds an inverse.
		/// </summary>
		public virtual void  setColInverseJdbcIndexMM(MdValue v)
		{
			if (getColInverseStr() != null)
			{
				// this is "one-to-x" side
				setColInverseJdbcIndex(v);
			}
			else
			{
				// this is "many-to-one" side
				MdField fInverse = getFieldWeAreInverseFor();
				if (fInverse != null)
				{
					fInverse.setColInverseJdbcIndex(v);
				}
			}
		}
		
		public virtual String getJdbcColLinkTableNameStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_LINK_TABLE, MDStatics.DOM_KEY_LINK_TABLE_NAME);
		}
		
		/// <summary>
		/// Default text comes from the runtime link table name once class metadata is attached.
		/// </summary>
		public virtual MdValue getJdbcColLinkTableName()
		{
			MdValue v = createMdValue(getJdbcColLinkTableNameStr());
		    v.setDefText(linkTable == null ? null : linkTable.getPlainName());
			v.setOnlyFromPickList(false);
			// With database metadata available, input is checked against the known table names,
			// case-insensitively and with warnings instead of errors.
			if (MdClass.getDatabaseMetaData() != null)
			{
				v.setCaseSensitive(false);
				v.setWarningOnError(true);
				v.setOnlyFromPickList(true);
				v.setPickList(MdClass.getDatabaseMetaData().getAllTableNames());
			}
			return v;
		}
		
		/// <summary>
		/// Looks for the link-table extension on the field element first, then inside the nested
		/// collection element; array and map elements are not searched.
		/// </summary>
		public virtual MdElement getLinkTableElement()
		{
			MdElement e = XmlUtils.findExtension(element, MDStatics.DOM_KEY_LINK_TABLE);
			if (e == null)
			{
				// otherwise look inside the collection element
				MdElement cc = (MdElement) element.getChild(MDStatics.DOM_COLL);
				if (cc != null)
				{
					e = XmlUtils.findExtension(cc, MDStatics.DOM_KEY_LINK_TABLE);
				}
			}
			return e;
		}
		
		public virtual void  setJdbcColLinkTableName(MdValue v)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_LINK_TABLE, MDStatics.DOM_KEY_LINK_TABLE_NAME, v.getText());
		}
		
		/// <summary>
		/// Arrays default to ordered, unlike collections, whose default depends on the declared
		/// type.
		/// </summary>
		public virtual MdValue getArrayOrdered()
		{
			MdValue v = createMdValue(getArrayOrderedStr());
			v.setPickList(PickLists.BOOLEAN);
			v.setDefText(MDStatics.DOM_TRUE);
			return v;
		}
		
		public virtual void  setArrayOrdered(MdValue v)
		{
			setArrayOrderedStr(v.getText());
		}
		
		public virtual String getArrayInverseStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_INVERSE);
		}
		
		public virtual MdValue getArrayInverse()
		{
			String ct = getArrayElementTypeStr();
			return new MdFieldValue(getArrayInverseStr(), ct == null?null:getMdClass().getMdPackage().findClass(ct), getMdClass().getQName(), true);
		}
		
		public virtual void  setArrayInverse(MdValue v)
		{
			setArrayInverseStr(v.getText());
		}
		
		public virtual MdValue getArrayInverseJdbcIndex()
		{
			MdValue v = new MdValue(getArrayInverseJdbcIndexStr());
			v.setPickList(PickLists.NO);
			v.setDefText(MDStatics.DOM_AUTO);
			v.setOnlyFromPickList(false);
			return v;
		}
		
		public virtual void  setArrayInverseJdbcIndex(MdValue v)
		{
			setArrayInverseJdbcIndexStr(v.getText());
		}
		
		public virtual String getJdbcArrayLinkTableNameStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_LINK_TABLE, MDStatics.DOM_KEY_LINK_TABLE_NAME);
		}
		
		public virtual MdValue getJdbcArrayLinkTableName()
		{
			MdValue v = createMdValue(getJdbcArrayLinkTableNameStr());
		    v.setDefText(linkTable == null ? null : linkTable.getPlainName());
			v.setOnlyFromPickList(false);
			if (MdClass.getDatabaseMetaData() != null)
			{
				v.setCaseSensitive(false);
				v.setWarningOnError(true);
				v.setOnlyFromPickList(true);
				v.setPickList(MdClass.getDatabaseMetaData().getAllTableNames());
			}
			return v;
		}
		
		public virtual void  setJdbcArrayLinkTableName(MdValue v)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_LINK_TABLE, MDStatics.DOM_KEY_LINK_TABLE_NAME, v.getText());
		}
		
		public virtual String getJdbcMapLinkTableNameStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_MAP, MDStatics.DOM_KEY_LINK_TABLE, MDStatics.DOM_KEY_LINK_TABLE_NAME);
		}
		
		public virtual MdValue getJdbcMapLinkTableName()
		{
			MdValue v = createMdValue(getJdbcMapLinkTableNameStr());
            v.setDefText(linkTable == null ? null : linkTable.getPlainName());
			v.setOnlyFromPickList(false);
			if (MdClass.getDatabaseMetaData() != null)
			{
				v.setCaseSensitive(false);
				v.setWarningOnError(true);
				v.setOnlyFromPickList(true);
				v.setPickList(MdClass.getDatabaseMetaData().getAllTableNames());
			}
			return v;
		}
		
		public virtual void  setJdbcMapLinkTableName(MdValue v)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_MAP, MDStatics.DOM_KEY_LINK_TABLE, MDStatics.DOM_KEY_LINK_TABLE_NAME, v.getText());
		}
		
		public virtual void  setJdbcUseJoin(MdValue v)
		{
			setJdbcUseJoinStr(v.getText());
		}
		
		public virtual void  setJdbcUseJoinStr(String s)
		{
            XmlUtils.setExtension(element, MDStatics.DOM_KEY_USE_JOIN_FOR_REF, s);
		}
		
		public virtual String getJdbcUseJoinStr()
		{
            return XmlUtils.getExtension(element, MDStatics.DOM_KEY_USE_JOIN_FOR_REF);
		}
		
		/// <summary>
		/// Default join strategy shown for references: outer when the field is explicitly in the
		/// default fetch group, none when the target class is unresolved, else the target class's
		/// own setting, or outer when that is unset. Other categories default to none.
		/// </summary>
		public virtual MdValue getJdbcUseJoin()
		{
			MdValue v = createMdValue(getJdbcUseJoinStr());
			v.setPickList(PickLists.JDBC_USE_JOIN);
			String def;
			switch (category)
			{
				
				case MdStatics.CATEGORY_REFERENCE: 
                    String dfgStr = getDefaultFetchGroupStr();
                    if (dfgStr != null && dfgStr.Equals(MDStatics.DOM_TRUE))
					{
					def = MDStatics.DOM_OUTER;
					}
					else if (refClass == null)
					{
					def = MDStatics.DOM_NO;
					}
					else
					{
					def = refClass.getJdbcUseJoinStr();
					if (def == null)
					{
						def = MDStatics.DOM_OUTER;
					}
					}
					break;
				
				default: 
					def = MDStatics.DOM_NO;
					break;
				
			}
			v.setDefText(def);
			return v;
		}
		
		/// <summary>
		/// Pick list of the owning class's fetch group names, in list order.
		/// </summary>
		public virtual MdValue getFetchGroup()
		{
			MdValue v = createMdValue(XmlUtils.getExtension(element, MDStatics.DOM_KEY_FETCHGROUP));
			IList fetchGroupList = getMdClass().getFetchGroupList();
			int n = fetchGroupList.Count;
			IList r = new ArrayList(n);
			for (int i = 0; i < n; i++)
			{
				MdFetchGroup f = (MdFetchGroup) fetchGroupList[i];
				r.Add(f.getName());
			}
			v.setPickList(r);
			return v;
		}
		
		public virtual void  setFetchGroup(MdValue v)
		{
			setFetchGroupStr(v.getText());
		}
		
		public virtual void  setFetchGroupStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_KEY_FETCHGROUP, s);
		}
		
		public virtual String getJdbcConstraintStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_KEY_CONSTRAINT);
		}
		
		/// <summary>
		/// Default shown as "auto"; free text is accepted beside the pick list.
		/// </summary>
		public virtual MdValue getJdbcConstraint()
		{
			MdValue v = createMdValue(getJdbcConstraintStr());
			v.setPickList(PickLists.NO);
			v.setDefText("auto");
			v.setOnlyFromPickList(false);
			return v;
		}
		
		public virtual void  setJdbcConstraint(MdValue v)
		{
			setJdbcConstraintStr(v.getText());
		}
		
		public virtual void  setJdbcConstraintStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_KEY_CONSTRAINT, s);
		}
		
		/// <summary>
		/// Orders fields with primary-key fields first, then by name with null names first, then
		/// ordinal name order. Example: key "id" sorts before non-key "alpha", and "Zeta" before
		/// "alpha" since uppercase letters come first in ordinal order. A non-MdField argument
		/// throws InvalidCastException.
		/// </summary>
		public virtual int CompareTo(Object o)
		{
			MdField f = (MdField) o;
			
			if (isPrimaryKeyField())
			{
				if (!f.isPrimaryKeyField())
				{
					return - 1;
				}
			}
			else
			{
				if (f.isPrimaryKeyField())
				{
					return 1;
				}
			}
			String thisName = getName();
			String fieldName = f.getName();
			if (thisName == null)
			{
				if (fieldName == null)
				{
					return 0;
				}
				return - 1;
			}
			if (fieldName == null)
			{
				return 1;
			}
			// Reached when both or neither are key fields.
			return String.CompareOrdinal(thisName, fieldName);
		}
		
		public virtual int getCategory()
		{
			return category;
		}
		
		/// <summary>
		/// Category the field would get if persistent; needs a code-model field.
		/// </summary>
		public virtual int getCategoryWhenPersistent()
		{
			return getMdClass().getFieldCategory(MdStatics.PM_PERSISTENT, field.getType());
		}
		
		/// <summary>
		/// Unknown fields show "?" instead of the category name.
		/// </summary>
		public virtual String getCategoryStr()
		{
			return (category == MdStatics.CATEGORY_UNKNOWN_FIELD?"?":MDStaticUtils.toCategoryString(category));
		}
		
		/// <summary>
		/// Qualifies an undotted element type with this class's package, like getKeyQType.
		/// </summary>
		public virtual String getElementQType()
		{
			String n = getElementTypeStr();
			return n == null || n.IndexOf('.') >= 0?n:getMdClass().getMdPackage().getName() + "." + n;
		}
		
		/// <summary>
		/// Element type of a multi-valued field: item type for collections, value type for maps,
		/// component type for arrays; null otherwise.
		/// </summary>
		public virtual String getElementTypeStr()
		{
			switch (category)
			{
				case MdStatics.CATEGORY_COLLECTION:
					return getColElementTypeStr();

				case MdStatics.CATEGORY_MAP:
					return getValueTypeStr();

				case MdStatics.CATEGORY_ARRAY:
					return getArrayElementTypeStr();
			}
			return null;
		}
		
		/// <summary>
		/// Unlike getElementTypeStr, arrays return MdValue.NA here.
		/// </summary>
		public virtual MdValue getElementType()
		{
			switch (category)
			{

				case MdStatics.CATEGORY_COLLECTION: 
					return getColElementType();

				case MdStatics.CATEGORY_MAP: 
					return getValueType();
				
				default: 
					return MdValue.NA;
				
			}
		}
		
		public virtual void  setElementType(MdValue v)
		{
			switch (category)
			{
				case MdStatics.CATEGORY_COLLECTION:
					setColElementType(v);
					break;

				case MdStatics.CATEGORY_MAP:
					setValueType(v);
					break;
				}
		}

        /// <summary>
        /// Returns the existing nested element for the category without creating one; null when it
        /// is absent or the category has none, which the managed-flag methods treat as nothing to
        /// read or write.
        /// </summary>
        public virtual MdElement getCollectionArrayOrMapElement()
        {
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return (MdElement) element.getChild(MDStatics.DOM_COLL);
				
				case MdStatics.CATEGORY_ARRAY: 
					return (MdElement) element.getChild(MDStatics.DOM_ARRAY);
				
				case MdStatics.CATEGORY_MAP: 
					return (MdElement) element.getChild(MDStatics.DOM_MAP);
				
				}
			return null;
		}
		
		/// <summary>
		/// Maps report embedding of the value; categories other than collection, array and map
		/// return MdValue.NA.
		/// </summary>
		public virtual MdValue getEmbeddedElement()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColEmbeddedElement();

				case MdStatics.CATEGORY_ARRAY:
					return getArrayEmbeddedElement();

				case MdStatics.CATEGORY_MAP: 
					return getEmbeddedValue();
				
				default: 
					return MdValue.NA;
				
			}
		}
		
		public virtual void  setEmbeddedElement(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColEmbeddedElement(v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayEmbeddedElement(v);
					break;
				
				case MdStatics.CATEGORY_MAP: 
					setEmbeddedValue(v);
					break;
				
				}
		}
		
		public virtual MdValue getOrdered()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColOrdered();

				case MdStatics.CATEGORY_ARRAY:
                    // Embedded arrays are stored in one column, so ordering does not apply and the
                    // value is not shown.
                    return isEmbedded() ? MdValue.NA : getArrayOrdered();

				default: 
					return MdValue.NA;
				
			}
		}
		
		public virtual void  setOrdered(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColOrdered(v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayOrdered(v);
					break;
				
				}
		}
		
		public virtual MdValue getInverse()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColInverse();

				case MdStatics.CATEGORY_ARRAY:
					return isEmbedded() ? MdValue.NA : getArrayInverse();

				default: 
					return MdValue.NA;
				
			}
		}
		
		/// <summary>
		/// A collection without a resolvable inverse returns a FakeOne2ManyField built on this
		/// field rather than null; embedded arrays and other categories return null.
		/// </summary>
		public virtual MdField getInverseField()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					MdField ret = getColInverseField();
					return ret == null?new FakeOne2ManyField(this):ret;

                case MdStatics.CATEGORY_ARRAY:
                    return isEmbedded() ? null : getArrayInverseField();

				default: 
					return null;
				
			}
		}
		
		public virtual String getInverseStr()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColInverseStr();

				case MdStatics.CATEGORY_ARRAY:
                    return isEmbedded() ? null : getArrayInverseStr();

				default: 
					return null;
				
			}
		}
		
		public virtual void  setInverse(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColInverse(v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayInverse(v);
					break;
				
				}
		}
		
		public virtual MdValue getInverseJdbcIndex()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColInverseJdbcIndex();

				case MdStatics.CATEGORY_ARRAY:
					return isEmbedded() ? MdValue.NA : getArrayInverseJdbcIndex();

				default: 
					return MdValue.NA;
				
			}
		}
		
		public virtual void  setInverseJdbcIndex(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setColInverseJdbcIndex(v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setArrayInverseJdbcIndex(v);
					break;
				
				}
		}
		
		/// <summary>
		/// Explicit link table name for the category, or null; embedded arrays have no link table.
		/// </summary>
		public virtual String getJdbcLinkTableNameStr()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getJdbcColLinkTableNameStr();

				case MdStatics.CATEGORY_ARRAY:
					return isEmbedded() ? null : getJdbcArrayLinkTableNameStr();

				case MdStatics.CATEGORY_MAP: 
					return getJdbcMapLinkTableNameStr();
				}
			return null;
		}
		
		public virtual MdValue getJdbcLinkTableName()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getJdbcColLinkTableName();

				case MdStatics.CATEGORY_ARRAY:
					return isEmbedded() ? MdValue.NA : getJdbcArrayLinkTableName();

				case MdStatics.CATEGORY_MAP: 
					return getJdbcMapLinkTableName();
				
				default: 
					return MdValue.NA;
				
			}
		}
		
		public virtual void  setJdbcLinkTableName(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setJdbcColLinkTableName(v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setJdbcArrayLinkTableName(v);
					break;
				
				case MdStatics.CATEGORY_MAP: 
					setJdbcMapLinkTableName(v);
					break;
				
				}
		}
		
		private void  checkColDb()
		{
		}
		
		public virtual String getColumnDefName()
		{
			return col != null?col.getDefName():null;
		}
		
		public virtual String getColumnNameStr()
		{
			return col != null?col.getNameStr():null;
		}
		
		/// <summary>
		/// MdValue.NA for fields without a column. With database metadata, the pick list is the
		/// columns of the class table, taken from the explicit table name or else the default table
		/// name.
		/// </summary>
		public virtual MdValue getColumnName()
		{
			if (col == null)
			{
				return MdValue.NA;
			}
			MdValue v = fix(col.getName());
			if (MdClass.getDatabaseMetaData() != null)
			{
				v.setCaseSensitive(false);
				v.setWarningOnError(true);
				v.setOnlyFromPickList(true);
				String s = getMdClass().getJdbcTableNameStr();
				if (s == null)
				{
					s = getMdClass().getDefTableName();
				}
				v.setPickList(MdClass.getDatabaseMetaData().getAllColumnNames(s));
			}
			return v;
		}
		
		/// <summary>
		/// Requires a column: col is used directly, so callers should first see that getColumnName
		/// is not NA.
		/// </summary>
		public virtual void  setColumnName(MdValue v)
		{
			checkColDb();
			col.setName(v);
		}
		
		public virtual MdValue getJdbcType()
		{
			return col == null?MdValue.NA:fix(col.getType());
		}
		
		public virtual void  setJdbcType(MdValue v)
		{
			checkColDb();
			col.setType(v);
		}
		
		public virtual MdValue getSqlType()
		{
			return col == null?MdValue.NA:fix(col.getSqlType());
		}
		
		public virtual void  setSqlType(MdValue v)
		{
			checkColDb();
			col.setSqlType(v);
		}
		
		/// <summary>
		/// Empty string when there is no column, so getMappingInfo can append it without a null
		/// check.
		/// </summary>
		public virtual String getSqlDDL()
		{
			return col == null?"":col.getSqlDDL();
		}
		
		public virtual MdValue getLength()
		{
			return col == null?MdValue.NA:fix(col.getLength());
		}
		
		public virtual void  setLength(MdValue v)
		{
			checkColDb();
			col.setLength(v);
		}
		
		public virtual MdValue getScale()
		{
			return col == null?MdValue.NA:fix(col.getScale());
		}
		
		public virtual void  setScale(MdValue v)
		{
			checkColDb();
			col.setScale(v);
		}


        public virtual MdValue getConverter()
        {
            return col == null ? MdValue.NA : fix(col.getJdbcConverter());
        }

        public virtual void setConverter(MdValue v)
        {
            checkColDb();
            col.setJdbcConverter(v);
        }

		
		public virtual MdValue getNulls()
		{
			return col == null?MdValue.NA:fix(col.getNulls());
		}
		
		public virtual void  setNulls(MdValue v)
		{
			checkColDb();
			col.setNulls(v);
		}
		
		/// <summary>
		/// Looks the target class up from typeStr on each call instead of using refClass, so the
		/// result is valid during findCol before pass two.
		/// </summary>
		public virtual bool isCompositePkRef()
		{
			MdClass refClass = getMdClass().getMdProject().findClass(typeStr);
			return category == MdStatics.CATEGORY_REFERENCE && refClass != null && refClass.isCompositePrimaryKey();
		}
		
		public virtual MdColumn getCol()
		{
			return col;
		}
		
		/// <summary>
		/// A collection or array with an inverse is mapped through a foreign key on the element
		/// side instead of a link table.
		/// </summary>
		public virtual bool isForeignKeyCollectionOrArray()
		{
			return getInverseStr() != null;
		}
		
		/// <summary>
		/// Finds the field on the other class (reference target or collection element class) whose
		/// inverse names this field, scanning from last to first. A name match is confirmed by
		/// checking that the candidate's collection inverse resolves to this very object; null when
		/// nothing matches.
		/// </summary>
		public virtual MdField getFieldWeAreInverseFor()
		{
			String myFieldName = getName();
			MdClass thisClass = getMdClass();
			String thisClassName = null;
			if (thisClass != null)
			{
				thisClassName = thisClass.getQName();
			}
			MdClass otherClass = null;
			if (category == MdStatics.CATEGORY_REFERENCE)
			{
				otherClass = getRefClass();
			}
			else if (category == MdStatics.CATEGORY_COLLECTION)
			{
				otherClass = getColElementTypeMdClass();
			}
			if (otherClass != null && myFieldName != null && thisClassName != null)
			{
				IList fields = otherClass.getFieldList();
				for (int i = fields.Count - 1; i >= 0; i--)
				{
					MdField fi = (MdField) fields[i];
					String inv = fi.getInverseStr();
					// The name test runs first because resolving the candidate's inverse field
					// involves class lookups.
					if (inv != null && inv.Equals(myFieldName))
					{
						// do this last since it might be slow
						if (this == fi.getColInverseField())
						{
							return fi;
						}
					}
				}
			}
			return null;
		}
		
		public override String ToString()
		{
			return "Field " + getName();
		}
		
		/// <summary>
		/// Category 0 shows every field; embedded fields also show under the basic and externalized
		/// categories.
		/// </summary>
		public virtual bool isDisplayedForCategory(int cat)
		{
			return cat == 0 || cat == category || ((cat == MdStatics.CATEGORY_BASIC || cat == MdStatics.CATEGORY_EXTERNALIZED_FIELD) && isEmbedded());
		}
		
		public virtual String getColOrderingStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_ORDERING);
		}
		
		public virtual void  setColOrderingStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_COLL, MDStatics.DOM_KEY_ORDERING, s);
		}


        public virtual String getArrayOrderingStr()
        {
            return XmlUtils.getExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_ORDERING);
		}
		
		public virtual void  setArrayOrderingStr(String s)
		{
			XmlUtils.setExtension(element, MDStatics.DOM_ARRAY, MDStatics.DOM_KEY_ORDERING, s);
		}


        public virtual void setOrderingStr(String s)
        {
            switch (category)
            {

                case MdStatics.CATEGORY_COLLECTION:
                    setColOrderingStr(s);
                    break;

                case MdStatics.CATEGORY_ARRAY:
                    setArrayOrderingStr(s);
                    break;
            }
        }

		public virtual String getOrderingStr()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getColOrderingStr();
				
				case MdStatics.CATEGORY_ARRAY: 
					return getArrayOrderingStr();
				}
			// Returns an empty string, not null, for other categories.
			return "";
		}
		
		public virtual MdValue getOrdering()
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					return getOrdering(MDStatics.DOM_COLL);

				case MdStatics.CATEGORY_ARRAY:
					return isEmbedded() ? MdValue.NA : getOrdering(MDStatics.DOM_ARRAY);

				default: 
					return MdValue.NA;
				
			}
		}
		
		public virtual void  setOrdering(MdValue v)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
					setOrdering(MDStatics.DOM_COLL, v);
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
					setOrdering(MDStatics.DOM_ARRAY, v);
					break;
				
				}
		}
		
		/// <summary>
		/// Ordering value whose default text depends on the ordered setting: when getOrdered
		/// reports true, or its default is true, the default text is "{order by index in list}" if
		/// the field is ordered and "{none}" otherwise; an explicit true also marks the value red.
		/// When neither holds, "{none}" is shown and free text is allowed.
		/// </summary>
		private MdValue getOrdering(String nested)
		{
			MdValue v = createMdValue(XmlUtils.getExtension(element, nested, MDStatics.DOM_KEY_ORDERING));
			MdValue mdValue = getOrdered();
			bool b = mdValue.getBool();
			bool defBool = mdValue.getDefBool();
			// An explicit ordered setting wins over the default; without one the default decides.
			bool ordered = mdValue.getText() == null?defBool:b;
			if (b || defBool)
			{
				v.setDefText(ordered?"{order by index in list}":"{none}");
				if (b)
				{
					v.setColor(Color.Red);
				}
			}
			else
			{
				v.setDefText("{none}");
				v.setOnlyFromPickList(false);
			}
			return v;
		}

        /// <summary>
        /// Builds the pick list of embedded members that can act as null indicator and returns the
        /// current one. Basic members are always listed; reference, polymorphic-reference and
        /// externalized members are skipped while this field is an embedded reference; other
        /// categories are skipped.
        /// </summary>
        public virtual MdValue getNullIndicatorField()
		{
            String idField = null;
            ArrayList l = new ArrayList();
			if (embeddedFields != null)
			{
				System.Collections.IEnumerator it = embeddedFields.GetEnumerator();
				while (it.MoveNext())
				{
					MdEmbeddedField mef = (MdEmbeddedField) it.Current;
					switch (mef.getCategory())
					{
						
						case MdStatics.CATEGORY_BASIC: 
							break;
						
						case MdStatics.CATEGORY_REFERENCE: 
						case MdStatics.CATEGORY_POLY_REFERENCE: 
						case MdStatics.CATEGORY_EXTERNALIZED_FIELD: 
							if (isEmbeddedRef())
							{
								continue;
							}
							break;
						
						default: 
							continue;
						
					}
                    l.Add(mef.getName());
                    // Only the first flagged member is kept; any later flagged member is reset to
                    // false, so reading this value also makes the metadata hold at most one
                    // indicator.
                    if (mef.isNullIndicator())
                    {
                        if (idField == null)
                        {
                            idField = mef.getName();
                        }
                        else
                        {
                            mef.setNullIndicator(false); // punt
                        }
                    }
				}
			}
            MdValue v = new MdValue(idField);
			v.setPickList(l);
			v.setDefText("");
			v.setOnlyFromPickList(true);
			return v;
		}
		
		/// <summary>
		/// Marks exactly the member with the given name as null indicator and clears every other
		/// one; null text matches no name, so all are cleared.
		/// </summary>
		public virtual void  setNullIndicatorField(MdValue value)
		{
            String fName = value.getText();
			if (embeddedFields != null)
			{
				System.Collections.IEnumerator it = embeddedFields.GetEnumerator();
				while (it.MoveNext())
				{
                    MdEmbeddedField mef = (MdEmbeddedField)it.Current;
                    mef.setNullIndicator(mef.getName().Equals(fName));
				}
			}
		}
		
		/// <summary>
		/// The base model is never a null indicator and ignores the setter below.
		/// </summary>
		public virtual bool isNullIndicator()
		{
			return false;
		}
		
		public virtual void  setNullIndicator(bool nullInd)
		{
		}
		
		public virtual String getNullIndicatorFieldLabel()
		{
			return "This reference (" + getName() + ") is retrieved as null if this field is null in the db";
		}
		
		private void  setOrdering(String nested, MdValue v)
		{
			XmlUtils.setExtension(element, nested, MDStatics.DOM_KEY_ORDERING, v.getText());
		}

        /// <summary>
        /// Attaches runtime class metadata: null clears the runtime field, otherwise it is looked
        /// up by name. Embedded members get the same metadata, and the column is bound to the first
        /// main-table column or cleared.
        /// </summary>
        public virtual void setClassMetaData(ClassMetaData classMetaData)
        {
            if (classMetaData == null)
            {
                fmd = null;
                relationalField = null;
            }
            else
            {
                findFieldMetaData(classMetaData);
            }
            // Set element's metadata only if it is EmbeddedRef, otherwise 
            // data will be shown in the embedded tree but not in element's property sheet.
            if (isEmbeddedRef() && embeddedFields != null)
            {
                System.Collections.IEnumerator it = embeddedFields.GetEnumerator();
                while (it.MoveNext())
                {
                    MdEmbeddedField mef = (MdEmbeddedField)it.Current;
                    mef.setClassMetaData(classMetaData);
                }
            }
            // Fields without a single column have nothing left to bind.
            if (col == null)
            {
                return;
            }
            if (relationalField == null)
            {
                col.setJdbcColumn(null);
                return;
            }
            if (col != null)
            {
                if (relationalField.mainTableCols != null)
                {
                    col.setJdbcColumn(relationalField == null ? null : relationalField.mainTableCols[0]);
                }
            }
        }

        /// <summary>
        /// Stores the runtime field metadata and derives the relational field, link field and link
        /// table from the store field's type, clearing whatever does not apply.
        /// </summary>
        protected internal virtual void findFieldMetaData(ClassMetaData classMetaData)
        {
            fmd = findFieldMetaDataImpl(classMetaData);
            if (fmd != null && fmd.storeField is RelationalField)
            {
                relationalField = (RelationalField)fmd.storeField;
            }
            else
            {
                relationalField = null;
            }
            // Only link-collection fields carry a link table; any other relational field clears
            // both.
            if (relationalField is RelationalLinkCollectionField)
            {
                linkField = (RelationalLinkCollectionField)relationalField;
                linkTable = linkField.linkTable;
            }
            else
            {
                linkField = null;
                linkTable = null;
            }
        }

        /// <summary>
        /// Lookup by this field's name; virtual so subclasses can look up differently.
        /// </summary>
        protected internal virtual FieldMetaData findFieldMetaDataImpl(ClassMetaData classMetaData)
        {
            return classMetaData.getFieldMetaData(getName());
        }

        public virtual RelationalField getJdbcField()
        {
            return relationalField;
        }

        public virtual RelationalLinkCollectionField getJdbcLinkCollectionField()
		{
			return linkField;
		}
		
		/// <summary>
		/// Arrays are indexed unless embedded; other fields only when the declared type is a list;
		/// false before analyze.
		/// </summary>
		public virtual bool fieldHasIndex()
		{
			CMWClass fType = getFieldType();
		    if (fType != null && fType.getComponentType() != null)
			{
				// Standard arrays are ordered lists.
				return !isEmbedded();
			}
			return fType != null && fType.IsList();
		}
		
		/// <summary>
		/// Whether order must be kept through an index column. An explicit ordering or an inverse
		/// means order comes from a named column, so false. Otherwise an absent ordered extension
		/// or true keeps order.
		/// </summary>
		public virtual bool isPreserveOrder()
		{
			if (category == MdStatics.CATEGORY_ARRAY)
			{
				if (getArrayOrderingStr() != null)
				{
					// no, column is specified
					return false;
				}
				if (getArrayInverseStr() != null)
				{
					// no, column is specified (inverseindex)
					return false;
				}
				String ordered = getArrayOrderedStr();
				// <array><extension vendor="Telerik" key="ordered">true</extension></array>
				return ordered == null || ordered.Equals(MDStatics.DOM_TRUE);
			}
            else
            {
                if (getColOrderingStr() != null)
                {
                    // no, column is specified
                    return false;
                }
                if (getColInverseStr() != null)
                {
                    // no, column is specified (inverseindex)
                    return false;
                }
                // Collections need an indexable type, which arrays do not check here.
                if (!fieldHasIndex())
                {
                    return false;
                }
                String ordered = getColOrderedStr();
                // <collection><extension vendor="Telerik" key="ordered">true</extension></collection>
                return ordered == null || ordered.Equals(MDStatics.DOM_TRUE);
            }
		}
		
		/// <summary>
		/// Fills a link-table model for this field: collections and arrays pass the element type
		/// and ordering, maps pass key and value types with no ordering. Other categories leave the
		/// model untouched.
		/// </summary>
		public virtual void initMdLinkTable(MdLinkTable link)
		{
			switch (category)
			{
				
				case MdStatics.CATEGORY_COLLECTION: 
                    link.init(findOrCreateLinkTableElement(MDStatics.DOM_COLL), linkTable, getName(), "Link or join table holding the value for each element in the collection and a reference to the owning class", getMdClass(), null, getElementTypeStr(), isPreserveOrder(), getJdbcLinkCollectionField());
					break;
				
				case MdStatics.CATEGORY_MAP: 
                    // The runtime field is cast to the map field type; a null field passes through
                    // as null.
                    link.init(findOrCreateLinkTableElement(MDStatics.DOM_MAP), linkTable, getName(), "Link or join table holding the key and value for each entry in the map and a reference to the owning class", getMdClass(), getKeyTypeStr(), getValueTypeStr(), false, (RelationalMapField)getJdbcField());
					break;
				
				case MdStatics.CATEGORY_ARRAY: 
                    link.init(findOrCreateLinkTableElement(MDStatics.DOM_ARRAY), linkTable, getName(), "Link or join table holding the value for each element in the array and a reference to the owning class", getMdClass(), null, getElementTypeStr(), isPreserveOrder(), getJdbcLinkCollectionField());
					break;
				
				}
		}
		
		/// <summary>
		/// Returns the link-table extension under the nested element of the given type, creating it
		/// when missing.
		/// </summary>
		protected internal virtual MdElement findOrCreateLinkTableElement(String type)
		{
			MdElement cElement = (MdElement) element.getChild(type);
			// A missing nested element is created with the field element as virtual parent only,
			// not added to it.
			if (cElement == null)
			{
				cElement = new MdElement(type);
				cElement.setVirtualParent(element);
			}
			MdElement x = XmlUtils.findExtension(cElement, MDStatics.DOM_KEY_LINK_TABLE);
			if (x == null)
			{
				// The new extension is added to the nested element so later calls find it.
				MdElement y = XmlUtils.createExtension(MDStatics.DOM_KEY_LINK_TABLE, cElement);
				cElement.addContent(y);
				return y;
			}
			return x;
		}
		
		/// <summary>
		/// Writes the runtime mapping back into the metadata, choosing in order: the single column,
		/// a link table for collections without an inverse, a polymorphic reference, then an
		/// ordinary reference. Fields with an inverse use the element side's foreign key and write
		/// nothing here.
		/// </summary>
		public virtual void  writeMappingsToMetaData()
		{
			if (col != null)
			{
				col.writeNameToMetaData();
			}
			else if (linkTable != null && getInverseStr() == null)
			{
				// A temporary link-table model is filled from this field and writes the link
				// table's names.
				MdLinkTable link = new MdLinkTable();
				initMdLinkTable(link);
				link.writeMappingsToMetaData();
			}
            else if (relationalField is RelationalPolyRefField) {
                MdRelationalRef mdrr = new MdRelationalRef();
                mdrr.init(getElement(), null, null, null, getMdClass().getMdDataStore(), getMdClass().getMdPackage(), ((RelationalPolyRefField)relationalField).cols);
                mdrr.writeMappingsToMetaData();
            }
			else if (relationalField is RelationalRefField)
			{
				MdRelationalRef mdrr = new MdRelationalRef();
            mdrr.init(getElement(), null, refClass, null, getMdClass().getMdDataStore(), getMdClass().getMdPackage(), relationalField == null ? null : relationalField.mainTableCols);
				mdrr.writeMappingsToMetaData();
			}
		}

		
		public virtual String getDialogHelp()
		{
			return null;
		}

        #region :: IMd interface implementations with short names ::

        public virtual CMWClass getFieldType() {
            return fieldType;
        }

        /// <summary>
        /// Picks the tree icon by category. Arrays and collections with an inverse show
        /// many-to-many when the inverse is a collection and one-to-many otherwise; without an
        /// inverse, many-to-many when another collection names this field, else link table.
        /// </summary>
        public virtual String getTreeIcon()
        {
            if (category == MdStatics.CATEGORY_VERSION)
            {
                return ICON_VERSION;
            }
            else if (category == MdStatics.CATEGORY_UNKNOWN_FIELD)
            {
                return ICON_UNKNOWN;
            }
            else if (category == MdStatics.CATEGORY_CLASSID)
            {
                return ICON_CLASS_ID;
            }
            else if (category == MdStatics.CATEGORY_DATASTORE_PK)
            {
                return ICON_PRIMARY_KEY;
            }
            else if (category == MdStatics.CATEGORY_MAP)
            {
                return ICON_MAP;
            }
            else if (category == MdStatics.CATEGORY_NOT_PERSISTENT_FIELD)
            {
                return ICON_NOT_PERSISTENT;
            }
            else if (category == MdStatics.CATEGORY_ARRAY && isEmbedded())
            {
                return ICON_SIMPLE;
            }
            else if (category == MdStatics.CATEGORY_ARRAY || category == MdStatics.CATEGORY_COLLECTION)
            {
                // A collection with no resolvable inverse gets a FakeOne2ManyField from
                // getInverseField, so its category decides between the two icons.
                if (getInverseStr() != null)
                {
                    MdField temp = getInverseField();
                    if (temp != null && temp.getCategory() == MdStatics.CATEGORY_COLLECTION)
                    {
                        return ICON_MANY_TO_MANY;
                    }
                    return ICON_ONE_TO_MANY;
                }
                MdField otherField = getFieldWeAreInverseFor();
                if (otherField != null && otherField.getCategory() == MdStatics.CATEGORY_COLLECTION)
                {
                    return ICON_MANY_TO_MANY;
                }
                return ICON_LINK_TABLE;
            }
            else if (category == MdStatics.CATEGORY_POLY_REFERENCE)
                {
                return ICON_POLYREF;
            }
            else if (category == MdStatics.CATEGORY_REFERENCE)
            {
                if (isEmbeddedRef())
                    return ICON_EMBEDDED;
                return ICON_REF;
            }
            else if (category == MdStatics.CATEGORY_EXTERNALIZED_FIELD)
            {
                return ICON_EXTERNALIZED;
            }
            else if (category == MdStatics.CATEGORY_BASIC)
            {
                if (isPrimaryKeyField())
                {
                    return ICON_PRIMARY_KEY;
                }
                return ICON_SIMPLE;
            }
            else if (category == MdStatics.CATEGORY_TRANSACTIONAL_FIELD) {
                return ICON_TRANSACTIONAL;
            }
            else {
                return ICON_UNKNOWN;
            }
        }

        /// <summary>
        /// One-line description of where the field is stored: an empty string for embedded
        /// references and non-persistent fields, the link table for collections, arrays and maps,
        /// and column names plus DDL for the rest.
        /// </summary>
        public virtual String getMappingInfo()
        {
            // we check ref class embedded first because it always has a category of CAT_REFERENCE.
            if (isEmbeddedRef()) {
                return "";
            }
            switch (category) {
                case MdStatics.CATEGORY_TRANSACTIONAL_FIELD:
                case MdStatics.CATEGORY_NOT_PERSISTENT_FIELD:
                {
                        return "";
                }
                // Non-embedded arrays follow the collection path; embedded arrays are described
                // like a column.
                case MdStatics.CATEGORY_ARRAY:
                {
                    if (!isEmbedded())
                    {
                        goto case MdStatics.CATEGORY_COLLECTION;
                    }
                    goto default;
                }

                case MdStatics.CATEGORY_COLLECTION:
                {
                    // A collection mapped through a reference on the element side is described as
                    // that class's mapping info followed by the reference's own info.
                    if (getColInverseStr() != null)
                    {
                        MdField f = getColInverseField();
                        if (f != null && f.getCategory() == MdStatics.CATEGORY_REFERENCE)
                        {
                            return f.getMdClass().getMappingInfo() + "." + f.getMappingInfo();
                        }
                    }
                    goto case MdStatics.CATEGORY_MAP;
                }

                case MdStatics.CATEGORY_MAP:
                {
                    // An explicit link table name wins; otherwise the runtime link table's
                    // canonical name is used, and null when neither exists.
                    String tableName = getJdbcLinkTableNameStr();
                    if (tableName == null && getJdbcLinkCollectionField() != null && getJdbcLinkCollectionField().linkTable != null)
                    {
                        tableName = getJdbcLinkCollectionField().linkTable.getCanonicName();
                    }
                    return tableName;
                }

                default:
                {
                    // Composite-key and polymorphic references map to several columns, listed by
                    // name.
                    if (isCompositePkRef() || category == MdStatics.CATEGORY_POLY_REFERENCE)
                    {
                        return getColumnNames();
                    }
                    // The name falls back from explicit to default to DOM_AUTO; e.g. a column
                    // named ORDER_ID gives "ORDER_ID " followed by the column's SQL DDL.
                    String colName = getColumnNameStr();
                    if (colName == null)
                    {
                        colName = getColumnDefName();
                    }
                    if (colName == null)
                    {
                        colName = MDStatics.DOM_AUTO;
                    }

                    return colName + " " + getSqlDDL();
                }
            }
        }

        /// <summary>
        /// Joins the runtime main-table column names with ", ", e.g. "A, B"; null without runtime
        /// columns.
        /// </summary>
        public virtual String getColumnNames()
        {
            RelationalColumn[] cols = relationalField == null ? null : relationalField.mainTableCols;
            if (cols == null)
            {
                return null;
            }
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < cols.Length; i++)
            {
                if (i > 0)
                {
                    b.Append(',');
                    b.Append(' ');
                }
                b.Append(cols[i].name);
            }
            return b.ToString();
        }

        /// <summary>
        /// Adds this field's columns to a table model: its single column when there is one,
        /// otherwise embedded members' columns or the columns of a reference helper. Other
        /// categories without a column add nothing.
        /// </summary>
        public virtual void addColumnsToTable(MdTable table)
        {
            if (col != null)
            {
                table.addCol(col);
                col.setTable(table);
            }
            else
            {
                switch (category)
                {

                    case MdStatics.CATEGORY_REFERENCE:
                        {
                            // Embedded members add their own columns, as they are stored in the
                            // owning row.
                            if (isEmbeddedRef() && embeddedFields != null)
                            {
                                System.Collections.IEnumerator it = embeddedFields.GetEnumerator();
                                while (it.MoveNext())
                                {
                                    MdEmbeddedField mef = (MdEmbeddedField)it.Current;
                                    mef.addColumnsToTable(table);
                                }
                            }
                            else
                            {
                                // A reference helper adds the foreign key columns for the target
                                // class, taken from the runtime main-table columns when attached.
                                MdRelationalRef mdrr = new MdRelationalRef();
                                mdrr.init(getElement(), table, refClass, null, getMdClass().getMdDataStore(), getMdClass().getMdPackage(), relationalField == null ? null : relationalField.mainTableCols);
                                mdrr.addColsToTable(table);
                            }
                        }
                        break;

                    case MdStatics.CATEGORY_POLY_REFERENCE:
                        {
                            MdRelationalRef mdrr = new MdRelationalRef();
                            mdrr.init(getElement(), table, null, null, getMdClass().getMdDataStore(), getMdClass().getMdPackage(), relationalField is RelationalPolyRefField ? ((RelationalPolyRefField)relationalField).cols : null);
                            mdrr.addColsToTable(table);
                        }
                        break;
                }
            }
        }

        

        /// <summary>
        /// Error state comes from the runtime field metadata; without it there are no errors and no
        /// first error.
        /// </summary>
        public virtual TeldaTor.ExceptionWrapper getFirstError()
        {
            return fmd == null ? null : fmd.getFirstError();
        }
		
		public virtual bool hasErrors()
		{
			return fmd != null && fmd.hasErrors();
		}

        /// <summary>
        /// Expects attached field metadata: getFirstError returns null without it.
        /// </summary>
        public virtual String getErrorText() {
            return MdUtils.getErrorHtml(getFirstError().get());
        }

        /// <summary>
        /// Default for the managed flag: false for arrays. With an inverse, the data store's
        /// many-to-many or one-to-many setting applies depending on whether the inverse is a
        /// collection; without one, only the many-to-many setting, when another collection names
        /// this field.
        /// </summary>
        public virtual bool isManagedByDefault() {
            if (category == MdStatics.CATEGORY_ARRAY)
                return false;
            MdDataStore dataStore = getMdClass().getMdDataStore();
            MdField temp;
            if (getInverseStr() != null)
            {
                temp = getColInverseField();
                if (temp != null && temp.getCategory() == MdStatics.CATEGORY_COLLECTION)
                    return dataStore.getManagedManyToManyBool();
                return dataStore.getManagedOneToManyBool();
            }
            MdField otherField = getFieldWeAreInverseFor();
            return otherField != null && otherField.getCategory() == MdStatics.CATEGORY_COLLECTION && dataStore.getManagedManyToManyBool();
        }

        /// <summary>
        /// An explicit managed extension on the nested element wins, with only DOM_TRUE counting as
        /// on; otherwise the default applies, and false when there is no nested element.
        /// </summary>
        public virtual bool isManaged() {
            MdElement cMdef = getCollectionArrayOrMapElement();
            if (cMdef == null)
                return false;
            String managedStr = XmlUtils.getExtension(cMdef, MDStatics.DOM_MANAGED);
            return managedStr == null ? isManagedByDefault() : MDStatics.DOM_TRUE.Equals(managedStr);
		}

        /// <summary>
        /// Writes explicit true or false text; does nothing when the nested element is missing.
        /// </summary>
        public virtual void setManaged(bool on)
        {
			MdElement cMdef = getCollectionArrayOrMapElement();
			if (cMdef == null)
				return;
			XmlUtils.setExtension(cMdef, MDStatics.DOM_MANAGED, on ? MDStatics.DOM_TRUE : MDStatics.DOM_FALSE);
		}

        /// <summary>
        /// Passes null for the managed extension so the default from isManagedByDefault applies
        /// again; does nothing without a nested element.
        /// </summary>
        public virtual void clearManaged()
        {
			MdElement cMdef = getCollectionArrayOrMapElement();
			if (cMdef == null)
				return;
			XmlUtils.setExtension(cMdef, MDStatics.DOM_MANAGED, null);
		}

        /// <summary>
        /// Default and choices come from the data store for the declared type; without a data store
        /// only the stored text is shown, and free text is accepted.
        /// </summary>
        public virtual MdClassNameValue getScoFactory()
        {
            MdClassNameValue v = new MdClassNameValue(XmlUtils.getExtension(element, 
			MDStatics.DOM_KEY_SCO_FACTORY));
			MdDataStore mds = getMdClass().getMdDataStore();
            if (mds != null)
            {
				v.setDefText(mds.getDefaultSCOFactory(fieldType));
				v.setPickList(mds.getValidSCOFactoryList(fieldType));
			}
            v.setOnlyFromPickList(false);
            return v;
		}

        public virtual void setScoFactory(MdClassNameValue v)
        {
            XmlUtils.setExtension(element, MDStatics.DOM_KEY_SCO_FACTORY, v.getText());
        }

        public virtual bool isPersistableOnlyUsingExternalization()
        {
			return getMdClass().getMdProject().isPersistableOnlyUsingExternalization(getMdClass().getMdDataStore().getName(), fieldType);
		}

        public virtual MdProject getProject() {
			return getMdClass().getMdDataStore().getProject();
		}

        /// <summary>
        /// Default shows the project's externalizer for this type, or "SERIALIZED" when the project
        /// has none.
        /// </summary>
        public virtual MdClassNameValue getExternalizer()
        {
            MdClassNameValue v = new MdClassNameValue(getExternalizerStr());
            v.setPickList(PickLists.EXTERNALIZER);
            v.setOnlyFromPickList(false);
            MdExternalizer ef = getProject().getDefaultExternalizer(getTypeStr());
            if (ef == null)
            {
                v.setDefText("SERIALIZED");
            }
            else
            {
                v.setDefText(ef.getExternalizerStr());
            }
            return v;
		}

        public virtual void setExternalizer(MdClassNameValue v)
		{
			setExternalizerStr(v.getText());
		}
		
		public virtual String getExternalizerStr()
		{
			return XmlUtils.getExtension(element, MDStatics.DOM_KEY_EXTERNALIZER);
		}
		
		/// <summary>
		/// Stores the externalizer and re-analyses so the category becomes externalized or returns
		/// to the type-based one.
		/// </summary>
		public virtual void  setExternalizerStr(String s)
		{
			// An externalizer needs a persistent field, so persistence is set first; that call
			// analyses before the extension exists, which is why analyze runs again at the end.
			if (s != null)
			{
				// an externalized field must be persistent
				setPersistenceModifierInt(MdStatics.PM_PERSISTENT);
			}
			XmlUtils.setExtension(element, MDStatics.DOM_KEY_EXTERNALIZER, s);
			
			analyze();
		}

        /// <summary>
        /// Moves many-to-many ownership from fieldMM to this field: its link table and managed
        /// extension move into this field's nested element, then this field drops its inverse and
        /// fieldMM's inverse names this field's code-model name. Needs this field's nested element
        /// and code-model field.
        /// </summary>
        public virtual void swapManyToManyAndInverse(MdField fieldMM)
        {
            // moves any linktable
            moveLinkTable(fieldMM.getLinkTableElement(), getCollectionArrayOrMapElement());
            // The managed extension is moved only when fieldMM has a nested element holding one.
            MdElement tableManagedExtensionElement = fieldMM.getCollectionArrayOrMapElement();
            if (tableManagedExtensionElement != null)
            {
                // moves the table managed extension
                MdElement ext = XmlUtils.findExtension(tableManagedExtensionElement, MDStatics.DOM_MANAGED);
                if (ext != null)
                {
                    ext.getParent().removeContent(ext);
                    getCollectionArrayOrMapElement().addContent(ext);
                }
            }
            // update inverse fields
            setInverseStr(null);
            // The inverse is set last, after the link table and managed flag have moved.
            fieldMM.setInverseStr(field.getName());
        }

        /// <summary>
        /// Detaches a link-table element and attaches it under a new parent, swapping its
        /// class-from and class-to keys because the table is now seen from the opposite side. Does
        /// nothing for a null element.
        /// </summary>
        protected internal virtual void moveLinkTable(MdElement linkTableElement, MdElement newParent)
        {
            if (linkTableElement == null)
            {
                return;
            }
            // Remove element from the tree and do not set its virtual parent
            linkTableElement.getParent().removeContent(linkTableElement);

            // Manage class inverses if any
            MdElement classInv1 = XmlUtils.findOrCreateExtension(linkTableElement, MDStatics.DOM_KEY_CLASS_FROM);
            // Both extensions are found or created before any key changes, so the swap does not
            // find an element it just renamed.
            MdElement classInv2 = XmlUtils.findOrCreateExtension(linkTableElement, MDStatics.DOM_KEY_CLASS_TO);

            if (classInv1 != null)
                classInv1.setAttribute(MDStatics.DOM_KEY, DataObjectsExtension.toKeyString(MDStatics.DOM_KEY_CLASS_TO));
            if (classInv2 != null)
                classInv2.setAttribute(MDStatics.DOM_KEY, DataObjectsExtension.toKeyString(MDStatics.DOM_KEY_CLASS_FROM));

            // append new linktable parent specified as non-null
            newParent.addContent(linkTableElement);
        }

        /// <summary>
        /// Interface wrappers that forward to the typed members; setters cast their argument, so an
        /// interface value of another implementation throws InvalidCastException.
        /// </summary>
        public virtual IMdClass _getColElementTypeMdClass() {
			return getColElementTypeMdClass();
		}

        public virtual IMdClass _getElementTypeMdClass() {
			return getElementTypeMdClass();
		}

        public virtual IMdField _getInverseField() {
            return getInverseField();
        }

        public virtual IMdField _getFieldWeAreInverseFor() {
			return getFieldWeAreInverseFor();
		}

        public virtual IMdClass _getMdClass() {
            return getMdClass();
        }

        public virtual IMdValue _getJdbcLinkTableName() {
            return getJdbcLinkTableName();
        }

        public virtual void _setJdbcLinkTableName(IMdValue v) {
            setJdbcLinkTableName((MdValue)v);
		}

        public virtual void _initMdLinkTable(IMdLinkTable t) {
            initMdLinkTable((MdLinkTable)t);
        }

        public virtual IMdValue _getOtherSideOfManyToMany() {
            return getOtherSideOfManyToMany();
        }

        public virtual void _setOtherSideOfManyToMany(IMdValue v) {
            setOtherSideOfManyToMany((MdValue)v);
		}

        public virtual IMdValue _getDependent() {
            return getDependent();
        }

        public virtual IMdValue _getKeysDependent() {
            return getKeysDependent();
        }

        public virtual void _setDependent(IMdValue v) {
            setDependent((MdValue)v);
        }

        public virtual void _setKeysDependent(IMdValue v) {
            setKeysDependent((MdValue)v);
        }

        public virtual IMdValue _getJdbcUseJoin() {
            return getJdbcUseJoin();
        }

        public virtual void _setJdbcUseJoin(IMdValue v) {
            setJdbcUseJoin((MdValue)v);
        }

        public virtual IMdValue _getJdbcConstraint() {
            return getJdbcConstraint();
        }

        public virtual void _setJdbcConstraint(IMdValue v) {
            setJdbcConstraint((MdValue)v);
        }

        public virtual IMdValue _getColumnName() {
            return getColumnName();
        }

        public virtual void _setColumnName(IMdValue v) {
            setColumnName((MdValue)v);
        }

        public virtual IMdValue _getJdbcType() {
            return getJdbcType();
        }

        public virtual void _setJdbcType(IMdValue v) {
            setJdbcType((MdValue)v);
        }

        public virtual IMdValue _getLength() {
            return getLength();
        }

        public virtual void _setLength(IMdValue v) {
            setLength((MdValue)v);
        }

        public virtual IMdValue _getScale() {
            return getScale();
        }

        public virtual void _setScale(IMdValue v) {
            setScale((MdValue)v);
        }

        public virtual IMdValue _getNullValue() {
            return getNullValue();
        }

        public virtual void _setNullValue(IMdValue v) {
            setNullValue((MdValue)v);
        }

        public virtual IMdValue _getInverseOneToMany() {
            return getInverseOneToMany();
        }

        public virtual void _setInverseOneToMany(IMdValue v) {
            setInverseOneToMany((MdValue)v);
        }

        public virtual IMdValue _getOrdered() {
            return getOrdered();
        }

        public virtual void _setOrdered(IMdValue v) {
            setOrdered((MdValue)v);
        }

        public virtual IMdValue _getSqlType() {
            return getSqlType();
        }

        public virtual void _setSqlType(IMdValue v) {
            setSqlType((MdValue)v);
        }

        /// <summary>
        /// Builds a reference helper on a new empty class table: a polymorphic reference passes its
        /// columns and no target class, a plain reference its main-table columns and target class,
        /// anything else neither.
        /// </summary>
        public virtual IMdRelationalRef _getJdbcRef() {
            RelationalField rf = getJdbcField();
            MdRelationalRef mdrr = new MdRelationalRef();
            MdClass refCls = getRefClass();
            RelationalColumn[] cols;
            if (rf is RelationalPolyRefField) {
                cols = ((RelationalPolyRefField)rf).cols;
                refCls = null;
            } else if (rf is RelationalRefField) {
                cols = relationalField == null ? null : rf.mainTableCols;
            } else {
                cols = null;
                refCls = null;
            }
            mdrr.init(getElement(), new MdClassTable(), refCls, null, getMdClass().getMdDataStore(), getMdClass().getMdPackage(), cols);
            return mdrr;
        }

        public virtual IMdColumn _getCol() {
            return getCol();
        }

        /// <summary>
        /// Removes the link-table extension from the nested array or collection element and reports
        /// whether one was there; maps and fields without that nested element return false.
        /// </summary>
        public virtual bool _removeLinkTable() {
            MdElement e = null;
            if (category == MdStatics.CATEGORY_ARRAY) {
                // look inside array
                e = (MdElement)element.getChild(MDStatics.DOM_ARRAY);
            }
            if (category == MdStatics.CATEGORY_COLLECTION) {
                // look inside collection
                e = (MdElement)element.getChild(MDStatics.DOM_COLL);
            }
            if (e != null) {
                MdElement n = XmlUtils.findExtension(e, MDStatics.DOM_KEY_LINK_TABLE);
                if (n != null) {
                    XmlUtils.removeExtensions(e, MDStatics.DOM_KEY_LINK_TABLE);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 0 when no runtime field metadata is attached.
        /// </summary>
        public virtual int _getFieldComponentTypeCode() {
            return fmd == null ? 0 : fmd.getComponentTypeCode();
        }

        public virtual bool _isGeneric()
        {
            return fieldType != null && fieldType.IsGenericType();
        }
        
        /// <summary>
        /// Returns name of current driver
        /// </summary>
        /// <returns>Name of driver</returns>
        public virtual String getDriverName() {
            // Empty string when the class has no data store.
            String strDriverName = "";
            if (getMdClass().getMdDataStore() != null) {
                strDriverName = getMdClass().getMdDataStore().getDbT();
            }
            
            return strDriverName;
        }
        
        /// <summary>
        /// Empty string when the class has no data store.
        /// </summary>
        public String GetUrl() {
			if (getMdClass().getMdDataStore() != null) {
				return getMdClass().getMdDataStore().getUrl();
			}

            return string.Empty;
        }
        
        /// <summary>
        /// Check if this feild is a current FetchGroup Field
        /// </summary>
        /// <param name="fgp">FetchGroup to check</param>
        /// <returns>true if this field is a fetchgroup field else false</returns>
        public virtual bool _isFetchGroupField(IMdFetchGroup fgp, bool isHasKey) {
			// The fetch group is cast to its model type, so another implementation throws
			// InvalidCastException; a field absent from the group is not a member.
			MdFetchGroup fg = (MdFetchGroup )fgp;
			MdFetchGroupField fgf = (MdFetchGroupField)fg.getMdFetchGroupField(this);
            if (fgf == null) 
                return false;
            
            // Non-map fields are members when listed at all.
            if(category != MdStatics.CATEGORY_MAP)
                return true;
            
                // For maps, isHasKey selects which part must be present: the key element or the
                // value element of the group entry.
                if (isHasKey == true)
                {
                    if (fgf.getMapKeyElement() == null)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (fgf.getElement() == null)
                        return false;
                    else
                        return true;
                }
        }

        /// <summary>
        /// Replaces the code-model field with a copy of the given field declared on this field's
        /// class, keeping its name, type and modifiers; category and column change only on the next
        /// analyze.
        /// </summary>
        public virtual void setHorizontalField(CMWField field) {
            this.field = new CMWField(field.getName(), null, field.getType(), field.getModifiers(), getMdClass().getCls());
        }

        #endregion
        /// <summary>
        /// Interface form of getFieldType; null until analyze finds a code-model field.
        /// </summary>
        public virtual CMWClass _getFieldType()
        {
            return getFieldType();
        }
	}
}
