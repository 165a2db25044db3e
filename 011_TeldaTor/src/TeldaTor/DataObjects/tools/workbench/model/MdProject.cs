/*
 * Holds the workbench's in-memory model of a persistence project: its mapping files, one data
 * store, flattened sorted lists of classes and interfaces, and many runtime settings. load() takes
 * code models, the data store and mapping files from IMappingData plus a PropertySet, then
 * syncAllClassesAndInterfaces rebuilds every derived list and the type map; most mutators call
 * that rebuild again. compileMetaData builds a metadata-only storage manager factory and pushes
 * its per-class metadata back onto each MdClass, while startEngine builds a full persistence
 * manager factory on top of it. Dirtiness combines an explicit flag, the data store, mapping
 * files, diagrams and a property snapshot taken when the flag is cleared. Project events go to
 * listeners registered in listenerList, and some event ids reset the metaDataUpToDate and
 * databaseUpToDate flags first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using global::Telerik.OpenAccess;
using global::Telerik.OpenAccess.RT.NamedQueries;
using global::Telerik.OpenAccess.RT.sql;
using global::Telerik.OpenAccess.Sdk.CodeModelWrapper;
using global::Telerik.OpenAccess.Sdk.Dom.output;
using global::Telerik.OpenAccess.Sdk.IDEMetaData;
using global::Telerik.OpenAccess.Sdk.IDEMetaData.impl;
using global::Telerik.OpenAccess.SourceGeneration;
using global::Telerik.OpenAccess.SPI;
using global::Telerik.OpenAccess.Util;
using global::EnvDTE;
using global::TeldaTor;
using global::TeldaTor.common;
using global::TeldaTor.common.config;
using global::TeldaTor.logging;
using global::TeldaTor.metadata;
using global::TeldaTor.metadata.mapping;
using global::TeldaTor.metadata.parser;
using global::TeldaTor.Relational;
using global::TeldaTor.Relational.sql;
using global::TeldaTor.storagemanager;
using global::TeldaTor.util;
using DataObjectsFatalUserException = global::TeldaTor.DataObjectsFatalUserException;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// Listens to its own data store for metadata and type changes, and offers itself to
	/// collaborators as the project and project provider.
	/// </summary>
	public class MdProject : MdBase, MdChangeListener, MdDsTypeChangedListener, MdEventListener, MdProjectProvider, IMdProject
	{
		/// <summary>
		/// FileInfo entries that toResourceName matches path prefixes against; adding or removing
		/// one drops the cached projectClassLoader.
		/// </summary>
		private readonly IList classPathList = new ArrayList();
		private string description = "";
		private bool allowPmCloseWithOpenTx;
		private string serverName = "valvirel";
		private bool checkModelConsistencyOnCommit = false;
		private System.IO.FileInfo srcDir;
		private string remoteHost;
		private string remoteUsername;
		private string remotePassword;
		private string rmiRegistryPort;
		private string serverPort;
		private string defaultFlushThreshold;
		private bool allowRemotePMs = true;
		private bool precompileNamedQueries = true;
		private bool pmpoolEnabled = true;
		private string pmpoolMaxIdleT;
		private bool remotePmpoolEnabled = true;
		private string remotePmpoolMaxIdleT;
		private string remotePmpoolMaxActiveT;
		private bool hyperdrive = true;
		/// <summary>
		/// Mapping files in load order. Index 0 is special: save writes only it, error reporting
		/// looks only at classes from it, and addClassOrInterface adds only to it.
		/// </summary>
		private readonly ArrayList jdoFileList = new ArrayList();
		/// <summary>
		/// allClasses through allElementNames are derived data, cleared and refilled by
		/// syncAllClassesAndInterfaces; callers get these same list instances, not copies.
		/// </summary>
		private readonly ArrayList allClasses = new ArrayList();
		private readonly ArrayList allClassNames = new ArrayList();
		private readonly ArrayList allInterfaces = new ArrayList();
		private readonly ArrayList allInterfaceNames = new ArrayList();
		private readonly ArrayList allElementNames = new ArrayList();
		/// <summary>
		/// Maps a loaded CMWClass to its MdClassOrInterface. A name that loadClassImp cannot
		/// resolve simply gets no entry, so lookups such as getFieldCategory fall back to mdutils
		/// alone for it.
		/// </summary>
		private readonly IDictionary classTypeMap = new System.Collections.Hashtable();
		private readonly ArrayList externalizerList = new ArrayList();
		private readonly ArrayList remoteList = new ArrayList();
		private MdDataStore dataStore;
		private bool retainValues;
		private bool restoreValues;
		private bool ignoreCache;
		private bool nontransactionalRead;
		private bool nontransactionalWrite;
		private bool multithreaded;
		private string datastoreTxLocking;
		private bool optimistic = true; //default true now that we have passive refonly
		private bool useCache = true;
		private string cacheMaxObjectsT = "10000";
		private bool queryCacheEnabled = true;
		private string maxQueriesToCacheT = "1000";
		private string pmCacheRefType;
		private MdPropertySet perfProps;
		private readonly string pmfClassName = typeof (BootstrapPMF).FullName;
		private string cacheListenerClass;
		private MdPropertySet cacheListenerProps;
		private string logDownloaderClass;
		private MdPropertySet logDownloaderProps;
		private string metricStoreCapacity;
		private string metricSnapshotIntervalMs;
		private readonly IList userBaseMetrics = new ArrayList();
		private readonly MetaDataUtils mdutils = new MetaDataUtils();
		private System.Collections.IList classDiagramList = new ArrayList();
		private System.IO.FileInfo lastClasspathDir;
		private System.IO.FileInfo lastJdoFileDir;
		private object projectClassLoader;
		private bool disableHyperdriveInWorkbench = true;

        private readonly Object parseDatabaseLock = new Object();
        /// <summary>
        /// 0, 1 and 2 correspond to the pick-list texts Minimal, Preserve and Verbose; 1 is the
        /// default and the fallback.
        /// </summary>
        private int propFillMode = 1;

        private bool splitPropFile = true;

		private Telerik.OpenAccess.SPI.PropertySet configProps;
        private System.IO.FileInfo file;
		private Logger logger;
        private bool dirty;
		private EnvDTE.CodeModel[] codeModels;
		/// <summary>
		/// A non-null value is what isEngineRunning reports as a running engine; stopEngine closes
		/// it and sets it back to null.
		/// </summary>
		private OpenAccessPMFInternal pmf = null;
		private TeldaTor.metadata.ModelMetaData modelMetaData = null;
		private TeldaTor.storagemanager.StorageManagerFactory smf;
		/// <summary>
		/// Set true only by AnonymousClassRunnable1 after a compile attempt, and cleared by
		/// clearMetaData and by the data-store-changed and dirty-flag events.
		/// </summary>
		private bool metaDataUpToDate;
		private System.Exception metaDataError;
		private bool metaDataCompileBusy;
		private DatabaseMetaData databaseMetaData;
		private bool databaseUpToDate = false;
		private System.Exception databaseMetaDataError;
		/// <summary>
		/// Null when no token file is set, in which case resolveToken returns every token
		/// unchanged.
		/// </summary>
		private System.Collections.IDictionary tokenProps = null;
		private System.IO.FileInfo tokenPropsFile = null;

		public System.IO.FileInfo currentQueryDir;

		private bool upgraded;

		/// <summary>
		/// Snapshot from toProperties(false), taken whenever the dirty flag is cleared; isDirty
		/// compares the current properties against it.
		/// </summary>
		private Telerik.OpenAccess.SPI.PropertySet loadedProperties;
		/// <summary>
		/// Returns the array built by load, one entry per IMappingData; it is null before load
		/// runs.
		/// </summary>
		internal virtual EnvDTE.CodeModel[] getCodeModels()
		{
			return this.codeModels;
		}

		/// <summary>
		/// dataStore stays null until load or setDataStore runs, and isDirty and
		/// syncAllClassesAndInterfaces dereference it, so a data store must be set before either is
		/// called.
		/// </summary>
		public MdProject(Logger logger, System.IO.FileInfo file)
		{
			this.logger = logger;
			this.file = file;
			
			perfProps = new MdPropertySet(this, true);
			cacheListenerProps = new MdPropertySet(this, true);
			logDownloaderProps = new MdPropertySet(this, true);
		}
		
		/// <summary>
		/// Called for a freshly created project to instantiate the listener and log downloader
		/// beans from the current class names.
		/// </summary>
		public virtual void initNewProject()
		{
			createCacheListener();
			createLogDownloader();
		}

		public virtual bool isAllowPmCloseWithOpenTx()
		{
			return allowPmCloseWithOpenTx;
		}
		public virtual void  setAllowPmCloseWithOpenTx(bool allowPmCloseWithOpenTx_)
		{
			this.allowPmCloseWithOpenTx = allowPmCloseWithOpenTx_;
		}
		public virtual bool isPrecompileNamedQueries()
		{
			return precompileNamedQueries;
		}
		public virtual void  setPrecompileNamedQueries(bool precompileNamedQueries_)
		{
			this.precompileNamedQueries = precompileNamedQueries_;
		}
		public virtual bool isCheckModelConsistencyOnCommit()
		{
			return checkModelConsistencyOnCommit;
		}
		public virtual void  setCheckModelConsistencyOnCommit(bool on)
		{
			this.checkModelConsistencyOnCommit = on;
		}

		public virtual Logger getLogger()
		{
			return logger;
		}
		public virtual void  setLogger(Logger logger_)
		{
			this.logger = logger_;
		}
		public virtual System.IO.FileInfo getFile()
		{
			return file;
		}
		public virtual void  setFile(System.IO.FileInfo fileParam)
		{
			this.file = fileParam;
		}
        /// <summary>
        /// Uses the project file path as the title, or a fixed placeholder while the project has no
        /// file.
        /// </summary>
        public virtual string getTitle()
        {
			if (file == null)
			{
				return "(new project)";
			}
			return file.ToString();
		}
		/// <summary>
		/// Cheap checks run first, in order: the explicit flag, the data store, each mapping file,
		/// then each class diagram. Only then are the current properties compared with
		/// loadedProperties. A difference latches dirty to true without firing an event, and an
		/// IOException while building properties counts as not dirty for this check.
		/// </summary>
		public virtual bool isDirty()
		{
			if (dirty)
				return true;
			
			if (dataStore.isDirty())
				return true;
			
			for (int i = jdoFileList.Count - 1; i >= 0; i--)
			{
				MdDataObjectsFile dataObjectsFile = (MdDataObjectsFile) jdoFileList[i];
				if (dataObjectsFile.isDirty())
					return true;
			}

            for (int i = classDiagramList.Count - 1; i >= 0; i--)
            {
                ClassDiagram diagram = (ClassDiagram)classDiagramList[i];
                if (diagram.isDirty())
                    return true;
            }
			
			try
			{
				if (!SupportClass.EqualsSupport.Equals((IDictionary) loadedProperties, (IDictionary) this.toProperties(false)))
				{
					dirty = true;
					return true;
				}
			}
			catch (System.IO.IOException)
			{
			}
			return false;
		}
		/// <summary>
		/// Fires ID_DIRTY_FLAG only when the value actually changes. Clearing the flag also retakes
		/// the property snapshot, so later isDirty calls compare against the state at that point;
		/// an IOException leaves the previous snapshot in place.
		/// </summary>
		public virtual void  setDirty(bool dirtyParam)
		{
			if (dirty != dirtyParam)
			{
				dirty = dirtyParam;
				fireProjectEvent(MdProjectEvent.ID_DIRTY_FLAG);
			}

			if (!dirtyParam)
			{
				try
				{
					loadedProperties = this.toProperties(false);
				}
				catch (System.IO.IOException)
				{
				}
			}
		}
			
		/// <summary>
		/// Data store edits raise ID_DATA_STORE_CHANGED, which marks both the database and the
		/// compiled metadata as out of date before listeners run.
		/// </summary>
		public virtual void  metaDataChanged(object event_sender, MdChangeEvent e)
		{
			fireProjectEvent(MdProjectEvent.ID_DATA_STORE_CHANGED);
		}

		public virtual System.Collections.IDictionary getTokenProps()
		{
			return tokenProps;
		}
		
		public virtual System.IO.FileInfo getTokenPropsFile()
		{
			return tokenPropsFile;
		}
		
		/// <summary>
		/// Resets tokenProps first, so a null file leaves tokens unresolved. If loading throws,
		/// tokenProps stays the empty table created here and the exception propagates. The finally
		/// block closes the stream and notifies the data store on success and on failure.
		/// </summary>
		public virtual void  setTokenPropsFile(System.IO.FileInfo tokenPropsFileParam)
		{
			tokenPropsFile = tokenPropsFileParam;
			tokenProps = null;
			if (tokenPropsFile == null)
				return ;
			
			tokenProps = new System.Collections.Hashtable();
			System.IO.FileStream fis = null;
			try
			{
				fis = new System.IO.FileStream(tokenPropsFile.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				tokenProps = TeldaTor.ConversionHelper.LoadProperties(fis, tokenProps);
			}
			finally
			{
				if (fis != null)
					fis.Close();
				
				if (dataStore != null)
					dataStore.tokenPropsChanged();
			}
		}
		
		public virtual System.Collections.IList getJdoFileList()
		{
			return jdoFileList;
		}
		/// <summary>
		/// A document that fails to parse is logged and the file still stays in the list. The class
		/// lists are then rebuilt, the class types reloaded (which rebuilds them again), and the
		/// project marked dirty.
		/// </summary>
		public virtual void  addJdoFile(MdDataObjectsFile f)
		{
			jdoFileList.Add(f);
			try
			{
				f.getDocument();
			}
			catch (System.Exception err)
			{
				getLogger().error(err);
			}
			syncAllClassesAndInterfaces();
			reloadProjectClasses();
			setDirty(true);
		}
		
		/// <summary>
		/// Same rebuild-and-mark-dirty sequence as addJdoFile, minus document parsing.
		/// </summary>
		public virtual void  removeJdoFile(MdDataObjectsFile f)
		{
			jdoFileList.Remove(f);
			syncAllClassesAndInterfaces();
			reloadProjectClasses();
			setDirty(true);
		}
		
		/// <summary>
		/// Asks every mapping file for a package with this name and collects each hit, so the same
		/// package name can yield one result per file; an empty list means none was found.
		/// </summary>
		public virtual System.Collections.IList findPackages(string name)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			for (int i = jdoFileList.Count, j = 0; j < i; j++)
			{
				MdDataObjectsFile file = (MdDataObjectsFile) jdoFileList[j];
				MdPackage pkg = file.findPackage(name);
				if (pkg != null)
					list.Add(pkg);
			}
			return list;
		}
		
		public virtual System.Collections.IList getAllClasses()
		{
			return allClasses;
		}
		
		public virtual System.Collections.IList getAllClassNames()
		{
			return allClassNames;
		}
		
		public virtual System.Collections.IList getAllInterfaces()
		{
			return allInterfaces;
		}
		
		public virtual System.Collections.IList getAllInterfaceNames()
		{
			return allInterfaceNames;
		}
		
		public virtual System.Collections.IList getAllElementNames()
		{
			return allElementNames;
		}
		
		/// <summary>
		/// Builds a new list on each call, concatenating every file's packages and sorting them
		/// with their default ordering.
		/// </summary>
		public virtual System.Collections.IList getPackages()
		{
			System.Collections.ArrayList allPackages = new System.Collections.ArrayList();
			for (int i = jdoFileList.Count, j = 0; j < i; j++)
			{
				MdDataObjectsFile file = (MdDataObjectsFile) jdoFileList[j];
				allPackages.AddRange(file.getPackageList());
			}
			allPackages.Sort();
			return allPackages;
		}

		/// <summary>
		/// Gathers each class's matches for the search text into one list and sorts it with the
		/// default ordering of the returned items.
		/// </summary>
		public virtual System.Collections.IList getQueries(string search)
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			System.Collections.IEnumerator it = allClasses.GetEnumerator();
			while (it.MoveNext())
			{
				MdClass mdc = (MdClass) it.Current;
				result.AddRange(mdc.getQueries(search));
			}
			result.Sort();
			return result;
		}
		
		/// <summary>
		/// Linear scan with exact, case-sensitive QName comparison; returns the first match or
		/// null. Interfaces are not searched.
		/// </summary>
		public virtual MdClass findClass(string qname)
		{
			for (int i = allClasses.Count, j = 0; j < i; j++)
			{
				MdClass cls = (MdClass) allClasses[j];
				if (cls.getQName().Equals(qname))
					return cls;
			}
			return null;
		}
		
		/// <summary>
		/// Classes are searched before interfaces, so if a name appeared in both lists the class
		/// would be returned.
		/// </summary>
		public virtual MdClassOrInterface findClassOrInterface(string qname)
		{
			int i = allClasses.Count;
			for (int j = 0; j < i; j++)
			{
				MdClassOrInterface cls = (MdClassOrInterface) allClasses[j];
				if (cls.getQName().Equals(qname))
					return cls;
			}
			
			i = allInterfaces.Count;
			for (int j = 0; j < i; j++)
			{
				MdClassOrInterface cls = (MdClassOrInterface) allInterfaces[j];
				if (cls.getQName().Equals(qname))
					return cls;
			}
			
			return null;
		}
		
		/// <summary>
		/// Clears the cached loader and type map and reloads types for all known classes and
		/// interfaces, then does a full sync. It stops any running engine and discards compiled
		/// metadata so the next compile starts from the newly loaded types, then raises a change
		/// event with code 4.
		/// </summary>
		public virtual void  reloadProjectClasses()
		{
			projectClassLoader = null;
			classTypeMap.Clear();
			this.loadAllClassOrInterfaces(allClasses);
			this.loadAllClassOrInterfaces(allInterfaces);
			syncAllClassesAndInterfaces();
			
			//Force recompile of project in case there is an error with an old loader:
			stopEngine();
			clearMetaData();
			
			fireMdChangeEvent(this, (MdDataStore) null, 4);
		}
		
		/// <summary>
		/// Each name that fails to load is skipped without logging, leaving it out of classTypeMap.
		/// </summary>
		private void  loadAllClassOrInterfaces(System.Collections.IList all)
		{
			for (int i = all.Count, j = 0; j < i; j++)
			{
				MdClassOrInterface mdc = (MdClassOrInterface) all[j];
				string name = mdc.getQName();
				try
				{
					classTypeMap[loadClassImp(name)] = mdc;
				}
				catch (System.Exception t)
				{
                    GC.KeepAlive(t);
				}
			}
		}

		/// <summary>
		/// Two passes over every class: the second pass runs only after all classes have finished
		/// the first, so analyzePass2 can depend on results from any other class. Data store fields
		/// are synced last.
		/// </summary>
		private void  analyzeAllClasses()
		{
			int n = allClasses.Count;
			for (int i = 0; i < n; i++)
			{
				((MdClass) allClasses[i]).analyze(false);
			}
			for (int i = 0; i < n; i++)
			{
				((MdClass) allClasses[i]).analyzePass2();
			}
			dataStore.syncFields();
		}
		
		/// <summary>
		/// Class caching in CMWClass is enabled only for the duration of this rebuild, and the
		/// finally block turns it off even if a step throws. Steps run in a fixed order: clear
		/// derived state, register externalized types, register the data store's extended types,
		/// collect classes and interfaces from every file, sort, then assign ids, data store and
		/// subclass links before analysis.
		/// </summary>
		public virtual void  syncAllClassesAndInterfaces()
		{
			CMWClass.enableCaching();
			try
			{
				allClasses.Clear();
				classTypeMap.Clear();
				mdutils.clear();
				allInterfaces.Clear();
				
				//register an externalized types with mdutils, needed before dataStore classes are mapped:
				int n = externalizerList.Count;
				// Externalized types must be registered with mdutils before any class is analyzed
				// against the data store; loadClass returns null for an unknown type name and logs
				// it, and that null is passed on as is.
				for (int i = 0; i < n; i++)
				{
					MdExternalizer mdx = (MdExternalizer) externalizerList[i];
					CMWClass cx = loadClass(mdx.getTypeName());
					mdutils.registerExternalizedType(cx);
				}

                dataStore.registerExtendedTypes(mdutils);

				// Every mapping file appends its classes and interfaces to the shared lists, so
				// the combined lists reach the sort in file order.
				n = jdoFileList.Count;
				for (int i = 0; i < n; i++)
				{
					MdDataObjectsFile file = (MdDataObjectsFile) jdoFileList[i];
					file.getAllClasses(allClasses);
					file.getAllInterfaces(allInterfaces);
				}
				
				System.Collections.IComparer comparator = new AnonymousClassComparator();
				// Sorting by QName gives findClass, the name lists and analysis a stable order
				// independent of mapping file order.
				allClasses.Sort(comparator);
				allInterfaces.Sort(comparator);
				
				allClassNames.Clear();
				n = allClasses.Count;
				for (int i = 0; i < n; i++)
				{
					MdClass mdc = (MdClass) allClasses[i];
					string name = mdc.getQName();
					allClassNames.Add(name);
					try
					{
						classTypeMap[loadClassImp(name)] = mdc;
					}
					catch (System.Exception t)
					{
						GC.KeepAlive(t);
					}
					// Class ids are derived from the qualified name by mdutils, which was cleared
					// at the start of this rebuild.
					mdc.setDefJdbcClassId(mdutils.generateClassId(name).ToString());
					mdc.setMdDataStore(dataStore);
				}

                // Subclass lists are emptied for every class before any are refilled; otherwise
                // repeated syncs would add the same subclass again.
                for (int i = 0; i < n; i++)
                {
                    MdClass mdc = (MdClass)allClasses[i];
                    mdc.getSubclasses().Clear();
                }

                // The superclass name is resolved only within the subclass's own package through
                // findClass; when that lookup returns null, no link is recorded.
                for (int i = 0; i < n; i++)
                {
                    MdClass mdc = (MdClass)allClasses[i];
                    string super = mdc.getPcSuperclassStr();
                    if (super != null)
                    {
                        MdClass suMdc = mdc.getMdPackage().findClass(super);
                        if (suMdc != null)
                            suMdc.getSubclasses().Add(mdc);
                    }
                }
				
				allInterfaceNames.Clear();
				n = allInterfaces.Count;
				for (int i = 0; i < n; i++)
				{
					MdInterface mdi = (MdInterface) allInterfaces[i];
					string name = mdi.getQName();
					allInterfaceNames.Add(name);
					try
					{
						classTypeMap[loadClassImp(name)] = mdi;
					}
					catch (System.Exception t)
					{
						GC.KeepAlive(t);
					}
					mdi.setMdDataStore(dataStore);
				}
				
				analyzeAllClasses();
				
				// allElementNames starts as the sorted class names; for a VDS data store the
				// interface names are merged and re-sorted. The fixed element type names are then
				// appended unsorted at the end, after any sorting.
				allClassNames.Sort();
				allElementNames.Clear();
				allElementNames.AddRange(allClassNames);
				
				if (isVds())
				{
					allElementNames.AddRange(allInterfaceNames);
					allElementNames.Sort();
				}
				allElementNames.AddRange(ELEMENT_TYPE_NAMES);
				
				fireMdChangeEvent(this, (MdDataStore) null, 4);
			}
			finally
			{
				CMWClass.disableCaching();
			}
		}
		
		/// <summary>
		/// Fixed type names appended after the class and interface names in allElementNames.
		/// </summary>
		private static readonly System.Collections.Generic.List<string> ELEMENT_TYPE_NAMES = new System.Collections.Generic.List<string>()
		{ "java.lang.Boolean", "java.lang.Byte", "java.lang.Character", "java.lang.Double", "java.lang.Float", "java.lang.Long", "java.lang.Integer", "java.lang.Short", "java.lang.String", "java.math.BigDecimal", "java.math.BigInteger", "java.util.Date", "java.util.Locale"
		};

		/// <summary>
		/// Ordinal comparison of QNames, so uppercase sorts before lowercase: "com.Zeta" comes
		/// before "com.alpha".
		/// </summary>
		private sealed class AnonymousClassComparator : System.Collections.IComparer
		{
            public int Compare(System.Object aa, System.Object bb)
			{
				MdClassOrInterface a = (MdClassOrInterface) aa;
                MdClassOrInterface b = (MdClassOrInterface)bb;
                return string.CompareOrdinal(a.getQName(), b.getQName());
			}
		}
		
		/// <summary>
		/// A data store change on any class triggers a full rebuild of all derived lists.
		/// </summary>
		public virtual void  classDataStoreChanged()
		{
			syncAllClassesAndInterfaces();
		}
		
		/// <summary>
		/// storeName is not consulted; the decision is mdutils' default-persistence rule with
		/// transient fields always excluded.
		/// </summary>
		public virtual bool isDefaultPersistentField(string storeName, CMWField f)
		{
			return mdutils.isDefaultPersistentField(f, classTypeMap) && !f.isTransient();
		}
		public virtual bool isPersistableField(string storeName, CMWField f)
		{
			return mdutils.isPersistableField(f, classTypeMap);
		}
		public virtual bool isPersistableOnlyUsingExternalization(string storeName, CMWClass type)
		{
			
			return mdutils.isPersistableOnlyUsingExternalization(type, classTypeMap);
		}
		
		/// <summary>
		/// The category comes from mdutils, but a type that maps to an MdClass using horizontal
		/// inheritance always yields 6 instead.
		/// </summary>
		public virtual int getFieldCategory(int pm, CMWClass type)
		{
			int result = mdutils.getFieldCategory(pm, type, classTypeMap);
			MdClass mdc = classTypeMap[type] as MdClass;
			if (mdc != null)
				result = mdc.isHorizontalInheritance() ? 6 : result;
			return result;
		}
		
		public virtual bool isEmbeddedField(CMWClass type)
		{
			return mdutils.isEmbeddedType(type);
		}
		
		/// <summary>
		/// Passing the current store again is a no-op. The previous store is unsubscribed and nuked
		/// before the new one is subscribed; dataStoreParam must be non-null because its events are
		/// attached directly. A full rebuild and dirty mark follow.
		/// </summary>
		public virtual void  setDataStore(MdDataStore dataStoreParam)
		{
			if ((object) dataStore == (object) dataStoreParam)
				return ;
			
			if (dataStore != null)
			{
				dataStore.removeMdChangeListener(this);
				dataStore.removeMdDsTypeChangedListener(this);
                dataStore.nuke();
			}
			dataStore = dataStoreParam;
			dataStore.MdChangeListenerDelegateVar += this.metaDataChanged;
			dataStore.MdDsTypeChangedListenerDelegateVar += this.dataStoreTypeChanged;
			
			syncAllClassesAndInterfaces();
			setDirty(true);
		}
		
		public virtual MdDataStore getDataStore()
		{
			return dataStore;
		}

		public virtual string getDescription()
		{
			return description;
		}

		public virtual void  setDescription(string descriptionParam)
		{
			description = descriptionParam;
			setDirty(true);
		}

		public virtual string getServerName()
		{
			return serverName;
		}

		public virtual void  setServerName(string serverNameParam)
		{
			serverName = serverNameParam;
			setDirty(true);
		}

		public virtual System.Collections.IList getClassPathList()
		{
			return classPathList;
		}

		/// <summary>
		/// Resetting projectClassLoader makes any cached loader be rebuilt against the new class
		/// path.
		/// </summary>
		public virtual void  addClassPathFile(System.IO.FileInfo f)
		{
			classPathList.Add(f);
			projectClassLoader = null;
			setDirty(true);
		}

		public virtual void  removeClassPathFile(System.IO.FileInfo f)
		{
			classPathList.Remove(f);
			projectClassLoader = null;
			setDirty(true);
		}

		/// <summary>
		/// Picks the shortest resource name over all class path entries that prefix the path.
		/// Entries C:\a and C:\a\b with file C:\a\b\c\X.jdo give b/c/X.jdo and c/X.jdo, so c/X.jdo
		/// is returned. With no matching entry the result is null.
		/// </summary>
		public virtual string toResourceName(System.IO.FileInfo fileParam)
		{
			string path = fileParam.ToString();
			int n = classPathList.Count;
			string shortest = null;
			for (int i = 0; i < n; i++)
			{
				System.IO.FileInfo entry = (System.IO.FileInfo) classPathList[i];
				string entryPath = entry.ToString();
				if (!path.StartsWith(entryPath, StringComparison.Ordinal))
					continue;

				string resource = path.Substring(entryPath.Length);
				if (resource.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
					resource = resource.Substring(1);
				// On Windows separators become forward slashes, so the result is a slash-separated
				// resource name.
				if (System.IO.Path.DirectorySeparatorChar == '\\')
					resource = resource.Replace('\\', '/');

				if (shortest == null || resource.Length < shortest.Length)
					shortest = resource;
			}
			return shortest;
		}

		/// <summary>
		/// The server name, or a placeholder when it is null.
		/// </summary>
		public override string ToString()
		{
			if (serverName == null)
				return "(unnamed)";
			return serverName;
		}

		public virtual System.IO.FileInfo getLastClasspathDir()
		{
			return lastClasspathDir;
		}

		public virtual void  setLastClasspathDir(System.IO.FileInfo lastClasspathDirParam)
		{
			lastClasspathDir = lastClasspathDirParam;
		}

		public virtual System.IO.FileInfo getLastJdoFileDir()
		{
			return lastJdoFileDir;
		}

		public virtual void  setLastJdoFileDir(System.IO.FileInfo lastJdoFileDirParam)
		{
			lastJdoFileDir = lastJdoFileDirParam;
		}

		public virtual void  setProjectClassLoader(object projectClassLoaderParam)
		{
			projectClassLoader = projectClassLoaderParam;
		}

		public virtual object getProjectClassLoader()
		{
			return null;
		}

        public event MdProjectListenerDelegate MdProjectListenerDelegateVar;


		/// <summary>
		/// Raises the delegate-based event; fireProjectEvent does not call this and notifies
		/// listeners from listenerList instead.
		/// </summary>
		protected virtual void OnMdProject(MdProjectEvent eventParam)
		{
            if (MdProjectListenerDelegateVar != null)
			{
                MdProjectListenerDelegateVar(this, eventParam);
			}
		}

        public virtual void addMdProjectListener(MdProjectListener l)
        {
            listenerList.addListener(l);
        }

        public virtual void removeMdProjectListener(MdProjectListener l)
        {
            listenerList.removeListener(l);
        }

        public virtual void fireProjectEvent(int id)
        {
            fireProjectEvent(id, null);
        }

		/// <summary>
		/// Certain ids reset cached state before listeners see the event: a data store change
		/// invalidates both database and metadata, and a dirty-flag change invalidates metadata
		/// only. Listeners are called synchronously, in the order listenerList returns them.
		/// </summary>
		public virtual void  fireProjectEvent(int id, object arg)
		{
			switch (id)
			{
				case MdProjectEvent.ID_DATA_STORE_CHANGED:
					databaseUpToDate = false;
					metaDataUpToDate = false;
					break;
				
				case MdProjectEvent.ID_DIRTY_FLAG:
					metaDataUpToDate = false;
					break;
			}

			MdProjectEvent ev = new MdProjectEvent(this, id);
			ev.setArg(arg);
			
			System.Collections.IEnumerator listeners = listenerList.getListeners(typeof (MdProjectListener));
			while (listeners.MoveNext())
			{
				MdProjectListener listener = (MdProjectListener) listeners.Current;
				listener.projectChanged(this, ev);
			}
		}
		
		/// <summary>
		/// Non-throwing wrapper around loadClassImp: failures are logged with the name and null is
		/// returned.
		/// </summary>
		public virtual CMWClass loadClass(string name)
		{
			try
			{
				return loadClassImp(name);
			}
			catch (System.Exception t)
			{
				getLogger().error("Unable to load " + name, t);
			}
			return null;
		}
		
		/// <summary>
		/// Throws when load has not yet supplied code models, or when no code model contains the
		/// name; callers that only want to skip unknown types catch this.
		/// </summary>
		private CMWClass loadClassImp(string name)
		{
			if (codeModels == null)
			{
				throw new System.Exception(name + " [because no CodeModel was specified]");
			}
			CMWClass result = CMWClass.loadClass(name, codeModels);
			if (result == null)
			{
				throw new System.Exception(name);
			}
			return result;
		}
		
		/// <summary>
		/// Replaces the last extension with .workbench: model.prj gives model.workbench, and a name
		/// without a dot, or one whose only dot is first such as .prj, gets .workbench appended
		/// whole. The result sits beside the project file, joined with a backslash.
		/// </summary>
		private System.IO.FileInfo getWorkbenchFile(System.IO.FileInfo prFile)
		{
			string prName = prFile.Name;
			int index = prName.LastIndexOf('.');
			string tail = null;
			if (index > 0)
			{
				tail = prName.Substring(0, (index) - (0)) + ".workbench";
			}
			else
			{
				tail = prName + ".workbench";
			}
			return new System.IO.FileInfo(prFile.DirectoryName + "\\" + tail);
		}
		
		private void  saveProps(PropertySaver pr, PropertySaver wb, bool forWorkbench)
		{
		}
		
		private bool isDisableHyperdriveInWorkbench()
		{
			return disableHyperdriveInWorkbench;
		}
		public virtual void  setDisableHyperdriveInWorkbench(bool disableHyperdriveInWorkbenchParam)
		{
			this.disableHyperdriveInWorkbench = disableHyperdriveInWorkbenchParam;
		}

		/// <summary>
		/// Looks the type up in the first code model only, then adds it to the first mapping file,
		/// so jdoFileList must not be empty. Returns false when there are no code models, the type
		/// is not found, or the mapping file rejects it; only success triggers a rebuild.
		/// </summary>
		public virtual bool addClassOrInterface(string name)
		{
			if (codeModels == null)
				return false;

			CMWClass cls = CMWClass.loadClassNoExc(name, new CodeModel[] { codeModels[0] }, false, null);
			if (cls == null)// Class not found
			{
				return false;
			}
			MdDataObjectsFile file = (MdDataObjectsFile) jdoFileList[0];
			try
			{
				file.addClassOrInterface(name, cls.isInterface());
			}
			catch (System.Exception)
			{
				return false;
			}
			syncAllClassesAndInterfaces();
			return true;
		}
		
		/// <summary>
		/// Classes are searched before interfaces, and both loops stop at the first exact match.
		/// The removal event, carrying a one-element list with the removed item, is fired before
		/// the rebuild, so listeners still see the old derived lists.
		/// </summary>
		public virtual bool removeClassOrInterface(string name)
		{
			MdClassOrInterface mdClassOrInterface = null;
			for (int i = 0; i < allClasses.Count && mdClassOrInterface == null; i++)
			{
				MdClassOrInterface ccls = (MdClassOrInterface) allClasses[i];
				if (ccls.getQName().Equals(name))
					mdClassOrInterface = ccls;
			}
			for (int i = 0; i < allInterfaces.Count && mdClassOrInterface == null; i++)
			{
				MdClassOrInterface ccls = (MdClassOrInterface) allInterfaces[i];
				if (ccls.getQName().Equals(name))
					mdClassOrInterface = ccls;
			}
			
			if (mdClassOrInterface == null)
				return false;
			
			MdPackage pkg = mdClassOrInterface.getMdPackage();
			pkg.removeClassOrInterface(mdClassOrInterface);
			
			System.Collections.ArrayList children = new System.Collections.ArrayList();
			children.Add(mdClassOrInterface);
			fireProjectEvent(MdProjectEvent.ID_CLASSES_REMOVED, children);
			syncAllClassesAndInterfaces();
			return true;
		}

		/// <summary>
		/// Returns null for a missing key instead of throwing; a present value is cast to string.
		/// </summary>
		private static string getProperty(Telerik.OpenAccess.SPI.PropertySet p, string key)
		{
			if (p.ContainsKey(key))
				return (string) p[key];
			else
				return null;
		}
		
		/// <summary>
		/// Only the first mapping data entry is checked for more than one mapping section; an empty
		/// or null array is rejected before anything else changes.
		/// </summary>
		public virtual void  load(IMappingData[] _mappingData, Telerik.OpenAccess.SPI.PropertySet _configProps)
		{
			if (_mappingData == null || _mappingData.Length == 0)
			{
				throw new System.ArgumentException("No mapping data specified.");
			}
			if (_mappingData[0].getMappings() != null && _mappingData[0].getMappings().Length > 1)
			{
				throw new System.ArgumentException("Current project must have only 1 mapping section.");
			}
			codeModels = new EnvDTE.CodeModel[_mappingData.Length];
			for (int i = 0; i < _mappingData.Length; i++)
			{
				codeModels[i] = _mappingData[i].getCodeModel();
			}
			
			// Load dataStore
			string name = "main";
			
			// The data store is always named main and loads both its settings and its mappings
			// from the same property set.
			MdDataStore ds = new MdDataStore(this, name);
			ds.load(_configProps);
			ds.loadMappings(_configProps);
			// When no database type is configured, it is taken from the URL if it is a valvirel
			// URL. With no URL, meaning a data source, it falls back to mssql. A non-valvirel URL
			// leaves it unset.
			string dbT = getProperty(_configProps, "valvirel.db");
			if (!MdUtils.isStringNotEmpty(dbT))
			{
				string url = ds.getUrl();
				if (url!=null)
				{
					if (TeldaTor.common.Utils.isValvirelURL(url)){
						dbT = TeldaTor.Relational.sql.SqlDriver.getNameFromURL(url);
					}
				}
				else // If no url, then it is a datasource url
				{
					dbT = "mssql"; // We don't know the database yet so we default to the most common one.
				}
			}
			
			// setDataStore triggers a rebuild against the previous mapping files and marks the
			// project dirty; the database type is set afterwards and the store's own dirty flag
			// cleared, since loading is not an edit.
			setDataStore(ds);
			ds.setDbT(dbT);
			ds.setSelectedDB(new MdValue(dbT));
			ds.setDirty(false);
			
			// Each non-null mapping root becomes its own mapping file bound to that entry's code
			// model; an entry with no usable roots still gets an empty mapping file, keeping files
			// and code models aligned.
			jdoFileList.Clear();
			for (int i = 0; i < _mappingData.Length; i++)
			{
				System.Xml.XmlElement[] roots = _mappingData[i].getMappings();
				bool added = false;
				if (roots != null)
				{
					for (int j = 0; j < roots.Length; j++)
					{
						if (roots[j] == null)
						{
							continue;
						}
						MdDataObjectsFile jdoFile = new MdDataObjectsFile(this, roots[j], codeModels[i]);
						jdoFileList.Add(jdoFile);
						added = true;
					}
				}
				if (!added)
				{
					jdoFileList.Add(new MdDataObjectsFile(this, null, codeModels[i]));
				}
			}
			int count = jdoFileList.Count;
			if (count==0)
			{
				jdoFileList.Add(new MdDataObjectsFile(this, null, codeModels[0]));
				count = 1;
			}
			// Every document is parsed before the rebuild, and a parse failure here propagates out
			// of load.
			for (int i = 0; i < count; i++)
			{
				MdDataObjectsFile jdoFile = (MdDataObjectsFile) jdoFileList[i];
				// Prepare XML parser outputs
				jdoFile.getDocument();
			}
			syncAllClassesAndInterfaces();
			// Clearing dirty also snapshots the loaded properties as the baseline for isDirty.
			setDirty(false);
			
			// Stored last; compileMetaData parses this property set, so metadata cannot be
			// compiled before load has finished.
			configProps = _configProps;
		}
		
		/// <summary>
		/// Writes only the first mapping file into the given document and returns its root element;
		/// saving counts as clean, so the upgrade flag and the dirty flag are reset and a new
		/// property snapshot taken.
		/// </summary>
		public virtual System.Xml.XmlElement save(System.Xml.XmlDocument xmlDoc, string namespaceName)
		{
			MdDataObjectsFile jdoFile = (MdDataObjectsFile) jdoFileList[0];
			// Prepare XML parser outputs
			System.Xml.XmlElement rootElement = jdoFile.save(xmlDoc, namespaceName);
			upgraded = false;
			
			setDirty(false);
			
			return rootElement;
		}

		public virtual void  saveProps(System.Xml.XmlNode backendConfigNode)
		{
			dataStore.saveMappings(backendConfigNode);
		}

		/// <summary>
		/// An empty new list is returned when nothing has been compiled.
		/// </summary>
		public System.Collections.IList getCompileMetaDataWarnings()
		{
			if (modelMetaData != null)
			{
				return modelMetaData.getWarnings();
			}
			else
			{
				return new ArrayList();
			}
		}

		/// <summary>
		/// Without compiled metadata, the result is the stored compile error, if any. With
		/// includeReferences, the model's own full error list is returned as is. Otherwise it is
		/// the model-level error plus the errors of erroneous classes whose mapping file is the
		/// first one.
		/// </summary>
		public virtual System.Collections.IList getCompileMetaDataErrors(bool includeReferences)
		{
			System.Collections.ArrayList errors = new System.Collections.ArrayList();
			if (modelMetaData == null)
			{
				if (metaDataError != null)
					errors.Add(metaDataError);
				return errors;
			}

			if (includeReferences)
				return modelMetaData.GetErrors();

			if (modelMetaData.hasError())
				errors.Add(modelMetaData.getError());

			System.Collections.IEnumerator it = getAllClasses().GetEnumerator();
			while (it.MoveNext())
			{
				MdClass cls = (MdClass) it.Current;
				MdDataObjectsFile containingFile = cls.getMdPackage().getJdoFile();
				if ((object) containingFile == jdoFileList[0] && cls.hasErrors())
				{
					foreach (object err in cls.getClassMetaData().GetErrors())
					{
						errors.Add(err);
					}
				}
			}
			return errors;
		}

		/// <summary>
		/// Only classes from the first mapping file are checked, and only MetadataException
		/// instances are reported. A class-level error wins: when the class itself has an error,
		/// its fields are not examined; otherwise each erroneous field contributes its first error,
		/// tagged with that field.
		/// </summary>
		public virtual System.Collections.IList getMDErrors()
		{
			IList mdErrs = new ArrayList();
			if (this.modelMetaData != null)
			{
				System.Collections.IList classesInErr = this.getAllClasses();
				
				for (IEnumerator it = classesInErr.GetEnumerator(); it.MoveNext(); )
				{
					MdClass cls = (MdClass) it.Current;
					
					MdDataObjectsFile containingFile = cls.getMdPackage().getJdoFile();
					
					//NOTE:For the time being, PMG can handle multiple mappings files (including overlapping) 
					//of mapping information. PMG reports only errors from the first mapping file: 
					if ((object) containingFile == this.jdoFileList[0])
					{
						if (cls.hasErrors())
						{
							System.Exception ex;
							if (cls.hasError())
							{
								ex = cls.getError().get();
								if (ex is Telerik.OpenAccess.Exceptions.MetadataException)
								{
									MdErrorHandler eObj = MdErrorHandler.getInstance(ex);
									eObj.setClass(cls);
									mdErrs.Add(eObj);
								}
							}
							else
							{
								IList fListInErr = (IList) cls.getFieldList();
								if (fListInErr != null)
								{
									for (int i = fListInErr.Count, j = 0; j < i; j++)
									{
										MdField f = (MdField) fListInErr[j];
										if (f.hasErrors())
										{
											ex = f.getFirstError().get();
											if (ex is Telerik.OpenAccess.Exceptions.MetadataException)
											{
												MdErrorHandler eObj = MdErrorHandler.getInstance(ex);
												eObj.setField(f);
												mdErrs.Add(eObj);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return mdErrs;
		}

		/// <summary>
		/// For prefix ext, ext.type, ext.enabled and ext.class fill the basic settings, and every
		/// key like ext.class.size adds argument size. ext.class itself lacks the trailing dot, so
		/// it is not added as an argument.
		/// </summary>
		private void  loadExternalizer(System.Collections.IDictionary p, string ext, MdExternalizer e)
		{
			e.setTypeName((string) p[ext + ".type"]);
			e.setEnabled(getBoolean(p, ext + ".enabled", false));
			e.setExternalizerStr((string) p[ext + ".class"]);

			SupportClass.SetSupport keys = new SupportClass.HashSetSupport(p);
			string prefix = ext + ".class.";
			System.Collections.IEnumerator it = ((System.Collections.IEnumerable) keys).GetEnumerator();
			while (it.MoveNext())
			{
				string key = (string) it.Current;
				if (key.StartsWith(prefix, StringComparison.Ordinal))
				{
					string argName = key.Substring(prefix.Length);
					e.getArgs()[argName] = p[key];
				}
			}
		}

		/// <summary>
		/// Every file is re-parsed and analyzed with per-file failures logged; the finally block
		/// reloads project classes even if an unexpected error escapes.
		/// </summary>
		public virtual void  reload()
		{
			try
			{
				for (int i = jdoFileList.Count, j = 0; j < i; j++)
				{
					MdDataObjectsFile jdoFile = (MdDataObjectsFile) jdoFileList[j];
					try
					{
						jdoFile.getDocument();
						jdoFile.analyze();
					}
					catch (System.Exception err)
					{
						getLogger().error(err);
					}
				}
			}
			finally
			{
				reloadProjectClasses();
			}
		}

		/// <summary>
		/// Clears props, then copies every key under property plus a dot with the prefix stripped:
		/// property p with keys p and p.x returns the value of p and stores x. Returns null when
		/// the main key is absent.
		/// </summary>
		private string getClassAndProps(Telerik.OpenAccess.SPI.PropertySet p, string property, MdPropertySet props)
		{
			props.clear();
			string className = getProperty(p, property);
			string prefix = property + ".";
			foreach (string key in p.Keys)
			{
				if (key.StartsWith(prefix, StringComparison.Ordinal))
				{
					props.getValues()[key.Substring(prefix.Length)] = getProperty(p, key);
				}
			}
			return className;
		}

		/// <summary>
		/// Re-parses each mapping file, logging failures per file, then rebuilds all derived lists
		/// once.
		/// </summary>
		public virtual void  retryJdoFiles()
		{
			for (int i = jdoFileList.Count, j = 0; j < i; j++)
			{
				MdDataObjectsFile jdoFile = (MdDataObjectsFile) jdoFileList[j];
				try
				{
					jdoFile.getDocument();
				}
				catch (System.Exception err)
				{
					logger.error(err);
				}
			}
			syncAllClassesAndInterfaces();
		}

		/// <summary>
		/// A missing key or null value gives the default; text that is not an integer raises
		/// DataObjectsFatalUserException naming the key.
		/// </summary>
		private int getInt(System.Collections.IDictionary p, string s, int def)
		{
			string value = p.Contains(s) ? (string) p[s] : null;
			if (value == null)
				return def;
			try
			{
				return int.Parse(value);
			}
			catch (System.FormatException ex)
			{
				throw new DataObjectsFatalUserException("Expected int: " + s, ex);
			}
		}

		/// <summary>
		/// Only the text true, in any case, gives true; any other present value such as yes or 1
		/// gives false.
		/// </summary>
		private bool getBoolean(System.Collections.IDictionary p, string s, bool def)
		{
			string value = p.Contains(s) ? (string) p[s] : null;
			if (value == null)
				return def;
			return value.Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Collects every package name across all mapping files and measures their shared
		/// dot-separated prefix through MdUtils.
		/// </summary>
		public virtual int getCommonPackagePrefixLength()
		{
			System.Collections.ArrayList names = new System.Collections.ArrayList();
			for (int i = jdoFileList.Count - 1; i >= 0; i--)
			{
				MdDataObjectsFile jdoFile = (MdDataObjectsFile) jdoFileList[i];
				System.Collections.IList packages = jdoFile.getPackageList();
				for (int j = packages.Count - 1; j >= 0; j--)
				{
					MdPackage pkg = (MdPackage) packages[j];
					names.Add(pkg.getName());
				}
			}
			return MdUtils.getCommonPrefixLength(names, '.');
		}

		public virtual string getPmfClassName()
		{
			return pmfClassName;
		}

		public virtual bool getOptimistic()
		{
			return optimistic;
		}

		public virtual void  setOptimistic(bool optimisticParam)
		{
			optimistic = optimisticParam;
			setDirty(true);
		}

		public virtual bool getRetainValues()
		{
			return retainValues;
		}

		public virtual void  setRetainValues(bool retainValuesParam)
		{
			retainValues = retainValuesParam;
			setDirty(true);
		}

		public virtual bool getRestoreValues()
		{
			return restoreValues;
		}

		public virtual void  setRestoreValues(bool restoreValuesParam)
		{
			restoreValues = restoreValuesParam;
			setDirty(true);
		}

		public virtual bool getIgnoreCache()
		{
			return ignoreCache;
		}

		public virtual void  setIgnoreCache(bool ignoreCacheParam)
		{
			ignoreCache = ignoreCacheParam;
			setDirty(true);
		}

		public virtual bool getNontransactionalRead()
		{
			return nontransactionalRead;
		}

		public virtual void  setNontransactionalRead(bool nontransactionalReadParam)
		{
			nontransactionalRead = nontransactionalReadParam;
			setDirty(true);
		}

		public virtual bool getNontransactionalWrite()
		{
			return nontransactionalWrite;
		}

		public virtual void  setNontransactionalWrite(bool nontransactionalWriteParam)
		{
			nontransactionalWrite = nontransactionalWriteParam;
			setDirty(true);
		}

		public virtual bool getMultithreaded()
		{
			return multithreaded;
		}

		public virtual void  setMultithreaded(bool multithreadedParam)
		{
			multithreaded = multithreadedParam;
			setDirty(true);
		}

		public virtual bool isEngineRunning()
		{
			return pmf != null;
		}

		/// <summary>
		/// The workbench form, as used by startEngine.
		/// </summary>
		public Telerik.OpenAccess.SPI.PropertySet toProperties()
		{
			return toProperties(true);
		}

		/// <summary>
		/// Serializes settings with a PropertySaver into memory and reads them back, so the result
		/// is a fresh PropertySet independent of later edits; isDirty and setDirty compare these
		/// snapshots.
		/// </summary>
		public Telerik.OpenAccess.SPI.PropertySet toProperties(bool forWorkbench)
		{
			MemoryStream stream = new MemoryStream(1024);
			PropertySaver saver = new PropertySaver();
			saveProps(saver, saver, forWorkbench);
			saver.store(stream);
			stream.Position = 0L;
			return TeldaTor.ConversionHelper.LoadPropertySet(stream, new Telerik.OpenAccess.SPI.PropertySet());
		}

        /// <summary>
        /// One parser and outputter are reused, re-initialised for each file; roots come back in
        /// jdoFileList order, one per file.
        /// </summary>
        public virtual DataObjectsRoot[] parseJdoFiles()
		{
			int count = jdoFileList.Count;
			var roots = new DataObjectsRoot[count];

			var parser = new MetaDataParser();
			parser.DoNotHandleArtificialNodes = true;
			var handler = new SAXOutputter(parser);
			
            for (int i = 0; i < count; i++)
            {
                MdDataObjectsFile jdoFile = (MdDataObjectsFile)jdoFileList[i];
                parser.init(jdoFile.getSourceName());
                handler.output(jdoFile.getDocument());
                parser.HandleRootExtensions(jdoFile.getRootNode());
                roots[i] = parser.getJdoRoot();
            }

			return roots;
		}
		
		
		/// <summary>
		/// Runs the completion step directly on the calling thread.
		/// </summary>
		private void  databaseMetaDataParseComplete()
		{
			AnonymousClassRunnable runnable = new AnonymousClassRunnable(this);
			runnable.RunParallel();
		}

		/// <summary>
		/// Holds the project lock for the whole compile. Returns false without work when metadata
		/// is compiled and up to date and force is off; otherwise discards old metadata, builds a
		/// metadata-only factory that continues past metadata errors, and returns true. Any failure
		/// is stored in metaDataError and rethrown wrapped.
		/// </summary>
		public virtual bool compileMetaData(bool quiet, bool force)
		{
			bool goOn;
			lock (this)
			{
				if (!force && (isMetaDataCompiled() && isMetaDataUpToDate()))
					return false;
				try
				{
					metaDataCompileBusy = true;
					this.clearMetaData();

					if (!quiet)
						logger.info("Compiling meta data ...");
					
					long startTime = System.DateTime.UtcNow.Ticks;
					
					Telerik.OpenAccess.SPI.PropertySet projInfo = this.configProps;
					ConfigInfo config = (new TeldaTor.common.config.ConfigParser()).parse(projInfo);
					config.dataObjectsMetaData = this.parseJdoFiles();
					
					LogEventStore log = new LogEventStore();
                    log.LogEvents = "none";
					StorageManagerFactoryBuilder builder = new StorageManagerFactoryBuilder();
					builder.LogEventStore = log;
					builder.Config = config;
					builder.Loader = this.getProjectClassLoader();
					builder.OnlyMetaData = true;
					builder.IgnoreConFactoryProperties = true;
					
					builder.ContinueAfterMetaDataError = true;
					
					smf = builder.createStorageManagerFactory();
					modelMetaData = smf.getModelMetaData();

					// Ticks are 100 ns, so dividing by 10000 gives milliseconds: 25,000,000 ticks
					// elapsed logs 2500 ms.
					int elapsed = (int) ((System.DateTime.UtcNow.Ticks - startTime) / 10000);
					if (!quiet)
						logger.info("Meta data compiled in " + elapsed + " ms");

					// Errors collected in the model are thrown here so the catch block records
					// them; modelMetaData stays set but isMetaDataCompiled turns false because
					// metaDataError is set.
					if (modelMetaData.hasErrors())
					{
						throw modelMetaData.getFirstError().Throw();
					}
				}
				catch (System.Exception t)
				{
					metaDataError = t;
					TeldaTor.ExceptionWrapper w = new TeldaTor.ExceptionWrapper(t);
					throw w.Throw();
				}
				finally
				{
					// Runs on success and on failure, so metaDataUpToDate is set true even after
					// an error; the next non-forced compile still proceeds because
					// isMetaDataCompiled is false while metaDataError is set.
					metaDataCompileBusy = false;
					metaDataParseComplete();
				}
				goOn = true;
			}
			return goOn;
		}
		
		/// <summary>
		/// When compilation succeeded, database metadata is remapped against the data store's
		/// current metadata, ignoring remap failures; otherwise any database metadata is unmapped.
		/// Per-class metadata is then pushed to every class.
		/// </summary>
		private void  metaDataParseComplete()
		{
			if (isMetaDataCompiled())
			{
				MdDataStore ds = getDataStore();

				if (databaseMetaData != null && ds != null)
				{
					try
					{
						databaseMetaData.remap(ds.getCurrentJdbcMetaData());
					}
					catch (System.Exception t)
					{
                        GC.KeepAlive(t);
					}
				}
			}
			else
			{
				if (databaseMetaData != null)
				{
					databaseMetaData.unmap();
				}
			}

			AnonymousClassRunnable1 runnable = new AnonymousClassRunnable1(this);
			runnable.RunParallel();
		}
		
		/// <summary>
		/// The old factory is destroyed before being dropped, and the compile error is forgotten
		/// along with the model.
		/// </summary>
		private void  clearMetaData()
		{
			modelMetaData = null;
			if (smf != null)
			{
				smf.destroy();
				smf = null;
			}
			metaDataUpToDate = false;
			metaDataError = null;
		}
		
		public virtual bool isMetaDataUpToDate()
		{
			return metaDataUpToDate;
		}
		
		public virtual bool isMetaDataCompileBusy()
		{
			return metaDataCompileBusy;
		}
		
		public virtual void  clearDatabaseMetaData()
		{
			databaseMetaData = null;
			databaseUpToDate = false;
			databaseMetaDataError = null;
		}
		
		public virtual bool isDatabaseUpToDate()
		{
			return databaseUpToDate;
		}
		
		public virtual bool isDatabaseParsed()
		{
			return databaseMetaData != null;
		}
		
		/// <summary>
		/// Both a model and the absence of a recorded error are needed; a compile that produced a
		/// model with errors does not count.
		/// </summary>
		public virtual bool isMetaDataCompiled()
		{
			return modelMetaData != null && metaDataError == null;
		}
		
		public virtual System.Exception getMetaDataError()
		{
			return metaDataError;
		}
		
		/// <summary>
		/// Any running engine is stopped first, and metadata is compiled quietly only if stale. The
		/// factory receives the workbench properties plus freshly parsed mapping roots, with
		/// connection factory properties ignored.
		/// </summary>
		public virtual void  startEngine()
		{
			stopEngine();
			compileMetaData(true, false);
			logger.info("Engine starting ...");
			
			DateTime s = DateTime.UtcNow;
			long startTime = s.Ticks;
			Telerik.OpenAccess.SPI.PropertySet projInfo = this.toProperties();
			
			projInfo["valvirel.dataObjectsMetaData"] = parseJdoFiles();
			projInfo["valvirel.ignore.con.factory.props"] = "true";
			pmf = new PersistenceManagerFactoryImp(projInfo, getProjectClassLoader());
			
			int elapsed = (int) ((DateTime.UtcNow.Ticks - startTime) / 10000);
			logger.info("Engine started in " + elapsed + " ms");
            fireProjectEvent(MdProjectEvent.ID_ENGINE_STARTED);
		}
		
		/// <summary>
		/// Does nothing when no engine is running; otherwise closes the factory and fires
		/// ID_ENGINE_STOPPED only after pmf is cleared.
		/// </summary>
		public virtual void  stopEngine()
		{
			if (pmf != null)
			{
				((TeldaTor.PersistenceManagerFactory) pmf).close("Shutdown pmf server.");
				logger.info("Engine stopped");
				pmf = null;
                fireProjectEvent(MdProjectEvent.ID_ENGINE_STOPPED);
			}
		}
		
		public virtual OpenAccessPersistenceManagerFactory getPmf()
		{
			return pmf;
		}
		
		public virtual TeldaTor.metadata.ModelMetaData getJdoMetaData()
		{
			return modelMetaData;
		}
		
		public virtual DatabaseMetaData getDatabaseMetaData()
		{
			return databaseMetaData;
		}
		
		/// <summary>
		/// Compiles metadata with logging on first use, then returns the innermost wrapped factory
		/// cast to the relational type.
		/// </summary>
		public virtual RelationalStorageManagerFactory getJdbcStorageManagerFactory()
		{
			if (smf == null)
				compileMetaData(false, false);
			return (RelationalStorageManagerFactory) getInnerSmf();
		}

		/// <summary>
		/// Follows getInnerStorageManagerFactory until it returns null; with factories A wrapping B
		/// wrapping C, C is returned. smf must be non-null.
		/// </summary>
		private StorageManagerFactory getInnerSmf()
		{
			StorageManagerFactory innerSmf = smf;
			for (;;)
			{
				StorageManagerFactory candidate = innerSmf.getInnerStorageManagerFactory();
				if (candidate == null)
					break;
				innerSmf = candidate;
			}
			return innerSmf;
		}

		/// <summary>
		/// createPool is called on every request before the connection source is returned.
		/// </summary>
		public virtual RelationalConnectionSource getJdbcConnectionSource()
		{
			RelationalStorageManagerFactory factory = getJdbcStorageManagerFactory();
			factory.createPool();
			
			return factory.ConnectionSource;
		}
		
		/// <summary>
		/// Passes -1 for the last argument of getConnection.
		/// </summary>
		public virtual Connection getJdbcConnection(bool highPriority, bool autoCommit)
		{
			RelationalConnectionSource connSource = getJdbcConnectionSource();
			return connSource.getConnection(highPriority, autoCommit, - 1);
		}
		
		/// <summary>
		/// A null connection is ignored, and a failure while returning is logged rather than
		/// thrown.
		/// </summary>
		public virtual void  returnJdbcConnection(Connection con)
		{
			if (con != null)
			{
				try
				{
					getJdbcConnectionSource().returnConnection(con, - 1, false);
				}
				catch (System.Exception t)
				{
					getLogger().error(t);
				}
			}
		}

		public virtual void  jdoFileChanged()
		{
			fireProjectEvent(MdProjectEvent.ID_DIRTY_FLAG);
		}

		public virtual void  jdoQueryFileChanged()
		{
			fireProjectEvent(MdProjectEvent.ID_DIRTY_FLAG);
		}
		
		public virtual bool getUseCache()
		{
			return useCache;
		}
		
		/// <summary>
		/// Turning the cache off also disables the query cache; turning it back on leaves the query
		/// cache as it was.
		/// </summary>
		public virtual void  setUseCache(bool useCacheParam)
		{
			useCache = useCacheParam;
			setDirty(true);
			if (!useCacheParam)
				setQueryCacheEnabled(false);
		}
		
		public virtual bool isQueryCacheEnabled()
		{
			return queryCacheEnabled;
		}
		
		public virtual void  setQueryCacheEnabled(bool queryCacheEnabledParam)
		{
			queryCacheEnabled = queryCacheEnabledParam;
			setDirty(true);
		}
		
		public virtual string getMaxQueriesToCache()
		{
			return resolveToken(maxQueriesToCacheT);
		}
		
		public virtual string getMaxQueriesToCacheT()
		{
			return maxQueriesToCacheT;
		}
		
		public virtual void  setMaxQueriesToCacheT(string val)
		{
			maxQueriesToCacheT = val;
			setDirty(true);
		}
		
		public virtual string getCacheMaxObjects()
		{
			return resolveToken(cacheMaxObjectsT);
		}
		
		public virtual string getCacheMaxObjectsT()
		{
			return cacheMaxObjectsT;
		}
		
		public virtual void  setCacheMaxObjectsT(string s)
		{
			cacheMaxObjectsT = s;
		}
		
		/// <summary>
		/// A new pick-list value is built on each call, so changing it has no effect until passed
		/// back to setCacheListener.
		/// </summary>
		public virtual MdValue getCacheListener()
		{
			MdClassNameValue val = new MdClassNameValue(cacheListenerClass);
			val.setPickList(PickLists.CLUSTER_TRANSPORT);
			val.setOnlyFromPickList(false);
			return val;
		}
		
		/// <summary>
		/// Blank or whitespace-only text is stored as null.
		/// </summary>
		public virtual void  setCacheListener(MdValue v)
		{
			cacheListenerClass = v.getText();
			if (cacheListenerClass != null && cacheListenerClass.Trim().Length == 0)
				cacheListenerClass = null;
			createCacheListener();
		}
		
		private void  createCacheListener()
		{
		}

		public virtual IList getPerfPropsList()
		{
			return perfProps.getPropertyList();
		}

		public virtual IList getCachePropsList()
		{
			return cacheListenerProps.getPropertyList();
		}

		public virtual IList getLogDownloaderPropsList()
		{
			return logDownloaderProps.getPropertyList();
		}

		/// <summary>
		/// Joins the protocol strings of protocols exported on startup with commas: A and C
		/// exported with B not gives A,C. With none exported the result is the text false.
		/// </summary>
		public virtual string getRemoteAccess()
		{
			StringBuilder sb = new StringBuilder();
			int n = remoteList.Count;
			bool first = true;
			for (int i = 0; i < n; i++)
			{
				MdRemoteProtocol remoteProtocol = (MdRemoteProtocol) remoteList[i];
				if (remoteProtocol.isExportOnStartup())
				{
					if (first)
						first = false;
					else
						sb.Append(',');
					
					sb.Append(remoteProtocol.getProtocolStr());
				}
			}
			
			if (sb.Length != 0)
				return sb.ToString();
			else
				return "false";
		}

		public virtual bool isAllowRemotePMs()
		{
			return allowRemotePMs;
		}
		
		public virtual void  setAllowRemotePMs(bool allowRemotePMsParam)
		{
			this.allowRemotePMs = allowRemotePMsParam;
		}
		
		public virtual string getRemoteUsername()
		{
			return remoteUsername;
		}
		
		public virtual void  setRemoteUsername(string remoteUsernameParam)
		{
			this.remoteUsername = remoteUsernameParam;
		}
		
		public virtual string getRemotePassword()
		{
			return remotePassword;
		}
		
		public virtual void  setRemotePassword(string remotePasswordParam)
		{
			this.remotePassword = remotePasswordParam;
		}
		
		/// <summary>
		/// Empty text shows the default 2388 through the value's default text.
		/// </summary>
		public virtual MdValue getRmiRegistryPort()
		{
			MdValue r = new MdValueInt(rmiRegistryPort);
			r.setDefText("2388");
			return r;
		}
		
		public virtual void  setRmiRegistryPort(MdValue v)
		{
			rmiRegistryPort = v.getText();
		}
		
		public virtual MdValue getServerPort()
		{
			MdValue r = new MdValueInt(serverPort);
			r.setDefText("auto");
			return r;
		}
		
		public virtual void  setServerPort(MdValue v)
		{
			serverPort = v.getText();
		}

		public virtual MdValue getDefaultFlushThreshold()
		{
			MdValue r = new MdValueInt(defaultFlushThreshold);
			r.setDefText("0");
			return r;
		}
		
		public virtual void  setDefaultFlushThreshold(MdValue v)
		{
			defaultFlushThreshold = v.getText();
		}

		/// <summary>
		/// Null is reported as an empty string, and setRemoteHost maps empty back to null, so the
		/// two round-trip.
		/// </summary>
		public virtual string getRemoteHost()
		{
			return remoteHost == null ? string.Empty : remoteHost;
		}
		
		public virtual void  setRemoteHost(string remoteHostParam)
		{
			if (string.IsNullOrEmpty(remoteHostParam))
			{
				this.remoteHost = null;
			}
			else
			{
				this.remoteHost = remoteHostParam;
			}
		}

		public virtual bool isHyperdrive()
		{
			return hyperdrive;
		}
		
		public virtual void  setHyperdrive(bool hyperdriveParam)
		{
			this.hyperdrive = hyperdriveParam;
		}
		
		/// <summary>
		/// An empty class list counts as loaded; otherwise at least one class must have a resolved
		/// type.
		/// </summary>
		public virtual bool hasLoadedClasses()
		{
			int n = allClasses.Count;
			if (n == 0)
				return true;
			
			for (int i = 0; i < n; i++)
			{
				MdClass info = (MdClass) allClasses[i];
				if (info.getCls() != null)
					return true;
			}
			return false;
		}
		
		public virtual MetaDataUtils getMdutils()
		{
			return mdutils;
		}
		
		public virtual string resolveToken(string token)
		{
			if (tokenProps == null || token == null)
				return token;
			
			int n = token.Length;
			if (n < 3)
				return token;
			
			if (token[0] == '@' && token[n - 1] == '@')
			{
				string tk = token.Substring(1, (n - 1) - (1));
				if (tokenProps.Contains(tk))
				{
					string r = (string) tokenProps[tk];
					if (r != null)
						return r;
				}
			}
			return token;
		}
		
		public virtual bool isPmpoolEnabled()
		{
			return pmpoolEnabled;
		}
		
		public virtual void  setPmpoolEnabled(bool pmpoolEnabledParam)
		{
			this.pmpoolEnabled = pmpoolEnabledParam;
		}
		
		public virtual string getPmpoolMaxIdle()
		{
			return resolveToken(pmpoolMaxIdleT);
		}
		
		public virtual MdValue getPmpoolMaxIdleT()
		{
			MdValue r = new MdValue(pmpoolMaxIdleT);
			r.setDefText("8");
			return r;
		}
		
		/// <summary>
		/// Returns null for null or whitespace-only input, otherwise the trimmed text.
		/// </summary>
		private static string trim(string s)
		{
			if (s == null)
				return s;
			
			s = s.Trim();
			if (s.Length == 0)
				return null;
			
			return s;
		}
		
		public virtual void  setPmpoolMaxIdleT(MdValue v)
		{
			pmpoolMaxIdleT = trim(v.getText());
		}
		
		public virtual bool isRemotePmpoolEnabled()
		{
			return remotePmpoolEnabled;
		}
		
		public virtual void  setRemotePmpoolEnabled(bool remotePmpoolEnabledParam)
		{
			this.remotePmpoolEnabled = remotePmpoolEnabledParam;
		}
		
		public virtual string getRemotePmpoolMaxIdle()
		{
			return resolveToken(remotePmpoolMaxIdleT);
		}
		
		public virtual MdValue getRemotePmpoolMaxIdleT()
		{
			MdValue r = new MdValue(remotePmpoolMaxIdleT);
			r.setDefText("2");
			return r;
		}
		
		public virtual void  setRemotePmpoolMaxIdleT(MdValue v)
		{
			remotePmpoolMaxIdleT = trim(v.getText());
		}
		
		public virtual string getRemotePmpoolMaxActive()
		{
			return resolveToken(remotePmpoolMaxActiveT);
		}
		
		public virtual MdValue getRemotePmpoolMaxActiveT()
		{
			MdValue r = new MdValue(remotePmpoolMaxActiveT);
			r.setDefText("5");
			return r;
		}
		
		public virtual void  setRemotePmpoolMaxActiveT(MdValue v)
		{
			remotePmpoolMaxActiveT = trim(v.getText());
		}
		
		public virtual System.Collections.IList getClassDiagramList()
		{
			return classDiagramList;
		}
		
		/// <summary>
		/// Replaces the list object itself, so isDirty and the add/remove methods afterwards work
		/// on the caller's list.
		/// </summary>
		public virtual void  setClassDiagramList(System.Collections.IList classDiagramListParam)
		{
			classDiagramList = classDiagramListParam;
		}
		
		public virtual void  addClassDiagram(ClassDiagram diagram)
		{
			classDiagramList.Add(diagram);
		}
		
		public virtual void  removeClassDiagram(ClassDiagram diagram)
		{
			classDiagramList.Remove(diagram);
		}
		
		public virtual MdValue getDatastoreTxLocking()
		{
			MdValue val = new MdValue(datastoreTxLocking);
			val.setPickList(PickLists.DATASTORE_TX_LOCKING);
			val.setDefText("LOCKING_FIRST");
			return val;
		}
		
		public virtual void  setDatastoreTxLocking(MdValue v)
		{
			this.datastoreTxLocking = v.getText();
		}
		
		public virtual MdValue getLogDownloader()
		{
			MdClassNameValue val = new MdClassNameValue(logDownloaderClass);
			val.setDefText(typeof(LogDownloader).FullName);
			val.setOnlyFromPickList(false);
            return val;
		}
		
		public virtual void  setLogDownloader(MdValue v)
		{
			logDownloaderClass = v.getText();
			if (logDownloaderClass != null && logDownloaderClass.Trim().Length == 0)
				logDownloaderClass = null;
			createLogDownloader();
		}
		
		/// <summary>
		/// Without a configured class name a plain LogDownloader is created; otherwise the named
		/// class is instantiated and cast to LogDownloader. The finally block binds whatever was
		/// created to the property set, null if creation threw, and the exception propagates.
		/// </summary>
		private void createLogDownloader()
		{
			TeldaTor.logging.LogDownloader logDLoader = null;
			try
			{
				System.String cname = logDownloaderClass;
				if (cname == null)
				{
					logDLoader = new LogDownloader();
				}
				else
				{
					logDLoader = (LogDownloader)
						TeldaTor.util.BeanUtils.newInstance(cname, getProjectClassLoader(), TeldaTor.util.classhelper.ClassHelper.get().FromClass(typeof(TeldaTor.logging.LogDownloader)));
				}
			}
			finally
			{
				logDownloaderProps.setBean(logDLoader);
			}
		}

		public virtual MdValue getMetricSnapshotIntervalMs()
		{
			MdValue val = new MdValue(metricSnapshotIntervalMs);
			val.setDefText("1000");
			return val;
		}
		
		public virtual void  setMetricSnapshotIntervalMs(MdValue v)
		{
			this.metricSnapshotIntervalMs = v.getText();
		}
		
		public virtual MdValue getMetricStoreCapacity()
		{
			MdValue val = new MdValue(metricStoreCapacity);
			val.setDefText("3600");
			return val;
		}
		
		public virtual void  setMetricStoreCapacity(MdValue v)
		{
			this.metricStoreCapacity = v.getText();
		}

		public virtual System.Collections.IList getUserBaseMetrics()
		{
			return userBaseMetrics;
		}
		
		public virtual System.IO.FileInfo getSrcDir()
		{
			return srcDir;
		}
		
		public virtual void  setSrcDir(System.IO.FileInfo srcDirParam)
		{
			this.srcDir = srcDirParam;
		}
		
		/// <summary>
		/// Collects collection fields with no element type and map fields missing either the
		/// element or the key type, across all classes.
		/// </summary>
		public virtual System.Collections.IList getCollectionAndMapFieldsInError()
		{
			System.Collections.IList classes = getAllClasses();
			
			System.Collections.ArrayList l = new System.Collections.ArrayList();
			
			for (System.Collections.IEnumerator it = classes.GetEnumerator(); it.MoveNext(); )
			{
				MdClass cls = (MdClass) it.Current;
				
				for (System.Collections.IEnumerator it2 = cls.getFieldList().GetEnumerator(); it2.MoveNext(); )
				{
					MdField field = (MdField) it2.Current;
					switch (field.getCategory())
					{
						
						case MdStatics.CATEGORY_COLLECTION:
							if (field.getElementTypeStr() == null)
							{
								l.Add(field);
							}
							break;
						
						case MdStatics.CATEGORY_MAP:
							if (field.getElementTypeStr() == null || field.getKeyTypeStr() == null)
							{
                                l.Add(field);
							}
							break;
					}
                }
			}
			return l;
		}
		public virtual System.Exception getDatabaseMetaDataError()
		{
			return databaseMetaDataError;
		}
		
		public virtual System.IO.FileInfo getCurrentQueryDir()
		{
			return currentQueryDir;
		}
		
		public virtual void  setCurrentQueryDir(System.IO.FileInfo currentQueryDirParam)
		{
			currentQueryDir = currentQueryDirParam;
		}
		
		public virtual MdValue getPmCacheRefType()
		{
			MdValue val = new MdValue(pmCacheRefType);
			val.setPickList(PickLists.PM_CACHE_REF_TYPE);
			val.setDefText("AUTO");
			return val;
		}
		
		public virtual void  setPmCacheRefType(MdValue v)
		{
            pmCacheRefType = v.getText();
		}
	
        public event MdDsTypeChangedListenerDelegate MdDsTypeChangedListenerDelegateVar;

		protected virtual void  OnMdDsTypeChanged(MdDsTypeChangedEvent eventParam)
		{
            if (MdDsTypeChangedListenerDelegateVar != null)
			{
                MdDsTypeChangedListenerDelegateVar(this, eventParam);
			}
		}
		public virtual void  addMdDsTypeChangedListener(MdDsTypeChangedListener listener)
		{
			listenerList.addListener(listener);
		}
		
		public virtual void  removeMdDsTypeChangedListener(MdDsTypeChangedListener listener)
		{
			listenerList.removeListener(listener);
		}
		
		/// <summary>
		/// Listeners are called in order until one consumes the event; later listeners are then
		/// skipped.
		/// </summary>
		public virtual void  dataStoreTypeChanged(object event_sender, MdDsTypeChangedEvent evt)
		{
			System.Collections.IEnumerator listeners = listenerList.getListeners(typeof (MdDsTypeChangedListener));
			while (listeners.MoveNext() && !evt.isConsumed())
			{
				MdDsTypeChangedListener listener = (MdDsTypeChangedListener) listeners.Current;
				listener.dataStoreTypeChanged(this, evt);
			}
		}
	
		public virtual System.Collections.IList getExternalizerList()
		{
			return externalizerList;
		}
		
		/// <summary>
		/// Only marks the project dirty; externalized types are registered with mdutils on the next
		/// full rebuild.
		/// </summary>
		public virtual void  addExternalizer(MdExternalizer e)
		{
			externalizerList.Add(e);
			setDirty(true);
		}
		
		public virtual void  removeExternalizer(MdExternalizer e)
		{
			externalizerList.Remove(e);
			setDirty(true);
		}

		public virtual bool isUpgraded()
		{
			return upgraded;
		}

		/// <summary>
		/// Pick list restricted to the three mode names, preset to the current mode.
		/// </summary>
		public virtual MdValue getPropFillModeStr()
		{
            MdValue val = new MdValue();

            ArrayList pick = new ArrayList(3);
            pick.Add("Minimal");
            pick.Add("Preserve");
            pick.Add("Verbose");

            val.setPickList(pick);
            val.setOnlyFromPickList(true);
            val.setText(getPropFillModeString());

            return val;
		}
		
		/// <summary>
		/// Any value outside 0 to 2 reads as Preserve.
		/// </summary>
		private string getPropFillModeString()
		{
			switch (propFillMode)
			{
				case 0: 
					return "Minimal";
				
				case 1:  
					return "Preserve";
				
				case 2: 
					return "Verbose";
			}
			
			return "Preserve";
		}
		
		/// <summary>
		/// Marks dirty before parsing, even if the text selects the current mode.
		/// </summary>
		public virtual void  setPropFillModeStr(MdValue propFillModeParam)
		{
			setDirty(true);
			
			string text = propFillModeParam.getText();
			setPropFillModeString(text);
        }
		
		/// <summary>
		/// Case-sensitive: Minimal gives 0, Verbose gives 2, and null or any other text gives 1.
		/// </summary>
		private void  setPropFillModeString(string text)
		{
			if (text != null)
			{
				if (text.Equals("Minimal"))
				{
					propFillMode = 0;
				}
				else if (text.Equals("Verbose"))
				{
					propFillMode = 2;
				}
				else
				{
					propFillMode = 1;
				}
			}
			else
			{
				propFillMode = 1;
			}
		}
		
		public virtual bool isSplitPropFile()
		{
			return splitPropFile;
		}
		
		public virtual void  setSplitPropFile(bool splitPropFileParam)
		{
			this.splitPropFile = splitPropFileParam;
			setDirty(true);
		}
		
		public virtual int getPropFillMode()
		{
			return propFillMode;
		}
		
		/// <summary>
		/// Stored without checks and without marking the project dirty; out-of-range values read as
		/// Preserve.
		/// </summary>
		public virtual void  setPropFillMode(int propFillModeParam)
		{
			this.propFillMode = propFillModeParam;
		}
		
		/// <summary>
		/// Returns the main properties text and the workbench text, both UTF-8 decoded; the second
		/// is empty when the properties are not split, because nothing is written to its stream.
		/// </summary>
		public virtual System.Collections.IList getFilePreviewText()
		{
			MemoryStream prStream = new MemoryStream(1024);
			MemoryStream wbStream = new MemoryStream(1024);
			
			saveProps(prStream, wbStream);
			
			string prText = System.Text.Encoding.UTF8.GetString(prStream.ToArray());
			string wbText = System.Text.Encoding.UTF8.GetString(wbStream.ToArray());
			
			var l = new System.Collections.ArrayList(2) {prText, wbText};
		    return l;
		}
		
		/// <summary>
		/// An existing project file is loaded first so settings written by others are kept. When
		/// split, workbench keys and their comment headers are removed from the main saver and a
		/// separate saver receives workbench settings; otherwise both roles share one saver.
		/// </summary>
		private void  saveProps(System.IO.Stream prOut, System.IO.Stream wbOut)
		{
			PropertySaver wr = new PropertySaver();
			wr.setMode(propFillMode);

			bool fileexists = false;
            if (file != null)
            {
                if (System.IO.File.Exists(file.FullName))
                {
                    fileexists = true;
                }
                else
                {
                    fileexists = System.IO.Directory.Exists(file.FullName);
                }
            }

			if (file != null)
			{
				if (fileexists)
				{
					using (System.IO.FileStream fs = new System.IO.FileStream(file.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
					{
						wr.load(fs);
					}
				}
			}
			
			PropertySaver ww;
			if (splitPropFile)
			{
				ww = new PropertySaver();
				ww.setMode(propFillMode);
				
				wr.removePropertyWild("valvirel.workbench");
				wr.removePropertyWild("# Workbench ");
                wr.removePropertyWild("# Telerik Data Access Class Diagrams");
            }
			else
			{
				ww = wr;
			}
			
			saveProps(wr, ww, false);
			
			wr.store(prOut);
            if (splitPropFile)
            {
                ww.store(wbOut);
            }
        }

		/// <summary>
		/// First externalizer whose type name matches exactly, or null.
		/// </summary>
		public virtual MdExternalizer getDefaultExternalizer(string type)
		{
			for (int i = 0, n = externalizerList.Count; i < n; i++)
			{
				MdExternalizer e = (MdExternalizer) externalizerList[i];
				if (e.getTypeName().Equals(type))
				{
					return e;
				}
			}
			return null;
		}

		/// <summary>
		/// False when no data store is set.
		/// </summary>
		public virtual bool isVds()
		{
			return dataStore != null && dataStore.isVds();
		}
		
		public virtual MdProject getMdProject()
		{
			return this;
		}

		public virtual System.Collections.IList getRemoteList()
		{
			return remoteList;
		}

		/// <summary>
		/// dataStore must be set; both mapping lists come straight from it.
		/// </summary>
		public virtual System.Collections.IList getTypeMappings()
		{
			return dataStore.getTypeMappings();
		}

		public virtual System.Collections.IList getJavaTypeMappings()
		{
			return dataStore.getJavaTypeMappings();
		}

		public virtual object getModelMetaData()
		{
			return getJdoMetaData();
		}

		/// <summary>
		/// Marks the database up to date only when database metadata exists, publishes it to all
		/// classes through MdClass's static setter, and fires ID_PARSED_DATABASE.
		/// </summary>
		private class AnonymousClassRunnable
		{
			private readonly MdProject project;

			public AnonymousClassRunnable(MdProject enclosingInstance)
			{
				project = enclosingInstance;
			}

			public virtual void RunParallel()
			{
				if (project.databaseMetaData != null)
					project.databaseUpToDate = true;
				MdClass.setDatabaseMetaData(project.databaseMetaData);
				project.fireProjectEvent(MdProjectEvent.ID_PARSED_DATABASE);
			}
		}

		/// <summary>
		/// Completes a compile attempt: marks metadata up to date, attaches each class's compiled
		/// metadata by QName (null for all when there is no model), then fires ID_PARSED_META_DATA.
		/// </summary>
		private class AnonymousClassRunnable1
		{
			private readonly MdProject project;

			public AnonymousClassRunnable1(MdProject enclosingInstance)
			{
				project = enclosingInstance;
			}

			public virtual void RunParallel()
			{
				project.metaDataUpToDate = true;
				System.Collections.IList classes = project.allClasses;
				for (int n = classes.Count, i = 0; i < n; i++)
				{
					MdClass mdc = (MdClass) classes[i];
					ClassMetaData cmd = project.modelMetaData == null ? null : project.modelMetaData.getClassMetaData(mdc.getQName());
					mdc.setClassMetaData(cmd, true);
				}
				project.fireProjectEvent(MdProjectEvent.ID_PARSED_META_DATA);
			}
		}
	}
}
