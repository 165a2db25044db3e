/*
 * Models one persistent class definition for the metadata editor. It keeps an XML element
 * (MdElement) in step with an optional code-model class (cls). analyze() copies identity and
 * locking details from cls into the element, then rebuilds the fields (analyzeFields), fetch
 * groups, indexes, constraint dependencies, the superclass pick list and the queries. analyzePass2
 * must run after every class has been analyzed, because it copies key fields from the persistent
 * superclass and registers fake inverse fields on other classes. Property getters wrap attributes
 * and extensions in MdValue objects with pick lists and defaults. Setters write them back and
 * often re-run analyzeFields and notify the datastore through classAnalyzed. The table and DDL
 * helpers walk the inheritance chain through getTableClass and getTopClass, and many members are
 * gated by the noPCSuperclass flag that analyzeFields and analyzeHorInh set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TeldaTor.Relational;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.sql;
using TeldaTor.metadata;
using TeldaTor.preview;
using TeldaTor.Util.process;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using TeldaTor.Util;
using TeldaTor.Util.process.task;
using Telerik.OpenAccess.RT.OID;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    /* Class Used in the editor to represent a metadata class definition. */
    public class MdClass : MdClassOrInterface, Telerik.OpenAccess.Sdk.IDEMetaData.IMdClass
    {
        /// <summary>
        /// Static constants.
        /// </summary>
        public const String ICON = "TreeClass16.gif";
        public const String ICON_BASE = "TreeClassBase16.gif";
        public const String ICON_MIDDLE = "TreeClassMiddle16.gif";
        public const String ICON_LEAF = "TreeClassLeaf16.gif";
        /// <summary>
        /// Type names accepted for a user-chosen locking field when the locking mode is "version"
        /// or "backend"; getJdbcOptimsticLockingField passes them to MdFieldValue as a type filter.
        /// </summary>
        private static readonly String[] optLockingTypesVersion = {"System.SByte", "System.Int16", "System.Int32", "System.Int64"};
        /// <summary>
        /// Type names accepted for a user-chosen locking field when the locking mode is
        /// "timestamp".
        /// </summary>
        private static readonly String[] optLockingTypesTimestamp = {"System.DateTime",  "java.util.Date"};
        /// <summary>
        /// Computed once when the type is loaded; getSingleIdField uses it to limit which fields
        /// can be offered as the single-field identity.
        /// </summary>
        private static readonly String[] singleFieldIdentityTypes = SingleFieldIdentity.GetSupportedTypes();


        /// <summary>
        /// Vector elements are: 0 (String:simpleName, MdField:field)
        /// </summary>
        readonly protected System.Collections.ArrayList fieldList = new System.Collections.ArrayList();

        /// <summary>
        /// List of type MdFetchGroupField.
        /// </summary>
        readonly protected System.Collections.ArrayList fetchGroupList = new System.Collections.ArrayList();

        /// <summary>
        /// The field list shown in the tree. It is the same instance as fieldList unless the class
        /// inherits horizontally. In that case analyzeHorInh makes it a new list whose first
        /// element is a nested list of proxy fields, followed by this class's own fields.
        /// </summary>
        private System.Collections.IList treeFieldList = new System.Collections.ArrayList();

        /* Used for storing the data base meta data. */
        private static DatabaseMetaData databaseMetaData;

        /// <summary>
        /// Rebuilt by analyze from the index extensions and kept in step with the XML element by
        /// addIndex and removeIndex.
        /// </summary>
        readonly protected System.Collections.ArrayList indexList = new System.Collections.ArrayList();

        /// <summary>
        /// Hashtable keyed by name of MdField, contains all fields in this class,
        /// including inherited fields.
        /// </summary>
        readonly protected System.Collections.Hashtable fieldMap = new System.Collections.Hashtable(31);

        /// <summary>
        /// List of MdClass instances.
        /// </summary>
        readonly protected System.Collections.ArrayList subclasses = new System.Collections.ArrayList();

        /// <summary>
        /// List of fake fields contained in this class.
        /// </summary>
        readonly protected global::SupportClass.SetSupport fakeFields = new global::SupportClass.HashSetSupport();

        /// <summary>
        /// Pick list for getPcSuperclass. analyze clears and refills it, and its loop breaks after
        /// the first match, so it holds at most one name.
        /// </summary>
        readonly protected System.Collections.ArrayList availablePCSuperclasses = new System.Collections.ArrayList();

        /// <summary>
        /// One MdQuery per query child of the element; addMdQuery and getQueries sort it, so its
        /// order depends on MdQuery's comparison.
        /// </summary>
        readonly protected System.Collections.ArrayList queryList = new System.Collections.ArrayList();


        /// <summary>
        /// Null until a constraint-dependency extension is found in analyze or
        /// addConstraintDepClass creates one; analyze leaves an existing value alone when no
        /// extension is present.
        /// </summary>
        protected MdConstraintDep constraintDep;

        /// <summary>
        /// Internal primary-key field for datastore identity, or null. analyzePass2 overwrites it
        /// with the superclass's field, and analyzeHorInh replaces it with the matching proxy
        /// field.
        /// </summary>
        protected MdField datastorePkField;

        /// <summary>
        /// Primary-key fields in field-list order. analyzeFields leaves it null when no field is a
        /// key, and a length above one means a composite key (isCompositePrimaryKey).
        /// </summary>
        protected MdField[] appIdentityFields;

        /// <summary>
        /// Cached relation to the superclass used for vertical inheritance. getSuperRef creates it
        /// once and re-initializes it on each call, and analyzePass2 resets it to null when a
        /// persistent superclass exists.
        /// </summary>
        protected MdRelationalRef superRef;

        /// <summary>
        /// Reloaded from the project by analyzeFields and by every getPcSuperclassStr call;
        /// analyzeFields sets it to null when the class cannot be loaded or is an interface.
        /// </summary>
        protected Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls;

        protected String clsPackage;

        /// <summary>
        /// True when the class has no persistent superclass in this package, or when that
        /// superclass uses horizontal inheritance. Most identity, locking and key-generator getters
        /// return MdValue.NA, and the setters return early, while it is false.
        /// </summary>
        protected Boolean noPCSuperclass;

        /// <summary>
        /// Set from outside through setDefJdbcClassId. getJdbcClassId uses it as the default and as
        /// a pick-list entry, and setJdbcClassIdNo writes it out.
        /// </summary>
        protected String defJdbcClassId;

        /// <summary>
        /// Runtime metadata attached by setClassMetaData, which also caches relationalClass from
        /// its storeClass. Error reporting and table lookups go through it and return null or false
        /// while it is unset.
        /// </summary>
        protected ClassMetaData classMetaData;

        protected RelationalClass relationalClass;

        #region events

        /// <summary>
        /// Backing delegate for MdClassChangeListenerDelegateVar. The accessors replace it without
        /// locks, and OnMdClassChange invokes it.
        /// </summary>
        protected MdClassChangeListenerDelegate bc = null;

        public event MdClassChangeListenerDelegate MdClassChangeListenerDelegateVar
        {
            // Combines the new handler with a snapshot and publishes the result with
            // CompareExchange. If another thread changed bc in between, it retries with the fresh
            // value so that no subscription is lost.
            add
            {
                MdClassChangeListenerDelegate handler;
                handler = bc;
                MdClassChangeListenerDelegate newReceivedHandler;
                do
                {
                    newReceivedHandler = handler;
                    MdClassChangeListenerDelegate tempHandler = (MdClassChangeListenerDelegate) System.Delegate.Combine(newReceivedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bc, tempHandler, newReceivedHandler);
                }
                while (handler != newReceivedHandler);

            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that was never
            // added leaves the delegate unchanged.
            remove
            {
                MdClassChangeListenerDelegate handler;
                handler = bc;
                MdClassChangeListenerDelegate newReceivedHandler;
                do
                {
                    newReceivedHandler = handler;
                    MdClassChangeListenerDelegate tempHandler = (MdClassChangeListenerDelegate) System.Delegate.Remove(newReceivedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bc, tempHandler, newReceivedHandler);
                }
                while (handler != newReceivedHandler);

            }
        }

        /// <summary>
        /// Raises the delegate-based event with this as sender. This path is separate from the
        /// listenerList notification done by fireMdClassChangeEvent.
        /// </summary>
        protected virtual void OnMdClassChange(MdClassChangeEvent eventParam)
        {
            if (this.bc != null)
            {
                this.bc(this, eventParam);
            }
        }

        #endregion events

        /// <summary>
        /// Wraps an existing class element; analyze must run before the fields, groups and indexes
        /// are populated.
        /// </summary>
        public MdClass(MdProject mdProject, MdPackage mdPackage, MdElement element) : base(mdProject, mdPackage, element)
        {
        }

        /// <summary>
        /// Creates a fresh class element and then names it. The base constructor stores the element
        /// first, so it exists when setAttribute runs.
        /// </summary>
        public MdClass(MdProject mdProject, MdPackage mdPackage, System.String name) : this(mdProject, mdPackage, new MdElement(MDStatics.DOM_CLASS))
        {
            XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
        }

        /// <summary> Analyze the xml document for this meta data element doing all
        /// processing needed to get this MdClass into a state suitable for
        /// it to be used, e.g. create MdFields, etc.
        /// </summary>
        public override void analyze(bool notifyDatastore)
        {
            // Class-level details are copied from the code model only when a class is loaded;
            // without it the element's attributes stay as they were.
            if (this.cls != null)
            {
                Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass super = this.cls.getSuperclass();
                // The superclass is recorded in the persistent-superclass attribute only when it
                // is not the root object type and findClass resolves it in this package. Otherwise
                // the local variable is just cleared and the attribute is not touched.
                if (super != null && !super.getName().Equals("java.lang.Object") && findClass(super.getName()) != null)
                {
                    System.String supername = super.getName();
                    XmlUtils.setAttribute(this.element, MDStatics.DOM_PCSUPER, supername);
                }
                else
                {
                    super = null;
                }
                // Horizontal inheritance removes both the identity-type and object-id-class
                // attributes.
                if (isHorizontalInheritance())
                {
                    XmlUtils.setAttribute(this.element, MDStatics.DOM_IDTYPE, (System.String)null);
                    XmlUtils.setAttribute(this.element, MDStatics.DOM_OBJIDCLASS, (System.String)null);
                }
                else
                {
                    System.String id_type = this.element.getAttributeValue(MDStatics.DOM_IDTYPE);
                    // Unless datastore identity was chosen explicitly, the identity type is
                    // derived from the class: single-field identity when isSingleIdentity holds,
                    // multiple-field otherwise, plus the id class name. If getAppIdClassName
                    // returns null, the attributes are left as they were.
                    if (id_type == null || !id_type.Equals(MDStatics.DOM_DATASTORE))
                    {
                        try
                        {
                            System.String appid = this.cls.getAppIdClassName();
                            if (appid != null)
                            {
                                if (this.cls.isSingleIdentity())
                                    XmlUtils.setAttribute(this.element, MDStatics.DOM_IDTYPE, MDStatics.DOM_SINGLEFIELD);
                                else
                                    XmlUtils.setAttribute(this.element, MDStatics.DOM_IDTYPE, MDStatics.DOM_MULTIPLEFIELD);
                                XmlUtils.setAttribute(this.element, MDStatics.DOM_OBJIDCLASS, appid);
                            }
                        }
                        catch (System.FieldAccessException)
                        {
                            // A FieldAccessException while inspecting the id class falls back to
                            // single-field identity.
                            XmlUtils.setAttribute(this.element, MDStatics.DOM_IDTYPE, MDStatics.DOM_SINGLEFIELD);
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                            // An ArgumentOutOfRangeException takes the same single-field fallback.
                            XmlUtils.setAttribute(this.element, MDStatics.DOM_IDTYPE, MDStatics.DOM_SINGLEFIELD);
                        }
                    }
                }
                // A version field declared on the class produces a "version" locking extension
                // that names the field. The extension is then flagged with SaveElement false, the
                // same flag setJdbcOptimsticLockingField sets from saveValue.
                System.String optimisticLocking = this.cls.getVersionFieldName();
                if (optimisticLocking != null)
                {
                    XmlUtils.setExtension(this.element, CMWNames.OPTIMISTIC_LOCKING_EXT, "version");
                    XmlUtils.setExtension(this.element, CMWNames.OPTIMISTIC_LOCKING_EXT, CMWNames.FIELD_NAME_EXT, optimisticLocking);
                    var optimisticLockingElement = XmlUtils.findExtension(this.element, CMWNames.OPTIMISTIC_LOCKING_EXT);
                    optimisticLockingElement.SaveElement = false;
                }
            }
            // Fields are rebuilt before setFetchGroupMapping runs, because that method resolves
            // field names through findField and fieldMap.
            analyzeFields();

            if (this.cls != null)
                setFetchGroupMapping();
            // Fetch groups come from both the fetch-group extensions and the plain fetch-group
            // children, merged into one list before the MdFetchGroup objects are built.
            IList extensions = XmlUtils.findExtensions(this.element, MDStatics.DOM_FETCHGROUP_EXT);
            foreach (MdElement e in this.element.getChildren(MDStatics.DOM_FETCHGROUP))
            {
                extensions.Add(e);
            }
            // Cleared first so that repeated analyze calls rebuild the groups instead of appending
            // duplicates.
            this.fetchGroupList.Clear();
            {
                System.Collections.IEnumerator extIter = extensions.GetEnumerator();
                while (extIter.MoveNext())
                {
                    MdElement fgelement = (MdElement) extIter.Current;
                    this.fetchGroupList.Add(new MdFetchGroup(this, fgelement));
                }
                // Listeners are notified here after the fetch groups, again after the indexes, and
                // once inside analyzeFields, so a single analyze fires several change events.
                fireMdClassChangeEvent();
            }
            {
                // The constraint dependency is rebuilt only when its extension exists.
                MdElement e = (MdElement) XmlUtils.findExtension(this.element, MDStatics.CONSTRAINT_DEP_EXT);
                if (e != null)
                {
                    this.constraintDep = new MdConstraintDep(e);
                }
            }
            // Indexes are rebuilt from scratch, one MdIndex per index extension.
            IList indexExtensions = XmlUtils.findExtensions(this.element, MDStatics.DOM_INDEX_EXT);
            this.indexList.Clear();
            {
                System.Collections.IEnumerator indexIter = indexExtensions.GetEnumerator();
                while (indexIter.MoveNext())
                {
                    MdElement e = (MdElement) indexIter.Current;
                    this.indexList.Add(new MdIndex(this, e));
                }
                fireMdClassChangeEvent();
                // Rebuilds the superclass pick list from the code-model ancestry.
                this.availablePCSuperclasses.Clear();
                {
                    if (cls != null)
                    {
                        // Walks up the ancestors until the root object type or null, and stops at
                        // the first ancestor that is in the project and shares this class's
                        // datastore. The MdClass name is used when that ancestor is in the same
                        // package; otherwise the code-model name is used.
                        for (var csuper = cls.getSuperclass(); csuper != null && !csuper.getName().Equals("java.lang.Object"); csuper = csuper.getSuperclass())
                        {
                            var mdc = mdProject.findClass(csuper.getName());
                            if (mdc != null)
                            {
                                /* if it's in the available classes list, already in project */
                                if (mdc.mdDataStore == this.mdDataStore)
                                {
                                    if (mdc.mdPackage == mdPackage)
                                    {
                                        this.availablePCSuperclasses.Add(mdc.getName());
                                        break;
                                    }
                                    else
                                    {
                                        this.availablePCSuperclasses.Add(csuper.getName());
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // noPCSuperclass was just set by analyzeFields. A class with a persistent
                    // superclass loses its key-generator extensions, leaving key generation to the
                    // top of the hierarchy.
                    if (!noPCSuperclass)
                    {
                        XmlUtils.removeExtensions(this.element, CMWNames.KEY_GENERATOR_EXT);
                    }
                    queryList.Clear();
                    {
                        System.Collections.IList children = this.element.getChildren(MDStatics.DOM_QUERY);

                        System.Collections.IEnumerator queryIter = children.GetEnumerator();
                        while (queryIter.MoveNext())
                        {
                            MdElement qryElement = (MdElement) queryIter.Current;
                            MdQuery mdQuery = new MdQuery(mdProject, this, qryElement);
                            this.queryList.Add(mdQuery);
                        }
                        // The datastore is told about the re-analysis only when the caller asks;
                        // analyze() without arguments passes false.
                        if (notifyDatastore && this.mdDataStore != null)
                            this.mdDataStore.classAnalyzed(this);
                    }
                }
            }
        }

        public virtual MdConstraintDep getConstraintDep()
        {
            return this.constraintDep;
        }

        /// <summary>
        /// Creates the dependency holder on first use, so getConstraintDep can return null before
        /// any dependency is added.
        /// </summary>
        public virtual void addConstraintDepClass(string name)
        {
            if (this.constraintDep == null)
            {
                this.constraintDep = new MdConstraintDep(this);
            }
            this.constraintDep.addDepClass(name);
        }

        /// <summary>
        /// When the last dependency is removed, the extension is dropped from the XML element while
        /// the constraintDep object itself is kept.
        /// </summary>
        public virtual void removeConstraintDepClass(String e)
        {
            if (this.constraintDep != null)
            {
                this.constraintDep.removeField(e);
                if (this.constraintDep.getDepList().Count == 0)
                {
                    XmlUtils.removeExtensions(this.element, MDStatics.CONSTRAINT_DEP_EXT);
                }
            }
        }

        /// <summary>
        /// Returns a new empty list when no dependency exists, so callers can iterate without a
        /// null check.
        /// </summary>
        public virtual IList getConstraintDepList()
        {
            if (this.constraintDep == null)
            {
                return new ArrayList();
            }
            return this.constraintDep.getDepList();
        }

        /* add a field without doing other processing, such as reanalyzing fields */
        private void addFieldImp(MdField f)
        {
            // Adding a second field with the same name appends it to the list again but replaces
            // the map entry, so the list and the map then disagree.
            this.fieldList.Add(f);
            fieldMap[f.getName()] = f;
        }

        /// <summary>
        /// The query's element is detached and the class marked dirty only when the query was
        /// actually in the list.
        /// </summary>
        public virtual void removeMdQuery(MdQuery query)
        {
            if (global::SupportClass.ICollectionSupport.Remove(queryList, query))
            {
                this.element.removeContent(query.getElement());
                XmlUtils.makeDirty(this.element);
            }
        }

        /// <summary>
        /// Does nothing when the query is already present (ArrayList.Contains, which uses Equals).
        /// Otherwise the query element is moved from any former parent to this class element, and
        /// the list is re-sorted.
        /// </summary>
        public virtual void addMdQuery(MdQuery query)
        {
            if (!queryList.Contains(query))
            {
                this.queryList.Add(query);
                var queryElement = query.getElement();
                var fmc = (MdElement) queryElement.getParent();
                if (fmc != null)
                {
                    fmc.removeContent(queryElement);
                }
                this.element.addContent(queryElement);
                XmlUtils.makeDirty(this.element);
                this.queryList.Sort();
            }
        }

        /// <summary>
        /// A non-null search filters queries by case-insensitive prefix: both sides are lower-cased
        /// and compared ordinally, so "Find" matches "findByName". The result is a new sorted list.
        /// A null search sorts and returns the internal list itself, so changes to it affect this
        /// class.
        /// </summary>
        public virtual ArrayList getQueries(String search)
        {
            if (search != null)
            {
                search = search.ToLower();

                var MdQueryArrayList = new ArrayList();
                String actualName = null;
                var iterator = queryList.GetEnumerator();
                while (iterator.MoveNext())
                {
                    var mdQuery = (MdQuery)iterator.Current;
                    actualName = mdQuery.getName().ToLower();
                    if (actualName.StartsWith(search, System.StringComparison.Ordinal))
                    {
                        MdQueryArrayList.Add(mdQuery);
                    }
                }
                MdQueryArrayList.Sort();
                return MdQueryArrayList;
            }
            this.queryList.Sort();
            return this.queryList;
        }

        /// <summary>
        /// Rebuild the list of MdFields from the xml element and the fields of the class,
        /// including the internal primary key, version and class-id fields.
        /// </summary>
        private void analyzeFields()
        {
            // A superclass with horizontal inheritance counts as no persistent superclass, because
            // its fields are copied into this class as proxies by analyzeHorInh.
            MdClass pcSuper = getPcSuperclassMdClassInh();
            if (pcSuper != null && pcSuper.isHorizontalInheritance())
            {
                noPCSuperclass = true;
            }
            else
            {
                noPCSuperclass = getPcSuperclassStr() == null;
            }
            // Only the list is cleared here; fieldMap keeps its old entries until later. That lets
            // findField hand back the existing MdField objects, including the internal pk, version
            // and class-id fields, so they are reused rather than recreated.
            fieldList.Clear();
            appIdentityFields = null;
            bool notHorizontal = !isHorizontalInheritance();
            bool notEmbeddedOnly = !isEmbeddedOnly();
            // An internal datastore primary key is kept only for a top-level, non-horizontal,
            // non-embedded-only class without application identity on a JDBC store (or no store).
            // In every other case its extension is removed and the field cleared.
            if (notHorizontal && notEmbeddedOnly && noPCSuperclass && !isApplicationIdentity() && isJDBC())
            {
                MdElement pkElement = XmlUtils.findOrCreateExtension(element, MDStatics.DATASTORE_PK_EXT);
                datastorePkField = (MdDatastorePKField) findField("<internal-pk>");
                if (datastorePkField == null)
                {
                    datastorePkField = new MdDatastorePKField();
                }
                datastorePkField.init(this, pkElement);
                addFieldImp(datastorePkField);
            }
            else
            {
                XmlUtils.removeExtensions(element, MDStatics.DATASTORE_PK_EXT);
                datastorePkField = null;
            }
            // Optimistic locking is resolved only for the same top-level, non-horizontal,
            // non-embedded-only classes; for any other class an existing locking extension is
            // removed.
            MdElement ext = XmlUtils.findExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT);
            if (notHorizontal && notEmbeddedOnly && noPCSuperclass)
            {
                System.String lockingFieldName = null;
                if (ext == null)
                {
                    // Without a class-level extension, one is created only when the datastore
                    // default mode is version, timestamp or backend.
                    System.String dsLocking = mdDataStore.getJdbcOptimisticLockingStr();
                    if (dsLocking != null && (dsLocking.Equals(MDStatics.DOM_VERSION) || dsLocking.Equals(MDStatics.DOM_TIMESTAMP) || dsLocking.Equals(MDStatics.DOM_BACKEND)))
                    {
                        ext = XmlUtils.createExtension(MDStatics.OPTIMISTIC_LOCKING_EXT, element);
                    }
                }
                else
                {
                    // With an extension present, its own value wins, falling back to the store
                    // default. If the resulting mode is not one of the three known modes, an
                    // extension without its own value is removed entirely, while one with a value
                    // only loses its children.
                    System.String locking = ext.getAttributeValue(MDStatics.DOM_VALUE);
                    if (locking == null)
                    {
                        locking = mdDataStore.getJdbcOptimisticLockingStr();
                    }
                    if (locking == null || !locking.Equals(MDStatics.DOM_VERSION) && !locking.Equals(MDStatics.DOM_TIMESTAMP) && !locking.Equals(MDStatics.DOM_BACKEND))
                    {
                        if (ext.getAttributeValue(MDStatics.DOM_VALUE) == null)
                        {
                            element.removeContent(ext);
                        }
                        else
                        {
                            ext.removeContent();
                        }
                        ext = null;
                    }
                    else
                    {
                        lockingFieldName = (System.String) XmlUtils.getExtension(ext, CMWNames.FIELD_NAME_EXT);
                    }
                }
                if (ext != null)
                {
                    // The internal version field is added only when no user field is named and the
                    // store is JDBC. When a user field is named, JDBC column extensions under the
                    // locking extension are removed instead.
                    if (lockingFieldName == null && isJDBC())
                    {
                        MdOptLockingField lockingField = (MdOptLockingField) findField("<internal-version>");
                        if (lockingField == null)
                        {
                            lockingField = new MdOptLockingField();
                        }
                        lockingField.init(this, ext);
                        addFieldImp(lockingField);
                    }
                    else
                    {
                        XmlUtils.removeExtensions(ext, MDStatics.JDBC_COLUMN_EXT);
                    }
                }
            }
            else if (ext != null)
            {
                element.removeContent(ext);
                XmlUtils.makeDirty(element);
            }
            // An internal class-id field is needed only at the top of a non-horizontal,
            // non-embedded-only hierarchy that has subclasses, on a JDBC store, when the class id
            // is not switched off with "{no}".
            if (notHorizontal && notEmbeddedOnly && noPCSuperclass && subclasses.Count != 0 && !isJdbcClassIdNo() && isJDBC())
            {
                MdClassIdField classIdField = (MdClassIdField) findField("<internal-class-id>");
                if (classIdField == null)
                {
                    classIdField = new MdClassIdField();
                }
                classIdField.init(this, XmlUtils.findOrCreateExtension(element, MDStatics.JDBC_CLASS_ID_EXT));
                addFieldImp(classIdField);
            }
            else
            {
                // Otherwise the class-id extension loses its child content but the element itself
                // stays.
                ext = XmlUtils.findExtension(element, MDStatics.JDBC_CLASS_ID_EXT);
                if (ext != null && ext.getContentSize() > 0)
                {
                    ext.removeContent();
                    XmlUtils.makeDirty(ext);
                }
            }
            // Reloading here keeps cls in step with the qualified name. A class that resolves to
            // an interface is dropped and logged as an error.
            cls = mdProject.loadClass(getQName());
            if (cls != null && cls.isInterface())
            {
                cls = null;
                mdProject.getLogger().error(getQName() + " is an interface (expected a class)");
            }
            // Collects declared fields that the project treats as persistent by default for this
            // store, keyed by name. Fields matched by an XML element are taken out of the table;
            // the rest are added after the element loop.
            System.Collections.Hashtable defaultFields = new System.Collections.Hashtable();
            if (cls != null)
            {
                clsPackage = cls.GetNamespace();
                try
                {
                    Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField[] declaredFields = cls.getDeclaredFields();
                    for (int i = 0; i < declaredFields.Length; i++)
                    {
                        Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField declaredField = declaredFields[i];
                        if (mdProject.isDefaultPersistentField(mdDataStore.getName(), declaredField))
                        {
                            defaultFields[declaredField.getName()] = declaredField;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    mdProject.getLogger().error("Unable to get fields for " + getQName(), ex);
                }
            }
            else
            {
                clsPackage = null;
            }
            // Internal fields added above occupy the first slots, so the primary-key scan below
            // starts at this index.
            int firstField = fieldList.Count;
            int pkCount = 0;
            System.Collections.IEnumerator fieldElements = element.getChildren(MDStatics.DOM_FIELD).GetEnumerator();
            while (fieldElements.MoveNext())
            {
                MdElement fieldElement = (MdElement) fieldElements.Current;
                System.String fieldName = fieldElement.getAttributeValue(MDStatics.DOM_NAME);
                // A name with a dot refers to a field of another class. For example, "Base.id"
                // resolves the class "Base" through findClass and then looks up its declared field
                // "id".
                int dot = fieldName.IndexOf('.');
                MdField mdField = findField(fieldName);
                if (mdField == null)
                {
                    mdField = new MdField();
                }
                // An existing MdField for the name is reused and re-initialized from its element
                // before being linked to the real field.
                mdField.init(this, fieldElement);
                Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField realField = null;
                if (fieldName != null)
                {
                    realField = (Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField) defaultFields[fieldName];
                    if (realField != null)
                    {
                        defaultFields.Remove(fieldName);
                    }
                    else
                    {
                        try
                        {
                            if (dot >= 0)
                            {
                                MdClass owner = findClass(fieldName.Substring(0, dot));
                                if (owner != null)
                                {
                                    realField = owner.getDeclaredField(fieldName.Substring(dot + 1));
                                }
                            }
                            else
                            {
                                realField = getDeclaredField(fieldName);
                            }
                        }
                        catch (System.FieldAccessException ex)
                        {
                            // A dotted field that cannot be accessed is skipped entirely and never
                            // added. A plain field that cannot be accessed is logged as a
                            // MetadataException naming the field and class, and it is still added
                            // with no real field.
                            if (dot >= 0)
                            {
                                continue;
                            }
                            MetadataException metadataException = new MetadataException(2, "Unable to find field {4} on class {3}.", ex);
                            metadataException.FieldName = fieldName;
                            metadataException.ClassName = getQName();
                            mdProject.getLogger().error((System.Exception) metadataException.Finish());
                        }
                    }
                }
                mdField.setField(realField);
                addFieldImp(mdField);
                if (mdField.isPrimaryKeyField())
                {
                    pkCount++;
                }
            }
            // Default-persistent fields with no XML element become fields too;
            // isDefaultPersistentField is checked again for each one.
            System.Collections.IEnumerator remainingFields = defaultFields.Values.GetEnumerator();
            while (remainingFields.MoveNext())
            {
                Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField realField = (Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField) remainingFields.Current;
                if (mdProject.isDefaultPersistentField(mdDataStore.getName(), realField))
                {
                    MdField mdField = findField(realField.getName());
                    if (mdField == null)
                    {
                        mdField = new MdField();
                    }
                    mdField.init(this, realField);
                    addFieldImp(mdField);
                    if (mdField.isPrimaryKeyField())
                    {
                        pkCount++;
                    }
                }
            }
            // Collects the key fields in list order and marks each one's pk attribute true. The
            // loop has no upper bound; it stops once found equals pkCount, which every field
            // counted above reaches because all of them sit at or after firstField.
            if (pkCount > 0)
            {
                appIdentityFields = new MdField[pkCount];
                int found = 0;
                for (int i = firstField; ; i++)
                {
                    MdField field = (MdField) fieldList[i];
                    if (field.isPrimaryKeyField())
                    {
                        field.setPrimaryKeyStr(MDStatics.DOM_TRUE);
                        appIdentityFields[found++] = field;
                        if (found == pkCount)
                        {
                            break;
                        }
                    }
                }
            }
            // The map is rebuilt from the list, so entries for fields that were not re-added
            // disappear here.
            fieldMap.Clear();
            int count = fieldList.Count;
            for (int i = 0; i < count; i++)
            {
                MdField field = (MdField) fieldList[i];
                fieldMap[field.getName()] = field;
            }
            for (int i = 0; i < count; i++)
            {
                MdField field = (MdField) fieldList[i];
                field.analyze();
                int category = field.getCategory();
                if (category == MdField.MANY || category == MdField.MAP)
                {
                    MdElement collElement = field.getCollectionArrayOrMapElement();
                    // isNew means the field has no collection or map element yet. A new element is
                    // attached only if every type is known: a MANY field needs its element type, a
                    // MAP needs both key and value types. An existing element has its type
                    // attributes updated in place.
                    bool isNew = collElement == null;
                    if (category == MdField.MANY)
                    {
                        if (collElement == null)
                        {
                            collElement = new MdElement(MDStatics.DOM_COLL);
                        }
                        System.String elementType = field.getColElementTypeStr();
                        if (elementType != null)
                        {
                            collElement.setAttribute(MDStatics.DOM_ELEMTYPE, elementType);
                        }
                        else
                        {
                            isNew = false;
                        }
                    }
                    else if (category == MdField.MAP)
                    {
                        if (collElement == null)
                        {
                            collElement = new MdElement(MDStatics.DOM_MAP);
                        }
                        System.String keyType = field.getKeyTypeStr();
                        if (keyType != null)
                        {
                            collElement.setAttribute(MDStatics.DOM_KEYTYPE, keyType);
                        }
                        else
                        {
                            isNew = false;
                        }
                        System.String valueType = field.getValueTypeStr();
                        if (valueType != null)
                        {
                            collElement.setAttribute(MDStatics.DOM_VALUETYPE, valueType);
                        }
                        else
                        {
                            isNew = false;
                        }
                    }
                    if (isNew)
                    {
                        field.getElement().addContent(collElement);
                    }
                    // Collection and map fields are marked dirty whether or not anything changed.
                    XmlUtils.makeDirty(field.getElement());
                }
            }
            // Runs after fieldMap has been rebuilt, because analyzeHorInh looks up existing proxy
            // fields there. Sorting and the change event follow.
            analyzeHorInh();
            fieldList.Sort();
            fireMdClassChangeEvent();
        }

        /// <summary>
        /// Returns null when no class is loaded. The code-model lookup can throw
        /// FieldAccessException, which analyzeFields and getActualFieldList catch.
        /// </summary>
        protected internal virtual Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField getDeclaredField(System.String fname)
        {
            if (cls != null)
            {
                return cls.getDeclaredField(fname);
            }
            return null;
        }

        /// <summary>
        /// A class without a datastore is treated as JDBC.
        /// </summary>
        private bool isJDBC()
        {
            return mdDataStore == null || mdDataStore.isJDBC();
        }

        /// <summary>
        /// Second analysis pass, run once all classes have been analyzed.
        /// </summary>
        public virtual void analyzePass2()
        {
            // Horizontal proxies are refreshed first, because the superclass's fields are final
            // only after every class has finished pass one.
            analyzeHorInh();
            MdClass pcSuper = getPcSuperclassMdClass();
            if (pcSuper != null)
            {
                // A mapped subclass shares its superclass's key fields and internal pk field.
                // superRef is reset so that getSuperRef builds it again.
                appIdentityFields = pcSuper.appIdentityFields;
                datastorePkField = pcSuper.datastorePkField;
                superRef = null;
            }
            int max = fieldList.Count;
            for (int i = 0; i < max; i++)
            {
                MdField field = (MdField) fieldList[i];
                field.analyze();
                field.analyzePass2();
            }
            // For each persistent one-to-many field whose inverse is a FakeOne2ManyField, the
            // field is registered in the element class's fakeFields. That class then includes the
            // fake inverse in getFieldsIncEmbAndFake and addColumnsToTableImp. The Contains check
            // prevents duplicates when the pass runs again.
            System.Collections.IList allFields = getFieldsIncEmbAndFake();
            for (int i = 0; i < allFields.Count; i++)
            {
                MdField field = (MdField) allFields[i];
                if (field.category == MdField.MANY && field.getPersistenceModifierInt() == MdField.PERSISTENT && field.getInverseStr() != null)
                {
                    MdField inverse = field.getInverseField();
                    if (inverse is FakeOne2ManyField)
                    {
                        System.String elementType = field.getColElementTypeStr();
                        if (elementType != null)
                        {
                            MdClass elementClass = findClass(elementType);
                            if (elementClass != null && !((System.Collections.IList) elementClass.fakeFields).Contains(field))
                            {
                                elementClass.fakeFields.Add(field);
                            }
                        }
                    }
                }
            }
            fireMdClassChangeEvent();
        }

        /// <summary>
        /// Registers with listenerList, which fireMdClassChangeEvent walks.
        /// </summary>
        public virtual void addMdClassChangeListener(MdClassChangeListener listener)
        {
            listenerList.addListener(listener);
        }

        public virtual void removeMdClassChangeListener(MdClassChangeListener listener)
        {
            listenerList.removeListener(listener);
        }

        /// <summary>
        /// Builds one event with this class as source and subject, and stops notifying once a
        /// listener marks it consumed.
        /// </summary>
        public virtual void fireMdClassChangeEvent()
        {
            MdClassChangeEvent e = new MdClassChangeEvent(this, getMdProject(), getMdDataStore(), this);
            System.Collections.IEnumerator listeners = listenerList.getListeners(typeof(MdClassChangeListener));
            while (listeners.MoveNext() && !e.isConsumed())
            {
                MdClassChangeListener listener = (MdClassChangeListener) listeners.Current;
                listener.fieldChanged(this, e);
            }
        }

        public virtual ClassMetaData getClassMetaData()
        {
            return classMetaData;
        }

        /// <summary>
        /// relationalClass is set only when the store class is a RelationalClass; otherwise it is
        /// null. A failure on one field is recorded on the metadata as an error, with quiet passed
        /// through, so the remaining fields still get their metadata.
        /// </summary>
        public virtual void setClassMetaData(ClassMetaData classMetaData, bool quiet)
        {
            this.classMetaData = classMetaData;
            relationalClass = null;
            if (classMetaData != null && classMetaData.storeClass is RelationalClass)
            {
                relationalClass = (RelationalClass) classMetaData.storeClass;
            }
            int max = fieldList.Count;
            for (int i = 0; i < max; i++)
            {
                MdField field = (MdField) fieldList[i];
                try
                {
                    field.setClassMetaData(classMetaData);
                }
                catch (System.Exception e)
                {
                    classMetaData.addError(new ExceptionWrapper(e), quiet);
                }
            }
        }

        /// <summary>
        /// Static, so one database metadata instance is shared by every MdClass. getJdbcTableName
        /// uses it to offer existing table names.
        /// </summary>
        public static void setDatabaseMetaData(DatabaseMetaData newDatabaseMetaData)
        {
            databaseMetaData = newDatabaseMetaData;
        }

        public static DatabaseMetaData getDatabaseMetaData()
        {
            return databaseMetaData;
        }

        /// <summary>
        /// Forwards the newly selected database to every field, iterating from the last field to
        /// the first.
        /// </summary>
        public virtual void selectedDBChanged(String selectedDB)
        {
            {
                for (int i = fieldList.Count - 1; i >= 0; i--)
                {
                    MdField field;
                    field = (MdField) fieldList[i];
                    field.selectedDBChanged(selectedDB);
                }
            }
        }

        public virtual System.String getSelectedDB()
        {
            return mdDataStore.getSelectedDBImp();
        }

        public virtual void setDefJdbcClassId(String defJdbcClassId)
        {
            this.defJdbcClassId = defJdbcClassId;
        }

        /// <summary>
        /// Reads the id from the relational class metadata, independently of the defJdbcClassId
        /// field; returns null until metadata with a class id is attached.
        /// </summary>
        public virtual String getDefJdbcClassId()
        {
            if (this.relationalClass != null && this.relationalClass.jdbcClassId != null)
                return this.relationalClass.jdbcClassId.ToString();
            return null;
        }

        /* Java <-> .Net converted: getCls() was getClass() */

        public override Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass getCls()
        {
            return cls;
        }

        public virtual void setCls(Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls)
        {
            this.cls = cls;
        }

        public override System.String getClsPackage()
        {
            return clsPackage;
        }

        public virtual System.Collections.IList getSubclasses()
        {
            return subclasses;
        }

        /// <summary>
        /// Return all "concrete" subclasses of this class (classes which extend this class or
        /// one of its subclasses and are not part of a vertical inheritance hierarchy).
        /// </summary>
        public virtual System.Collections.IList getFlatSubclasses()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList(subclasses.Count);
            int max = subclasses.Count;
            for (int i = 0; i < max; i++)
            {
                MdClass sub = (MdClass) subclasses[i];
                if (!sub.isVerticalInheritance())
                    list.Add(sub);
            }
            return list;
        }

        public virtual System.Collections.IList getVerticalSubclasses()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList(subclasses.Count);
            getVerticalSubclassesImp(list);
            return list;
        }

        /// <summary>
        /// Depth-first: a vertical subclass is added without descending into it, while a flat
        /// subclass is searched further. For A with flat child B and B's vertical child C, the
        /// result for A is [C].
        /// </summary>
        private void getVerticalSubclassesImp(System.Collections.ArrayList list)
        {
            int max;
            max = subclasses.Count;
            for (int i = 0; i < max; i++)
            {
                MdClass sub;
                sub = (MdClass) subclasses[i];
                if (sub.isVerticalInheritance())
                    list.Add(sub);
                else
                    sub.getVerticalSubclassesImp(list);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public virtual System.Collections.IList getFieldList()
        {
            return fieldList;
        }

        /*
        * The list returned by this method makes it appear that all the
        * embedded fields are contained in this object.
        * 
        * This method must return new fields each time it is called since
        * we do not want MdCol's to be shared. Each embedded field needs
        * to create columns and that will fail if it has a shared
        * column.
        */

        public virtual System.Collections.IList getFieldsIncEmbAndFake()
        {
            // The loop re-reads Count while embedded fields are appended, so embedded fields of
            // embedded fields are expanded too. A fake field whose inverse lookup throws has its
            // stack trace written to the console and is skipped.
            System.Collections.ArrayList list = new System.Collections.ArrayList(fieldList.Count * 2);
            list.AddRange(fieldList);
            {
                System.Collections.IEnumerator fakeIter = ((System.Collections.ArrayList)fakeFields).GetEnumerator();
                while (fakeIter.MoveNext())
                {
                    MdField field = (MdField) fakeIter.Current;
                    try
                    {
                        MdField fake = field.getInverseField();
                        if (fake != null)
                        {
                            list.Add(fake);
                        }
                    }
                    catch (System.Exception e)
                    {
                        global::SupportClass.WriteStackTrace(e, System.Console.Out);
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                Object item = list[i];

                MdField field = (MdField)item;
                IList embFields = field.getEmbeddedFields();
                if (embFields != null)
                {
                    list.AddRange(embFields);
                }
            }
            return list;
        }

        /// <summary>
        /// Adds a declared field only when no field of that name exists and the project considers
        /// it persistable. The field is added first, then marked persistent (modifier 1); a field
        /// that is not persistent by default is also given the SERIALIZED externalizer.
        /// </summary>
        public virtual void addField(System.String name)
        {
            var clazz = getCls();
            if (clazz != null)
            {
                var project = getMdProject();
                var field = clazz.getDeclaredField(name);
                if (findField(name) == null && project.isPersistableField(getMdDataStore().getName(), field))
                {
                    MdField mdField = new MdField();
                    mdField.init(this, field);
                    this.addField(mdField);
                    bool defPersistable = getMdProject().isDefaultPersistentField(getMdDataStore().getName(), field);
                    mdField.setPersistenceModifierInt(1);
                    /* MdField.PERSISTENT */
                    if (!defPersistable)
                    {
                        mdField.setExternalizerStr("SERIALIZED");
                    }
                }
            }
        }

        /// <summary>
        /// Adds to the list and map and notifies the datastore; the field's element is not attached
        /// to the class element here.
        /// </summary>
        public virtual void addField(MdField f)
        {
            addFieldImp(f);

            mdDataStore.classAnalyzed(this);
        }

        /// <summary>
        /// Remove a field or mark as not persistable if default persistable.
        /// </summary>
        /// <param name="name"></param>
        public virtual void removeField(System.String name)
        {
            // The named field must exist, since the result of findField is used directly. A
            // default-persistent field is only marked NOT_PERSISTENT, because analyzeFields would
            // re-add it from the declared fields if it were removed.
            MdField field;
            field = findField(name);
            Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField realField;
            realField = field.getField();
            if (realField != null && getMdProject().isDefaultPersistentField(getMdDataStore().getName(), realField))
            {
                field.setPersistenceModifierInt(MdField.NOT_PERSISTENT);
            }
            else
            {
                removeField(field);
            }
        }

        /// <summary>
        /// Remove a field.
        /// </summary>
        /// <param name="f"></param>
        public virtual void removeField(MdField f)
        {
            // Detaches the field's element, marks the class dirty, drops the field from fetch
            // groups, the list and the map, and then notifies the datastore.
            element.removeContent(f.getElement());
            XmlUtils.makeDirty(element);
            removeFieldImp(f);

            mdDataStore.classAnalyzed(this);
        }

        /// <summary>
        /// Remove a field from the list of fields.
        /// </summary>
        /// <param name="f"></param>
        private void removeFieldImp(MdField f)
        {
            // Fetch-group references are removed first, while the field name is still known to the
            // groups.
            removeFetchField(f);
            fieldList.Remove(f);
            fieldMap.Remove(f.getName());
        }

        /// <summary>
        /// Remove a field from the fetch groups.
        /// </summary>
        private void removeFetchField(MdField f)
        {
            // Removes the field by name from every fetch group that contains it.
            IList fglist;
            fglist = getFetchGroupList();
            System.Collections.IEnumerator fgIter;
            fgIter = fglist.GetEnumerator();
            while (fgIter.MoveNext())
            {
                MdFetchGroup fg;
                fg = (MdFetchGroup) fgIter.Current;
                MdFetchGroupField fgf;
                fgf = fg.findField(f.getName());
                if (fgf != null)
                {
                    fg.removeField(fgf);
                }
            }
        }

        /// <summary>
        /// Lookups include the internal names "&lt;internal-pk&gt;", "&lt;internal-version&gt;" and
        /// "&lt;internal-class-id&gt;" used by analyzeFields.
        /// </summary>
        public virtual MdField findField(System.String name)
        {
            return (MdField) fieldMap[name];
        }

        /// <summary> Move field in the list of fields up or down.</summary>
        public virtual int moveFieldUp(MdField f)
        {
            // Returns the field's new index, or its unchanged index when it is already first (0)
            // or not in the list (-1).
            int i;
            i = fieldList.IndexOf(f);
            if (i < 1)
            {
                return i;
            }
            /* Swap the order of the two objects in the array */
            MdField mdf;
            mdf = (MdField) fieldList[i - 1];
            fieldList[(i - 1)] = f;
            fieldList[i] = mdf;
            /* Now move the elements */
            syncFieldElements();
            return i - 1;
        }

        public virtual int moveFieldDown(MdField f)
        {
            int i;
            i = fieldList.IndexOf(f);
            // Returns the new index, or the unchanged index when the field is last or missing.
            if (i < 0 || i >= fieldList.Count - 1)
            {
                return i;
            }
            /* Swap the order of the two objects in the array */
            MdField mdf;
            mdf = (MdField) fieldList[i + 1];
            fieldList[i + 1] = f;
            fieldList[i] = mdf;
            /* Now move the elements */
            syncFieldElements();
            return i + 1;
        }

        /// <summary>
        /// Removes every field element and re-appends them in list order, so the XML order follows
        /// the list. Other child elements stay ahead of the re-appended fields.
        /// </summary>
        private void syncFieldElements()
        {
            int sz;
            sz = fieldList.Count;
            {
                int i;
                for (i = 0; i < sz; i++)
                {
                    MdField mdf;
                    mdf = (MdField) fieldList[i];
                    element.removeContent(mdf.getElement());
                }
            }
            {
                int i;
                for (i = 0; i < sz; i++)
                {
                    MdField mdf;
                    mdf = (MdField) fieldList[i];
                    element.addContent(mdf.getElement());
                }
            }
            XmlUtils.makeDirty(element);
        }

        public virtual System.Collections.IList getIndexList()
        {
            return indexList;
        }

        /// <summary>
        /// Return a list of fields that occupy column space in the table.
        /// </summary>
        public virtual System.Collections.IList getTableFieldList()
        {
            if (isJDBC())
            {
                System.Collections.IList tableFields;
                // Works on a copy. A field that is not persistent, is a collection, has an
                // inverse, or is itself an inverse is removed. If it is an embedded reference, its
                // embedded fields are first appended to the end and then checked by the same loop.
                // The i-- keeps the index right after each removal.
                tableFields = new System.Collections.ArrayList(getFieldList());
                {
                    int i;
                    for (i = 0; i < tableFields.Count; i++)
                    {
                        MdField f;
                        f = (MdField) tableFields[i];
                        int pm;
                        pm = f.getPersistenceModifierInt();
                        /* Remove Many-Many and One-Many fields from table fields. */
                        if (pm != MdField.PERSISTENT || f.getCategory() == MdField.MANY || f.getInverseStr() != null || f.getFieldWeAreInverseFor() != null)
                        {
                            if (f.isEmbeddedRef())
                            {
                                System.Collections.IList embFields;
                                embFields = f.getEmbeddedFields();
                                if (embFields != null)
                                {
                                    global::SupportClass.ICollectionSupport.AddAll(tableFields, embFields);
                                }
                            }
                            tableFields.RemoveAt(i);
                            i--;
                        }
                    }
                }
                return tableFields;
            }
            // Non-JDBC stores get an empty read-only list.
            return System.Collections.ArrayList.ReadOnly(new System.Collections.ArrayList());
        }

        public virtual RelationalTable getTable()
        {
            // Returns null when no metadata is attached or the relational class is set not to
            // create a table; the store class is assumed to be a RelationalClass.
            ClassMetaData classMetaData;
            classMetaData = getClassMetaData();
            if (classMetaData != null)
            {
                RelationalClass relClass;
                relClass = (RelationalClass) classMetaData.storeClass;
                /* this class doesn't have a table */
                if (relClass.doNotCreateTable)
                {
                    return null;
                }
                return relClass.table;
            }
            return null;
        }

        public virtual void addIndex(MdIndex idx)
        {
            // Attaches the element before adding the index to the list, keeping the XML and the
            // list in step.
            element.addContent(idx.getElement());
            XmlUtils.makeDirty(element);
            indexList.Add(idx);
        }

        public virtual IMdIndex _addIndex(string name, string unique, string clustered)
        {
            // The index is attached first, so its element is already under the class when name,
            // unique and clustered are set.
            MdIndex newIndex;
            newIndex = new MdIndex(this);
            addIndex(newIndex);
            newIndex.setName(name);
            newIndex.setUnique(unique);
            newIndex.setClustered(clustered);
            return newIndex;
        }

        /// <summary>
        /// Remove a given MdIndex from this class.
        /// </summary>
        /// <param name="mdIndex">Instance of MdIndex to remove.</param>
        public virtual void _removeIndex(IMdIndex mdIndex)
        {
            removeIndex((MdIndex)mdIndex);
        }

        public virtual void removeIndex(MdIndex idx)
        {
            element.removeContent(idx.getElement());
            XmlUtils.makeDirty(element);
            indexList.Remove(idx);
        }

        /// <summary>
        /// Get an MdValue based on the identity type for this class.
        /// </summary>
        /// <returns>MdValue that is based on the identity type for this class.</returns>
        public virtual MdValue getIdentityType()
        {
            // A mapped subclass and a horizontal class get NA. Stored values map to display
            // constants: single-field and multiple-field to their identity names, and any other
            // stored value to internal. A missing value keeps null text, with internal as the
            // default.
            if (!noPCSuperclass || isHorizontalInheritance())
            {
                return MdValue.NA;
            }
            MdValue v = new MdValue(element.getAttributeValue(MDStatics.DOM_IDTYPE));
            if (v.getText() != null)
            {
                /* did user choose another class ? */
                if (v.getText().Equals(MDStatics.DOM_SINGLEFIELD))
                {
                    v.setText(MDStatics.IDENTITY_SINGLEFIELD);
                }
                else if (v.getText().Equals(MDStatics.DOM_MULTIPLEFIELD))
                {
                    v.setText(MDStatics.IDENTITY_COMPOSITEFIELD);
                }
                else
                {
                    v = new MdValue(MDStatics.IDENTITY_INTERNAL);
                }
            }
            v.setPickList(PickLists.IDENTITY_TYPE);
            v.setDefText(MDStatics.IDENTITY_INTERNAL);
            return v;
        }

        /// <summary>
        /// Set the identity type for this MdClass.
        /// </summary>
        /// <param name="v">MdValue containing the new identity type.</param>
        public virtual void setIdentityType(MdValue v)
        {
            // Inverse of getIdentityType: empty or internal text becomes datastore and clears the
            // object-id class. Single-field and composite map to their stored forms, and any other
            // text is written as given. Ignored for mapped subclasses.
            if (!noPCSuperclass)
            {
                return ;
            }
            if (XmlUtils.isEmpty(v.getText()))
            {
                v.setText(MDStatics.DOM_DATASTORE);
                XmlUtils.setAttribute(element, MDStatics.DOM_OBJIDCLASS, (System.String)null);
            }
            else if (v.getText().Equals(MDStatics.IDENTITY_INTERNAL))
            {
                v.setText(MDStatics.DOM_DATASTORE);
                XmlUtils.setAttribute(element, MDStatics.DOM_OBJIDCLASS, (System.String)null);
            }
            else if (v.getText().Equals(MDStatics.IDENTITY_SINGLEFIELD))
            {
                v.setText(MDStatics.DOM_SINGLEFIELD);
            }
            else if (v.getText().Equals(MDStatics.IDENTITY_COMPOSITEFIELD))
            {
                v.setText(MDStatics.DOM_MULTIPLEFIELD);
            }
            XmlUtils.setAttribute(element, MDStatics.DOM_IDTYPE, v.getText());
            // For datastore identity, a key generator other than HIGHLOW or AUTOINC is reset to an
            // empty value, and then all classes in the project are resynchronized.
            if (v.getText().Equals(MDStatics.DOM_DATASTORE))
            {
                System.String k = getJdbcKeyGeneratorStr();
                if (!string.IsNullOrEmpty(k) && !k.Equals("HIGHLOW") && !k.Equals("AUTOINC"))
                    XmlUtils.setExtension(element, MDStatics.KEY_GENERATOR_EXT, "");
            }
            getMdProject().syncAllClassesAndInterfaces();
        }
        
        /// <summary>
        /// Reads the object-id class from the loaded class, which must be set. It returns null for
        /// single-field identity and when inspection throws either handled exception.
        /// </summary>
        public virtual System.String getObjectIdClassStr()
        {
            try
            {
                if (cls.isSingleIdentity())
                    return null;
                return cls.getAppIdClassName();
            }
            catch (System.FieldAccessException)
            {
                return null;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>
        /// Offers all application-id classes from the project's code models but also accepts free
        /// text.
        /// </summary>
        public virtual MdValue getObjectIdClass()
        {
            if (!noPCSuperclass || isHorizontalInheritance())
            {
                return MdValue.NA;
            }
            var val = new MdClassNameValue(getObjectIdClassStr());
            val.setPickList(Telerik.OpenAccess.Sdk.CodeModelWrapper.Utils.GetAllAppIdClasses(mdProject.getCodeModels()));
            val.setOnlyFromPickList(false);
            return val;
        }

        /// <summary>
        /// With internal identity and a datastore pk field, only that field is offered. Otherwise
        /// the class's single-id field is offered, limited to the supported single-field identity
        /// types. With no loaded class, the value has null text.
        /// </summary>
        public virtual MdValue getSingleIdField()
        {
            if (isHorizontalInheritance())
            {
                return MdValue.NA;
            }
            MdValue val;
            val = new MdValue((System.String)null);
            if (getIdentityType().ToString().Equals(MDStatics.IDENTITY_INTERNAL) && datastorePkField != null)
            {
                val = new MdFieldValue(datastorePkField.getName(), this, (System.String[])null, false, /*readable=*/ false);
                System.Collections.ArrayList vals;
                val.setPickList(vals = new System.Collections.ArrayList());
                vals.Add(datastorePkField.getName());
            }
            else if (cls != null)
            {
                Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWField f;
                f = cls.getSingleIdField();
                System.String sif;
                sif = (f != null ? f.getName() : null);
                val = new MdFieldValue(sif, this, singleFieldIdentityTypes, false, /*readable=*/ false);
            }
            return val;
        }

        /// <summary>
        /// Ignored for mapped subclasses.
        /// </summary>
        public virtual void setObjectIdClass(MdValue v)
        {
            if (!noPCSuperclass)
            {
                return ;
            }
            XmlUtils.setAttribute(element, MDStatics.DOM_OBJIDCLASS, v.getText());
        }

        /// <summary>
        /// Get a MdValue containing the requires-extent setting for this MdClass.
        /// </summary>
        public virtual MdValue getRequiresExtent()
        {
            MdValue v;
            v = new MdValue(element.getAttributeValue(MDStatics.DOM_REQUIRESEXTENT));
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_TRUE);
            return v;
        }

        public virtual void setRequiresExtent(MdValue v)
        {
            XmlUtils.setAttribute(element, MDStatics.DOM_REQUIRESEXTENT, v.getText());
        }

        /// <summary>
        /// Has the side effect of reloading cls. It reads the superclass from the code model, not
        /// from the persistent-superclass attribute, and returns its name only if it is not the
        /// root object type and findClass resolves it in this package.
        /// </summary>
        public virtual System.String getPcSuperclassStr()
        {
            cls = mdProject.loadClass(getQName());
            if (cls != null)
            {
                if (cls.getSuperclass() != null)
                {
                    Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass super;
                    super = cls.getSuperclass();
                    System.String qname;
                    qname = super.getName();
                    if (qname.Equals("java.lang.Object"))
                    {
                        return null;
                    }
                    if (findClass(qname) != null)
                    {
                        return qname;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Hides a superclass that uses horizontal inheritance; getPcSuperclassMdClassInh returns
        /// it regardless.
        /// </summary>
        public virtual MdClass getPcSuperclassMdClass()
        {
            MdClass pcSuperClass = getPcSuperclassMdClassInh();
            if (pcSuperClass != null && pcSuperClass.isHorizontalInheritance())
            {
                return null;
            }
            return pcSuperClass;
        }

        public virtual MdClass getPcSuperclassMdClassInh()
        {
            System.String qname = getPcSuperclassStr();
            if (qname == null)
            {
                return null;
            }
            return findClass(qname);
        }

        public virtual MdValue getPcSuperclass()
        {
            MdValue v;
            v = new MdClassNameValue(getPcSuperclassStr());
            v.setDefText(MDStatics.DOM_NONE);
            v.setPickList(availablePCSuperclasses);
            return v;
        }

        /// <summary>
        /// The old superclass also comes from the code model through getPcSuperclassStr; the same
        /// value returns early. This class is moved from the old superclass's subclasses to the new
        /// one's, and each affected class re-analyzes its fields and notifies its store. Then the
        /// attribute is written and this class is re-analyzed.
        /// </summary>
        public virtual void setPcSuperclass(MdValue v)
        {
            System.String old;
            old = getPcSuperclassStr();
            System.String sval;
            sval = v.getText();
            if (old != null)
            {
                if (sval != null && old.Equals(sval))
                {
                    /* no change */
                    return ;
                }
                /* remove this class as a subclass of its prior superclass */
                MdClass mdc;
                mdc = mdPackage.findClass(old);
                if (mdc != null)
                {
                    mdc.subclasses.Remove(this);
                    mdc.analyzeFields();
                    mdc.mdDataStore.classAnalyzed(mdc);
                    /* so uses of unused columns get removed */
                }
            }
            if (sval != null)
            {
                /* add this class as a subclass of its new superclass */
                MdClass mdc;
                mdc = mdPackage.findClass(sval);
                if (mdc != null)
                {
                    mdc.subclasses.Add(this);

                    mdc.analyzeFields();
                    mdc.mdDataStore.classAnalyzed(mdc);
                }
            }
            XmlUtils.setAttribute(element, MDStatics.DOM_PCSUPER, sval);
            analyzeFields();

            mdDataStore.classAnalyzed(this);
        }

        public virtual MdElement getJdbcInheritanceElement()
        {
            return XmlUtils.findOrCreateExtension(element, MDStatics.JDBC_INH_EXT);
        }

        public virtual System.String getJdbcInheritanceStr()
        {
            return (System.String) XmlUtils.getExtension(element, MDStatics.JDBC_INH_EXT);
        }

        /// <summary>
        /// A top class with class ids switched off forces vertical inheritance. Otherwise the store
        /// setting applies, or null when there is no store.
        /// </summary>
        public virtual System.String getJdbcInheritanceDefault()
        {
            MdClass topCls = getTopClass();
            if (topCls.isJdbcClassIdNo())
            {
                return "vertical";
            }
            if (mdDataStore == null)
            {
                return null;
            }
            else
            {
                return mdDataStore.getJdbcInheritanceStr();
            }
        }

        /// <summary>
        /// A class without a mapped superclass gets NA when it has no subclasses and is not
        /// horizontal, or when its superclass is horizontal (the string is non-null). Otherwise
        /// only "horizontal" is offered. A subclass of a horizontal class gets NA, and any other
        /// subclass gets the full inheritance pick list.
        /// </summary>
        public virtual MdValue getJdbcInheritance()
        {
            MdClass parentClazz = getPcSuperclassMdClass();
            if (parentClazz == null)
            {
                if (getSubclasses().Count == 0 && !isHorizontalInheritance() || getPcSuperclassStr() != null)
                {
                    return MdValue.NA;
                }
                else
                {
                    MdValue v = new MdValue(getJdbcInheritanceStr());
                    v.setDefText(getJdbcInheritanceDefault());
                    ArrayList l = new ArrayList();
                    l.Add("horizontal");
                    v.setPickList(l);
                    return v;
                }
            }
            else if (parentClazz.isHorizontalInheritance())
            {
                return MdValue.NA;
            }

            MdValue val = new MdValue(getJdbcInheritanceStr());
            val.setDefText(getJdbcInheritanceDefault());
            val.setPickList(PickLists.JDBC_INHERITANCE);
            return val;
        }

        /// <summary>
        /// Only an explicit "horizontal" setting counts; no default applies here.
        /// </summary>
        internal virtual bool isHorizontalInheritance()
        {
            return "horizontal".Equals(getJdbcInheritanceStr());
        }

        public virtual void setJdbcInheritance(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.JDBC_INH_EXT, v.getText());
            getMdProject().syncAllClassesAndInterfaces();
        }

        /// <summary>
        /// Unlike isHorizontalInheritance, falls back to the default from getJdbcInheritanceDefault
        /// when nothing is set.
        /// </summary>
        public virtual bool isVerticalInheritance()
        {
            System.String v = getJdbcInheritanceStr();
            if (v == null)
            {
                v = getJdbcInheritanceDefault();
            }
            return "vertical".Equals(v);
        }

        /// <summary>
        /// True only if this class and every subclass, recursively, use vertical inheritance.
        /// </summary>
        public virtual bool isVerticalInheritanceHierarchy()
        {
            if (!isVerticalInheritance())
            {
                return false;
            }
            for (int i = subclasses.Count - 1; i >= 0; i--)
            {
                MdClass sub = (MdClass)subclasses[i];
                if (!sub.isVerticalInheritanceHierarchy())
                {
                    return false;
                }
            }
            return true;
        }

        public virtual MdValue getReadOnly()
        {
            MdValue v;
            v = new MdValue(element.getAttributeValue(MDStatics.DOM_BEHAVIOR));
            v.setPickList(PickLists.BEHAVIORS);
            v.setDefText(MDStatics.DOM_BEHAVIOR_READWRITE);
            return v;
        }

        public virtual void setReadOnly(MdValue v)
        {
            XmlUtils.setAttribute(element, MDStatics.DOM_BEHAVIOR, v.getText());
        }
        
        /// <summary>
        /// Mapped subclasses that share their superclass's table return null, since they have no
        /// table name of their own.
        /// </summary>
        public virtual System.String getJdbcTableNameStr()
        {
            if (!noPCSuperclass && !isVerticalInheritance())
            {
                return null;
            }
            return (System.String) XmlUtils.getExtension(element, MDStatics.JDBC_TABLE_NAME_EXT);
        }

        public virtual System.String getDefTableName()
        {
            if (relationalClass != null && relationalClass.table != null)
            {
                return relationalClass.table.getPlainName();
            }
            return null;
        }

        /// <summary>
        /// Climbs to the class that owns the table. The value is read-only when it had to climb or
        /// when that class is horizontal. With database metadata loaded, existing table names are
        /// offered case-insensitively, and other names are accepted with a warning.
        /// </summary>
        public virtual MdValue getJdbcTableName()
        {
            MdClass ipc;
            ipc = this;
            bool horInh;
            horInh = false;
            while (!ipc.isNoPCSuperclass() && !ipc.isVerticalInheritance())  /* skip up super classes to we get to a point where we should have a table name. */
            {
                MdClass parent;
                parent = ipc.getPcSuperclassMdClass();
                if (parent == null)
                    break;
                ipc = parent;
                horInh = true;
            }
            if (ipc.isHorizontalInheritance())
            {
                horInh = true;
            }

            MdValue v;
            v = new MdValue(ipc.getJdbcTableNameStr());
            v.setDefText(ipc.getDefTableName());
            v.setReadOnly(horInh);
            if (databaseMetaData != null)
            {
                v.setCaseSensitive(false);
                v.setWarningOnError(true);
                v.setOnlyFromPickList(true);
                v.setPickList(databaseMetaData.getAllTableNames());
            }
            return v;
        }

        /// <summary>
        /// Climbs to the top mapped class, not the table class, and returns its explicit table name
        /// or else the default name.
        /// </summary>
        public virtual System.String getJdbcTableFinalName()
        {
            MdClass mdClazz;
            mdClazz = this;
            while (mdClazz.getPcSuperclassMdClass() != null)
            {
                mdClazz = mdClazz.getPcSuperclassMdClass();
            }
            System.String tableName;
            tableName = mdClazz.getJdbcTableNameStr();
            if (tableName == null)
            {
                tableName = mdClazz.getDefTableName();
            }
            return tableName;
        }

        /// <summary>
        /// Writes the name on the same table-owning class that getJdbcTableName reads from.
        /// </summary>
        public virtual void setJdbcTableName(MdValue v)
        {
            MdClass ipc;
            ipc = this;
            while (!ipc.isNoPCSuperclass() && !ipc.isVerticalInheritance())
            {
                MdClass parent;
                parent = ipc.getPcSuperclassMdClass();
                if (parent == null)
                {
                    break;
                }
                ipc = parent;
            }
            XmlUtils.setExtension(ipc.getElement(), MDStatics.JDBC_TABLE_NAME_EXT, v.getText());
        }

        public virtual bool isApplicationIdentity()
        {
            System.String type = element.getAttributeValue(MDStatics.DOM_IDTYPE);
            return type != null && (type.Equals(MDStatics.DOM_SINGLEFIELD) || type.Equals(MDStatics.DOM_MULTIPLEFIELD));
        }


        /// <summary>
        /// Null for mapped subclasses, which take key generation from the top class.
        /// </summary>
        public virtual System.String getJdbcKeyGeneratorStr()
        {
            if (noPCSuperclass)
            {
                return (System.String) XmlUtils.getExtension(element, MDStatics.KEY_GENERATOR_EXT);
            }
            return null;
        }

        /// <summary>
        /// With application identity the choices come from getKeyGeneratorForApplicationIdentity,
        /// with an upper-cased none as default. Otherwise HIGHLOW and AUTOINC are offered with the
        /// store's generator as default. Only pick-list entries are allowed.
        /// </summary>
        public virtual MdValue getJdbcKeyGenerator()
        {
            if (!noPCSuperclass || isHorizontalInheritance())
            {
                return MdValue.NA;
            }
            var val = new MdClassNameValue(getJdbcKeyGeneratorStr());

            IList vals = null;
            if (isApplicationIdentity())
            {
                /* key generator options for applicationIdentity */
                vals = getKeyGeneratorForApplicationIdentity();
                val.setDefText(MDStatics.DOM_NONE.ToUpperInvariant());
            }
            else
            {
                /* keygen 'autogeneration' default value is here: HIGHLOW or AUTOINC */
                vals = new ArrayList();
                vals.Add("HIGHLOW");
                vals.Add("AUTOINC");
                val.setDefText(mdDataStore.getJdbcKeyGeneratorStr());
            }
            val.setPickList(vals);
            val.setOnlyFromPickList(true);
            return val;
        }

        public virtual void setJdbcKeyGenerator(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.KEY_GENERATOR_EXT, v.getText());
        }

        public virtual System.String getCacheStrategyStr()
        {
            return (System.String) XmlUtils.getExtension(element, MDStatics.CACHE_STRATEGY_EXT);
        }

        public virtual MdValue getCacheStrategy()
        {
            MdValue v;
            v = new MdValue(getCacheStrategyStr());
            v.setPickList(PickLists.CACHE_STRATEGY);
            v.setDefText(mdDataStore.getCacheStrategyStr());
            return v;
        }

        public virtual void setCacheStrategy(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.CACHE_STRATEGY_EXT, v.getText());
        }

        public virtual System.String getDeleteOrphansStr()
        {
            return (System.String) XmlUtils.getExtension(element, MDStatics.DELETE_ORPHANS_EXT);
        }

        /// <summary>
        /// True only for the exact true constant; null or any other text is false.
        /// </summary>
        public virtual bool isDeleteOrphansBool()
        {
            System.String sval;
            sval = getDeleteOrphansStr();
            return sval != null && sval.Equals(MDStatics.DOM_TRUE);
        }

        public virtual MdValue getDeleteOrphans()
        {
            MdValue v;
            v = new MdValue(getDeleteOrphansStr());
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);
            return v;
        }

        public virtual void setDeleteOrphans(MdValue v)
        {
            setDeleteOrphansStr(v.getText());
        }
        public virtual void setDeleteOrphansStr(System.String s)
        {
            XmlUtils.setExtension(element, MDStatics.DELETE_ORPHANS_EXT, s);
        }

        public virtual MdValue getJdbcUseSubclassJoin()
        {
            MdValue v;
            v = new MdValue(XmlUtils.getExtension(element, MDStatics.JDBC_USE_SUBCLASS_JOIN_EXT));
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_TRUE);
            return v;
        }

        public virtual void setJdbcUseSubclassJoin(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.JDBC_USE_SUBCLASS_JOIN_EXT, v.getText());
        }

        /// <summary>
        /// Get the use-join setting for this class (if set).
        /// Look at the java doc in MdValue for what this setting means.
        /// </summary>
        /// <returns>The first found join setting or null for default.</returns>
        public virtual System.String getJdbcUseJoinStr()
        {
            return (System.String)XmlUtils.getExtension(element, MDStatics.JDBC_USE_JOIN_EXT);
        }

        public virtual MdValue getJdbcUseJoin()
        {
            MdValue v;
            v = new MdValue(getJdbcUseJoinStr());
            v.setPickList(PickLists.JDBC_USE_JOIN);
            v.setDefText(MDStatics.DOM_OUTER);
            return v;
        }

        public virtual void setJdbcUseJoin(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.JDBC_USE_JOIN_EXT, v.getText());
        }

        public virtual System.String getJdbcClassIdStr()
        {
            return (System.String) XmlUtils.getExtension(element, MDStatics.JDBC_CLASS_ID_EXT);
        }

        /// <summary>
        /// An explicit "{no}" switches class ids off. Without an explicit value, the store's
        /// no-class-id flag decides, and it is false when there is no store.
        /// </summary>
        public virtual bool isJdbcClassIdNo()
        {
            System.String classIdStr;
            classIdStr = getJdbcClassIdStr();
            if (classIdStr == null)
            {
                return mdDataStore != null && mdDataStore.getInheritanceNoClassIdBool();
            }
            return "{no}".Equals(classIdStr);
        }

        /// <summary>
        /// Switching off writes "{no}". Switching on when the store defaults to no class id writes
        /// defJdbcClassId explicitly, so the store default is overridden. Otherwise the value is
        /// cleared.
        /// </summary>
        public virtual void setJdbcClassIdNo(bool no)
        {
            System.String val;
            if (no)
            {
                val = "{no}";
            }
            else if (getMdDataStore().getInheritanceNoClassIdBool())
            {
                val = defJdbcClassId;
            }
            else
            {
                val = null;
            }
            setJdbcClassId(new MdValue(val));
        }

        /// <summary>
        /// The default text comes from the runtime metadata's class id string once metadata is
        /// attached.
        /// </summary>
        public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue GetClassId()
        {
            var mdValue = new MdValue(XmlUtils.getExtension(element, MDStatics.CLASS_ID_EXT));
            if (classMetaData != null)
            {
                mdValue.setDefText(classMetaData.classIdString);
            }
            return mdValue;
        }

        public virtual void SetClassId(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.CLASS_ID_EXT, v.getText());
        }

        /// <summary>
        /// When the store defaults to no class id, only the NO pick list is offered. Otherwise
        /// "{no}" (offered only to top classes), the default id, "{name}" and "{fullname}" are
        /// offered, and free text is allowed.
        /// </summary>
        public virtual MdValue getJdbcClassId()
        {
            MdValue v = new MdValue(getJdbcClassIdStr());
            if (getMdDataStore().getInheritanceNoClassIdBool())
            {
                v.setPickList(PickLists.NO);
                v.setDefText(defJdbcClassId);
            }
            else
            {
                System.Collections.ArrayList vals;
                v.setPickList( vals = new ArrayList());
                if (getPcSuperclassStr() == null)
                {
                    vals.Add("{no}");
                }
                vals.Add(defJdbcClassId);
                vals.Add("{name}");
                vals.Add("{fullname}");
                v.setDefText(defJdbcClassId);
                v.setOnlyFromPickList(false);
            }
            return v;
        }

        /// <summary>
        /// An empty value removes only the value attribute if the extension has children, or else
        /// the whole extension. A non-empty value creates the extension when missing and sets the
        /// value. Fields are then re-analyzed, because the internal class-id field depends on this
        /// setting.
        /// </summary>
        public virtual void setJdbcClassId(MdValue v)
        {
            System.String classId = v.getText();
            MdElement extension = XmlUtils.findExtension(element, MDStatics.JDBC_CLASS_ID_EXT);
            if (XmlUtils.isEmpty(classId))
            {
                if (extension != null)
                {
                    if (extension.getContentSize() > 0)
                    {
                        extension.removeAttribute(MDStatics.DOM_VALUE);
                    }
                    else
                    {
                        element.removeContent(extension);
                    }
                }
            }
            else
            {
                if (extension == null)
                {
                    extension = XmlUtils.createExtension(MDStatics.JDBC_CLASS_ID_EXT, element);
                    element.addContent(extension);
                }
                extension.setAttribute(MDStatics.DOM_VALUE, classId);
            }

            XmlUtils.makeDirty(element);

            analyzeFields();

            mdDataStore.classAnalyzed(this);
        }

        /// <summary>
        /// Null for mapped subclasses, as with the key generator.
        /// </summary>
        public virtual System.String getJdbcOptimisticLockingStr()
        {
            if (noPCSuperclass)
            {
                return (System.String) XmlUtils.getExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT);
            }
            return null;
        }

        /// <summary>
        /// Offered only for top-level classes that are not horizontal, with the store's mode as
        /// default.
        /// </summary>
        public virtual MdValue getJdbcOptimisticLocking()
        {
            if (noPCSuperclass && !isHorizontalInheritance())
            {
                var val = new MdValue(getJdbcOptimisticLockingStr());
                val.setPickList(PickLists.JDBC_OPTIMISTIC_LOCKING);
                val.setDefText(mdDataStore.getJdbcOptimisticLockingStr());
                return val;
            }
            return MdValue.NA;
        }

        /// <summary>
        /// saveValue decides whether the text is written or the extension value is cleared. The
        /// re-analysis then adds or drops the internal version field.
        /// </summary>
        public virtual void setJdbcOptimisticLocking(MdValue v)
        {

            if (!noPCSuperclass)
                return;

            if (v.saveValue())
            {
                XmlUtils.setExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT, v.getText());
            }
            else
            {
                XmlUtils.setExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT, (System.String)null);
            }

            analyzeFields();
            mdDataStore.classAnalyzed(this);
        }

        /// <summary>
        /// The mode comes from the class extension, falling back to the store. Version and backend
        /// filter candidate fields by integer types and timestamp by date types; any other mode
        /// gives NA. The default text matches the internal version field name used in
        /// analyzeFields.
        /// </summary>
        public virtual MdValue getJdbcOptimsticLockingField()
        {
            if (noPCSuperclass && !isHorizontalInheritance())
            {
                System.String str = (System.String) XmlUtils.getExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT);
                if (str == null)
                {
                    str = mdDataStore.getJdbcOptimisticLockingStr();
                }

                // v is still null if str is null, so no field value applies when neither class
                // nor store sets a locking mode.
                MdValue v = null;
                if (str != null)
                {
                    if (str.Equals("version"))
                    {
                        v = new MdFieldValue((System.String) XmlUtils.getExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT, CMWNames.FIELD_NAME_EXT), this, optLockingTypesVersion, false);
                    }
                    else if (str.Equals("timestamp"))
                    {
                        v = new MdFieldValue((System.String) XmlUtils.getExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT, CMWNames.FIELD_NAME_EXT), this, optLockingTypesTimestamp, false);
                    }
                    else if (str.Equals("backend"))
                    {
                        v = new MdFieldValue((System.String)XmlUtils.getExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT, CMWNames.FIELD_NAME_EXT), this, optLockingTypesVersion, false);
                    }
                    else
                    {
                        return MdValue.NA;
                    }
                }
                if (v == null)
                {
                    return MdValue.NA;
                }
                v.setDefText("<internal-version>");
                return v;
            }
            return MdValue.NA;
        }

        /// <summary>
        /// Writes the field name and copies saveValue onto the extension's SaveElement flag, then
        /// re-analyzes so the internal version field is added or removed.
        /// </summary>
        public virtual void setJdbcOptimsticLockingField(MdValue v)
        {
            if (!noPCSuperclass)
            {
                return ;
            }
            XmlUtils.setExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT, CMWNames.FIELD_NAME_EXT, v.getText());
            MdElement extension;
            extension = XmlUtils.findExtension(element, MDStatics.OPTIMISTIC_LOCKING_EXT);
            if (extension != null)
            {
                extension.SaveElement = v.saveValue();
            }
            analyzeFields();
            mdDataStore.classAnalyzed(this);
        }

        public virtual System.Collections.IList getFetchGroupList()
        {
            return fetchGroupList;
        }

        /// <summary>Return a list of fetch group names</summary>
        public virtual System.Collections.IList getFetchGroupNameList()
        {
            System.Collections.IList nameList;
            nameList = new System.Collections.ArrayList(fetchGroupList.Count);
            int i;
            int count;
            count = fetchGroupList.Count;
            for (i = 0; i < count; i++)
            {
                MdFetchGroup fg;
                fg = (MdFetchGroup) fetchGroupList[i];
                nameList.Add(fg.getName());
            }
            return nameList;
        }

        /// <summary>
        /// There is no duplicate check, so adding the same group twice lists it twice. The element
        /// is moved from a Document or Element parent only when it is not already a child of this
        /// class.
        /// </summary>
        public virtual MdFetchGroup addFetchGroup(MdFetchGroup fg)
        {
            Parent parent;
            parent = fg.getElement().getParent();
            // Detaches the element from a different parent before adding it here.
            if ((object)parent != (object)element)
            {
                if (parent != null)
                {
                    if (parent is Document)
                    {
                        ((Document)parent).removeContent(fg.getElement());
                    }
                    else
                        ((Element)parent).removeContent(fg.getElement());
                }
                element.addContent(fg.getElement());
            }
            XmlUtils.makeDirty(element);
            fetchGroupList.Add(fg);

            return fg;
        }

        /// <summary>
        /// Detaches the group's element and removes it from the list.
        /// </summary>
        public virtual void removeFetchGroup(MdFetchGroup fg)
        {
            element.removeContent(fg.getElement());
            XmlUtils.makeDirty(element);
            fetchGroupList.Remove(fg);
        }

        /// <summary>
        /// True only when the extension holds the exact true constant.
        /// </summary>
        public virtual bool isEmbeddedOnly()
        {
            return MDStatics.DOM_TRUE.Equals(XmlUtils.getExtension(element, MDStatics.EMBEDDED_ONLY_EXT));
        }

        /// <summary>
        /// Re-analysis is needed because embedded-only classes lose their internal pk, locking and
        /// class-id fields.
        /// </summary>
        public virtual void setEmbeddedOnly(bool embeddedOnly)
        {
            XmlUtils.setExtension(element, MDStatics.EMBEDDED_ONLY_EXT, embeddedOnly?MDStatics.DOM_TRUE:MDStatics.DOM_FALSE);
            analyzeFields();
        }

        public virtual MdValue getEmbeddedOnly()
        {
            MdValue v;
            v = new MdValue(XmlUtils.getExtension(element, MDStatics.EMBEDDED_ONLY_EXT));
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(MDStatics.DOM_FALSE);
            return v;
        }

        public virtual void setEmbeddedOnly(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.EMBEDDED_ONLY_EXT, v.getText());
            analyzeFields();
        }

        public virtual System.String getJdbcDoNotCreateTableStr()
        {
            return (System.String) XmlUtils.getExtension(element, MDStatics.JDBC_CREATE_TABLE_EXT);
        }

        /// <summary>
        /// The class setting wins over the store setting; the result is true only for the exact
        /// true constant.
        /// </summary>
        public virtual bool getJdbcDoNotCreateTableBool()
        {
            System.String createTable;
            createTable = getJdbcDoNotCreateTableStr();
            if (createTable == null)
            {
                createTable = mdDataStore.getJdbcDoNotCreateTableStr();
            }
            return MDStatics.DOM_TRUE.Equals(createTable);
        }

        public virtual MdValue getJdbcDoNotCreateTable()
        {
            MdValue v;
            v = new MdValue(getJdbcDoNotCreateTableStr());
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(mdDataStore.getJdbcDoNotCreateTableStr());
            return v;
        }

        public virtual void setJdbcDoNotCreateTable(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.JDBC_CREATE_TABLE_EXT, v.getText());
        }

        public virtual MdValue getRefsInDefaultFetchGroup()
        {
            MdValue v;
            v = new MdValue(XmlUtils.getExtension(element, MDStatics.REFS_IN_DEFAULT_FETCH_GROUP_EXT));
            v.setPickList(PickLists.BOOLEAN);
            v.setDefText(mdDataStore.getRefsInDefaultFetchGroupStr());
            return v;
        }

        public virtual void setRefsInDefaultFetchGroup(MdValue v)
        {
            XmlUtils.setExtension(element, MDStatics.REFS_IN_DEFAULT_FETCH_GROUP_EXT, v.getText());
        }

        public virtual int getFieldCategory(int pm, Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass type)
        {
            return mdProject.getFieldCategory(pm, type);
        }

        public virtual bool isNoPCSuperclass()
        {
            return noPCSuperclass;
        }

        public virtual MetaDataUtils getMdutils()
        {
            return mdProject.getMdutils();
        }

        /// <summary>
        /// The datastore pk column comes first, then the column of a single application-identity
        /// field. A composite key or no key gives null.
        /// </summary>
        public virtual MdColumn getPkColumn()
        {
            MdColumn col;
            if (datastorePkField != null)
            {
                col = datastorePkField.col;
            }
            else if (appIdentityFields != null && appIdentityFields.Length == 1)
            {
                col = appIdentityFields[0].col;
            }
            else
            {
                col = null;
            }
            return col;
        }

        public virtual MdField[] getAppIdentityFields()
        {
            return appIdentityFields;
        }

        public virtual bool isCompositePrimaryKey()
        {
            return appIdentityFields != null && appIdentityFields.Length > 1;
        }

        public virtual MdClass findClass(System.String cname)
        {
            return mdPackage.findClass(cname);
        }

        /// <summary>
        /// Does nothing without relational metadata. A top class with no explicit table name gets
        /// the generated default name written, and then every field writes its own mapping.
        /// </summary>
        public virtual void writeMappingsToMetaData()
        {
            if (relationalClass == null)
                return ;
            System.Console.Out.WriteLine("Locking meta data for " + getQName());
            if (getPcSuperclassStr() == null && getJdbcTableNameStr() == null)
                setJdbcTableName(new MdValue(getDefTableName()));
            {
                System.Collections.IEnumerator fieldIter;
                fieldIter = fieldList.GetEnumerator();
                while (fieldIter.MoveNext())
                {
                    MdField field;
                    field = (MdField) fieldIter.Current;
                    field.writeMappingsToMetaData();
                }
            }
        }

        /// <summary>
        /// Get a relation to our parent class, used in vertical inheritance. Normally, for a ddl
        /// generation, only one relation is added to the table from the top most class. We rely on this
        /// method returning null for all but 1 level of inheritanche so all relations are setup only
        /// at one position in the inheritance hierarchy.
        /// </summary>
        /// <returns>MdRelationalRef instance or null.</returns>
        public virtual MdRelationalRef getSuperRef(MdClassTable srcTable, MdClassTable destTable)
        {
            // Only the class that owns the table builds the relation. A top class has no
            // superclass to reference and gets null. Destination columns are the relational
            // table's pk columns, or null when no table is known.
            MdClass table = getTableClass();

            // Only create the super refs for the classes that match our table, hence we
            // don't create super refs unless it's our table class.
            if (table != this)
            {
                return table.getSuperRef(srcTable, destTable);
            }

            // If we don't have a table, return null since this relation needs a real table
            if (noPCSuperclass)
            {
                return null;
            }

            MdClass parent;
            parent = getPcSuperclassMdClass();
            if (superRef == null)
            {
                superRef = new MdRelationalRef();
                superRef.setIgnoreJoin(true);
            }
            RelationalColumn[] destCols = null;
            if (relationalClass != null && relationalClass.table != null)
                destCols = relationalClass.table.pk;
            superRef.init(getJdbcInheritanceElement(), srcTable, parent, destTable, getMdDataStore(), getMdPackage(), destCols);
            return superRef;
        }

        /*
        * Add the primary key columns to the table. The primary key columns that
        * we add depend on the inheritance associated with this class. 
        * 
        * If we have no super class or do not use horizontal inheritance it
        * means we provide our own primary key if we have one.
        * 
        * If we vertically inherit from a super class then the primary key is
        * that of the super class since we will use the same table and the same
        * primary key columns. The caller is responsibe for calling this method
        * on the proper MdClass instance.
        */
        public virtual void addPKColumnsToTable(MdTable table)
        {

            // Only a real table can get the primary key columns.
            MdClass tableClass = getTableClass();
            // Delegates to the table-owning class. A vertical subclass takes the referencing
            // columns of its super relation as primary key, a composite key adds each key field's
            // column, and otherwise the single pk column is added when there is one.
            if (tableClass != this)
            {
                tableClass.addPKColumnsToTable(table);
                return;
            }

            if (!noPCSuperclass)
            {
                MdRelationalRef relRef;
                relRef = getSuperRef(null, null);

                var superCols = relRef.getRefCols();

                for (var i = 0; i < superCols.Length; i++)
                {
                    superCols[i].setPrimaryKey(true);
                    superCols[i].setTable(table);
                    table.addCol(superCols[i]);
                }
            }
            else if (isCompositePrimaryKey())
            {
                MdField[] fields;
                fields = getAppIdentityFields();

                for (var i = 0; i < fields.Length; i++)
                {
                    MdField field;
                    field = fields[i];
                    var col = field.getCol();
                    if (col != null)
                    {
                        col.setPrimaryKey(true);
                        col.setTable(table);
                        table.addCol(col);
                    }
                }
            }
            else
            {
                MdColumn pk;
                pk = getPkColumn();
                if (pk != null)
                {
                    pk.setPrimaryKey(true);
                    pk.setTable(table);
                    table.addCol(pk);
                }
            }
        }

        /*
        *  The class that calls this method should be the table class. From that class 
        *  we find its subclasses that belong in the same table and get
        *  the columns from them. Then the fields are searched for
        *  columns and have columns associated with them in the passed in
        *  table class. 
        */
        public virtual void addColumnsToTable(MdTable table)
        {
            // Must be called on the table class. Primary-key columns are added first. Then this
            // class and all flat subclasses add their remaining columns, which is why key fields
            // are skipped in addColumnsToTableImp.
            if (this != getTableClass())
                throw new System.InvalidOperationException("this != getTableClass()");

            addPKColumnsToTable(table);

            ArrayList subclassList = new ArrayList();
            subclassList.Add(this);
            /*collect subclasses by Breadth-First strategy; method can properly detect verticals at whatever level*/
            addFlatSubclassesBreadthFirst(subclassList);

            int max = subclassList.Count;
            for (int i = 0; i < max; i++)
            {
                MdClass subClass = (MdClass)subclassList[i];
                subClass.addColumnsToTableImp(table);
            }
        }

        // Add the fields without considering whether they are from supporting classes.
        private void addColumnsToTableImp(MdTable table)
        {
            {
                int max;
                max = fieldList.Count;
                for (int j = 0; j < max; j++)
                {
                    MdField aField;
                    aField = (MdField) fieldList[j];
                    if (!aField.isPrimaryKeyField())
                    {
                        aField.addColumnsToTable(table);
                    }
                }
            }
            {
                System.Collections.IEnumerator fakeIter;
                fakeIter = ((System.Collections.ArrayList)fakeFields).GetEnumerator();
                while (fakeIter.MoveNext())
                {
                    MdField fakeField;
                    fakeField = (MdField) fakeIter.Current;
                    MdField field;
                    field = fakeField.getInverseField();
                    // The fake inverse field is reassigned to this class before it adds its
                    // columns to this table.
                    field.mdClass = this;

                    field.addColumnsToTable(table);
                }
            }
        }

        // Get a list (ArrayList) of the Breadth-first MdClass's that don't form a new table
        private void addFlatSubclassesBreadthFirst(System.Collections.ArrayList result)
        {
            // Adds all direct flat subclasses, then recurses into each one. For A with children B
            // and C, where B has D and C has E, the result after A is B, C, D, E. Vertical
            // subclasses and their descendants are never included.
            IList subs;
            subs = getFlatSubclasses();
            result.AddRange(subs);
            System.Collections.IEnumerator subIter;
            subIter = subs.GetEnumerator();
            while (subIter.MoveNext())
            {
                MdClass sub;
                sub = (MdClass) subIter.Current;
                sub.addFlatSubclassesBreadthFirst(result);
            }
        }

        // Get a list of MdFields that are of category 5 and have a fieldWeAreInverseFor 
        // not null.The algorithm goes recursively up the inheritance tree superclass which is also 
        // a java class (persistent super class) used in on of the methods that are calling this
        // during DDL generation and it is used to help decide when indexes are being generated. 
        public virtual IList getRefFieldsUsedAsInverse()
        {
            // Collects fields up the mapped superclass chain, stopping at a horizontal superclass
            // because getPcSuperclassMdClass hides it.
            IList refsAsInv;
            refsAsInv = new ArrayList();
            MdClass clazz;
            clazz = this;
            while (clazz != null)
            {
                clazz.getRefFieldsUsedAsInverseImp(refsAsInv);
                clazz = clazz.getPcSuperclassMdClass();
            }
            return refsAsInv;
        }


        private void getRefFieldsUsedAsInverseImp(System.Collections.IList ans)
        {
            {
                int max;
                max = fieldList.Count;
                for (int i = 0; i < max; i++)
                {
                    MdField field;
                    field = (MdField) fieldList[i];
                    // Keeps reference fields (REF category) that serve as the inverse of another
                    // field.
                    if (field.getCategory() == MdField.REF && field.getFieldWeAreInverseFor() != null)
                    {
                        ans.Add(field);
                    }
                }
            }
        }


        /// <summary>
        /// Climbs mapped superclasses until none remains; a horizontal superclass ends the climb.
        /// </summary>
        public virtual MdClass getTopClass()
        {
            MdClass clazz;
            clazz = this;
            while (true)
            {
                MdClass sup;
                sup = clazz.getPcSuperclassMdClass();
                if (sup == null)
                {
                    return clazz;
                }
                clazz = sup;
            }
        }

        /*
        * Get the class that defines the table for this MdClass. We can just chase
        * up the class chain as all classes with a null getPcSuperclassMdClass()
        * must be the first class in a new inheritance hierarchy. The our return
        * value is the class on with the last inheritance hierarchy was
        * vertical.
        */
        public virtual MdClass getTableClass()
        {
            // Stops at the first vertical class or at the top. For top class A, vertical subclass
            // B and flat subclass C of B, C's table class is B.
            MdClass tableClazz;
            tableClazz = this;
            while (true)
            {
                if (tableClazz.isVerticalInheritance())
                {
                    return tableClazz;
                }
                MdClass sup;
                sup = tableClazz.getPcSuperclassMdClass();
                if (sup == null)
                {
                    return tableClazz;
                }
                tableClazz = sup;
            }

        }

        /// <summary>
        /// Is this class part of inheritance hierarchy that also includes c and do they
        /// use the same table.
        /// </summary>
        public virtual bool isSameTable(MdClass c)
        {
            // Compares top classes only, so classes in a vertical hierarchy also count as the same
            // table.
            return c != null && getTopClass() == c.getTopClass();
        }

        public override System.String getTreeIcon()
        {
            // Horizontal inheritance counts as having subclasses, so a horizontal top class gets
            // the base icon.
            if (getPcSuperclassStr() == null)
            {
                if (!hasSubclasses())
                {
                    return ICON;
                }
                else
                {
                    return ICON_BASE;
                }
            }
            if (!hasSubclasses())
            {
                return ICON_LEAF;
            }
            else
            {
                return ICON_MIDDLE;
            }
        }

        public virtual bool hasSubclasses()
        {
            // The subclasses list is never reassigned, so the null check does not change the
            // result.
            return (subclasses != null && subclasses.Count != 0) || isHorizontalInheritance();
        }

        public override System.String getMappingInfo()
        {
            // Uses the explicit table name or the default, and returns an empty string instead of
            // null.
            System.String mapping;
            mapping = getJdbcTableNameStr();
            if (mapping == null)
            {
                mapping = getDefTableName();
            }
            return mapping != null ? mapping : "";
        }

        public override System.String getName()
        {
            return element.getAttributeValue(MDStatics.DOM_NAME);
        }

        /// <summary>
        /// Renaming triggers a full analyze with datastore notification.
        /// </summary>
        public override void setName(System.String name)
        {
            XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
            analyze(true);
        }

        public virtual System.String getDDLText()
        {
            // Collects the class's own table and the link tables of every field, including
            // embedded and fake ones. Both slots of the array get the same sorted list, and
            // generation runs with a null connection and execute set to true. The resulting script
            // text is returned, or a fixed message when there are no tables.
            MdProject proj;
            proj = getMdProject();
            RelationalStorageManagerFactory factory;
            factory = proj.getJdbcStorageManagerFactory();

            List<RelationalTable> tables;
            tables = new List<RelationalTable>();
            RelationalTable table;
            table = getTable();
            if (table != null)
            {
                tables.Add(table);
            }
            {
                System.Collections.IEnumerator fieldIter;
                fieldIter = getFieldsIncEmbAndFake().GetEnumerator();
                while (fieldIter.MoveNext())
                {
                    MdField field;
                    field = (MdField) fieldIter.Current;
                    table = field.getLinkTable();
                    if (table != null)
                    {
                        tables.Add(table);
                    }
                }
            }
            if (tables.Count == 0)
            {
                return "No tables will be generated";
            }
            tables.Sort();
            List<RelationalTable>[] tlist;
            tlist = new List<RelationalTable>[2];
            DDLAction actions;
            actions = new DDLAction();
            SqlDriver driver;
            driver = factory.getSqlDriver();

            tlist[0] = tables;
            tlist[1] = tables;

            driver.generateDDL(tlist, (Telerik.OpenAccess.RT.sql.Connection)null, actions, /*execute=*/ true);

            return actions.GetFinishedInfo().Script;
        }

        public virtual ExceptionWrapper getFirstError()
        {
            if (classMetaData != null)
            {
                return classMetaData.getFirstError();
            }
            return null;
        }
        
        public override bool hasErrors()
        {
            return classMetaData != null && classMetaData.hasErrors();
        }

        public virtual bool hasError()
        {
            return classMetaData != null && classMetaData.hasError();
        }

        public virtual ExceptionWrapper getError()
        {
            if (classMetaData != null)
            {
                return classMetaData.getError();
            }
            return null;
        }

        public virtual System.String getErrorText()
        {
            // Lists the names of fields with errors separated by ", ". Shortening the length by
            // two drops the trailing separator, so "a, b, " becomes "Fields with errors: a, b".
            // Without field errors, the class's first error is shown.
            if (classMetaData != null && classMetaData.fields != null)
            {
                System.Text.StringBuilder sb;
                sb = new StringBuilder();
                for (var i = 0; i < this.classMetaData.fields.Length; i++)
                {
                    FieldMetaData fmd;
                    fmd = classMetaData.fields[i];
                    if (fmd.hasErrors())
                    {
                        sb.Append(fmd.name);
                        sb.Append(", ");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "Fields with errors: ");
                    sb.Length -= 2;
                    return MdUtils.getErrorHtml(new System.Exception(sb.ToString()));
                }
            }
            return MdUtils.getErrorHtml(getFirstError().get());
        }

        /// <summary>
        /// Checks whether the given type is assignable from this class's loaded code-model class.
        /// </summary>
        public virtual bool isInterfaceImplemented(Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass clazz)
        {
            return clazz.isAssignableFrom(cls);
        }

        /// <summary>
        /// These underscore methods adapt the IDE metadata interfaces to the concrete types; the
        /// casts assume the arguments are this model's implementations.
        /// </summary>
        public virtual IMdClass _getPcSuperclassMdClass()
        {
            return getPcSuperclassMdClass();
        }

        public virtual IMdValue _getJdbcTableName()
        {
            return getJdbcTableName();
        }

        public virtual void _setJdbcTableName(IMdValue v)
        {
            setJdbcTableName((MdValue)v);
        }

        public virtual IMdValue _getPcSuperclass()
        {
            return getPcSuperclass();
        }

        public virtual void _setPcSuperclass(IMdValue v)
        {
            setPcSuperclass((MdValue)v);
        }

        public virtual IMdValue _getIdentityType()
        {
            return getIdentityType();
        }

        public virtual void _setIdentityType(IMdValue v)
        {
            setIdentityType((MdValue)v);
        }

        public virtual IMdValue _getObjectIdClass()
        {
            return getObjectIdClass();
        }

        public virtual void _setObjectIdClass(IMdValue v)
        {
            setObjectIdClass((MdValue)v);
        }

        public virtual IMdValue _getJdbcKeyGenerator()
        {
            return getJdbcKeyGenerator();
        }

        public virtual void _setJdbcKeyGenerator(IMdValue v)
        {
            setJdbcKeyGenerator((MdValue)v);
        }

        public virtual IMdValue _getJdbcOptimisticLocking()
        {
            return getJdbcOptimisticLocking();
        }

        public virtual void _setJdbcOptimisticLocking(IMdValue v)
        {
            setJdbcOptimisticLocking((MdValue)v);
        }

        public virtual IMdValue _getJdbcOptimsticLockingField()
        {
            return getJdbcOptimsticLockingField();
        }

        public virtual void _setJdbcOptimsticLockingField(IMdValue v)
        {
            setJdbcOptimsticLockingField((MdValue)v);
        }

        public virtual IMdValue _getJdbcInheritance()
        {
            return getJdbcInheritance();
        }

        public virtual void _setJdbcInheritance(IMdValue v)
        {
            setJdbcInheritance((MdValue)v);
        }

        public virtual IMdValue _getJdbcClassId()
        {
            return getJdbcClassId();
        }

        public virtual void _setJdbcClassId(IMdValue v)
        {
            setJdbcClassId((MdValue)v);
        }

        public virtual IMdValue _getJdbcDoNotCreateTable()
        {
            return getJdbcDoNotCreateTable();
        }

        public virtual void _setJdbcDoNotCreateTable(IMdValue v)
        {
            setJdbcDoNotCreateTable((MdValue)v);
        }

        public virtual IMdValue _getReadOnly()
        {
            return getReadOnly();
        }

        public virtual void _setReadOnly(IMdValue v)
        {
            setReadOnly((MdValue)v);
        }

        public virtual IMdField _findField(string name)
        {
            return findField(name);
        }

        public virtual IMdValue _getSingleIdField()
        {
            return getSingleIdField();
        }

        public virtual IMdFetchGroup getFetchGroup(string name)
        {
            return _getFetchGroup(name);
        }

        public virtual void _removeFetchGroup(IMdFetchGroup fg)
        {
            removeFetchGroup((MdFetchGroup)fg);
        }

        public virtual void _removeField(IMdField f)
        {
            removeField((MdField)f);
        }

        public virtual void _addFetchGroup(bool saveElement, IMdFetchGroup fgToAdd)
        {
            // The group's SaveElement flag is set after it has been added.
            MdFetchGroup addedFg = addFetchGroup((MdFetchGroup)fgToAdd);
            addedFg.getElement().SaveElement = saveElement;
        }

        public virtual IMdFetchGroup _getNewMdFetchGroup(string name)
        {
            return new MdFetchGroup(this, name);
        }

        public virtual void analyze()
        {
            // Analyzes without notifying the datastore.
            analyze(false);
        }

        public virtual Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass _getCls()
        {
            return getCls();
        }

        /// <summary>
        /// Set MdFields to primary key according to the class metadata.
        /// </summary>
        public virtual void _setPrimaryKeyFields()
        {
            // Skips the datastore pk field. Every other field's pk attribute is set to true or
            // removed to match isPrimaryKeyField. The key array is replaced even when no field
            // qualifies, giving an empty array rather than null.
            IList keyFieldList;
            keyFieldList = new ArrayList();
            {
                System.Collections.IEnumerator fieldIter;
                fieldIter = fieldList.GetEnumerator();
                while (fieldIter.MoveNext())
                {
                    MdField mdField;
                    mdField = (MdField)fieldIter.Current;
                    if (mdField.getCategory() != MdField.DATASTORE_PK)
                    {
                        System.String s;
                        s = (mdField.isPrimaryKeyField() ? MDStatics.DOM_TRUE : null);
                        XmlUtils.setAttribute(mdField.getElement(), MDStatics.DOM_PK, s);
                        if (s != null)
                        {
                            keyFieldList.Add(mdField);
                        }
                    }
                }
            }
            appIdentityFields = new MdField[keyFieldList.Count];
            ((System.Collections.ICollection)keyFieldList).CopyTo(appIdentityFields, 0);
        }

        public virtual bool _isStruct()
        {
            return classMetaData != null && classMetaData.structType;
        }

        private IList getKeyGeneratorForApplicationIdentity()
        {
            // The choices depend on the key type. A single integer key gives NONE, HIGHLOW,
            // AUTOINC, VERIFY; a single Guid key gives NONE, GUID, VERIFY; a composite key or an
            // unknown type gives NONE, VERIFY.
            System.Collections.ArrayList vals;
            vals = new System.Collections.ArrayList();
            vals.Add(MDStatics.DOM_NONE.ToUpperInvariant());
            if (appIdentityFields != null && appIdentityFields.Length == 1)
            {
                Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass fieldType;
                fieldType = appIdentityFields[0].getFieldType();
                if (fieldType != null)
                {
                    if (Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass.wrap(typeof(System.SByte)).isAssignableFrom(fieldType) || Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass.wrap(typeof(System.Int32)).isAssignableFrom(fieldType) || Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass.wrap(typeof(System.Int16)).isAssignableFrom(fieldType) || Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass.wrap(typeof(System.Int64)).isAssignableFrom(fieldType))
                    {
                        vals.Add("HIGHLOW");
                        vals.Add("AUTOINC");
                    }
                    else if (Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass.wrap(typeof(System.Guid)).isAssignableFrom(fieldType))
                    {
                        vals.Add("GUID");
                    }
                }
            }
            vals.Add("VERIFY");
            return vals;
        }

        public virtual System.String IDENTITY_INTERNAL()
        {
            return MDStatics.IDENTITY_INTERNAL;
        }

        public virtual System.String IDENTITY_SINGLEFIELD()
        {
            return MDStatics.IDENTITY_SINGLEFIELD;
        }


        public virtual System.String IDENTITY_COMPOSITEFIELD()
        {
            return MDStatics.IDENTITY_COMPOSITEFIELD;
        }

        /// <summary>
        /// Return fieldlist without all artificial field like EmbeddedField and HorFieldProxy.
        /// </summary>
        /// <remarks>
        /// This is a temporary method to be used at the moment of consulting declared fields from
        /// the CodeModelWrapper CMWField.isInherited field.
        /// Work is pending in order to solve the way EmbeddedField and HorFieldProxy are handled.
        /// </remarks>
        public virtual IList getActualFieldList()
        {
            // Keeps only fields that are not MdSpecialField and that the loaded class declares; a
            // field whose lookup throws FieldAccessException is left out.
            System.Collections.IList originalList;
            originalList = getFieldList();
            System.Collections.IList actualList;
            actualList = new System.Collections.ArrayList(originalList.Count);
            int i;
            int count;
            count = originalList.Count;
            for (i = 0; i < count; i++)
            {
                MdField field;
                field = (MdField) originalList[i];
                if (!(field is MdSpecialField))
                {
                    try
                    {
                        if (getDeclaredField(field.getName()) != null)
                        {
                            actualList.Add(field);
                        }
                    }
                    catch (System.FieldAccessException)
                    {
                        // If no auxiliary field is to be included then skip
                    }
                }
            }
            return actualList;
        }

        public virtual MdFetchGroup _getFetchGroup(string name)
        {
            // Scans from the end, so with duplicate names the last group wins; returns null when
            // none matches.
            for (int i = fetchGroupList.Count - 1; i >= 0; i--)
            {
                MdFetchGroup fg;
                fg = (MdFetchGroup)fetchGroupList[i];
                System.String fname;
                fname = fg.getName();
                if (fname != null && fname.Equals(name))
                {
                    return fg;
                }
            }
            return null;
        }

        /// <summary>
        /// Re-analyze MdFields when class is used to setup horizontal inheritance. This is called on
        /// the subclass (this) when the superclass may have changed its settings.
        /// </summary>
        public virtual void analyzeHorInh()
        {
            // For a horizontal superclass, each non-special superclass field gets a proxy named
            // "Base.field". When the packages differ it is prefixed with the superclass package:
            // superclass "Base" in "a" seen from package "b" gives "a.Base.id". An existing proxy
            // is removed first so it is not listed twice, and the superclass's datastore pk maps
            // to its proxy.
            MdClass pMd;
            pMd = getPcSuperclassMdClassInh();

            if (pMd != null && pMd.isHorizontalInheritance())
            {
                System.String pName;
                pName = pMd.getName();
                System.Collections.IList pFl;
                pFl = pMd.fieldList;
                System.Collections.IList targetList;
                targetList = new System.Collections.ArrayList(pFl.Count);

                int pFlSz;
                pFlSz = pFl.Count;

                for (int i = 0; i < pFlSz; i++)
                {
                    MdField field;
                    field = (MdField) pFl[i];
                    System.String fieldName;
                    if (!(field is MdSpecialField))
                    {
                        var pPackage = pMd.getClsPackage();
                        fieldName = pName + "." + field.getName();
                        if (clsPackage != null && !clsPackage.Equals(pPackage))
                            fieldName = pPackage + "." + fieldName;

                        var nField = (MdField)fieldMap[fieldName];
                        if (nField == null)
                        {
                            nField = new MdField();
                            nField.init(this, nField.createElement());
                            nField.setName(fieldName);
                            var realField = field.field;
                            if (realField != null)
                                nField.setHorizontalField(realField);
                        }
                        else
                        {
                            removeFieldImp(nField);
                            var realField = field.field;
                            if (realField != null)
                                nField.setHorizontalField(realField);
                        }
                        if (field == pMd.datastorePkField)
                        {
                            datastorePkField = nField;
                        }

                        targetList.Add(nField);

                        nField.analyze();
                    }
                }
                // Built before the proxies are appended, so the tree shows the proxies as one
                // nested group followed by the class's own fields.
                treeFieldList = new System.Collections.ArrayList(fieldList.Count + 1);
                treeFieldList.Add(targetList);
                global::SupportClass.ICollectionSupport.AddAll(treeFieldList, fieldList);

                var targetIter = targetList.GetEnumerator();
                while (targetIter.MoveNext())
                {
                    MdField nField = (MdField)targetIter.Current;
                    addFieldImp(nField);
                }

                // Key fields are collected from the whole list, proxies included, and non-special
                // ones are marked as keys. This class is then removed from the horizontal
                // superclass's subclasses and treated as a top class with noPCSuperclass set to
                // true.
                IList pPlList;
                pPlList = new ArrayList(pFlSz);

                {
                    System.Collections.IEnumerator fieldIter;
                    fieldIter = fieldList.GetEnumerator();
                    while (fieldIter.MoveNext())
                    {
                        MdField field;
                        field = (MdField) fieldIter.Current;
                        if (field.isPrimaryKeyField())
                        {
                            if (!(field is MdSpecialField))
                            {
                                field.setPrimaryKeyStr(MDStatics.DOM_TRUE);
                            }
                            pPlList.Add(field);
                        }
                    }
                }
                pMd.subclasses.Remove(this);
                this.appIdentityFields = new MdField[pPlList.Count];
                
                pPlList.CopyTo(this.appIdentityFields, 0);
                this.noPCSuperclass = true;
            }
            else
            {
                treeFieldList = fieldList;
            }
        }

        public virtual System.Collections.IList getTreeFieldList()
        {
            return treeFieldList;
        }

        public virtual void setFetchGroupMapping()
        {
            // Builds unsaved fetch-group elements from fetch attributes on the loaded class, keyed
            // by group name so that several fields share one group element. Existing fetch-group
            // children are put in the same table first, so attributes naming an existing group
            // reuse that element.
            if (cls != null)
            {
                var classFetchGroup = cls.getFetchFieldAttributes();
                var rootElementFetchGroup = new System.Collections.Hashtable();

                var listElementFetchGroup = this.element.getChildren(MDStatics.DOM_FETCHGROUP);
                if (listElementFetchGroup != null)
                {
                    System.Collections.IEnumerator fgIter = listElementFetchGroup.GetEnumerator();
                    while (fgIter.MoveNext())
                    {
                        var rootElement = (MdElement)fgIter.Current;
                        var rootElementName = rootElement.getAttributeValue(MDStatics.DOM_NAME);
                        if (rootElementName != null)
                        {
                            rootElementFetchGroup[rootElementName] = rootElement;
                        }
                    }
                }

                {
                    var fetchGroupFields = new ArrayList(classFetchGroup.Keys);
                    var temporaryFields =
                        new ArrayList((ArrayList)new global::SupportClass.HashSetSupport(fetchGroupFields)).GetEnumerator();
                    while (temporaryFields.MoveNext())
                    {
                        var nameField = (string)temporaryFields.Current;
                        var mdField = (MdField)this.findField(nameField);
                        if (mdField != null)
                        {
                            var thisClassFetchGroup = (ArrayList)classFetchGroup[nameField];
                            for (int i = 0; i < thisClassFetchGroup.Count; i++)
                            {
                                Hashtable fetachGroupField = new Hashtable();
                                fetachGroupField = (Hashtable)thisClassFetchGroup[i];
                                var fieldName =
                                    (string)fetachGroupField[MDStatics.DOM_NAME];
                                var next = (string)fetachGroupField[Utils.NEXT];
                                var path = (string)fetachGroupField[Utils.PATH];
                                var depth = (string)fetachGroupField[Utils.DEPTH];
                                var keyNext = (string)fetachGroupField[Utils.KEY_NEXT];
                                var keyPath = (string)fetachGroupField[Utils.KEY_PATH];
                                var keyDepth = (string)fetachGroupField[Utils.KEY_DEPTH];
                                MdElement rootFetchGroup = null;
                                {
                                    rootFetchGroup = (MdElement)rootElementFetchGroup[fieldName];
                                    if (rootFetchGroup == null)
                                    {
                                        rootFetchGroup = new MdElement(MDStatics.DOM_FETCHGROUP);
                                        rootFetchGroup.setVirtualParent(this.element);
                                        XmlUtils.setAttribute(rootFetchGroup, MDStatics.DOM_NAME, fieldName);
                                        rootFetchGroup.SaveElement = false;
                                    }
                                    MdElement rootField = new MdElement(MDStatics.DOM_FIELD);
                                    rootField.setVirtualParent(rootFetchGroup);
                                    // Map fields get a value entry named "field#value" plus the
                                    // path, such as "items#value.product". A key entry "field#key"
                                    // is added only when some key detail is set. Other non-simple
                                    // fields use "field.path" with the next group and depth, and
                                    // simple fields use just their name.
                                    if (mdField.getCategory() == MdField.MAP)
                                    {
                                        //Set the value node
                                        var fullFieldValue = path != null ? nameField + "#value." + path : nameField + "#value";
                                        XmlUtils.setAttribute(rootField, MDStatics.DOM_NAME, fullFieldValue);
                                        XmlUtils.setAttribute(rootField, MDStatics.DOM_FETCHGROUP, next);
                                        XmlUtils.setAttribute(rootField, MDStatics.DOM_FETCHDEPTH, depth);
                                        //Key node is set only if exist any detail
                                        if ((keyNext != null && !keyNext.Equals("")) ||
                                            (keyPath != null && !keyPath.Equals("")) ||
                                                (keyDepth != null && !keyDepth.Equals("")))
                                        {
                                            MdElement keyField = new MdElement(MDStatics.DOM_FIELD);
                                            keyField.setVirtualParent(rootFetchGroup);
                                            var mapKey = keyPath != null ? nameField + "#key." + keyPath : nameField + "#key";
                                            XmlUtils.setAttribute(keyField, MDStatics.DOM_NAME, mapKey);
                                            XmlUtils.setAttribute(keyField, MDStatics.DOM_FETCHGROUP, keyNext);
                                            XmlUtils.setAttribute(keyField, MDStatics.DOM_FETCHDEPTH, keyDepth);
                                        }

                                    }
                                    else
                                        if (mdField.getCategory() != MdField.SIMPLE)
                                        {
                                            var fieldFetchName = path != null ? nameField + "." + path : nameField;
                                            XmlUtils.setAttribute(rootField, MDStatics.DOM_NAME, fieldFetchName);
                                            XmlUtils.setAttribute(rootField, MDStatics.DOM_FETCHGROUP, next);
                                            XmlUtils.setAttribute(rootField, MDStatics.DOM_FETCHDEPTH, depth);
                                        }
                                        else
                                        {
                                            XmlUtils.setAttribute(rootField, MDStatics.DOM_NAME, nameField);
                                        }
                                }
                                rootElementFetchGroup[fieldName] = rootFetchGroup;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Editing is allowed only for top-level classes that do not use horizontal inheritance.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return noPCSuperclass && !isHorizontalInheritance();
            }
        }
    }
}
