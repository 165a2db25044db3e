/*
 * Models mapping metadata for a workbench. Each object reads and writes attributes and extension
 * children of an XML metadata element. MdHorizontalField falls back to a default field whenever
 * its own string value is null. Its setters store null when a value matches that default, so the
 * value keeps being inherited. MdIndex and MdPackage copy their element's children into in-memory
 * lists and maps, and their add, remove and reorder actions change the element and the lists
 * together. MdLinkTable builds its owner, key, value and sequence columns in init, and
 * writeMappingsToMetaData later writes their names back to the metadata.
 */
using System;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using System.Collections;
using TeldaTor.DataObjects.tools.workbench.model;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// A horizontal field.
	/// </summary>
	[Serializable]
    public class MdHorizontalField : MdField
    {
        /// <summary>
        /// Field whose values the getters return when this field's own value is null. When it is
        /// null there is no fallback, and the getters return the base value unchanged, null
        /// included.
        /// </summary>
        internal MdField defaultField;

        public MdHorizontalField()
        {
        }

        /// <summary>
        /// Allow null or empty vertical fields to inherit attribute tag values 
        /// from the mapping of the corresponding horizontal field
        /// </summary>
        public virtual void setDefaultField(MdField defaultField)
        {
            // Only the reference is stored, so each later getter call reads the default field's
            // current values.
            this.defaultField = defaultField;
        }

        public virtual MdField getDefaultField()
        {
            return defaultField;
        }

        /// <summary>
        /// The persistence modifier is fixed at 1, and setPersistenceModifierInt ignores its
        /// argument, so this value cannot be changed through the setter.
        /// </summary>
        public override int getPersistenceModifierInt()
        {
            return 1;
        }

        public override void setPersistenceModifierInt(int pm)
        {
        }

        /// <summary>
        /// Derived from the same constant 1 as getPersistenceModifierInt, so the string and int
        /// forms always agree.
        /// </summary>
        public override string getPersistenceModifierStr()
        {
            return TeldaTor.metadata.MDStaticUtils.toPersistenceModifierString(1);
        }

        /// <summary>
        /// The text and the default text are both the fixed modifier string, and the value is
        /// limited to the pick list. Edits are discarded anyway because setPersistenceModifier is
        /// empty.
        /// </summary>
        public override MdValue getPersistenceModifier()
        {
            string def = getPersistenceModifierStr();
            MdValue mdv = createMdValue(def);
            mdv.setDefText(def);
            mdv.setOnlyFromPickList(true);
            return mdv;
        }

        public override void setPersistenceModifier(MdValue v)
        {
        }

        /// <summary>
        /// Getters\Setters
        /// </summary>
        public override string getPrimaryKeyStr()
        {
            // Own value first, then the default field's value. Example: own null and default
            // "true" gives "true". When both are null the result is null.
            string v = base.getPrimaryKeyStr();
            if (v == null && defaultField != null)
            {
                return defaultField.getPrimaryKeyStr();
            }
            else
            {
                return v;
            }
        }

        public override void setPrimaryKeyStr(string s)
        {
            // The default field's value is what the new value is compared against. Example: with
            // default "true", setting "true" stores null so the value is inherited. Setting null
            // stores "false", because a stored null would bring back the inherited "true".
            string def = (defaultField == null ? null : defaultField.getPrimaryKeyStr());
            s = fixDefaultString(def, s, "false");
            base.setPrimaryKeyStr(s);
        }

        public override string getNullValueStr()
        {
            // Same fallback as the primary key getter: own value, else the default field's value.
            string v = base.getNullValueStr();
            if (v == null && defaultField != null)
            {
                return defaultField.getNullValueStr();
            }
            else
            {
                return v;
            }
        }

        public override void setNullValueStr(string s)
        {
            // Normalized against the default field's null-value string. The forced value "false"
            // replaces null only when the default differs.
            string def = (defaultField == null ? null : defaultField.getNullValueStr());
            s = fixDefaultString(def, s, "false");
            base.setNullValueStr(s);
        }
        /// <summary>
        /// Returns null when s equals def, with two nulls counting as equal. Otherwise it returns
        /// s, and a null s becomes defValue. Examples: def "false", s "true" gives "true". def
        /// "true", s null gives defValue. def null, s null gives null.
        /// </summary>
        private string fixDefaultString(string def, string s, string defValue)
        {
            if (!equals(def, s))
            {
                // we are setting the value to something besides the default
                // so suppress null
                if (s == null)
                {
                    s = defValue;
                }
            }
            else
            {
                // we are setting the value to the default
                // so set it to null so it will be inherited from the field
                s = null;
            }
            return s;
        }

        /// <summary>
        /// Null-safe equality. Both null is true, exactly one null is false, and otherwise
        /// a.Equals(b) decides. fixDefaultString needs this so that it can compare values that may
        /// be null.
        /// </summary>
        protected internal virtual bool equals(object a, object b)
        {
            if (a == null)
            {
                return (b == null);
            }
            else
            {
                return (b != null && a.Equals(b));
            }
        }

        public override MdValue getNullValue()
        {
            // The text comes from getNullValueStr, so it includes the value inherited from the
            // default field. The display default is "default".
            MdValue mdv = createMdValue(getNullValueStr());
            mdv.setPickList(PickLists.NULL_VALUE);
            mdv.setDefText("default");
            return mdv;
        }

        public override void setNullValue(MdValue v)
        {
            // Goes through setNullValueStr, so a value equal to the default field's value is
            // stored as null and stays inherited.
            setNullValueStr(v.getText());
        }

        public override string getDefaultFetchGroupStr()
        {
            // Fetch-group flag: own value, else the default field's value.
            string v = base.getDefaultFetchGroupStr();
            if (v == null && defaultField != null)
            {
                return defaultField.getDefaultFetchGroupStr();
            }
            else
            {
                return v;
            }
        }

        public override void setDefaultFetchGroupStr(string s)
        {
            // The default field's fetch-group value decides whether the new value is stored or
            // cleared to null.
            string def = (defaultField == null ? null : defaultField.getDefaultFetchGroupStr());
            // The forced value depends on whether the field is in the default fetch group by
            // default: "true" if it is, otherwise "false".
            s = fixDefaultString(def, s, isDFGFieldByDefault() ? "true" : "false");
            base.setDefaultFetchGroupStr(s);
        }

        /// <summary>
        /// Normalized like the other setters. This class has no matching getter override, so reads
        /// use MdField's getter unchanged, without the default-field fallback.
        /// </summary>
        public override void setKeysDependentStr(string s)
        {
            string def = (defaultField == null ? null : defaultField.getKeysDependentStr());
            s = fixDefaultString(def, s, "false");
            base.setKeysDependentStr(s);
        }

        /// <summary>
        /// Raw collection element type, falling back to the default field when unset.
        /// </summary>
        public override string getColElementTypeStrRaw()
        {
            string v = base.getColElementTypeStrRaw();
            if (v == null && defaultField != null)
            {
                return defaultField.getColElementTypeStrRaw();
            }
            else
            {
                return v;
            }
        }

        /// <summary>
        /// Setting the element type is ignored. Only values already in the element, or inherited
        /// through getColElementTypeStrRaw, are ever seen.
        /// </summary>
        public override void setColElementType(MdValue v)
        { // do nothing for collection
        }

        /// <summary>
        /// Embedded-element settings do not apply to this field: the getter always returns null and
        /// the setter ignores its input.
        /// </summary>
        public override string getColEmbeddedElementStr()
        {
            return null;
        }

        public override void setColEmbeddedElementStr(string s)
        {
            // do nothing for collection
        }

        /// <summary>
        /// Raw map key type, inherited from the default field when this field has none.
        /// </summary>
        public override string getKeyTypeStrRaw()
        {
            string v = base.getKeyTypeStrRaw();
            if (v == null && defaultField != null)
            {
                return defaultField.getKeyTypeStrRaw();
            }
            else
            {
                return v;
            }
        }

        /// <summary>
        /// Map key type, embedded key and value type setters are all no-ops, so those values can
        /// only be inherited.
        /// </summary>
        public override void setKeyType(MdValue v)
        { // do nothing for map
        }

        /// <summary>
        /// The embedded key is always reported as null.
        /// </summary>
        public override string getEmbeddedKeyStr()
        {
            return null;
        }

        public override void setEmbeddedKeyStr(string s)
        {
            // do nothing for map
        }

        /// <summary>
        /// Raw map value type, with the same fallback to the default field.
        /// </summary>
        public override string getValueTypeStrRaw()
        {
            string v = base.getValueTypeStrRaw();
            if (v == null && defaultField != null)
            {
                return defaultField.getValueTypeStrRaw();
            }
            else
            {
                return v;
            }
        }

        public override void setValueTypeStr(string s)
        {
            // do nothing for map
        }

        /// <summary>
        /// Embedded value and embedded array element are always reported as null.
        /// </summary>
        public override string getEmbeddedValueStr()
        {
            return null;
        }

        public override void setEmbeddedValueStr(string s)
        {
            // do nothing for map
        }

        public override string getArrayEmbeddedElementStr()
        {
            return null;
        }

        public override void setArrayEmbeddedElementStr(string s)
        {
        }

        /// <summary>
        /// Ordered flags for collections and arrays both inherit from the default field when unset.
        /// </summary>
        public override string getColOrderedStr()
        {
            string v = base.getColOrderedStr();
            if (v == null && defaultField != null)
            {
                return defaultField.getColOrderedStr();
            }
            else
            {
                return v;
            }
        }

        public override string getArrayOrderedStr()
        {
            string v = base.getArrayOrderedStr();
            if (v == null && defaultField != null)
            {
                return defaultField.getArrayOrderedStr();
            }
            else
            {
                return v;
            }
        }

        /// <summary>
        /// When a non-default null is cleared, the forced collection value follows
        /// getColOrderedDefault(): "true" when it returns true, otherwise "false".
        /// </summary>
        public override void setColOrderedStr(string s)
        {
            string def = (defaultField == null ? null : defaultField.getColOrderedStr());
            s = fixDefaultString(def, s, getColOrderedDefault() ? "true" : "false");
            base.setColOrderedStr(s);
        }

        /// <summary>
        /// The array ordered flag always forces "true", unlike the collection flag, which depends
        /// on getColOrderedDefault().
        /// </summary>
        public override void setArrayOrderedStr(string s)
        {
            string def = (defaultField == null ? null : defaultField.getArrayOrderedStr());
            s = fixDefaultString(def, s, "true");
            base.setArrayOrderedStr(s);
        }

        /// <summary>
        /// This override and the pass-through members below only delegate to the base class.
        /// Inverse, link-table name, join and constraint values therefore come from this field
        /// alone, with no default-field fallback.
        /// </summary>
        public override string getColInverseStr()
        {
            return base.getColInverseStr();
        }

        public override void setColInverseStr(string s)
        {
            base.setColInverseStr(s);
        }

        public override void setArrayInverseStr(string s)
        {
            base.setArrayInverseStr(s);
        }

        public override string getColInverseJdbcIndexStr()
        {
            return base.getColInverseJdbcIndexStr();
        }

        public override string getArrayInverseJdbcIndexStr()
        {
            return base.getArrayInverseJdbcIndexStr();
        }

        protected internal override void setArrayInverseJdbcIndexStr(string s)
        {
            base.setArrayInverseJdbcIndexStr(s);
        }

        protected internal override void setColInverseJdbcIndexStr(string s)
        {
            base.setColInverseJdbcIndexStr(s);
        }

        public override string getJdbcColLinkTableNameStr()
        {
            return base.getJdbcColLinkTableNameStr();
        }

        /// <summary>
        /// Looks first for a link-table extension directly on the element, then for one nested
        /// inside the collection extension. Returns null if neither exists. The default field is
        /// not consulted.
        /// </summary>
        public override MdElement getLinkTableElement()
        {
            MdElement e = XmlUtils.findExtension((Element)element, XmlUtils.TAG_JDBC_LINK_TABLE);
            if (e == null)
            {
                MdElement join = XmlUtils.findExtension((Element)element, XmlUtils.TAG_JDBC_COLLECTION);
                if (join != null)
                {
                    e = XmlUtils.findExtension((Element)join, XmlUtils.TAG_JDBC_LINK_TABLE);
                }
            }
            return e;
        }

        public override string getArrayInverseStr()
        {
            return base.getArrayInverseStr();
        }

        public override string getJdbcArrayLinkTableNameStr()
        {
            return base.getJdbcArrayLinkTableNameStr();
        }

        public override string getJdbcMapLinkTableNameStr()
        {
            return base.getJdbcMapLinkTableNameStr();
        }

        public override void setJdbcUseJoinStr(string s)
        {
            base.setJdbcUseJoinStr(s);
        }

        public override string getJdbcUseJoinStr()
        {
            return base.getJdbcUseJoinStr();
        }

        public override string getJdbcConstraintStr()
        {
            return base.getJdbcConstraintStr();
        }

        public override void setJdbcConstraintStr(string s)
        {
            base.setJdbcConstraintStr(s);
        }

        /// <summary>
        /// Picks the collection, array or map extension by category. Any other category returns
        /// null.
        /// </summary>
        public override MdElement getCollectionArrayOrMapElement()
        {
            switch (category)
            {
                case MdField.CATEGORY_COLLECTION:
                    return XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_COLLECTION);
                case MdField.CATEGORY_ARRAY:
                    return XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_ARRAY);
                case MdField.CATEGORY_MAP:
                    return XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_MAP);
                default:
                    return null;
            }
        }

        public override string getColOrderingStr()
        {
            return base.getColOrderingStr();
        }

        public override void setColOrderingStr(string s)
        {
            base.setColOrderingStr(s);
        }

        public override string getArrayOrderingStr()
        {
            return base.getArrayOrderingStr();
        }

        public override void setArrayOrderingStr(string s)
        {
            base.setArrayOrderingStr(s);
        }


        /// <summary>
        /// First gets the extension named by type, then the link-table extension under it. The
        /// default field is used only if that second lookup returns null.
        /// </summary>
        protected internal override MdElement findOrCreateLinkTableElement(string type)
        {
            MdElement e1 = XmlUtils.findOrCreateExtension(element, type);
            MdElement e = XmlUtils.findOrCreateExtension(e1, XmlUtils.TAG_JDBC_LINK_TABLE);
            if (e == null && defaultField != null)
            {
                return defaultField.findOrCreateLinkTableElement(type);
            }
            else
            {
                return e;
            }
        }

        /// <summary>
        /// Externalizer: own value, else the default field's value.
        /// </summary>
        public override string getExternalizerStr()
        {
            string e = base.getExternalizerStr();
            if (e == null && defaultField != null)
            {
                return defaultField.getExternalizerStr();
            }
            else
            {
                return e;
            }
        }


    }

    /// <summary>
    /// The tag is "index".
    /// </summary>
    public class MdIndex : IMdIndex
    {

        /// <summary>
        /// fields holds index field names in element order. fieldSummary is a cached comma-joined
        /// form that must be rebuilt whenever fields changes.
        /// </summary>
        MdClass mdClass;
        MdElement element;
        string fieldSummary;
        IList fields = new ArrayList();

        /// <summary>
        /// The list and summary are filled from the element immediately, so they describe its
        /// index-field children from the start.
        /// </summary>
        public MdIndex(MdClass mdClass, MdElement element)
        {
            this.mdClass = mdClass;
            this.element = element;
            analyze();
        }

        /// <summary>
        /// Creates a new index extension under the class's element and analyzes it. It starts with
        /// no fields.
        /// </summary>
        public MdIndex(MdClass mdClass) : this(mdClass, XmlUtils.createExtension(XmlUtils.TAG_JDBC_INDEX, mdClass.getElement()))
        {
        }

        /// <summary>
        /// Name, unique and clustered are written through the MdValue setters onto the new element.
        /// </summary>
        public MdIndex(MdClass mdClass, string name, string unique, string clustered) : this(mdClass)
        {
            setName(name);
            setUnique(unique);
            setClustered(clustered);
        }

        private void analyze()
        {
            // Clearing first lets analyze run again without duplicating entries. Each child's
            // "value" attribute is added in the order the lookup returns them.
            IList f = XmlUtils.findExtensions(element, XmlUtils.TAG_JDBC_INDEX_FIELD);
            int n = f.Count;
            fields.Clear();
            for (int i = 0; i < n; i++)
            {
                MdElement e = (MdElement)f[i];
                fields.Add(e.getAttributeValue("value"));
            }
            fillFieldSummary();
        }

        private void fillFieldSummary()
        {
            // Joins names with ", ". Example: [a, b, c] gives "a, b, c", and an empty list gives
            // "".
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            int n = fields.Count;
            for (int i = 0; i < n; i++)
            {
                if (i > 0)
                {
                    s.Append(", ");
                }
                s.Append(fields[i]);
            }
            fieldSummary = s.ToString();
        }

        public virtual MdClass getMdClass()
        {
            return mdClass;
        }

        public virtual MdElement getElement()
        {
            return element;
        }

        // ------------------------------------------------------------
        // Get/Set 

        public virtual MdValue getName()
        {
            // The name is free text with an empty pick list. When the attribute is missing, the
            // editor shows "auto" as the default.
            MdValue mdv = new MdValue(element.getAttributeValue("value"));
            mdv.setPickList(PickLists.EMPTY);
            mdv.setOnlyFromPickList(false);
            mdv.setDefText("auto");
            return mdv;
        }



        public virtual string getIndexName()
        {
            // The same "value" attribute, with "<no name>" returned when it is missing.
            return element.getAttributeValue("value") ?? "<no name>";
        }

        public virtual void setName(MdValue v)
        {
            XmlUtils.setAttribute(element, "value", v.getText());
        }

        public virtual void setName(string name)
        {
            setName(new MdValue(name));
        }

        public virtual MdValue getUnique()
        {
            // Boolean pick list with display default "false". getIndexUnique returns the raw
            // extension value, which may be null.
            MdValue mdv = new MdValue(XmlUtils.getExtension((Element)element, XmlUtils.TAG_JDBC_UNIQUE));
            mdv.setPickList(PickLists.BOOLEAN);
            mdv.setDefText("false");
            return mdv;
        }

        public virtual string getIndexUnique()
        {
            return XmlUtils.getExtension((Element)element, XmlUtils.TAG_JDBC_UNIQUE);
        }

        public virtual void setUnique(MdValue v)
        {
            XmlUtils.setExtension(element, XmlUtils.TAG_JDBC_UNIQUE, v.getText());
        }

        public virtual void setUnique(string unique)
        {
            setUnique(new MdValue(unique));
        }

        public virtual MdValue getClustered()
        {
            // Clustered uses the same boolean pick list and "false" display default as unique.
            MdValue mdv = new MdValue(XmlUtils.getExtension((Element)element, XmlUtils.TAG_JDBC_CLUSTERED));
            mdv.setPickList(PickLists.BOOLEAN);
            mdv.setDefText("false");
            return mdv;
        }

        public virtual string getIndexClustered()
        {
            return XmlUtils.getExtension((Element)element, XmlUtils.TAG_JDBC_CLUSTERED);
        }

        public virtual void setClustered(MdValue v)
        {
            XmlUtils.setExtension(element, XmlUtils.TAG_JDBC_CLUSTERED, v.getText());
        }

        public virtual void setClustered(string cluster)
        {
            setClustered(new MdValue(cluster));
        }

        public virtual IList getFields()
        {
            return fields;
        }

        public virtual string getFieldSummary()
        {
            return fieldSummary;
        }

        // ---------------------------------------------------------
        // Actions

        public virtual void addField(string name)
        {
            XmlUtils.createExtension(XmlUtils.TAG_JDBC_INDEX_FIELD, name, element);
            fields.Add(name);
            fillFieldSummary();
            XmlUtils.makeDirty(element);
        }

        public virtual void removeField(string name)
        {
            // IList.Remove drops only the first occurrence. syncFields then rewrites the children
            // even when the name was not present.
            fields.Remove(name);
            syncFields();
        }

        public virtual void moveFieldUp(string f)
        {
            // A result below 1 covers both a missing name (-1) and a name already first. Example:
            // [a, b, c] with "c" has i = 2 and becomes [a, c, b].
            int i = fields.IndexOf(f);
            if (i < 1)
            {
                return;
            }
            string s = (string)fields[i - 1];
            fields[i - 1] = f;
            fields[i] = s;
            syncFields();
        }

        public virtual void moveFieldDown(string f)
        {
            // A name already last stays in place. Example: [a, b, c] with "a" becomes [b, a, c].
            int i = fields.IndexOf(f);
            if (i >= (fields.Count - 1))
            {
                return;
            }
            string s = (string)fields[i + 1];
            fields[i + 1] = f;
            fields[i] = s;
            syncFields();
        }

        private void syncFields()
        {
            // Deletes every index-field child and recreates one per list entry, so the element's
            // child order matches the list. It then marks the element dirty and rebuilds the
            // summary.
            XmlUtils.removeExtensions(element, XmlUtils.TAG_JDBC_INDEX_FIELD);
            int n = fields.Count;
            for (int i = 0; i < n; i++)
            {
                string s = (string)fields[i];
                XmlUtils.createExtension(XmlUtils.TAG_JDBC_INDEX_FIELD, s, element);
            }
            XmlUtils.makeDirty(element);
            fillFieldSummary();
        }

        public virtual void setSaveElement(bool saveElement)
        {
            element.SaveElement = saveElement;
        }

        /// <summary>
        /// Membership is checked against the in-memory list, not the element.
        /// </summary>
        public virtual bool _isIndexField(string name)
        {
            return (fields.IndexOf(name) >= 0);
        }

        /// <summary>
        /// Interface adapters. The setters cast the IMdValue argument to MdValue before delegating.
        /// </summary>
        public virtual IMdValue _getUnique()
        {
            return getUnique();
        }

        public virtual IMdValue _getClustered()
        {
            return getClustered();
        }

        public virtual void _setUnique(IMdValue value)
        {
            setUnique((MdValue)value);
        }

        public virtual void _setClustered(IMdValue value)
        {
            setClustered((MdValue)value);
        }
    }

    public class MdInterface : MdClassOrInterface
    {
        public const string ICON = "TreeInterface16.gif";
        /// <summary>
        /// cls and clsPackage are set only by analyze and stay null until it runs.
        /// </summary>
        CMWClass cls;
        string clsPackage;

        public MdInterface(MdProject mdProject, MdPackage mdPackage, MdElement element) : base(mdProject, mdPackage, element)
        {
        }

        /// <summary>
        /// Creates a new interface extension carrying the name, with no parent element given.
        /// </summary>
        public MdInterface(MdProject mdProject, MdPackage mdPackage, string name) : this(mdProject, mdPackage, XmlUtils.createExtension(XmlUtils.TAG_JDBC_INTERFACE, name, (MdElement)null))
        {
        }

        public override string getName()
        {
            return element.getAttributeValue("value");
        }

        public override void setName(string name) {
            element.setAttribute("value", name);
            XmlUtils.makeDirty(element);
        }

        public override CMWClass getCls()
        {
            return cls;
        }

        public override string getClsPackage()
        {
            return clsPackage;
        }

        public override void analyze(bool notifyDatastore)
        {
            // A loaded type that is not an interface is logged as an error and discarded.
            // clsPackage is then null, exactly as when the load returns null.
            cls = mdProject.loadClass(getQName());
            if (cls != null && !cls.isInterface())
            {
                cls = null;
                mdProject.getLogger().error(getQName() + " is a class (expected an interface)");
            }
            if (cls != null)
            {
                clsPackage = MdUtils.getPackage(cls.getName());
            } else {
                clsPackage = null;
            }
        }

        public override string getTreeIcon()
        {
            return ICON;
        }

        /// <summary>
        /// Interfaces report no mapping info and never report errors.
        /// </summary>
        public override string getMappingInfo()
        {
            return "";
        }

        public override bool hasErrors()
        {
            return false;
        }

    }

    public class MdLinkTable : MdTable, IMdLinkTable, MdColumnOwner
    {
        /// <summary>
        /// These table, reference and column objects are created up front. init fills in only the
        /// ones this link table's kind needs.
        /// </summary>
        MdClassTable ownerTable = new MdClassTable();
        MdClassTable keyTable = new MdClassTable();
        MdClassTable valueTable = new MdClassTable();
        TeldaTor.Relational.metadata.RelationalTable relationalTable;	// can be null
        MdRelationalRef refOwner = new MdRelationalRef();
        MdRelationalRef refKey = new MdRelationalRef();
        MdRelationalRef refValue = new MdRelationalRef();
        MdColumn keyCol = new MdColumn();
        MdColumn valueCol = new MdColumn();
        MdColumn sequenceCol = new MdColumn();
        /// <summary>
        /// True when init was told the collection is ordered. That adds sequenceCol, and
        /// writeMappingsToMetaData then writes its name.
        /// </summary>
        bool ordered;
        bool addKeyTable;
        bool addValueTable;
        int key;
        int value;	// key and value may be 0 (none), 1 (ref), 2 (col)
        const int NONE = 0;
        const int REF = 1;
        const int COL = 2;

        public MdLinkTable()
        {
        }

        /// <summary>
        /// Builds the link table's columns in a fixed order: owner reference, then the sequence
        /// column, then key, then value. Each branch reads its own extension of the element.
        /// </summary>
        public virtual void init(MdElement element, TeldaTor.Relational.metadata.RelationalTable relationalTable, string text, string comment, MdClass owner, string keyType, string valueType, bool ordered, TeldaTor.Relational.metadata.RelationalLinkCollectionField relationalField)
        {
            // element is stored before anything else in init, ahead of the isDoNotCreate check and
            // base.init.
            this.element = element;
            if (isDoNotCreate())
            {
                comment = comment + " (do not create in schema)";
            }
            base.init(element, relationalTable, text, comment);
            this.relationalTable = relationalTable;
            this.ordered = ordered;
            ownerTable.init(owner);
            ownerTable.addCol(DotDotDotColumn.INSTANCE);

            MdDataStore ds = owner.getMdDataStore();
            MdPackage pkg = owner.getMdPackage();
            // The owner reference is bound to the owner-collection extension and ownerTable.
            // Primary key columns come from relationalField, cast to RelationalCollectionField,
            // when one is given.
            refOwner.init(XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_LINK_COLLECTION_OWNER), this, owner, ownerTable, ds, pkg, relationalField == null ? null : ((TeldaTor.Relational.metadata.RelationalCollectionField)relationalField).ourPkColumns);
            addRef(refOwner);
            refOwner.addColsToTable(this);

            if (ordered)
            {
                // The sequence column is read from the order extension, and its relational column
                // comes from relationalField when that is present.
                MdElement e = XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_LINK_COLLECTION_ORDER);
                sequenceCol.init(ds, e, relationalField == null ? null : ((TeldaTor.Relational.metadata.RelationalCollectionField)relationalField).sequenceColumn, this, this);
                addCol(sequenceCol);
            }

            // if the key type is null then this is a (set or collection or array)
            // if the key type is primitive this is a map
            // if the key type is a class this is a map
            addKeyTable = false;
            MdClass keyCls = null;
            if (keyType != null)
            {
                // A key type means a map. relationalField is cast to RelationalMapField to supply
                // the key columns.
                MdElement e = XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_LINK_MAP_KEY);
                TeldaTor.Relational.metadata.RelationalMapField mapField = (TeldaTor.Relational.metadata.RelationalMapField)relationalField;
                if (owner != null)
                {
                    keyCls = owner.findClass(keyType);
                }
                if (keyCls == null)
                {
                    // we have a primitive key type
                    if (keyCol != null && mapField != null)
                    {
                        // A key class that is not found is treated as primitive. The key column is
                        // added only when mapField is non-null, otherwise key is not assigned in
                        // this branch.
                        keyCol.init(ds, e, mapField.keyColumns == null ? null : mapField.keyColumns[0], this, this);
                        addCol(keyCol);
                        key = COL;
                    }
                }
                else
                {
                    // A separate key table is drawn only when the key class does not share the
                    // owner's table. Otherwise the key reference points at ownerTable.
                    addKeyTable = !owner.isSameTable(keyCls);
                    if (addKeyTable)
                    {
                        keyTable.init(keyCls);
                        keyTable.addCol(DotDotDotColumn.INSTANCE);
                        keyTable.setComment("Table for key class");
                    }
                    refKey.init(e, this, keyCls, addKeyTable ? keyTable : ownerTable, ds, pkg, mapField == null ? null : mapField.keyColumns);
                    refKey.addColsToTable(this);
                    addRef(refKey);
                    key = REF;
                }
            }
            else
            {
                key = NONE;
            }

            addValueTable = false;
            if (valueType != null)
            {
                MdElement e = XmlUtils.findOrCreateExtension(element, XmlUtils.TAG_JDBC_LINK_ELEMENT);
                // A value type that owner.findClass cannot resolve becomes a plain value column. A
                // resolved class becomes a reference.
                MdClass valueCls = owner.findClass(valueType);
                if (valueCls == null)
                {
                    valueCol.init(ds, e, relationalField == null ? null : relationalField.valueColumns == null ? null : relationalField.valueColumns[0], this, this);
                    addCol(valueCol);
                    value = COL;
                }
                else
                {
                    // The reference target is the owner table if it is shared, else the key table
                    // when one was added and shares the value class's table, else a new value
                    // table.
                    GraphTable yuki;
                    if (owner.isSameTable(valueCls))
                    {
                        yuki = ownerTable;
                    }
                    else if (addKeyTable && keyCls.isSameTable(valueCls))
                    {
                        yuki = keyTable;
                    }
                    else
                    {
                        yuki = valueTable;
                        addValueTable = true;
                    }
                    // addValueTable is set only in the last branch above, so valueTable is
                    // initialized only when neither existing table fits.
                    if (addValueTable)
                    {
                        valueTable.init(valueCls);
                        valueTable.addCol(DotDotDotColumn.INSTANCE);
                        valueTable.setComment("Table for " + valueCls.getName());
                    }
                    refValue.init(e, this, valueCls, yuki, ds, pkg, relationalField == null ? null : relationalField.valueColumns);
                    refValue.addColsToTable(this);
                    addRef(refValue);
                    value = REF;
                }
            }
            else
            {
                value = NONE;
            }
        }

        public virtual MdClassTable getOwnerTable()
        {
            return ownerTable;
        }

        public virtual MdClassTable getKeyTable()
        {
            return keyTable;
        }

        public virtual MdClassTable getValueTable()
        {
            return valueTable;
        }

        /// <summary>
        /// Returns early without a relational table. Otherwise it fills in a missing table name
        /// with getDefTableName(), then writes the owner, sequence, key and value names. A key or
        /// value of NONE writes nothing.
        /// </summary>
        public virtual void writeMappingsToMetaData()
        {
            // if this table comes from a class then the relational table for us will be null.
            if (relationalTable == null)
            {
                return;
            }
            string tableName = getTableNameStr();
            setTableNameStr((tableName == null) ? getDefTableName() : tableName);
            refOwner.writeMappingsToMetaData();

            if (ordered)
            {
                sequenceCol.writeNameToMetaData();
            }

            if (key == COL)
            {
                keyCol.writeNameToMetaData();
            }
            else if (key == REF)
            {
                refKey.writeMappingsToMetaData();
            }

            if (value == COL)
            {
                valueCol.writeNameToMetaData();
            }
            else if (value == REF)
            {
                refValue.writeMappingsToMetaData();
            }
        }

        public virtual bool isAddKeyTable()
        {
            return addKeyTable;
        }

        public virtual bool isAddValueTable()
        {
            return addValueTable;
        }

        public virtual IMdValue _getJdbcDoNotCreateTable()
        {
            return getJdbcDoNotCreateTable();
        }

        public virtual void _setJdbcDoNotCreateTable(IMdValue v)
        {
            setJdbcDoNotCreateTable((MdValue)v);
        }


        public virtual IMdValue _getJdbcUseJoin()
        {
            // The join setting lives on the owner reference and shows "outer" as its default.
            MdValue mdv = new MdValue(refOwner.getJdbcUseJoinStr());
            mdv.setPickList(PickLists.JDBC_USE_JOIN);
            mdv.setDefText("outer");
            return mdv;
        }

        public virtual void _setJdbcUseJoin(IMdValue v)
        {
            refOwner.setJdbcUseJoinStr(v.getText());
        }

        public virtual IMdValue _getJdbcConstraint()
        {
            // The constraint is also read from and written to the owner reference, with "auto" as
            // its display default.
            MdValue mdv = new MdValue(refOwner.getJdbcConstraintStr());
            mdv.setPickList(PickLists.NO);
            mdv.setDefText("auto");
            return mdv;
        }

        public virtual void _setJdbcConstraint(IMdValue v)
        {
            refOwner.setJdbcConstraintStr(v.getText());
        }

        public virtual Hashtable _getLinkTableCols()
        {
            // Keys are each column's name followed by a role suffix, such as " - ownerPkCol". A
            // later column producing the same key replaces the earlier entry.
            Hashtable hTable = Hashtable.Synchronized(new Hashtable());

            MdColumn[] refColums = refOwner.getRefCols();
            MdColumn[] refColumns = refValue.getRefCols();
            MdColumn[] refColumnss = refKey.getRefCols();

            hTable.Clear();

            // Owner, value and key reference columns are added in that order, then sequence, value
            // and key columns. Each is skipped when its name has no default text.
            for (int a = 0; a < refColums.Length; a++)
            {
                if (refColums[a].getName().getDefText() != null && !hTable.ContainsValue(refColums[a].getName()))
                {
                    hTable[refColums[a].getName() + " - ownerPkCol"] = refColums[a];
                }
            }
            for (int b = 0; b < refColumns.Length; b++)
            {
                if (refColumns[b].getName().getDefText() != null && !hTable.ContainsValue(refColumns[b].getName()))
                {
                    hTable[refColumns[b].getName() + " - valuePkCol"] = refColumns[b];
                }
            }
            for (int c = 0; c < refColumnss.Length; c++)
            {
                if (refColumnss[c].getName().getDefText() != null && !hTable.ContainsValue(refColumnss[c].getName()))
                {
                    hTable[refColumnss[c].getName() + " - keyPkCol"] = refColumnss[c];
                }
            }
            if (ordered && sequenceCol.getName().getDefText() != null && !hTable.ContainsValue(sequenceCol.getName()))
            {
                hTable[sequenceCol.getName() + " - sequenceCol"] = sequenceCol;
            }
            if (value == COL && valueCol.getName().getDefText() != null && !hTable.ContainsValue(valueCol.getName()))
            {
                hTable[valueCol.getName() + " - valueCol"] = valueCol;
            }
            if (key == COL && keyCol.getName().getDefText() != null && !hTable.ContainsValue(keyCol.getName()))
            {
                hTable[keyCol.getName() + " - keyCol"] = keyCol;
            }
            return hTable;
        }

        /// <summary>
        /// Column change notifications are accepted and ignored.
        /// </summary>
        public void columnEmptyChanged(MdColumn col)
        {
        }

        public void columnTypeChanged(MdColumn col)
        {
        }

        /// <summary>
        /// Returns "" when there is no relational table or no SQL driver.
        /// </summary>
        public string getDriverName()
        {
            string name = "";
            if (relationalTable != null && relationalTable.sqlDriver != null)
            {
                name = relationalTable.sqlDriver.Name;
            }
            return name;
        }

        public string GetUrl()
        {
            // The URL comes from the owner class's project data store, or is empty when the owner
            // table has no class.
            if (ownerTable != null && ownerTable.MdClass != null)
            {
                return ownerTable.MdClass.getMdProject().getDataStore().getUrl();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Contains both the element and field
    /// </summary>
    [Serializable]
    public class MdOptLockingField : MdSpecialField
    {
        private const string DIALOG_HELP = "Optimistic transactions are supported by adding a version or timestamp column to the table for the class or by including the old values of fields in the where clause. " +
            "Three different optimistic locking modes are available and optimistic locking may be disabled. " +
            "The optimistic locking column can be an existing timestamp or int field in your class or one may be added automatically. " +
            "Use the class properties window to configure optimistic locking for this class.";

        /// <summary>
        /// The category is set after base.analyze, so the optimistic-locking category replaces
        /// whatever the base assigned.
        /// </summary>
        public override void analyze()
        {
            base.analyze();
            category = CATEGORY_OPT_LOCK;
        }

        public override string getName()
        {
            return "<internal-version>";
        }

        public override string getTypeStr()
        {
            // The element's own value comes first, then the data store's locking setting. Null
            // gives "?", "version" gives "int", and any other value gives "java.util.Date".
            string v = element.getAttributeValue("value");
            if (v == null)
            {
                v = mdClass.getMdDataStore().getJdbcOptimisticLockingStr();
            }
            if (v == null)
            {
                return "?";
            }
            else if (v.Equals("version"))
            {
                return "int";
            }
            else
            {
                return "java.util.Date";
            }
        }

        public override string getMappingTypeStr()
        {
            // Example: "version" gives type "int", which maps to "short". "?" and "java.util.Date"
            // pass through unchanged.
            string s = getTypeStr();
            if (s.Equals("int")) {
                s = "short";
            }
            return s;
        }

        public override string getShortTypeStr()
        {
            return getTypeStr();
        }

        public override MdValue getJdbcConstraint()
        {
            return MdValue.NA;
        }

        protected internal override void findFieldMetaData(TeldaTor.metadata.ClassMetaData classMetaData)
        {
            // Without a relational store class, both fmd and relationalField are cleared. When the
            // class exists but has no locking field, fmd keeps its previous value.
            TeldaTor.Relational.metadata.RelationalClass relationalClass = (TeldaTor.Relational.metadata.RelationalClass)classMetaData.storeClass;
            if (relationalClass == null)
            {
                fmd = null;
                relationalField = null;
                return;
            }
            relationalField = relationalClass.optimisticLockingField;
            if (relationalField != null)
            {
                fmd = relationalField.fmd;
            }
        }

        public override string getDialogHelp()
        {
            // VDS data stores get a short text instead of the full help.
            if (mdClass.getMdDataStore().isVds())
            {
                return "VDS opt lock";
            }
            return DIALOG_HELP;
        }

        public override string getGenericTypeStr()
        {
            return "Automatically added column for optimistic locking";
        }

        public override string getTreeIcon()
        {
            return ICON_VERSION;
        }
    }

    public class MdPackage : IComparable, MdProjectProvider
    {
        /// <summary>
        /// A list of mdClasses.
        /// </summary>
        readonly ArrayList classList = new ArrayList();

        /// <summary> 
        /// A map of md classes. Keys are Strings that correspond to fully qualified class names, 
        /// values are mdClasses.
        /// </summary>
        readonly Hashtable classMap = new Hashtable();

        /// <summary> 
        /// A list of mdInterfaces.
        /// </summary>
        readonly IList interfaceList = new ArrayList();

        /// <summary> 
        /// A map of md interfaces. Keys are Strings that correspond to fully qualified class names, 
        /// values are mdInterfaces.
        /// </summary>
        readonly Hashtable interfaceMap = new Hashtable();

        /// <summary> 
        /// Back reference to Jdo File. 
        /// </summary>
        readonly MdDataObjectsFile dataObjectsFile;

        /// <summary> 
        /// Element for package in DOM.
        /// </summary>
        readonly MdElement element;

        /// <summary>
        /// Classes and interfaces are parsed from the element right away.
        /// </summary>
        public MdPackage(MdDataObjectsFile dataObjectsFile, MdElement element)
        {
            this.dataObjectsFile = dataObjectsFile;
            this.element = element;
            analyze();
        }

        public MdPackage(MdDataObjectsFile dataObjectsFile, string name)
        {
            this.dataObjectsFile = dataObjectsFile;
            // A fresh "namespace" element gets its name before analyze, which then finds no
            // children. It is not attached to a parent here.
            element = new MdElement("namespace");
            setName(name);
            analyze();
        }

        public virtual MdElement getElement()
        {
            return element;
        }

        public virtual string getName()
        {
            return element.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_NAME);
        }

        public virtual void setName(string name)
        {
            element.setAttribute(TeldaTor.metadata.MDStatics.DOM_NAME, name);
        }

        private void analyze()
        {
            // Classes come from DOM_CLASS children, keyed by qualified name. A duplicate name
            // stays twice in the list but once in the map, where the last one wins.
            classList.Clear();
            classMap.Clear();
            IList cls = element.getChildren(TeldaTor.metadata.MDStatics.DOM_CLASS);
            System.Collections.IEnumerator it = cls.GetEnumerator();
            MdElement mde;
            MdClass klass;
            while (it.MoveNext())
            {
                mde = (MdElement)it.Current;
                klass = new MdClass(dataObjectsFile.getProject(), this, mde);
                classList.Add(klass);
                classMap[klass.getQName()] = klass;
            }
            // Only the class list is sorted. The interface list keeps the order in which its
            // extensions were found.
            classList.Sort();
            interfaceList.Clear();
            interfaceMap.Clear();
            IList ifcs = XmlUtils.findExtensions(element, XmlUtils.TAG_JDBC_INTERFACE);
            System.Collections.IEnumerator it2 = ifcs.GetEnumerator();
            while (it2.MoveNext())
            {
                MdElement mde2 = (MdElement)it2.Current;
                MdInterface mdi = new MdInterface(dataObjectsFile.getProject(), this, mde2);
                interfaceList.Add(mdi);
                interfaceMap[mdi.getQName()] = mdi;
            }
        }

        public virtual MdDataObjectsFile getJdoFile()
        {
            return dataObjectsFile;
        }

        public virtual IList getClassList()
        {
            return classList;
        }

        public virtual IList getInterfaceList()
        {
            return interfaceList;
        }

        public virtual void addClassOrInterface(MdClassOrInterface c)
        {
            // Appends the element and marks it dirty. The new entry goes to the end of the list
            // without re-sorting, so order after additions can differ from order after analyze.
            element.addContent(c.getElement());
            XmlUtils.makeDirty(element);
            if (c is MdClass)
            {
                classList.Add(c);
                classMap[c.getQName()] = c;
            }
            else
            {
                interfaceList.Add(c);
                interfaceMap[c.getQName()] = c;
            }
        }

        public virtual void removeClassOrInterface(MdClassOrInterface c)
        {
            // Mirrors addClassOrInterface: removes the element, marks it dirty, and drops the
            // entry from whichever list and map match its kind.
            element.removeContent(c.getElement());
            XmlUtils.makeDirty(element);
            if (c is MdClass)
            {
                classList.Remove(c);
                classMap.Remove(c.getQName());
            }
            else
            {
                interfaceList.Remove(c);
                interfaceMap.Remove(c.getQName());
            }
        }

        public override string ToString()
        {
            return getName();
        }

        /// <summary>
        /// Find class with given qualified name, or null if not found.
        /// We check our list and the project list, if not a
        /// fully qualified name then it is assumed to be in
        /// this package.
        /// </summary>
        public virtual MdClass findClass(string cname)
        {
            // A name without '.' is prefixed with this package's name and looked up only in
            // classMap. A miss returns null without asking the project. Example: in package
            // "shop", "Order" becomes "shop.Order".
            bool d = (cname.IndexOf('.') < 0);
            if (d)
            {
                cname = getName() + "." + cname;
            }
            MdClass c = (MdClass)classMap[cname];
            // Qualified names try classMap first, then the project. Example: "other.Item" missing
            // here goes to the project's findClass.
            if (d || c != null)
            {
                return c;
            }
            else
            {
                return dataObjectsFile.getProject().findClass(cname);
            }
        }

        public virtual int CompareTo(object o)
        {
            MdPackage mdPackage2 = (MdPackage)o;
            String name1 = getName();
            String name2 = mdPackage2.getName();
            // Packages order by ordinal comparison of their names, character code by character
            // code.
            return String.CompareOrdinal(name1, name2);
        }

        public virtual MdProject getMdProject()
        {
            return getJdoFile().getMdProject();
        }
    }
}
