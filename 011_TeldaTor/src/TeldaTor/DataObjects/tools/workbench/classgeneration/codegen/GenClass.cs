/*
 * Models one database table as a class to be generated. The constructor creates a GenField for
 * each column, passing itself as owner, then sorts the fields, derives the identity kind and picks
 * a starting namespace. Mutators check the lock and only mark the class dirty through generate().
 * getClassCode later regenerates lazily: AddClassParams fills a property dictionary that is merged
 * into one or two templates. The class also acts as a tree node whose children are its fields plus
 * parked ignored columns, writes itself to and reads itself from metadata elements, and builds the
 * mapping element in getElement.
 */
#region Using directives

using System;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TeldaTor.Relational.metadata;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.metadata;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;

using Telerik.OpenAccess.Sdk.Tree;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Template;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.RT;

#endregion

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{
    /// <summary> A class that represents a class to be generated.</summary>
    public class GenClass : GenBase, Telerik.OpenAccess.Sdk.Tree.TreeNode, GenType, IComparable
    {
        /// <summary>
        /// Source table for this class. It is returned by getJdbcTable, and getRealField4ColName
        /// compares column.table against it by reference to keep only columns of this table.
        /// </summary>
        private readonly RelationalTable relationalTable;
        /// <summary>
        /// Holds the namespace text. InitBlock installs an AnonymousClassMdValue, and
        /// setPackageValue can replace it later.
        /// </summary>
        private MdValue packageValue;
        private String name;
        /// <summary>
        /// Cached generated sources. Null means nothing has been generated yet or the name is
        /// blank. It has two entries in partial mode (user file at 0, designer file at 1) and one
        /// entry otherwise.
        /// </summary>
        private String[] classCode;
        private string javaDoc;
        /// <summary>
        /// Dirty flag. generate() sets it and a successful generateImpl clears it, so getClassCode
        /// only regenerates after a change.
        /// </summary>
        private bool doGenerate;
        
        /// <summary>
        /// The initializer is replaced in the constructor by the tree's class list, which the
        /// namespace pick list reads.
        /// </summary>
        private readonly System.Collections.IList classes = new System.Collections.ArrayList();
        private readonly TreeLevel1 treeLevel1;
        /// <summary>
        /// Relative template folder. Each use prefixes it with the model's template root.
        /// </summary>
        protected internal string templateDir = "templates/classgen/class";
        protected internal string templateDescr = "Building the class.";
        /// <summary>
        /// Identity kinds stored in the identity field. AddClassParams turns them into the
        /// multipleField and singleField template flags.
        /// </summary>
        public const int IDENTITY_NONE = 0;
        public const int IDENTITY_SINGLE = 1;
        public const int IDENTITY_MULTIPLE = 2;
        internal string designerTemplateFile = "partialdesignerdefault.vm";
        internal string userTemplateFile = "partialuserdefault.vm";
        /// <summary>
        /// Starts as multiple. updateIdentity recomputes it from the primary key fields whenever
        /// the constructor runs or a column is ignored or restored.
        /// </summary>
        private int identity = IDENTITY_MULTIPLE;
        /// <summary>
        /// GenField's
        /// </summary>
        private System.Collections.ArrayList fields = new System.Collections.ArrayList();

        /// <summary>
        /// a list of Index'es  
        /// </summary>
        private System.Collections.ArrayList indexs = new System.Collections.ArrayList();
        /// <summary>
        /// Stays -1 until setCheckSum or loadSimpleFromElement sets it. saveToElement writes it out
        /// as the "check" attribute.
        /// </summary>
        private int checkSum = -1;

        /// <summary>
        /// Controls the optimistic locking mode, e.g. "changed" or "all".
        /// </summary>
        private string version = "changed";

        /// <summary>
        /// the tree-model
        /// </summary>

        private readonly TreeGenModel model;
        /// <summary>
        /// The tree node for this class, attached later through setTreeLevel2. Many members check
        /// it for null, but getElement, validate, children and IgnoredColumns dereference it
        /// directly, so those need it set first.
        /// </summary>
        private TreeLevel2 treeLevel2;
        /// <summary>
        /// Maps each mapped column to every field whose mapping targets it. calculateSharedCols
        /// rebuilds it from scratch, and it is only current right after that call.
        /// </summary>
        private readonly IDictionary<RelationalColumn, List<GenField>> sharedCols = new Dictionary<RelationalColumn, List<GenField>>();
        /// <summary>
        /// Class-level validation errors only. Field errors stay on the fields and are merged in by
        /// hasErrors and GetErrors.
        /// </summary>
        private readonly List<Exception> errors = new List<Exception>();
        /// <summary>
        /// Set once in the static constructor. An empty value is stored as null.
        /// </summary>
        private static readonly string JDO_VERSION;
        /// <summary>
        /// Persisted as the "generated" attribute. When the attribute is missing on load it
        /// defaults to true.
        /// </summary>
        private bool generated = true;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Must run before the constructor reads the pick list, because packageValue has no
        /// initializer.
        /// </summary>
        private void InitBlock()
        {
            packageValue = new AnonymousClassMdValue(this);
        }

        public GenClass(RelationalTable relationalTable, TreeGenModel model)
        {
            // Set first so the shared language setting is in place before the naming helpers below
            // are called.
            WorkbenchUtils.Language = model.getLanguage();

            InitBlock();
        
            this.relationalTable = relationalTable;
            this.model = model;
            this.treeLevel1 = model.getTableRootNode();
            // Replaces the empty list from the field initializer with the tree's list of all
            // classes, so the pick list sees the other classes.
            classes = treeLevel1.getAllClasses();

            // The table's plain name is camel-cased and then singularized to form the class name.
            String camelNameTmp = Inflector.Singularize(WorkbenchUtils.camel(relationalTable.getPlainName()));
            // treeLevel2 is still null here, so the lock check inside setName always passes during
            // construction.
            setName(camelNameTmp);

            // One field per column, in column order. Each field name is the camel-cased column
            // name and the column is kept as the field's source.
            for (int i = 0; i < relationalTable.cols.Length; i++)
            {
                RelationalColumn relationalColumn = relationalTable.cols[i];
                new GenField(this, WorkbenchUtils.camel(relationalColumn.name), relationalColumn);
            }
            // Sorting must come before updateIdentity, which reads the primary key fields in list
            // order.
            sortFields();
            updateIdentity();

            // A table may have no index array at all, so the null check guards the copy loop.
            if (relationalTable.indexes != null)
            {
                for (int i = 0; i < relationalTable.indexes.Length; i++)
                {
                    RelationalIndex index = relationalTable.indexes[i];
                    indexs.Add(index);
                }
            }
            // The namespace accepts free text and is not limited to the pick list.
            packageValue.setOnlyFromPickList(false);
            packageValue.setColor(System.Drawing.Color.Black);
            packageValue.setDefaultColor(System.Drawing.Color.Gray);
            System.Collections.IList pickList = packageValue.getPickList();
            // The first class in a tree finds no namespaces to pick, so the text stays empty and
            // getPackageName falls back to the tree default.
            if (pickList.Count > 0)
            {
                packageValue.setText((System.String) pickList[0]);
            }
        }
        
        /// <summary>
        /// Guard called by the mutators. removeField skips it for weak fields.
        /// </summary>
        public virtual void  checkLocked()
        {
            if (isLocked())
            {
                throw new System.InvalidOperationException("The class '" + getName() + "' is locked and can not be changed.");
            }
        }
        
        public virtual RelationalTable getJdbcTable()
        {
            return relationalTable;
        }
        
        /// <summary>
        /// Only marks the class dirty. The template work is deferred until getClassCode is called.
        /// </summary>
        public virtual void  generate()
        {
            doGenerate = true;
        }

        virtual public void setGenerated(bool generatedParam)
        {
            this.generated = generatedParam;
        }

        virtual public bool getGenerated()
        {
            return generated;
        }

        /// <summary> Generate the code for the class.</summary>
        protected internal virtual void  generateImpl()
        {
            // With a blank name, classCode is left null. Because getClassCode treats null as
            // dirty, every later call retries until a name is set.
            if (Name == null || Name.Trim().Length == 0)
            {
                classCode = null;
                return;
            }
            // Recomputes hidden and shared flags so the templates see the current column sharing.
            calculateSharedCols();
            System.Collections.IDictionary props = new System.Collections.Hashtable();
            try
            {
                // Sorted again so the template output follows the current field order.
                sortFields();
                AddClassParams(props);
                System.String usedTemplateDir = this.model.getTemplateDir() + templateDir;
                classCode = null;
                // In partial mode both files are built from the same props. The file names are
                // joined to the folder with a backslash.
                if (this.model.getPartialClasses())
                {
                    //generate partial classes
                    classCode = new System.String[2];
                    classCode[0] = TemplateUtils.templateMergeUsingFile(usedTemplateDir + '\\' + userTemplateFile, usedTemplateDir, props);
                    classCode[1] = TemplateUtils.templateMergeUsingFile(usedTemplateDir + '\\' + designerTemplateFile, usedTemplateDir, props);
                }
                else
                {
                    classCode = new System.String[1];
                    classCode[0] = TemplateUtils.templateMerge(usedTemplateDir, templateDescr, props);
                }
            }
            catch (System.Exception e)
            {
                SupportClass.WriteStackTrace(e, System.Console.Error);
                throw;
            }
            doGenerate = false;
        }

        /// <summary>
        /// Orders fields with their own comparison and tells the tree model that this class's node
        /// structure changed.
        /// </summary>
        internal void sortFields()
        {
            fields.Sort();
            this.model.nodeStructureChanged(treeLevel2);
        }
        
        /// <summary>
        /// Lazy accessor: it generates on first use or after any change marked by generate().
        /// </summary>
        public virtual System.String[] getClassCode()
        {
            if (doGenerate || classCode == null)
            {
                generateImpl();
            }
            return classCode;
        }
        
        private static bool isApplicationId()
        {
            return true;
        }
        
        /// <summary>
        /// Sets the identity type the class should use.
        /// 
        /// </summary>
        /// <param name="identityParam">One of 
        /// GenClass.IDENTITY_NONE, GenClass.IDENTITY_SINGLE or GenClass.IDENTITY_MULTIPLE
        /// </param>
        public virtual void  setIdentity(int identityParam)
        {
            this.identity = identityParam;
        }
        
        /// <summary>
        /// getGenerated on a field returns a pair: index 0 is the declaration and index 1 the
        /// access code. Only fields with isGenerate true contribute, so the two lists stay parallel
        /// by index.
        /// </summary>
        private void  setFieldGenerated(System.Collections.IDictionary props)
        {
            System.Collections.IList allVariableDeclaration = new System.Collections.ArrayList(fields.Count);
            System.Collections.IList allVariableAccess = new System.Collections.ArrayList(fields.Count);
            
            foreach(GenField genField in fields)
            {
                if (genField.isGenerate())
                {
                    System.String[] singleValues = genField.getGenerated();
                    allVariableDeclaration.Add(singleValues[0]);
                    allVariableAccess.Add(singleValues[1]);
                }
            }
            props["allVariableDeclaration"] = allVariableDeclaration;
            props["allVariableAccess"] = allVariableAccess;
        }
        
        /// <summary>
        /// First pass: collects each distinct, non-blank import of the generated fields, in order
        /// of first appearance. Imports from the class's own namespace or from "java.lang" are
        /// skipped; for example, with namespace "Shop.Model" the import "Shop.Model.Customer" is
        /// dropped.
        /// </summary>
        private System.Collections.IList getImports()
        {
            System.Collections.IList imports = new System.Collections.ArrayList();
            System.String classNamespacename = getPackageName();
            foreach (GenField genField in fields)
            {
                if (!genField.isGenerate())
                    continue;
                System.Collections.IList individualImports = genField.getImportStr();
                foreach (System.String localImport in individualImports)
                {
                    if (localImport == null || localImport.Trim().Length == 0)
                        continue;
                    
                    if (imports.Contains(localImport))
                        continue;
                    
                    // An import without a dot has no namespace part and is always kept.
                    int point = localImport.LastIndexOf('.');
                    if (point >= 0)
                    {
                        System.String localImportNamespacename = localImport.Substring(0, (point) - (0));
                        if (classNamespacename.Equals(localImportNamespacename) || "java.lang".Equals(localImportNamespacename))
                            continue;
                    }
                    imports.Add(localImport);
                }
            }
            
            // Second pass: renders each import through the import template. className is the text
            // after the last dot ("A.B.C" gives "C"); with no dot, pos is -1 and the whole string
            // is used.
            System.Collections.ArrayList importList = new System.Collections.ArrayList();
            for (System.Collections.IEnumerator it = imports.GetEnumerator(); it.MoveNext(); )
            {
                System.String singleImport = (System.String) it.Current;
                
                int pos = singleImport.LastIndexOf('.');
                System.Collections.IDictionary props = new System.Collections.Hashtable();
                props["className"] = singleImport.Substring((pos + 1) - (0));
                props["fullClassName"] = singleImport;
                System.String templatename = TemplateUtils.templateMerge(this.model.getTemplateDir() + templateDir + "/import", "", props);
                // The final character of each merged import text is dropped before the text is
                // stored.
                importList.Add(templatename.Substring(0, (templatename.Length - 1) - (0)));
            }
            return importList;
        }
        
        /// <summary>
        /// Returns an array of import strings for this genClass.
        /// </summary>
        public virtual System.Collections.IList getImportStr()
        {
            System.String packageName = getPackageName();
            if (!MdUtils.isStringNotEmpty(packageName))
            {
                return System.Collections.ArrayList.ReadOnly(new System.Collections.ArrayList());
            }
            
            return WorkbenchUtils.singletonList(getFullName());
        }
        
        /// <summary>
        /// Adds the class name as the field type.
        /// </summary>
        public virtual void  putParams(System.Collections.IDictionary props)
        {
            props["fieldType"] = getName();
        }

        /// <summary>
        /// Fills every key the class templates read. Later steps depend on fields already being
        /// sorted and on the identity value set by updateIdentity.
        /// </summary>
        protected internal virtual void  AddClassParams(System.Collections.IDictionary props)
        {
            StringBuilder buf = new StringBuilder();
            System.String classNamespacename = getPackageName();
            // Uses the same namespace fallback as getPackageName, so a tree-wide default also
            // counts as having a namespace.
            props["hasPackage"] = (classNamespacename != null && classNamespacename.Trim().Length != 0);
            props["classPackage"] = classNamespacename;
            props["imports"] = getImports();
            props["hasJavaDoc"] = (javaDoc != null && javaDoc.Trim().Length != 0);
            props["javaDoc"] = fixJavaDoc(javaDoc, 1);
            props["className"] = Name;
            setFieldGenerated(props);
            props["jdoGenieVersion"] = JDO_VERSION;
            bool appId = isApplicationId();
            props["isApplicationId"] = appId;
            // Both pk property strings start empty, so templates always find the keys whatever the
            // identity kind.
            bool multipleField = identity == IDENTITY_MULTIPLE;
            props["multipleField"] = multipleField;
            props["pkMultipleProp"] = String.Empty;
            props["pkSingleProp"] = String.Empty;
            if (multipleField)
            {
                // For composite identity, a nested ID class named Name + ".ID" gets one member per
                // primary key field whose type resolves to a Type. The pk field's type must be a
                // GenDefaultType or the cast throws.
                ObjectIdentity objectIdentity = new ObjectIdentity();
                objectIdentity.setFullName(Name + ".ID");
                foreach (GenField field in fields)
                {
                    if (field.isPk())
                    {
                        Type type = ((GenDefaultType) field.getGenType()).getTypeClass();
                        if (type != null)
                        {
                            objectIdentity.addField(type, field.getName());
                            // Each key name is quoted and followed by a comma; two key fields give
                            // two quoted entries and a trailing comma.
                            buf.Append("\"" + getFirstCap(field.getName(), false) + "\",");
                        }
                    }
                }
                props["objectIdentity"] = objectIdentity.getClassCodeTemplated(model, props);
                props["pkMultipleProp"] = buf.ToString();
            }
            // For single identity, only the first primary key field in sorted order is used.
            bool singleField = identity == IDENTITY_SINGLE;
            props["singleField"] = singleField;
            if (singleField)
            {
                System.Collections.IList pkList = getPkFields();
                GenField pkField = ((GenField) pkList[0]);
                
                if (pkField != null)
                {
                    props["pkField"] = pkField.getName();
                    props["pkSingleProp"] = getFirstCap(pkField.getName(), false);
                }
            }
            // Once attached to a tree node, errors come from that node; otherwise the class's own
            // validation results are used.
            props["hasErrors"] = treeLevel2 != null ? treeLevel2.HasErrors() : hasErrors();
            props["errors"] = treeLevel2 != null ? treeLevel2.GetErrorStrings() : GetErrorStrings();
            props["assemblies"] = GetAssemblyRefComments();
        }

        public virtual System.Collections.IList getMappingFields(GenField genField)
        {
            System.Collections.IList result = getPkFields();
            return result;
        }

        /// <summary>
        /// Gets the <code>packageName</code>.
        /// 
        /// </summary>
        /// <returns> The name of the package the designer class belongs to.
        /// </returns>
        public virtual System.String getPackageName()
        {
            System.String localPackageName = packageValue.getText();
            if (!(MdUtils.isStringNotEmpty(localPackageName)))
            {
                localPackageName = treeLevel1.getDefaultPackageName();
            }
            if (localPackageName == null)
                localPackageName = "";
            return localPackageName;
        }
        
        /// <summary>
        /// Gets the value of the <code>PackageName</code> attribute.
        /// 
        /// </summary>
        /// <returns> Value of property PackageName.
        /// </returns>
        public virtual MdValue getPackageValue()
        {
            packageValue.setDefText(treeLevel1.getDefaultPackageName());
            return packageValue;
        }
        
        /// <summary>
        /// Sets the value of the <code>PackageName</code> attribute.
        /// 
        /// </summary>
        /// <param name="packageValueParam">New value of property PackageName.
        /// </param>
        public virtual void  setPackageValue(MdValue packageValueParam)
        {
            checkLocked();
            this.packageValue = packageValueParam;
            generate();
        }
        
        public virtual System.String getName()
        {
            return Name;
        }
        
        /// <summary>
        /// The four accessors below return fixed template folders and descriptions for field
        /// declaration and access code.
        /// </summary>
        public virtual System.String getDeclareTemplateDir()
        {
            return "templates/classgen/fields/field/declaration/";
        }
        
        public virtual System.String getAccessTemplateDir()
        {
            return "templates/classgen/fields/field/access/";
        }
        
        public virtual System.String getDeclareTemplateDescr()
        {
            return "Building the field declaration.";
        }
        
        public virtual System.String getAccessTemplateDescr()
        {
            return "Building the field access methods.";
        }
        
        /// <summary>
        /// A state change only means the class is dirty. No listeners are notified here.
        /// </summary>
        private void  fireStateChanged()
        {
            generate();
        }
        
        /// <summary>
        /// The name is normalized by fixClassName before it is stored. The tree node is then
        /// refreshed and the code marked for regeneration.
        /// </summary>
        public void setName(string nameParam)
        {
            checkLocked();
            this.Name = WorkbenchUtils.fixClassName(nameParam);
            this.model.nodeChanged(treeLevel2);
            fireStateChanged();
        }
        
        public virtual string getJavaDoc()
        {
            return javaDoc;
        }

        public virtual void  setJavaDoc(System.String javaDocParam)
        {
            checkLocked();
            this.javaDoc = javaDocParam;
            generate();
        }

        public virtual System.Collections.IList getFields()
        {
            return fields;
        }
        
        /// <summary>
        /// The new field's name is de-duplicated first. A field already in the list is not added
        /// twice. On success, this class becomes its owner and the tree is told the structure
        /// changed.
        /// </summary>
        public virtual void addField(GenField genField)
        {
            checkLocked();
            fixFieldName(genField);
            if (genField == null || (fields.Contains(genField)))
                return ;
            fields.Add(genField);
            genField.setGenClass(this);
            this.model.nodeStructureChanged(treeLevel2);
            fireStateChanged();
        }

        /// <summary>
        /// First pass rebuilds sharedCols from every field's column mappings and clears each
        /// field's shared list, so no stale links survive.
        /// </summary>
        public virtual void calculateSharedCols()
        {
            sharedCols.Clear();
            foreach (GenField oneField in fields)
            {
                oneField.getSharedFields().Clear();
                foreach (FieldColMapper mapper in oneField.getMapping())
                {
                    RelationalColumn col = mapper.getMappedCol();
                    if (col != null)
                    {
                        List<GenField> curColFields = null;
                        if (!sharedCols.TryGetValue(col, out curColFields))
                        {
                            curColFields = new List<GenField>();
                            sharedCols[col] = curColFields;
                        }
                        curColFields.Add(oneField);
                    }
                }
            }
            // Second pass: a plain column field (ACTION_ADD) whose column is also mapped by
            // another field is hidden. For example, if field a on column X and reference r both
            // map X, the list is [a, r], so a is hidden.
            foreach (GenField oneField in fields)
            {
                oneField.setHidden(false);
                if (oneField.getAction() == GenField.ACTION_ADD)
                {
                    RelationalColumn col = oneField.Column;
                    if (col != null)
                    {
                        List<GenField> curColFields = null;
                        sharedCols.TryGetValue(col, out curColFields);
                        if (curColFields != null && curColFields.Count > 1)
                        {
                            oneField.setHidden(true);
                            if (oneField.isPk())
                            {
                                foreach (GenField oneCurField in curColFields)
                                {
                                    oneCurField.getSharedFields().Add(oneField);
                                }
                            }
                        }
                    }
                    oneField.getSharedFields().Clear();
                }
            }
            // Hidden flags feed the templates, so the class is marked dirty.
            generate();
        }


        /// <summary>
        /// Resolves clashes with the class name (compared case-insensitively) and with other
        /// fields' names (case-sensitive). Example: in class "Order", field "order" becomes
        /// "order1"; if "order1" is also taken, the loop tries "order2", "order3" and so on, built
        /// from the original name.
        /// </summary>
        public virtual void  fixFieldName(GenField genField)
        {
            System.String defaultname = genField.getName();
            if (defaultname == null)
            {
                defaultname = "field";
            }
            System.String newName = defaultname;
            if (newName.Equals(Name, StringComparison.OrdinalIgnoreCase))
            {
                newName += "1";
            }

            bool changed = true;
            int nameInt = 2;
            while (changed)
            {
                changed = false;
                foreach (GenField existingField in fields)
                {
                    // Compared by reference, so the field never clashes with itself when it is
                    // already in the list.
                    if (newName.Equals(existingField.getName()) && existingField != genField)
                    {
                        changed = true;
                    }
                }
                if (changed)
                {
                    newName = defaultname + (nameInt++);
                }
            }

            // setName is only called when the name actually had to change.
            if (!newName.Equals(defaultname))
            {
                genField.setName(newName);
            }
        }

        /// <summary>
        /// Proposes a name from the field type's name without renaming anything. For VB it adds an
        /// underscore prefix, then applies the same class-name and collision suffix rules as
        /// fixFieldName.
        /// </summary>
        public virtual String getDefaultFixedFieldName(GenField genField)
        {
            System.String defaultname = WorkbenchUtils.fixFieldName(genField.getGenType().getName(), false);
            if (defaultname == null)
            {
                defaultname = "field";
            }
            System.String underscoreName = defaultname;
            if (this.model.getLanguage() != null && this.model.getLanguage().Equals("vb"))
            {
                underscoreName = '_' + underscoreName;
            }

            var newName = underscoreName;
            if (newName.Equals(Name, StringComparison.OrdinalIgnoreCase))
            {
                newName += "1";
            }

            bool changed = true;
            int nameInt = 2;
            while (changed)
            {
                changed = false;
                foreach (GenField existingField in fields)
                {
                    if (newName.Equals(existingField.getName()) && existingField != genField)
                    {
                        changed = true;
                    }
                }
                if (changed)
                {
                    newName = underscoreName + (nameInt++);
                }
            }
            return newName;
        }

        /// <summary>
        /// Walks a copy of the list because removeField mutates fields. Every field with this exact
        /// name is removed, not only the first.
        /// </summary>
        public virtual void removeField(String fieldName)
        {
            checkLocked();
            if (fieldName == null)
                return ;
            for (System.Collections.IEnumerator it = new System.Collections.ArrayList(fields).GetEnumerator(); it.MoveNext(); )
            {
                GenField genField = (GenField) it.Current;
                if (fieldName.Equals(genField.getName()))
                {
                    removeField(genField);
                }
            }
        }

        /// <summary>
        /// Weak fields may be removed even while the class is locked.
        /// </summary>
        public virtual void  removeField(GenField genField)
        {
            if (genField == null)
                return ;
            if (!genField.isWeak())
            {
                checkLocked();
            }
            bool contained = fields.Contains(genField);
            fields.Remove(genField);
            // A field parked in ignoredColumns keeps its owner, so restoring the column re-adds it
            // intact.
            if (contained)
            {
                if (!isFieldIgnored(genField))
                    genField.setGenClass(null);
                this.model.nodeStructureChanged(treeLevel2);
                fireStateChanged();
            }
            else
            {
                // When the field is no longer in the list but is parked, removing it again drops
                // it from the ignored table, and the column can then no longer be restored.
                if ((isFieldIgnored(genField)) && genField.Column != null)
                {
                    ignoredColumns.Remove(genField.Column.name);
                }
            }
        }

        /// <summary>
        /// Column name to the ACTION_ADD field removed when that column was ignored. Other field
        /// kinds removed at the same time are not parked.
        /// </summary>
        readonly System.Collections.Hashtable ignoredColumns = new System.Collections.Hashtable();

        /// <summary>
        /// wasPk is read before any change so the DELETE mapping reset can depend on the column's
        /// original key status.
        /// </summary>
        public virtual void  ignoreColumn(bool ignore, RelationalColumn column)
        {
            bool wasPk = column.pk;

            if (ignore)
            {
                // Ignoring removes every field mapping the column, as computed by a fresh
                // sharedCols. Only ACTION_ADD fields are parked, so reference fields removed here
                // are not brought back when the column is restored.
                calculateSharedCols();
                List<GenField> curColFields = null;
                sharedCols.TryGetValue(column, out curColFields);
                if (curColFields != null)
                {
                    foreach (GenField oneGenField in curColFields)
                    {
                        if (oneGenField.getAction() == GenField.ACTION_ADD)
                        {
                            ignoredColumns[column.name] = oneGenField;
                        }
                        removeField(oneGenField);
                    }
                }
            }
            else
            {
                // Restoring re-adds the parked field through addField (which renames it on a
                // clash) and re-sorts.
                GenField field = (GenField) ignoredColumns[column.name];
                if (field != null)
                {
                    ignoredColumns.Remove(column.name);
                    addField(field);
                    sortFields();
                }
            }

            // Recomputed because ignoring or restoring a key column can change how many primary
            // key fields exist.
            updateIdentity();
            //After an update to the pk or to the collection of fields, the procedure mappings should match the new PK, or else
            //our generated code won't be valid! For instance, if the PK changed from single field to a combination field
            //then all the DELETE, UPDATE, and possibly INSERT procedures are no longer valid.
            if (treeLevel2 != null && treeLevel2.UseProcedures)
            {
                treeLevel2.ResetProcedureMapping(ProcedureMapping.Operation.INSERT);
                treeLevel2.ResetProcedureMapping(ProcedureMapping.Operation.UPDATE);
                if (wasPk)
                    treeLevel2.ResetProcedureMapping(ProcedureMapping.Operation.DELETE);
            }

            this.model.nodeChanged(treeLevel2);
        }

        public virtual void  setGenField(GenField genField)
        {
        }
        
        /// <summary>
        /// Returns the bare class name, which is null if no name has been set.
        /// </summary>
        public override System.String ToString()
        {
            return Name;
        }
        
        public virtual System.Collections.IList getAllClasses()
        {
            return classes;
        }

        /// <summary>
        /// Indexes only into fields. children() also appends ignored-column nodes, so its size can
        /// be larger than getChildCount.
        /// </summary>
        public virtual Telerik.OpenAccess.Sdk.Tree.TreeNode getChildAt(int childIndex)
        {
            return (Telerik.OpenAccess.Sdk.Tree.TreeNode) fields[childIndex];
        }
        
        /// <summary>
        /// A locked class appears as a leaf: no children, index -1, no child support, and
        /// children() returns null.
        /// </summary>
        public virtual int getChildCount()
        {
            if (!(isLocked()))
            {
                return fields.Count;
            }
            return 0;
        }
        
        public virtual Telerik.OpenAccess.Sdk.Tree.TreeNode getParent()
        {
            return treeLevel1;
        }
        
        public virtual int getIndex(Telerik.OpenAccess.Sdk.Tree.TreeNode node)
        {
            if (!(isLocked()))
            {
                return fields.IndexOf(node);
            }
            else
            {
                return - 1;
            }
        }
        
        public virtual bool getAllowsChildren()
        {
            if (!(isLocked()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public virtual bool isLeaf()
        {
            if (!(isLocked()))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        
        /// <summary>
        /// Fields come first, then one column node per ignored column name, looked up through the
        /// attached tree node in the table's key order.
        /// </summary>
        public virtual System.Collections.ICollection children()
        {
            if (isLocked())
            {
                return null;
            }
            ArrayList nodes = new ArrayList(fields);
            foreach (String colName in ignoredColumns.Keys)
            {
                Telerik.OpenAccess.Sdk.Tree.TreeNode node = this.treeLevel2.TableNode.getTreeColumn(colName);
                nodes.Add(node);
            }
            return new ArrayList(nodes);
        }

        public virtual void setTreeLevel2(TreeLevel2 treeLevel2Param)
        {
            treeLevel2 = treeLevel2Param;
        }

        public virtual TreeLevel2 getTreeLevel2()
        {
            return treeLevel2;
        }

        public virtual TreeGenModel Model
        {
            get { return model; }
        }

        /// <summary>
        /// Returns the first field whose name matches exactly (case-sensitive), or null.
        /// </summary>
        public virtual GenField getField4Name(String nameParam)
        {
            if (nameParam == null)
            {
                return null;
            }
            GenField field;
            field = null;
            foreach (GenField existingField in fields)
            {
                if (nameParam.Equals(existingField.getName()))
                {
                    field = existingField;
                    break;
                }
            }
            return field;
        }

        /// <summary>
        /// Matches the field's source column by reference, not by name.
        /// </summary>
        public virtual GenField getField4Col(RelationalColumn srcCol)
        {
            if (srcCol == null)
            {
                return null;
            }
            GenField genField;
            genField = null;
            foreach (GenField existingField in fields)
            {
                if (srcCol == existingField.Column)
                {
                    genField = existingField;
                    break;
                }
            }
            return genField;
        }

        public virtual GenField getField4ColName(RelationalColumn srcCol, bool searchIgnoredCols)
        {
            if (srcCol == null)
            {
                return null;
            }
            return getField4ColName(srcCol.name, searchIgnoredCols);
        }

        /// <summary>
        /// Searches active fields by source column name first. Only when nothing matches and
        /// searchIgnoredCols is true does it look at parked fields.
        /// </summary>
        public virtual GenField getField4ColName(String nameParam, bool searchIgnoredCols)
        {
            if (nameParam == null)
            {
                return null;
            }
            GenField result = null;
            foreach (GenField existingField in fields)
            {
                RelationalColumn column = existingField.Column;
                if (column != null && nameParam.Equals(column.name))
                {
                    result = existingField;
                    break;
                }
            }
            if (result == null && searchIgnoredCols)
            {
                foreach (String colName in this.ignoredColumns.Keys)
                {
                    if (nameParam.Equals(colName))
                    {
                        result = (GenField)this.ignoredColumns[colName];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Recomputes sharing first, which also marks the class dirty. The first pass looks for a
        /// generated field whose mapping hits a column of this same table with that name. The
        /// second pass falls back to a generated field whose own source column has that name.
        /// </summary>
        public virtual GenField getRealField4ColName(String nameParam)
        {
            if (nameParam == null)
            {
                return null;
            }
            calculateSharedCols();
            GenField genField;
            genField = null;
            foreach (GenField existingField in fields)
            {
                if (existingField.isGenerate())
                {
                    IList mappings = existingField.getMapping();
                    foreach (FieldColMapper genColumn in mappings)
                    {
                        RelationalColumn column = genColumn.getMappedCol();
                        if (column != null && nameParam.Equals(column.name) && this.getJdbcTable() == column.table)
                        {
                            genField = existingField;
                            break;
                        }
                    }
                    if (genField != null)
                        break;
                }
            }
            if (genField == null)
            {
                foreach (GenField existingField in fields)
                {
                    if (existingField.isGenerate())
                    {
                        RelationalColumn column = existingField.Column;
                        if (column != null && nameParam.Equals(column.name))
                        {
                            genField = existingField;
                            break;
                        }
                    }
                }
            }
            return genField;
        }
        
        /// <summary>
        /// Returns all fields marked as beeing pk.
        /// </summary>
        public virtual System.Collections.IList  getPkFields()
        {
            System.Collections.ArrayList result = new System.Collections.ArrayList();
            foreach (GenField genField in fields)
            {
                if (genField.isPk())
                {
                    result.Add(genField);
                }
            }
            return result;
        }

        /// <summary>
        /// Produces "schema.table" when a schema is set, else the plain table name.
        /// </summary>
        private static System.String getNameWithSchema(RelationalTable table)
        {
            System.String schemaName = table.getSchemaName();
            if (schemaName != null)
            {
                return schemaName + "." + table.getPlainName();
            }
            return table.getPlainName();
        }

        /// <summary>
        /// Builds the mapping metadata. Views get a view extension, every class is marked not to
        /// create its table, and only generated fields are emitted. One autoinc field among them is
        /// enough to add the autoinc key generator.
        /// </summary>
        public virtual Element getElement()
        {
            Element classElement = new Element(MDStatics.DOM_CLASS);
            classElement.setAttribute(MDStatics.DOM_NAME, getName());
            RelationalTable table = getJdbcTable();
            if (table is RelationalView)
            {
                createExtElement(classElement, MDStatics.DOM_VIEW, "true");
            }
            createExtElement(classElement, MDStatics.DOM_JDBC_DO_NOT_CREATE_TABLE, "true");
            addTable(classElement, getNameWithSchema(table));

            bool autoincEncountered = false;
            foreach (GenField field in getFields())
            {
                if (field.isGenerate())
                {
                    classElement.addContent(field.getElement());

                    if (field.isAutoInc())
                    {
                        autoincEncountered = true;
                    }
                }
            }

            if (autoincEncountered)
            {
                createExtElement(classElement, MDStatics.DOM_JDBC_KEY_GENERATOR, MDStatics.DOM_AUTOINC);
            }

            ProcedureMapping updateMapping = treeLevel2.GetProcedureMapping(ProcedureMapping.Operation.UPDATE);

            // When UPDATE uses a non-dynamic procedure mapping, "changed" is turned into "all".
            // This is stored in the field, so it persists until validateVersion resets it.
            if (version.Equals("changed") && updateMapping != null && !updateMapping.IsDynamicSQL)
                version = "all"; //version needs to be "all" when procedures are used.
            
            Element optLocking = createExtElement(classElement, MDStatics.DOM_JDBC_OPTIMISTIC_LOCKING, version);
            // A generated version field is referenced by name; a non-generated one is written as
            // its column using the model's driver and backend.
            GenField versionField = getVersionField();
            if (versionField != null)
            {
                if (versionField.isGenerate())
                {
                    createExtElement(optLocking, MDStatics.DOM_FIELD_NAME, versionField.getName());
                }
                else
                {
                    addColumn(optLocking, versionField.Column, model.SqlDriver, model.Backend.ToString());
                }
            }

            // Each table index is emitted through addIndex, which leaves out indexes with no
            // column mapped to a field of this class.
            foreach (RelationalIndex index in indexs)
            {
                addIndex(classElement, index, this);
            }

            // The procedures element is attached only when procedures are used and it has content.
            if (treeLevel2.UseProcedures)
            {
                Element procedureMappings = treeLevel2.GetProceduresElement();
                if (procedureMappings.getContentSize() > 0)
                    classElement.addContent(procedureMappings);
            }
            return classElement;
        }

        /// <summary>
        /// Returns the first field flagged as version in field order, or null.
        /// </summary>
        internal GenField getVersionField()
        {
            foreach (GenField field in getFields())
            {
                if (field.isVersion())
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// An unattached class is never locked.
        /// </summary>
        public virtual bool isLocked()
        {
            return (treeLevel2 != null && treeLevel2.isLocked());
        }

        /// <summary>
        /// Searches the parked values linearly and matches fields by equality.
        /// </summary>
        public virtual bool isFieldIgnored(GenField genField)
        {
            return ignoredColumns.ContainsValue(genField);
        }

        /// <summary>
        /// When the tree node's lock state differs, only the node is updated and the fields are
        /// left untouched. Otherwise each field gets the flag, and unlocking marks the code dirty.
        /// </summary>
        public virtual void setLocked(bool islocked)
        {
            if (treeLevel2 != null && treeLevel2.isLocked() != islocked)
            {
                treeLevel2.setLocked(islocked);
                return;
            }
            foreach (GenField field in fields)
            {
                field.setLocked(islocked);
            }
            if (!islocked)
                generate();
        }
        
        /// <summary>
        /// The namespace is saved only when set explicitly; a tree default is not written. Ignored
        /// columns are recorded by flagging the matching column element under the parent and saving
        /// the parked field, and only when that column element exists.
        /// </summary>
        public virtual void saveToElement(Element parent)
        {
            Element classElem = new Element(MDStatics.DOM_CLASS);
            parent.addContent(classElem);
            classElem.setAttribute(MDStatics.DOM_NAME, getName());
            System.String namespaceName = packageValue.getText();
            if (MdUtils.isStringNotEmpty(namespaceName))
            {
                classElem.setAttribute("namespace", namespaceName);
            }
            if (MdUtils.isStringNotEmpty(javaDoc))
            {
                classElem.setAttribute("javaDoc", javaDoc);
            }
            classElem.setAttribute("check", Convert.ToString(checkSum));
            classElem.setAttribute("generated", Convert.ToString(this.generated));

            foreach (GenField genField in fields)
            {
                genField.saveToElement(classElem);
            }
            foreach (String col in this.ignoredColumns.Keys)
            {
                Element colElem = getColumnElement(classElem, col);
                if (colElem != null)
                {
                    colElem.setAttribute(MDStatics.DOM_IGNORE, "true");
                    GenField field = (GenField) ignoredColumns[col];
                    field.saveToElement(classElem);
                }
            }
        }

        /// <summary>
        /// Loads reference fields: field elements without a column but with a reference attribute
        /// and action ACTION_REF. The type attribute must parse as an integer. tableClass must
        /// already hold the referenced classes, or the field falls back to the generic object type.
        /// </summary>
        public virtual void loadRefsFromElement(Element element, IDictionary tableClass)
        {
            foreach (Element fieldElement in element.getChildren(MDStatics.DOM_FIELD))
            {
                System.String colName = fieldElement.getAttributeValue(MDStatics.DOM_COLUMN);
                if (colName == null)
                {
                    System.String refName = fieldElement.getAttributeValue(MDStatics.DOM_REFERENCE);
                    if (refName != null)
                    {
                        System.String actionStr = fieldElement.getAttributeValue(MDStatics.DOM_TYPE);
                        int action = int.Parse(actionStr);
                        if (action == GenField.ACTION_REF)
                        {
                            System.String fieldname = fieldElement.getAttributeValue(MDStatics.DOM_NAME);
                            GenClass reffedGenClass = (GenClass) tableClass[refName];
                            // On a miss, the reference name is parsed into table, schema and
                            // database parts and retried under its canonical form.
                            if (reffedGenClass == null)
                            {
                                RelationalTable table = new RelationalTable(null, model.SqlDriver);
                                table.parseTableAndSchemaAndDatabaseName(refName);
                                refName = table.getCanonicName();
                                reffedGenClass = (GenClass) tableClass[refName];
                            }
                            GenType reffedType = reffedGenClass;
                            if (reffedType == null)
                            {
                                reffedType = GenTypeValueEditor.GenTypeObject;
                            }
                            GenField field = new GenField(this, fieldname, null);
                            field.setAction(GenField.ACTION_REF);
                            field.setGenType(reffedType);
                            field.loadFromElement(fieldElement, tableClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores name, checksum, generated flag, namespace and doc text, then reloads
        /// column-backed fields and re-applies ignores. The "check" attribute must be present and
        /// numeric; a missing "generated" attribute means true.
        /// </summary>
        public virtual void loadSimpleFromElement(Element element, System.Collections.Hashtable tableNameClassMap)
        {
            setName(element.getAttributeValue(MDStatics.DOM_NAME));
            System.String namespaceName = element.getAttributeValue("namespace");

            checkSum = int.Parse(element.getAttributeValue("check"));
            System.String genAttrStr = element.getAttributeValue("generated");
            generated = (genAttrStr == null ? true : Boolean.Parse(genAttrStr));
            if (MdUtils.isStringNotEmpty(namespaceName))
            {
                packageValue.setText(namespaceName);
            }
            // Assigned directly, bypassing setJavaDoc, so neither the lock check nor the dirty
            // flag applies.
            javaDoc = element.getAttributeValue("javaDoc");
            foreach (Element fieldElement in element.getChildren(MDStatics.DOM_FIELD))
            {
                System.String colName = fieldElement.getAttributeValue(MDStatics.DOM_COLUMN);
                if (colName != null)
                {
                    // Fields are matched to saved elements by source column name among the fields
                    // the constructor already created.
                    GenField field = getField4ColName(colName, false);
                    if (field != null)
                    {
                        field.loadFromElement(fieldElement, tableNameClassMap);
                        Element colElem = getColumnElement(element, colName);
                        System.String ign = colElem.getAttributeValue("ignore");
                        if (ign != null && ign.Equals("true"))
                        {
                            ignoreColumn(true, field.Column);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one version field: flagging one clears the flag on every other field.
        /// </summary>
        public virtual void validateVersion(GenField versionField)
        {
            if (versionField == null)
            {
                return;
            }
            if (versionField.isVersion())
            {
                foreach (GenField oneField in fields)
                {
                    if (oneField.isVersion() && oneField != versionField)
                    {
                        oneField.setVersionImp(false);
                    }
                }
            }
            // Without a version field, locking returns to the "changed" mode.
            if (!versionField.isVersion())
            {
                this.version = "changed";
                return;
            }
            int jdbcType = GenTypeValueEditor.GetActualJdbcType(versionField.Column);

            // The backend flag wins over the column type. Otherwise INTEGER or SMALLINT give
            // "version" and TIMESTAMP, DATE or TIME give "timestamp"; any other type unflags the
            // field.
            if (versionField.isBackendVersion())
            {
                version = "backend";
            }
            else if (jdbcType == JdbcTypes.INTEGER || jdbcType == JdbcTypes.SMALLINT)
            {
                // Version numbers
                version = "version";
            }
            else if (jdbcType == JdbcTypes.TIMESTAMP || jdbcType == JdbcTypes.DATE || jdbcType == JdbcTypes.TIME)
            {
                // Any sort of date
                version = "timestamp";
            }
            else
            {
                // Someone clicked in the version checkbox by chance
                versionField.setVersionImp(false);
            }
        }
        
        /// <summary>
        /// Uses only the first code entry, which in partial mode is the user file.
        /// </summary>
        public virtual void setCheckSum()
        {
            if (classCode != null)
                checkSum = classCode[0].GetHashCode();
        }
        
        /// <summary>
        /// Produces "Namespace.Name", or just the name when the namespace is empty.
        /// </summary>
        public virtual System.String getFullName()
        {
            StringBuilder buf = new StringBuilder();
            System.String pkgName = getPackageName();
            if (MdUtils.isStringNotEmpty(pkgName))
            {
                buf.Append(pkgName);
                buf.Append('.');
            }
            buf.Append(Name);
            return buf.ToString();
        }
        
        /// <summary>
        /// Orders by namespace, then by name, both ordinal. For example, a class in "A.B" sorts
        /// before one in "A.C" whatever the names. A non-GenClass argument yields 1.
        /// </summary>
        public virtual int CompareTo(object o)
        {
            GenClass other = o as GenClass;
            if (other != null)
            {
                if (other == this)
                {
                    return 0;
                }
                
                System.String myPackage = getPackageName();
                System.String otherPackage = other.getPackageName();
                if (myPackage == null && otherPackage != null)
                    return - 1;
                if (otherPackage == null && myPackage != null)
                    return 1;
                if (myPackage != null)
                {
                    int packageComp = System.String.CompareOrdinal(myPackage, otherPackage);
                    if (packageComp != 0)
                        return packageComp;
                }
                
                System.String myName = getName();
                System.String otherName = other.getName();
                if (myName == null && otherName != null)
                    return - 1;
                else if (otherName == null && myName != null)
                    return 1;
                else if (myName != null)
                    return System.String.CompareOrdinal(myName, otherName);
            }
            return 1;
        }

        /// <summary>
        /// Interface wrappers. The setter casts, so the value passed in must be an MdValue.
        /// </summary>
        public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getPackageValue()
        {
            return getPackageValue();
        }
        
        public virtual void _setPackageValue(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
        {
            setPackageValue((MdValue) v);
        }

        /// <summary>
        /// For each index column, it finds the real field and keeps it only if this class owns it.
        /// The index element is created on the first match, so an index without matches emits
        /// nothing, including its unique and clustered flags.
        /// </summary>
        internal virtual void addIndex(Element classEle, RelationalIndex index, GenClass genClass)
        {
            System.String name;
            Element indexEle = null;
            if (index == null)
                return;
            for (int j = 0; j < index.ColumnsMapping.Length; j++)
            {
                RelationalIndexColumnMapping curIndex = (RelationalIndexColumnMapping) index.ColumnsMapping[j];
                RelationalColumn col = curIndex.Column;
                GenField field = genClass.getRealField4ColName(col.name);
                if (field != null && field.getGenClass() == this)
                {
                    name = field.getName();
                    if (indexEle == null)
                    {
                        indexEle = createExtElement(classEle, MDStatics.DOM_JDBC_INDEX, index.Name);
                    }
                    Element fieldEle = createExtElement(indexEle, MDStatics.DOM_FIELD_NAME, name);
                    AddIndexFieldExtensions(fieldEle, curIndex);
                }
            }
            if (indexEle != null && index.Unique)
            {
                createExtElement(indexEle, MDStatics.DOM_JDBC_UNIQUE, "true");
            }
            if (indexEle != null && index.Clustered)
            {
                createExtElement(indexEle, MDStatics.DOM_JDBC_CLUSTERED, "true");
            }
        }

        /// <summary>
        /// Adds the sort order element to the given fieldEle.
        /// If the sort order is anything other than default (ascending), this adds the element, otherwise nothing is done.
        /// </summary>
        /// <param name="fieldEle">The Field Element to add to.</param>
        /// <param name="columnMapping">the mapping that included the Descending property.</param>
        private void AddIndexFieldExtensions(Element fieldEle, RelationalIndexColumnMapping columnMapping)
        {
            if (fieldEle != null && columnMapping.Descending)
            {
                createExtElement(fieldEle, MDStatics.DOM_JDBC_SORT_ORDER, "descending");
            }
        }

        /// <summary>
        /// Requires an attached tree node. Class-level errors are reset on every call, and fields
        /// validate themselves.
        /// </summary>
        public virtual void validate()
        {
            errors.Clear();
            // Validation applies only when the tree action is ACTION_CLASS; otherwise the errors are just
            // cleared.
            if (treeLevel2.getAction() != TreeLevel2.ACTION_CLASS)
                return;
            validatePk();
            foreach (GenField field in fields)
            {
                field.validate();
            }
        }

        /// <summary>
        /// No key is an error. With several keys, each key after the first is compared with the
        /// first only: for keys [a, b(autoinc), c], only b is reported; if a were autoinc, both b
        /// and c would be reported.
        /// </summary>
        private void validatePk()
        {
            if (treeLevel2.getAction() != TreeLevel2.ACTION_CLASS)
                return;
            IList pks = getPkFields();
            if (pks.Count == 0)
            {
                errors.Add(new System.Exception("No primary key fields specified."));
            }
            else if (pks.Count > 1)
            {
                GenField prevPk = null;
                foreach (GenField pk in pks)
                {
                    if (prevPk == null)
                    {
                        prevPk = pk;
                    }
                    else if (pk.isAutoInc() || prevPk.isAutoInc())
                    {
                        errors.Add(new Exception(
                            "A primary key cannot consist of an AUTOINC column when there are other pk fields. (" +
                            pk.getName() + " and " + prevPk.getName() + ")"));
                    }
                }
            }
        }

        /// <summary>
        /// True if the class or any field has errors. It stops at the first one found.
        /// </summary>
        public virtual bool hasErrors()
        {
            if (errors.Count > 0)
                return true;
            foreach (GenField field in fields)
            {
                if (field.hasErrors())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Class errors come first, then each field's errors in field order.
        /// </summary>
        public virtual IEnumerable<Exception> GetErrors()
        {
            List<Exception> myErrors = new List<Exception>(errors);
            foreach (GenField field in fields)
            {
                if (field.hasErrors())
                {
                    myErrors.AddRange(field.GetErrors());
                }
            }
            return myErrors;
        }

        /// <summary>
        /// Reduces GetErrors to the exception messages, in the same order.
        /// </summary>
        public virtual IEnumerable<string> GetErrorStrings()
        {
            List<string> result = new List<string>(errors.Count);
            foreach (Exception e in GetErrors())
            {
                result.Add(e.Message);
            }
            return result;
        }

        /// <summary>
        /// Marks the code dirty first. The explicit ID-class setting, several keys or no key give
        /// multiple identity. Exactly one key gives single identity, unless its type does not
        /// support single identity.
        /// </summary>
        public void updateIdentity()
        {
            IList idClasses = getPkFields();
            this.generate();
            if (model.Settings.explicitIDClass || idClasses.Count > 1)
            {
                identity = IDENTITY_MULTIPLE;
            }
            else if (idClasses.Count == 0)
            {
                identity = IDENTITY_MULTIPLE;
            }
            else
            {
                identity = IDENTITY_SINGLE;
                foreach (GenField genField in idClasses)
                {
                    if (!genField.isSingleIdentityType())
                    {
                        identity = IDENTITY_MULTIPLE;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the column element among the siblings under the class element's parent. It
        /// expects that parent to be an Element and each column element to have a name. Returns
        /// null when nothing matches.
        /// </summary>
        private static Element getColumnElement(Element classElement, System.String colName)
        {
            Element schemaElement = (Element) classElement.getParent();
            foreach (Element curColElement in schemaElement.getChildren(MDStatics.DOM_COLUMN))
            {
                System.String curColName = curColElement.getAttributeValue(MDStatics.DOM_NAME);
                if (curColName.Equals(colName))
                {
                    return curColElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves each parked column name to its JDBC column through the attached tree node. A
        /// new list is built on each access.
        /// </summary>
        internal IList<RelationalColumn> IgnoredColumns
        {
            get
            {
                List<RelationalColumn> result = new List<RelationalColumn>(ignoredColumns.Count);
                foreach (DictionaryEntry entry in ignoredColumns)
                {
                    string key = entry.Key as string;
                    RelationalColumn column = treeLevel2.TableNode.getTreeColumn(key).getJdbcColumn();
                    result.Add(column);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns a new list with the fields whose action is ACTION_REF, in field order.
        /// </summary>
        internal IList<GenField> ReferenceFields
        {
            get
            {
                List<GenField> result = new List<GenField>(fields.Count);
                foreach (GenField @field in fields)
                {
                    if (@field.getAction() == GenField.ACTION_REF)
                        result.Add(@field);
                }
                return result;
            }
        }

        /// <summary>
        /// Normalizes an empty version string to null, so the jdbcGenieVersion template property is
        /// either a real value or null.
        /// </summary>
        static GenClass()
        {
            JDO_VERSION = MdUtils.getVersion();
            if (System.String.IsNullOrEmpty(JDO_VERSION))
            {
                JDO_VERSION = null;
            }
        }

        /// <summary>
        /// Flags as version the first field whose column no other field maps and that is either
        /// named with "version" (case-insensitive) and allowed to be a version, or is a backend
        /// version. The loop stops after the first such field.
        /// </summary>
        internal void CalculateVersionField()
        {
            calculateSharedCols();
            foreach (GenField field in fields)
            {
                if (field.Column != null)
                {
                    List<GenField> curColFields = null;
                    sharedCols.TryGetValue(field.Column, out curColFields);
                    if (curColFields == null || curColFields.Count <= 1)
                    {
                        System.String fieldName = field.getName();
                        if (MdUtils.isStringNotEmpty(fieldName) &&
                            (fieldName.IndexOf("version", System.StringComparison.OrdinalIgnoreCase) >= 0 &&
                             field.canSetVersion())
                            || field.isBackendVersion())
                        {
                            field.setVersion(true);
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Groups the full names of generated fields by their type's assembly, keyed by the full
        /// assembly name (with version) or the simple name, as getFullName chooses.
        /// </summary>
        public void ObtainReqdAssemblyReferences(Dictionary<string, List<string>> reqdAssemblyRefs, bool getFullName)
        {
            if (reqdAssemblyRefs == null)
                reqdAssemblyRefs = new Dictionary<string, List<string>>();
            foreach (GenField field in this.fields)
            {
                if (field.isGenerate())
                {
                    AssemblyName asmName = field.getGenType().AssemblyName;
                    if (asmName != null)
                    {
                        string asmWithVersionToken = getFullName ? asmName.FullName : asmName.Name;

                        // This local list shadows the class's fields member within the loop body.
                        List<string> fields = null;
                        if (!reqdAssemblyRefs.TryGetValue(asmWithVersionToken, out fields))
                        {
                            fields = new List<string>();
                            reqdAssemblyRefs[asmWithVersionToken] = fields;
                        }
                        fields.Add(field.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// A generated class reports no assembly of its own, so fields typed by it add no assembly
        /// reference.
        /// </summary>
        public AssemblyName AssemblyName
        {
            get { return null; }
        }

        /// <summary>
        /// Builds one comment per assembly, such as "Assembly:X, required for fields - A.f1,A.f2",
        /// with the trailing comma trimmed.
        /// </summary>
        private IEnumerable<String> GetAssemblyRefComments()
        {
            Dictionary<string, List<string>> reqdAssemblyRefs = new Dictionary<string, List<string>>();
            ObtainReqdAssemblyReferences(reqdAssemblyRefs, true);
            IList<string> comments = new List<string>(reqdAssemblyRefs.Count);
            foreach (string assemblyInfo in reqdAssemblyRefs.Keys)
            {
                string comment = "Assembly:" + assemblyInfo + ", required for fields - ";
                foreach (string fieldName in reqdAssemblyRefs[assemblyInfo])
                {
                    comment += fieldName + ",";
                }
                comment = comment.TrimEnd(',');
                comments.Add(comment);
            }
            return comments;
        }

        /// <summary>
        /// Namespace value whose pick list is built from the namespaces of all classes in the tree.
        /// </summary>
        public class AnonymousClassMdValue : MdValue
        {
            private readonly GenClass genClass;

            public AnonymousClassMdValue(GenClass genClassParam)
            {
                this.genClass = genClassParam;
            }

            public override System.Collections.IList getPickList()
            {
                // The set removes duplicate names, and blank namespaces are left out.
                PureSet<String> packages = new PureSet<String>(genClass.classes.Count + 1);
                foreach (GenClass oneClass in genClass.classes)
                {
                    System.String packageName = oneClass.getPackageName();
                    if (packageName != null && packageName.Trim().Length != 0)
                    {
                        packages.Add(packageName);
                    }
                }
                return new System.Collections.ArrayList(new System.Collections.ArrayList(packages.ToArray()));
            }

            /// <summary>
            /// Never returns null, so callers such as getPackageName and saveToElement can test the
            /// text directly.
            /// </summary>
            public override System.String getText()
            {
                System.String textValue = base.getText();
                if (textValue == null)
                    return String.Empty;
                return textValue;
            }
        }
    }
}
