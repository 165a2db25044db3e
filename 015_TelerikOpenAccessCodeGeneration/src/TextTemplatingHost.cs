/*
 * Hosts the T4 text templating engine for code generation: the engine asks it for references,
 * imports, include files, assembly paths, directive processors and parameter values, and reports
 * back the output extension, encoding and errors. Every constructor chains to the AppDomain one,
 * which stores the instance in the static CurrentHost, so the most recently built host is the
 * current one. Parameter values are read from the logical CallContext, so a caller places them
 * there with CallContext.LogicalSetData before processing a template.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Xml;
using EnvDTE;
using Microsoft.VisualStudio.TextTemplating;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Microsoft.Win32;
using Telerik.OpenAccess;
using System.IO;
using System.Text;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Derives from MarshalByRefObject so the engine can call it by reference across an AppDomain
	/// boundary.
	/// </summary>
	public class TextTemplatingHost : MarshalByRefObject, ITextTemplatingEngineHost, ITextTemplatingSessionHost
	{
		/// <summary>
		/// Builds a new list on every read, so changes made to a returned list are not kept; it
		/// holds the file locations of the assemblies defining these types, plus this assembly.
		/// </summary>
		public IList<string> StandardAssemblyReferences
        {
			get 
            {
                return new List<string>
                           {
                               typeof(System.CodeDom.CodeCompileUnit).Assembly.Location,
                               typeof(String).Assembly.Location,
                               typeof (ITextTemplating).Assembly.Location,
                               typeof (Enumerable).Assembly.Location,
                               typeof (_DTE).Assembly.Location,
                               typeof (XmlDocument).Assembly.Location,
                               typeof (ITextTemplatingEngineHost).Assembly.Location,
                               typeof (CodeElement).Assembly.Location,
                               typeof (OpenAccessContextBase).Assembly.Location,
                               Assembly.GetExecutingAssembly().Location
                           };
            }
		}

        /// <summary>
        /// Namespaces imported into each template, taken from the same kinds of types; also rebuilt
        /// on every read.
        /// </summary>
        public IList<string> StandardImports
        {
            get
            {
                return new List<string>
                           {
                               typeof(String).Namespace,
                               typeof(System.CodeDom.CodeObject).Namespace,
                               typeof(CallContext).Namespace,
                               typeof (ITextTemplating).Namespace,
                               typeof (Enumerable).Namespace,
                               typeof (_DTE).Namespace,
                               typeof (ITextTemplatingEngineHost).Namespace,
                               typeof (CodeElement).Namespace,								
                               typeof (TextTemplatingHost).Namespace ,
                           };
            }
        }

        /// <summary>
        /// Starts as an empty string and changes only through the TemplateFile setter.
        /// </summary>
        string templateFile = string.Empty;

        public string TemplateFile
        {
            get { return this.templateFile; }
            set { this.templateFile = value; }
        }
		/// <summary>
		/// ".cs" until the engine calls SetFileExtension, for example from an output directive.
		/// </summary>
		string fileExtensionValue = ".cs";

		public string FileExtension
		{
			get { return this.fileExtensionValue; }
		}

		/// <summary>
		/// UTF-8 until SetOutputEncoding replaces it.
		/// </summary>
		Encoding fileEncodingValue = System.Text.Encoding.UTF8;

		public Encoding FileEncoding
		{
			get { return this.fileEncodingValue; }
		}

		/// <summary>
		/// Null until LogErrors is called; it then holds the collection passed there, replacing any
		/// earlier one.
		/// </summary>
		private CompilerErrorCollection errors;

		public CompilerErrorCollection Errors
		{
			get { return this.errors; }
		}
		private IDictionary<string, PropertyData> arguments;

		public IDictionary<string, PropertyData> Arguments
		{
			// Created empty on first read unless the two-argument constructor supplied a
			// dictionary.
			get
			{
				if (this.arguments==null)
				{
					this.arguments=new Dictionary<string, PropertyData>();
				}
				return this.arguments;
			}
		}

		private readonly AppDomain appDomain;
        /// <summary>
        /// Set only by the IServiceProvider constructor and null for the others, which makes
        /// TemplateContextFactory fall back to a plain TemplateContext.
        /// </summary>
        private readonly System.IServiceProvider serviceProvider;

        /// <summary>
        /// Static, so it is shared by every instance in the AppDomain; each construction overwrites
        /// it, and the setter lets callers swap it.
        /// </summary>
        private static TextTemplatingHost currentHost;
        public static TextTemplatingHost CurrentHost
        {
            get { return currentHost; }
            set { currentHost = value; }
        }

        private ITextTemplatingSession session;

        public System.IServiceProvider ServiceProvider
        {
            get
            {
                return this.serviceProvider;
            }
        }

        public TextTemplatingHost()
            : this(AppDomain.CurrentDomain)
        { }

        public TextTemplatingHost(System.IServiceProvider serviceProvider)
            : this(AppDomain.CurrentDomain)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Every other constructor chains here, so each new host becomes CurrentHost.
        /// </summary>
        public TextTemplatingHost(AppDomain appDomain)
        {
            this.appDomain = appDomain;
            currentHost = this;
        }

        public TextTemplatingHost(AppDomain appDomain, IDictionary<string, PropertyData> arguments)
            : this(appDomain)
        {
            // Unlike the other constructors, this one rejects a null dictionary instead of leaving
            // one to be created empty on first read.
            if (arguments == null)
                throw new System.ArgumentNullException("arguments");

            this.arguments = arguments;
        }
        

		/// <summary>
		/// Answers only "CacheAssemblies" (exact, case-sensitive match) with true; any other option
		/// gets null.
		/// </summary>
		public object GetHostOption(string optionName)
		{
			if(optionName == "CacheAssemblies")
				return true;
			return null;
		}

        /// <summary>
        /// Searches in order: a rooted path as given, the AppDomain base folder, the entry
        /// assembly's location, the request's own directory and then the include folders from the
        /// registry; the first existing file is read whole. A rooted path that does not exist fails
        /// at once without trying the rest.
        /// </summary>
        public bool LoadIncludeText(string requestFileName, out string content, out string location)
        {
            content = string.Empty;
            location = string.Empty;
            // If the argument is the fully qualified path of an existing file,
            // then read it and retrun true.
            if (System.IO.Path.IsPathRooted(requestFileName))
            {
                if (System.IO.File.Exists(requestFileName))
                {
                    content = System.IO.File.ReadAllText(requestFileName);
                    location = requestFileName;
                    return true;
                }

                return false;
            }

            // Next, look in the application's folder
            if (!System.String.IsNullOrEmpty(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase))
            {
                string testPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, requestFileName);
                if (System.IO.File.Exists(testPath))
                {
                    content = System.IO.File.ReadAllText(testPath);
                    location = testPath;
                    return true;
                }
            }

            // Next, look in the same folder as the currently executing assembl
            if (Assembly.GetEntryAssembly() != null)
            {
                string testPath = System.IO.Path.Combine(Assembly.GetEntryAssembly().Location, requestFileName);
                if (System.IO.File.Exists(testPath))
                {
                    content = System.IO.File.ReadAllText(testPath);
                    location = testPath;
                    return true;
                }
            }

            // For a request with no directory part, GetDirectoryName gives an empty string, and
            // combining that with the request leaves it relative to the current directory.
            List<string> folders = new List<string>();
            folders.Add(System.IO.Path.GetDirectoryName(requestFileName));
            // Next, look in any folder specified in the registry under this key
            string key = @"TextTemplating\IncludeFolders\" + this.FileExtension;
            // Any failure while reading the registry is swallowed, leaving only the request's own
            // directory to search.
            try
            {
                RegistryKey userKey = GetRegistryRoot();
                if (userKey != null)
                {
                    using (RegistryKey regKey = userKey.OpenSubKey(key, false))
                    {
                        if (regKey != null)
                        {
                            string[] valueNames = regKey.GetValueNames();
                            // Sorted case-insensitively so folders are tried in value-name order,
                            // e.g. Include0 before Include1.
                            Array.Sort(valueNames, StringComparer.OrdinalIgnoreCase);
                            foreach (string valueName in valueNames)
                            {
                                // If registry entries are named "Include...", then
                                // get their values and add to the list of folders to search
                                if (valueName.StartsWith("include", StringComparison.OrdinalIgnoreCase))
                                {
                                    string folder = regKey.GetValue(valueName) as string;
                                    if (!String.IsNullOrEmpty(folder))
                                    {
                                        folders.Add(folder);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            foreach (string folder in folders)
            {
                string testPath = System.IO.Path.Combine(folder, requestFileName);
                if (System.IO.File.Exists(testPath))
                {
                    content = System.IO.File.ReadAllText(testPath);
                    location = testPath;
                    return true;
                }
            }

            // Don't manage to find it.
            return false;
        }

        /// <summary>
        /// Reads the Visual Studio configuration registry root through VSRegistry.
        /// </summary>
        protected static RegistryKey GetRegistryRoot()
        {
            return Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_Configuration);
        }

		/// <summary>
		/// Keeps a reference to the collection passed in; a later call replaces it.
		/// </summary>
		public void LogErrors(CompilerErrorCollection errors)
		{
			this.errors=errors;
		}
        /// <summary>
        /// Every template runs in the AppDomain given at construction, whatever its content.
        /// </summary>
        public AppDomain ProvideTemplatingAppDomain(string content)
        {
            return appDomain;
        }
		public string ResolveAssemblyReference(string assemblyReference)
		{
			return ResolvePath(assemblyReference);
		}

		/// <summary>
		/// Matches processor names case-insensitively against four fixed names; any other name
		/// throws NotSupportedException.
		/// </summary>
		public Type ResolveDirectiveProcessor(string processorName)
		{
			if (string.Compare(processorName, "OpenAccessModelDirectiveProcessor", System.StringComparison.OrdinalIgnoreCase) == 0)
			{
				return typeof(MetaModelDirectiveProcessor);
			}
			if (string.Compare(processorName, "PropertiesProcessor", System.StringComparison.OrdinalIgnoreCase) == 0)
			{
				return typeof(PropertiesDirectiveProcessor);
			}
            if (string.Compare(processorName, "MetaModelPropertiesProcessor", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return typeof(MetaModelPropertiesProcessor);
            }
            if (string.Compare(processorName, "EntityDiagramsDirectiveProcessor", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return typeof(Telerik.Data.Dsl.EntityDiagramsDirectiveProcessor);
            }			
            throw new System.NotSupportedException(string.Format("Directive processor {0} not supported!",processorName));
		}

		/// <summary>
		/// Throws on any null argument, but only parameterName shapes the result: the logical
		/// call-context data stored under that name, turned into a string. A missing entry converts
		/// to an empty string, so the result is never null.
		/// </summary>
		public string ResolveParameterValue(string directiveId, string processorName, string parameterName)
		{
            if (directiveId == null)
                throw new System.ArgumentNullException("the directiveId cannot be null");

            if (processorName == null)
                throw new System.ArgumentNullException("the processorName cannot be null");

            if (parameterName == null)
                throw new System.ArgumentNullException("the parameterName cannot be null");

			object data = CallContext.LogicalGetData(parameterName);
			var value = Convert.ToString(data);

			if(!string.IsNullOrEmpty(value))
				return value;


			return string.Empty;
		}

		/// <summary>
		/// Tries, in order: a rooted path as given; the path under the entry assembly's location;
		/// for a path that is not an existing file from the current directory, the PublicAssemblies
		/// and PrivateAssemblies folders under the AppDomain base and each PrivateBinPath entry;
		/// then a reference of this assembly with the same simple name, this assembly itself, the
		/// global assembly cache and the loaded assemblies. If every step fails, the path comes
		/// back unchanged.
		/// </summary>
		public string ResolvePath(string path)
		{
			if (System.IO.Path.IsPathRooted(path))
			{
				return path;
			}
			string testPath = string.Empty;
			
			if(Assembly.GetEntryAssembly() != null)
			{
				testPath = System.IO.Path.Combine(Assembly.GetEntryAssembly().Location, path);
				if(System.IO.File.Exists(testPath))
				{
					return testPath;
				}
			}
			// A relative path that already exists from the current directory skips only the folder
			// probes; the name lookups below still run.
			var file = new FileInfo(path);

			if(!file.Exists)
			{
				testPath = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "PublicAssemblies"), path);
				if (System.IO.File.Exists(testPath))
				{
					return testPath;
				}
        
				testPath = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "PrivateAssemblies"), path);
				if (System.IO.File.Exists(testPath))
				{
					return testPath;
				}
        
				if(!string.IsNullOrEmpty(System.AppDomain.CurrentDomain.SetupInformation.PrivateBinPath))
				{
					foreach(var dir in System.AppDomain.CurrentDomain.SetupInformation.PrivateBinPath.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					{
						testPath = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, dir), path);
						if(System.IO.File.Exists(testPath))
						{
							return testPath;
						}
					}
				}
			}
			var assembly = Assembly.GetExecutingAssembly();

			// Everything from the first ".dll" on is cut off to get a simple name, so
			// "System.Xml.dll" becomes "System.Xml"; a name without ".dll" is kept whole.
			int index = path.IndexOf(".dll", 0, StringComparison.OrdinalIgnoreCase);
			string name = path;
			if ( index > -1)
			{
				name = path.Remove(index);
			}
			foreach (var reference in assembly.GetReferencedAssemblies())
			{
				if (string.IsNullOrEmpty(reference.FullName))
					continue;

				// A full name splits on commas, so element 0 is the simple name; it is compared
				// case-sensitively.
				string[] names = GetAssemblyNameParts(reference);

				if (!string.IsNullOrEmpty(names[0]) && names[0] == name)
				{
					// The reference's full name, not the simple one, is handed to the cache
					// lookup.
					return GlobalAssemblyCacheHelper.GetLocation(reference.FullName);
				}
			}
			string[] nameAll = GetAssemblyNameParts(assembly.FullName);

			if (!string.IsNullOrEmpty(nameAll[0]) && nameAll[0] == name)
			{
				return GlobalAssemblyCacheHelper.GetLocation(assembly.FullName);
			}

            // A null or empty result from the cache lookup moves on to the loaded assemblies.
            testPath = GlobalAssemblyCacheHelper.GetLocation(name);
            if (!string.IsNullOrEmpty(testPath))
            {
                return testPath;
            }

			foreach (Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Compares the loaded assembly's full display name with the name,
				// case-sensitively, so this matches only when the request was itself a full
				// assembly name.
				if (string.Equals(loadedAssembly.FullName, name))
				{
					return loadedAssembly.Location;
				}
			}

			return path;
		}

		private string[] GetAssemblyNameParts(AssemblyName referencedAssembly)
		{
            return GetAssemblyNameParts(referencedAssembly.FullName);
		}

        private string[] GetAssemblyNameParts(string assemblyName)
        {
            // Spaces after each comma are kept, so only element 0 has no leading space.
            return assemblyName.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        }

		public void SetFileExtension(string extension)
		{
			this.fileExtensionValue = extension;
		}

		public void SetOutputEncoding(System.Text.Encoding encoding,bool fromOutputDirective)
		{
			this.fileEncodingValue = encoding;
		}

        /// <summary>
        /// Keeps one session per host: a new one with a fresh Guid is made only while Session is
        /// null, so setting Session to null makes the next call start over.
        /// </summary>
        public ITextTemplatingSession CreateSession()
        {
            if (this.session == null)
            {
                this.session = new TextTemplatingSession(Guid.NewGuid());
            }
            return this.session;
        }

        /// <summary>
        /// Settable, so the engine or a caller can supply or clear the session that CreateSession
        /// hands out.
        /// </summary>
        public ITextTemplatingSession Session
        {
            get { return this.session; }
            set { this.session = value; }
        }

    }
}
