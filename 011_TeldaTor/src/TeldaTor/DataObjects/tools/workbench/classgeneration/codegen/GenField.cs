/*
 * Models one field of a class the workbench generates: its columns, its type, its flags and the
 * code built for it from templates. Almost every setter ends in generate(), which drops the cached
 * code and asks the owning class to regenerate; getGenerated rebuilds the code on demand.
 * setGenClass keeps the field and its class registered with each other. Name, pk, auto-increment
 * and version are guarded by checkLocked, which weak fields, such as the inverse fields
 * updateRefField creates, pass. Settings go to and from the workbench file through saveToElement
 * and loadFromElement.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;

using TeldaTor.Relational.metadata;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.metadata;

using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Template;

#endregion

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{
    /// <summary> A field of a class to be generated, mapped to one or more columns.</summary>
    public class GenField : GenProperty, Telerik.OpenAccess.Sdk.Tree.TreeNode, GenMapper, IComparable
    {
        /// <summary>
        /// ACTION_REF and ACTION_CREATE_REF_BY_COLUMN share one value, so the action alone cannot
        /// tell them apart.
        /// </summary>
        public const int ACTION_ADD = ACTION_BASIC_FIELD;
        public const int ACTION_REF = ACTION_REFERENCE_FIELD;
        public const int ACTION_CREATE_REF_BY_COLUMN = ACTION_REFERENCE_FIELD;
        public const int ACTION_CREATE_M2M = ACTION_LIST_FIELD;
        public const int ACTION_MAP_DICTIONARY = ACTION_MAP_FIELD;

        private GenClass genClass;
        private readonly TreeLevel2 treeLevel2;
        private RelationalColumn column;
        private GenType genType;
        /// <summary>
        /// FieldColMapper entries, each pairing a mapper with a column; a basic field maps itself
        /// to its own column.
        /// </summary>
        private readonly System.Collections.IList mapping = new System.Collections.ArrayList();
        private readonly System.Collections.IList sharedFields = new System.Collections.ArrayList();
        private readonly List<Exception> errors = new List<Exception>();
        private GenField refField;
        private bool pk;
        private bool autoInc;
        private bool version;
        private bool generateField = true;
        private bool hidden;
        private bool locked;
        private bool weak;
        private bool createOne2Many;
        private bool createMany2Many;
        /// <summary>
        /// Cache of the declaration and the access code; null means it must be rebuilt.
        /// </summary>
        private String[] generated;

        /// <summary> A field of a class; it adds itself to the class. A column makes it a basic field.</summary>
        public GenField(GenClass genClass, String name, RelationalColumn column)
        {
            // The field name as the workbench fixes it: first letter lower case (so that its property,
            // first letter capitalised, differs), voaVersion and voaClass renamed, a reserved word + "1".
            this.name = WorkbenchUtils.fixFieldName(name, false);
            this.column = column;
            // A column makes this a basic field that takes pk and auto-increment from the column;
            // the mapping is added before the class is set, so the generate() inside it reaches no
            // class yet.
            if (column != null)
            {
                this.action = ACTION_ADD;
                this.pk = column.pk;
                this.autoInc = column.autoinc;
                addMapping(this, column);
            }
            setGenClass(genClass);
            // The type is resolved only after the class is set, because the resolver is reached
            // through genClass.Model; the first type offered wins, and an empty list leaves the
            // type null.
            if (column != null && genClass != null)
            {
                IList types = genClass.Model.TypeResolver.GetTypesForField(this);
                if (types.Count > 0)
                    setGenType((GenType) types[0]);
            }
        }

        /// <summary> The link or map field of a table node; its owner class is set later.</summary>
        public GenField(TreeLevel2 treeLevel2, String name)
        {
            // This constructor sets no class and no column, so FullName is the bare name until
            // setGenClass runs.
            this.treeLevel2 = treeLevel2;
            this.name = name;
        }

        public RelationalColumn Column
        {
            get { return column; }
        }

        /// <summary> The field name qualified by the full name of its class.</summary>
        public virtual String FullName
        {
            // A class "shop.Order" and a field "total" give "shop.Order.total".
            get { return genClass == null ? name : genClass.getFullName() + "." + name; }
        }

        public virtual TreeGenModel Model
        {
            // Needs a class; a detached field has no model.
            get { return genClass.Model; }
        }

        public virtual void setName(String nameParam)
        {
            checkLocked();
            this.name = nameParam;
            // The class may adjust the new name before the code is rebuilt.
            if (genClass != null)
                genClass.fixFieldName(this);
            generate();
        }

        public virtual void setAction(int actionParam)
        {
            this.action = actionParam;
            generate();
        }

        public virtual GenClass getGenClass()
        {
            return genClass;
        }

        /// <summary> Moves the field to another class; null detaches it.</summary>
        public virtual void setGenClass(GenClass genClassParam)
        {
            if (genClass == genClassParam)
                return;
            GenClass old = genClass;
            // Clearing the field before removeField, and assigning it before addField, makes any
            // call back into setGenClass from the class see an equal value and return instead of
            // recursing.
            genClass = null;
            if (old != null)
                old.removeField(this);
            genClass = genClassParam;
            if (genClassParam != null)
                genClassParam.addField(this);
        }

        public virtual GenType getGenType()
        {
            return genType;
        }

        public virtual void setGenType(GenType genTypeParam)
        {
            this.genType = genTypeParam;
            // An unowned base type is bound to this field; a type already owned by another field
            // keeps its owner.
            if (genTypeParam is GenTypeBase && ((GenTypeBase) genTypeParam).getGenField() == null)
                ((GenTypeBase) genTypeParam).setGenField(this);
            generate();
        }

        public virtual System.Collections.IList getAllClasses()
        {
            return genClass == null ? new System.Collections.ArrayList() : genClass.getAllClasses();
        }

        /// <summary> The link or map table of the field's table node, null for fields of a class table.</summary>
        public virtual RelationalTable getJdbcTable()
        {
            // Only the table-node constructor sets treeLevel2.
            return treeLevel2 == null ? null : treeLevel2.TableNode.Table;
        }

        public virtual System.Collections.IList getMapping()
        {
            return mapping;
        }

        public virtual void addMapping(GenMapper mapper, RelationalColumn col)
        {
            // Each call appends, so a column added twice is mapped twice.
            mapping.Add(new FieldColMapper(mapper, col));
            generate();
        }

        public virtual System.Collections.IList getSharedFields()
        {
            return sharedFields;
        }

        /// <summary> Takes over the column of the field built from the changed table.</summary>
        public virtual void mergeSimple(GenField newField)
        {
            if (newField == null)
                return;
            // Mappings still pointing at the old column move to the new one before the column
            // itself is replaced, since the comparison needs the old value.
            foreach (FieldColMapper mapper in mapping)
            {
                if (mapper.getMappedCol() == column)
                    mapper.setMappedCol(newField.Column);
            }
            this.column = newField.Column;
            generate();
        }

        public virtual bool isPk() { return pk; }

        public virtual void setPk(bool pkParam)
        {
            checkLocked();
            this.pk = pkParam;
            // A pk change lets the class rebuild its identity.
            if (genClass != null)
                genClass.updateIdentity();
            generate();
        }

        public virtual bool isAutoInc() { return autoInc; }

        public virtual void setAutoInc(bool autoIncParam)
        {
            checkLocked();
            this.autoInc = autoIncParam;
            generate();
        }

        public virtual bool isVersion() { return version; }

        /// <summary> Makes this the version field of its class; the class clears the others.</summary>
        public virtual void setVersion(bool versionParam)
        {
            checkLocked();
            // setVersionImp sets only the flag; setVersion adds the lock check and the class's
            // validation.
            setVersionImp(versionParam);
            if (genClass != null)
                genClass.validateVersion(this);
        }

        public virtual void setVersionImp(bool versionParam)
        {
            this.version = versionParam;
            generate();
        }

        /// <summary> A basic, non-pk field of a number or date column can hold the version.</summary>
        public virtual bool canSetVersion()
        {
            // A basic, non-pk INTEGER column qualifies; a pk, a reference field or a field without
            // a column never does; a rowversion or timestamp column qualifies whatever its jdbc
            // type.
            if (action != ACTION_ADD || column == null || pk)
                return false;
            int jdbcType = GenTypeValueEditor.GetActualJdbcType(column);
            return isBackendVersion() || jdbcType == JdbcTypes.INTEGER || jdbcType == JdbcTypes.SMALLINT
                || jdbcType == JdbcTypes.TIMESTAMP || jdbcType == JdbcTypes.DATE || jdbcType == JdbcTypes.TIME;
        }

        /// <summary> A column the backend itself changes on every update (rowversion, timestamp).</summary>
        public virtual bool isBackendVersion()
        {
            return column != null && column.sqlType != null &&
                (column.sqlType.Equals("rowversion", StringComparison.OrdinalIgnoreCase) || column.sqlType.Equals("timestamp", StringComparison.OrdinalIgnoreCase));
        }

        public virtual bool isGenerate()
        {
            // The generate flag and an action other than ACTION_NONE are both needed.
            return generateField && action != ACTION_NONE;
        }

        public virtual void SetGenerateField(bool value)
        {
            this.generateField = value;
            generate();
        }

        public virtual bool isHidden() { return hidden; }

        public virtual void setHidden(bool hiddenParam)
        {
            // getGenerated does not use hidden, so no regeneration follows.
            this.hidden = hiddenParam;
        }

        public virtual bool isWeak() { return weak; }

        public virtual void setLocked(bool lockedParam)
        {
            this.locked = lockedParam;
        }

        private void checkLocked()
        {
            // Weak fields ignore the lock.
            if (locked && !weak)
                throw new InvalidOperationException("The field " + name + " is locked.");
        }

        /// <summary> A single identity needs a pk field of a simple type.</summary>
        public virtual bool isSingleIdentityType()
        {
            // A simple type here is a GenDefaultType that has a type class.
            return genType is GenDefaultType && ((GenDefaultType) genType).getTypeClass() != null;
        }

        public virtual bool isCreateOne2Many() { return createOne2Many; }

        public virtual void setCreateOne2Many(bool value)
        {
            this.createOne2Many = value;
            updateRefField(value);
        }

        public virtual bool isCreateMany2Many() { return createMany2Many; }

        public virtual void setCreateMany2Many(bool value)
        {
            this.createMany2Many = value;
            updateRefField(value);
        }

        /// <summary> The inverse field in the referenced class, created with the one-to-many or many-to-many flag.</summary>
        public virtual GenField getRefField()
        {
            return refField;
        }

        private void updateRefField(bool create)
        {
            if (!create)
            {
                // Turning the flag off detaches the inverse field from its class and forgets it.
                if (refField != null)
                    refField.setGenClass(null);
                refField = null;
            }
            else if (refField == null && genClass != null)
            {
                // The target is the type itself when it is a class, or the element class of a list
                // type; any other type creates no inverse and skips generate().
                GenClass target = genType as GenClass;
                if (genType is GenListType && ((GenListType) genType).getGenType() is GenClass)
                    target = (GenClass) ((GenListType) genType).getGenType();
                if (target == null)
                    return;
                // The inverse is named after this class in camel form, has no column, is weak so
                // the lock never blocks it, and points back to this field.
                refField = new GenField(target, WorkbenchUtils.camel(genClass.getName()), null);
                refField.weak = true;
                refField.refField = this;
                // Either way the inverse holds a list of this field's class; its action follows
                // this field's, many-to-many or collection.
                refField.setGenType(action == ACTION_CREATE_M2M ? (GenType) new GenListType(refField, genClass) : new GenListType(refField, genClass));
                refField.setAction(action == ACTION_CREATE_M2M ? ACTION_CREATE_M2M : ACTION_COLLECTION_FIELD);
            }
            generate();
        }

        public virtual System.Collections.IList getImportStr()
        {
            return genType == null ? new System.Collections.ArrayList() : genType.getImportStr();
        }

        public virtual IList<Exception> GetErrors()
        {
            return errors;
        }

        public virtual IEnumerable<String> GetErrorStrings()
        {
            foreach (Exception e in errors)
                yield return e.Message;
        }

        public virtual bool hasErrors()
        {
            return errors.Count > 0;
        }

        /// <summary> Collects what keeps the field from being generated.</summary>
        public virtual void validate()
        {
            // Cleared first, so a field that will not be generated reports no errors.
            errors.Clear();
            if (!isGenerate())
                return;
            if (name == null || name.Trim().Length == 0)
                errors.Add(new Exception("The field has no name."));
            if (genType == null)
                errors.Add(new Exception("The field " + name + " has no type."));
            // A reference field must map at least one column.
            if (action == ACTION_REF && mapping.Count == 0)
                errors.Add(new Exception("The reference field " + name + " maps no column."));
        }

        public virtual void generate()
        {
            // Drops this field's cached code and passes the change on to the owning class.
            generated = null;
            if (genClass != null)
                genClass.generate();
        }

        /// <summary> The declaration (index 0) and the access code (index 1) from the type's templates.</summary>
        public virtual String[] getGenerated()
        {
            if (generated == null)
            {
                IDictionary props = new Hashtable();
                props["fieldName"] = name;
                props["propertyName"] = getFirstCap(name, false);
                props["isPk"] = pk;
                props["isVersion"] = version;
                // The type's putParams runs after these defaults, so its values win for any key it
                // sets.
                props["isNullable"] = props["isArrayType"] = false;
                String templateDir = Model.getTemplateDir();
                GenTypeBase type = genType as GenTypeBase;
                GenClass refClass = genType as GenClass;
                // Types without templates give two empty strings and nothing is cached, so the
                // check repeats on the next call.
                if (type == null && refClass == null)
                    return new String[] { "", "" };
                genType.putParams(props);
                // A reference field: the referenced class gives the templates of a single field.
                String declareDir = refClass != null ? refClass.getDeclareTemplateDir() : type.getDeclareTemplateDir();
                String declareDescr = refClass != null ? refClass.getDeclareTemplateDescr() : type.getDeclareTemplateDescr();
                String accessDir = refClass != null ? refClass.getAccessTemplateDir() : type.getAccessTemplateDir();
                String accessDescr = refClass != null ? refClass.getAccessTemplateDescr() : type.getAccessTemplateDescr();
                generated = new String[2];
                // Each path is the model's template directory followed by the type's own
                // directory.
                generated[0] = TemplateUtils.templateMerge(templateDir + declareDir, declareDescr, props);
                generated[1] = TemplateUtils.templateMerge(templateDir + accessDir, accessDescr, props);
            }
            return generated;
        }

        public virtual String getFieldDeclaration()
        {
            return getGenerated()[0];
        }

        public virtual String getFieldCode()
        {
            String[] code = getGenerated();
            // The full code is the declaration followed by the access code.
            return code[0] + code[1];
        }

        /// <summary> The field element of the class metadata.</summary>
        public virtual Element getElement()
        {
            Element fieldEle = new Element(MDStatics.DOM_FIELD);
            fieldEle.setAttribute(MDStatics.DOM_NAME, name);
            if (pk)
                fieldEle.setAttribute(MDStatics.DOM_PK, "true");
            if (autoInc)
                createExtElement(fieldEle, MDStatics.DOM_AUTOINC, "true");
            // Only a basic field writes its column directly; a reference field writes its columns
            // inside the jdbc-ref elements below.
            if (column != null && action == ACTION_ADD)
                addColumn(fieldEle, column, Model.SqlDriver, Model.Backend.ToString());
            // A reference: a jdbc-ref per referenced key field, holding the column that refers to it.
            if (action == ACTION_REF && genType is GenClass)
            {
                foreach (FieldColMapper mapper in mapping)
                    addColumn(createExtElement(fieldEle, "jdbc-ref", mapper.getMapper().getMappingShortDescr()), mapper.getMappedCol(), Model.SqlDriver, Model.Backend.ToString());
            }
            return fieldEle;
        }

        /// <summary> Writes the field's settings below the class element of the workbench file.</summary>
        public virtual void saveToElement(Element classElem)
        {
            Element fieldElem = new Element(MDStatics.DOM_FIELD);
            classElem.addContent(fieldElem);
            fieldElem.setAttribute(MDStatics.DOM_NAME, name);
            fieldElem.setAttribute(MDStatics.DOM_TYPE, Convert.ToString(action));
            if (column != null)
                fieldElem.setAttribute(MDStatics.DOM_COLUMN, column.name);
            // The owner table is written only for fields of a link or map table that belong to a
            // class.
            if (genClass != null && treeLevel2 != null)
                fieldElem.setAttribute("owner", genClass.getJdbcTable().getCanonicName());
            if (genType is GenClass)
                fieldElem.setAttribute(MDStatics.DOM_REFERENCE, ((GenClass) genType).getJdbcTable().getCanonicName());
            // Convert.ToString writes "True" or "False", which Boolean.Parse reads back.
            fieldElem.setAttribute(MDStatics.DOM_PK, Convert.ToString(pk));
            fieldElem.setAttribute(MDStatics.DOM_AUTOINC, Convert.ToString(autoInc));
            fieldElem.setAttribute(MDStatics.DOM_VERSION, Convert.ToString(version));
            fieldElem.setAttribute("generate", Convert.ToString(generateField));
            fieldElem.setAttribute("one2many", Convert.ToString(createOne2Many));
            fieldElem.setAttribute("many2many", Convert.ToString(createMany2Many));
        }

        /// <summary> Reads what <see cref="saveToElement"/> wrote; missing attributes keep their values.</summary>
        public virtual void loadFromElement(Element fieldElem, IDictionary tableClass)
        {
            String attr = fieldElem.getAttributeValue(MDStatics.DOM_NAME);
            if (attr != null)
                this.name = attr;
            attr = fieldElem.getAttributeValue(MDStatics.DOM_TYPE);
            // int.Parse throws on a non-numeric type attribute.
            if (attr != null)
                this.action = int.Parse(attr);
            // Assigned directly, bypassing the setters, so loading skips the lock check, the
            // identity update and the version validation.
            pk = getBool(fieldElem, MDStatics.DOM_PK, pk);
            autoInc = getBool(fieldElem, MDStatics.DOM_AUTOINC, autoInc);
            version = getBool(fieldElem, MDStatics.DOM_VERSION, version);
            generateField = getBool(fieldElem, "generate", generateField);
            // These go through the setters so that the inverse field is created; a false attribute
            // leaves an existing inverse in place.
            if (getBool(fieldElem, "one2many", false))
                setCreateOne2Many(true);
            if (getBool(fieldElem, "many2many", false))
                setCreateMany2Many(true);
            generate();
        }

        private static bool getBool(Element elem, String attrName, bool defaultValue)
        {
            String value = elem.getAttributeValue(attrName);
            // A value other than "true" or "false", in any case, makes Boolean.Parse throw.
            return value == null ? defaultValue : Boolean.Parse(value);
        }

        public virtual String getMappingDescr()
        {
            return genClass == null ? name : genClass.getName() + "." + name;
        }

        public virtual String getMappingShortDescr()
        {
            return name;
        }

        public virtual int CompareTo(Object o)
        {
            // A non-GenField argument makes the cast throw.
            GenField other = (GenField) o;
            // Pk fields sort first, then names compare ordinally: name, id (pk), Zip and age sort
            // as id, Zip, age, name.
            if (pk != other.pk)
                return pk ? -1 : 1;
            return String.Compare(name, other.name, StringComparison.Ordinal);
        }

        public override String ToString()
        {
            return name;
        }

        /// <summary>
        /// The field is always a leaf in the workbench tree, with no children and none allowed.
        /// </summary>
        public virtual Telerik.OpenAccess.Sdk.Tree.TreeNode getChildAt(int childIndex) { return null; }

        public virtual int getChildCount() { return 0; }

        public virtual int getIndex(Telerik.OpenAccess.Sdk.Tree.TreeNode node) { return -1; }

        public virtual bool getAllowsChildren() { return false; }

        public virtual bool isLeaf() { return true; }

        public virtual ICollection children() { return new ArrayList(); }
    }
}
