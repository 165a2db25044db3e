/*
 * Wraps one metadata XML element and turns it lazily into an editable document tree. The first
 * call to getDocument parses the element and upgrades old extensions. It also builds the package
 * list and adds entries for types found in the source code model that the metadata lacks. Edits to
 * the tree are reported to this object, which passes them on to its own listeners and to the
 * project. save writes the tree back only when it is dirty. A file URL and modification time
 * support detecting outside changes.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using TeldaTor.workbench.types;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class MdDataObjectsFile:MdBase, MdChangeListener, MdEventListener, MdProjectProvider
	{
		public const int STATUS_NOT_LOADED = 1;
		public const int STATUS_NOT_FOUND = 2;
		public const int STATUS_XML_ERROR = 3;
		public const int STATUS_LOADED = 4;
		public const int STATUS_OK = 5;

		/// <summary>
		/// Null is allowed; logging and change notification then do nothing.
		/// </summary>
		private MdProject project = null;
		private XmlElement rootNode=null;
		private System.Uri url=null;
		private MdDocument doc=null;
		/// <summary>
		/// Set by getDocument and createDocument, and read through getStatus.
		/// </summary>
		private int status=STATUS_NOT_LOADED;
		private System.Collections.IList packageList = new System.Collections.ArrayList();
        /// <summary>
        /// Kept at -1 until setLastModified succeeds; while negative, hasFileChanged reports no
        /// change.
        /// </summary>
        private long lastModified = -1;
		/// <summary>
		/// May be null, in which case no classes are added from source.
		/// </summary>
		private CodeModel codeModel;


		
		public MdDataObjectsFile(MdProject project, XmlElement rootNode, CodeModel codeModel)
		{
			this.project = project;
			this.rootNode = rootNode;
			this.codeModel = codeModel;
		}



		public virtual bool isDirty()
		{
			return doc != null && doc.isDirty();
		}

		public virtual void  setDirty(bool dirty)
		{
			if (doc != null)
			{
				doc.setDirty(dirty);
			}
		}

		public virtual void  metaDataChanged(System.Object event_sender, MdChangeEvent e)
		{
			// Listeners are notified before the project, with the project as the event source.
			fireMdChangeEvent(project, null);
			if (project != null)
			{
				project.jdoFileChanged();
			}
		}
		
		public virtual System.Uri getUrl()
		{
			return url;
		}

		public virtual MdProject getProject()
		{
			return project;
		}
		
		public virtual Telerik.OpenAccess.Sdk.Dom.Document getDocument()
		{
			// The tree is built only once; reload clears doc so the next call parses the new root
			// element.
			if (doc == null)
			{
				status = STATUS_NOT_LOADED;
                Telerik.OpenAccess.Sdk.Dom.input.DotNetDOMBuilder jdomBuilder = new Telerik.OpenAccess.Sdk.Dom.input.DotNetDOMBuilder();
				jdomBuilder.setFactory(MdDOMFactory.getInstance());
				XmlElement rootNodeTmp = this.rootNode;
				try
				{
					doc = (MdDocument) jdomBuilder.build(rootNodeTmp);
					upgrade(doc);
				}
				catch (System.Exception)
				{
					status = STATUS_XML_ERROR;
					// Status stays STATUS_XML_ERROR and doc stays null if upgrade failed before
					// assignment, so a later call retries the parse.
					throw ;
				}
				status = STATUS_LOADED;
				analyze();
                // Runs after doc is assigned, so the addPackage calls it makes get this same
                // document back from getDocument instead of starting a new build.
                addClassesFromCodeModel(doc, codeModel);
				// The listener is attached only after loading, so analysis and code-model
				// additions run before this object is subscribed.
				doc.MdChangeListenerDelegateVar += new MdChangeListenerDelegate(this.metaDataChanged);
            }
            return doc;
		}

		private long getLastModified()
		{
			try
			{
				// Only file URLs have a time; any other scheme, a missing path or an exception
				// gives -1.
				if (url.Scheme.Equals("file"))
				{
					System.String path = url.LocalPath;
					if (MdUtils.isStringNotEmpty(path))
					{
						System.IO.FileInfo f = new System.IO.FileInfo(path);
                        if (File.Exists(f.FullName) || Directory.Exists(f.FullName))
                        {
                            // Ticks are 100 ns units; after a fixed offset, dividing by 10000
                            // yields milliseconds.
                            return (f.LastWriteTime.Ticks - 621355968000000000) / 10000;
                        }
					}
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
			return - 1;
		}

		public virtual void setLastModified()
		{
			lastModified = getLastModified();
		}

		public virtual bool hasFileChanged()
		{
			if (lastModified >= 0)
			{
				long tmp = getLastModified();
				// A file that has since vanished gives -1, which differs from the stored time and
				// counts as a change.
				return !(tmp == lastModified);
			}
			return false;
		}

		
		private void  logError(System.Exception e)
		{
            if (project != null)
            {
                project.getLogger().error(e);
            }
		}
	
		
		
		private void  logError(System.String msg)
		{
			if (project != null)
			{
				project.getLogger().error(msg);
			}
		}

		private void  logInfo(System.String msg)
		{
			if (project != null)
			{
				project.getLogger().info(msg);
			}
		}

        public static void upgrade(Telerik.OpenAccess.Sdk.Dom.Document doc)
        {
            TeldaTor.DataObjects.tools.workbench.model.XmlUtils.renameExtension(doc.getRootElement(), 118, 149);
        }
		
		public virtual void createDocument(System.IO.FileInfo f)
		{
			// Only valid before any document exists, whether parsed or created.
			if (doc != null)
			{
				throw new System.ArgumentException("doc is not null");
			}
			doc = new MdDocument(new MdElement("jdo"));
			status = STATUS_LOADED;
			analyze();
			doc.MdChangeListenerDelegateVar += new MdChangeListenerDelegate(this.metaDataChanged);
			// Marked dirty so that the first save writes the new empty document.
			setDirty(true);
			
			System.UriBuilder temp_sUriBuilder;
			temp_sUriBuilder = new System.UriBuilder("file", "");
            // On Windows, "C:\x\y.xml" becomes "/C:/x/y.xml"; a directory would also get a
            // trailing slash.
            temp_sUriBuilder.Path = slashify(f.FullName, Directory.Exists(f.FullName));
			this.url = temp_sUriBuilder.Uri;
		}

		private static System.String slashify(System.String path, bool isDirectory)
		{
			System.String p = path;
			if (System.IO.Path.DirectorySeparatorChar != '/')
			{
				p = p.Replace(System.IO.Path.DirectorySeparatorChar, '/');
			}
			if (!p.StartsWith("/", System.StringComparison.Ordinal))
				p = "/" + p;
			if (!p.EndsWith("/", System.StringComparison.Ordinal))
			{
				if (isDirectory)
					p += "/";
			}
			return p;
		}

		public virtual bool hasDocument()
		{
			return doc != null;
		}

        public virtual System.Xml.XmlElement save(System.Xml.XmlDocument xmlDoc, System.String namespaceName)
        {
            // Also returns null when no document was ever built, since isDirty is then false.
            if (!isDirty())
                return null;

            Telerik.OpenAccess.Sdk.Dom.output.DotNetDOMOutputter jdomOutputter = new Telerik.OpenAccess.Sdk.Dom.output.DotNetDOMOutputter(namespaceName);
            System.Xml.XmlElement retRoot = jdomOutputter.output(doc, xmlDoc);
            // Cleared only after output succeeds, so a failed write leaves the document dirty.
            setDirty(false);
            return retRoot;
        }

		public virtual int getStatus()
		{
			return status;
		}

		public virtual System.Collections.IList getPackageList()
		{
			return packageList;
		}


		public virtual MdPackage findPackage(System.String name)
		{
			for (int i = 0, size = packageList.Count; i < size; i++)
			{
				MdPackage p = (MdPackage) packageList[i];
				System.String pName = p.getName();
				if (pName != null && pName.Equals(name))
				{
					return p;
				}
			}
			return null;
		}
		
		
		public virtual void  addPackage(MdPackage p)
		{
			// Ensures the document exists before the package's element is attached to its root.
			Telerik.OpenAccess.Sdk.Dom.Document d = getDocument();			
			MdElement e = (MdElement)d.getRootElement();
			e.addContent(p.getElement());
			XmlUtils.makeDirty(e);
			packageList.Add(p);
		}
		
		public virtual void  removePackage(MdPackage p)
		{
			Telerik.OpenAccess.Sdk.Dom.Document d = getDocument();

			MdElement e = (MdElement)d.getRootElement();
			e.removeContent(p.getElement());
			XmlUtils.makeDirty(e);
			packageList.Remove(p);
		}


		public virtual void analyze()
		{
			packageList.Clear();
			// Requires doc to be set; each "namespace" child of the root becomes one package, in
			// document order.
			MdElement root = (MdElement) doc.getRootElement();
			System.Collections.IList children = root.getChildren("namespace");
			System.Collections.IEnumerator e = children.GetEnumerator();
			while (e.MoveNext())
			{
				MdElement child = (MdElement) e.Current;
				packageList.Add(new MdPackage(this, child));
			}
		}
		
		public virtual void  getAllClasses(System.Collections.IList l)
		{
			for (int i = 0, size = packageList.Count; i < size; i++)
			{
				MdPackage p = (MdPackage) packageList[i];
				global::SupportClass.ICollectionSupport.AddAll(l, p.getClassList());
			}
		}
		
		public virtual void  getAllInterfaces(System.Collections.IList l)
		{
			for (int i = 0, size = packageList.Count; i < size; i++)
			{
				MdPackage p = (MdPackage) packageList[i];
				global::SupportClass.ICollectionSupport.AddAll(l, p.getInterfaceList());
			}
		}
		
		public virtual void  dump()
		{
			if (doc == null)
			{
				System.Console.Out.WriteLine("No doc");
				return ;
			}
			try
			{
				Telerik.OpenAccess.Sdk.Dom.output.XMLOutputter outputter = new Telerik.OpenAccess.Sdk.Dom.output.XMLOutputter(XmlUtils.XML_FORMAT);
				outputter.output(doc, System.Console.OpenStandardOutput());
			}
			catch (System.IO.IOException e)
			{
				global::SupportClass.WriteStackTrace(e, System.Console.Out);
			}
		}
		
		public virtual void  reload(System.Xml.XmlElement rootNodeParam)
		{
			doc = null;
			this.rootNode = rootNodeParam;
		}

        private void addClassesFromCodeModel(MdDocument doc, CodeModel cm)
        {
			//For backward compatibility, the source code model is optional
			if (cm == null)
				return;

			// Keyed by code element, holding every type in the model, including nested ones.
			System.Collections.Hashtable codeTypes=new System.Collections.Hashtable();

			//This tree search is needed because non top level classes wont't appear in the list if we use cm.CodeTypes
            Utils.SearchAllTypes(cm.CodeElements, codeTypes, 0);
            System.Collections.IList classifiers = new System.Collections.ArrayList();
			getAllClasses(classifiers);
			getAllInterfaces(classifiers);
			int count=classifiers.Count;
			// Metadata classes and interfaces keyed by qualified name, used to skip types already
			// described.
			System.Collections.Hashtable mdClassesOrInterfaces=new System.Collections.Hashtable(count);
			for (int i = count - 1; i >= 0; i--)
			{
				MdClassOrInterface clOrIface = (MdClassOrInterface)classifiers[i];
				mdClassesOrInterfaces.Add(clOrIface.getQName(), clOrIface);
            }
            foreach (CodeType ct in codeTypes.Values)
			{	
				string qualifiedName=ct.FullName;
				if(ct.Language == EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp)
				{
					//This may be problem with Namespace.MyClass+InternalClass and Namespace.MyClass.InnerClass
					//which CodeType will be created in this case?
					string ns=null;
					if (null!=ct.Namespace)
						ns=ct.Namespace.FullName;
					// Nested type names use '+': with namespace "A.B", "A.B.Outer.Inner" becomes
					// "A.B.Outer+Inner"; with no namespace, "Outer.Inner" becomes "Outer+Inner".
					// Other languages keep FullName.
					if(ns==null || ns=="")
					{
						qualifiedName=qualifiedName.Replace(".", "+");
					}
					else //Always true if (ns!=null && ns!="")
					{
						qualifiedName=ct.FullName.Substring(ns.Length+1);
						qualifiedName=ns+"."+qualifiedName.Replace(".", "+");
					}
				}
				if (!(mdClassesOrInterfaces.ContainsKey(qualifiedName)))
				{
					addClassOrInterface(qualifiedName, ct is EnvDTE.CodeInterface);
				}
            }
        }

		virtual internal MdClassOrInterface addClassOrInterface(System.String name, bool isInterface)
		{
			// The name is split at its last dot: "A.B.Outer+Inner" gives package "A.B" and class
			// "Outer+Inner"; a name with no dot goes into the package named "".
			int lastDot=name.LastIndexOf('.');
			System.String pkgName=lastDot==-1?"":name.Substring(0, lastDot);
			System.String clName=lastDot==-1?name:name.Substring(lastDot + 1);
			MdPackage mdPackage=null;
			System.Collections.IEnumerator i=packageList.GetEnumerator();
			while (i.MoveNext())
			{
				MdPackage pn = (MdPackage) i.Current;
				if (pn.getName().Equals(pkgName))
				{
					mdPackage=pn;
					break;
				}
			}
			if (mdPackage==null)
			{
				// A missing package is created and attached to the document root before the class
				// is added to it.
				mdPackage=new MdPackage(this, pkgName);
				addPackage(mdPackage);
			}
			MdClassOrInterface mdClassOrInterface=isInterface?(MdClassOrInterface)new MdInterface(project, mdPackage, clName):(MdClassOrInterface)new MdClass(project, mdPackage, clName);
			mdPackage.addClassOrInterface(mdClassOrInterface);
			return mdClassOrInterface;
		}
		
		public virtual MdProject getMdProject()
		{
			return getProject();
		}

		internal XmlNode getRootNode()
		{
			return rootNode;
		}
		
		internal System.String getSourceName()
		{
			if (rootNode != null)
			{
				return rootNode.BaseURI;
			}
			else
			{
				return "<unknown file>";
			}
		}
	}
}
