/*
 * Lets a developer run OQL queries against a compiled project inside a separate AppDomain, which
 * is unloaded when the dialog closes. StartQueryBrowser packs the project's settings into a
 * serializable QueryProperties object and hands it to the new domain. There,
 * StartQueryBrowserInAppdomain installs an assembly resolver and shows the dialog. The browser
 * opens the database and object scope lazily on first use. GetSQL, GetResult and FillTreeView turn
 * queries and metadata into SQL text, grid rows and tree nodes, and return failures as formatted
 * text built by PrintException.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess;
using Telerik.OpenAccess.SPI.dataobjects;
using Telerik.OpenAccess.SPI.Util;
using System.Collections;
using System.Data;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Security.Policy;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Design.Helper;
using Telerik.OpenAccess.Config.Sql;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.VersionInfo;

namespace Telerik.OpenAccess.Sdk.Addin.Query
{
    /// <summary>
    /// Holds one lazily opened Database and object scope per instance, and Dispose releases them.
    /// </summary>
    internal class OQLQueryBrowser : IDisposable
    {
        QueryProperties props;
        /// <summary>
        /// Cached per AppDomain on the first assembly resolve; it points to a bin folder one level
        /// above the add-in assembly's directory.
        /// </summary>
        private static string binPath = null;

        Database db;
        IObjectScope scope;
        /// <summary>
        /// Directory of the project's output assembly, set before the resolver is installed so
        /// GetAssembly can probe it.
        /// </summary>
        static string libPath;


        public OQLQueryBrowser(QueryProperties props)
        {
            this.props = props;
        }

        public void Dispose()
        {            
            // The scope is disposed before the Database that created it.
            if (scope != null) scope.Dispose();
            if (db != null) db.Dispose();
        }


        /// <summary>
        /// The first access loads the project assembly and builds a single-element OpenAccess
        /// config naming it by its short name. It opens the Database for the project's connection
        /// id and caches both the database and the scope.
        /// </summary>
        IObjectScope Scope
        {
            get
            {
                if (scope == null)
                {
                    Assembly ass = Assembly.LoadFrom(props.assemblyName);
                    string refs = "<openaccess>" + 
                                    "\t<references>"+
                                        "\t\t<reference assemblyname=\"" + props.shortName + "\" configrequired=\"true\"/>"+
                                    "\t</references>" +
                                  "</openaccess>";
                    XmlDocument refDoc = new XmlDocument();
                    refDoc.InnerXml = refs;
                    XmlElement element = ((XmlElement)refDoc.FirstChild);
                    db = Database.Get(props.connectionId, element, ass);
                    ConnectionString cs = new ConnectionString(db.ConnectionURL);
                    // The VistaDB design-time license flag is set on the domain before the scope
                    // is created, so it is already in place when the backend is first used.
                    if (cs.Backend == Backend.VistaDB)
                    {
                        AppDomain.CurrentDomain.SetData("VistaDBUseDesignTimeLicense", true);
                    }
                    scope = db.GetObjectScope();
                }
                return scope;
            }
        }

        /// <summary>
        /// Returns the backend SQL for the OQL text, or the formatted error text if parsing fails;
        /// callers get a string either way.
        /// </summary>
        public string GetSQL(string query)
        {
            try
            {
                IQuery oqlQuery = Scope.GetOqlQuery(query);                    
                return oqlQuery.BackendQuery;
            }
            catch (Exception e)
            {
                return PrintException(e, query);
            }            
        }

        /// <summary>
        /// The returned string is the SQL from GetSQL, or the error text if execution fails, so the
        /// dialog can show it beside the grid; the query is parsed once here and again for
        /// execution.
        /// </summary>
        public string GetResult(string query, DataGrid grid)
        {
            string sql = GetSQL(query);
            try
            {
                IQuery oqlQuery = Scope.GetOqlQuery(query);
                IQueryResult result = oqlQuery.Execute();

                // An empty result clears the grid's previous DataSource.
                grid.DataSource = null;
                if (result.Count > 0)
                {
                    // The first row's type decides how the whole result is shown: persistent
                    // objects go into an ObjectView, and anything else, such as projections, goes
                    // into a plain list.
                    object first = result[0];
                    if (first is PersistenceCapable)
                    {
                        // The view is read-only, and references are exposed as collections so the
                        // grid can drill into them.
                        ObjectView view = new ObjectView(Scope, result, oqlQuery.RootType);
                        view.AllowListChanges = false;
                        view.AllowUpdates = false;
                        view.ReferencesAsCollections = true;
                        grid.DataSource = view;
                    }
                    else
                    {
                        ArrayList ar = new ArrayList(result.Count);
                        foreach (object o in result)
                        {
                            // Each row is wrapped so the grid binds to the wrapper's single public
                            // property and shows one Content column.
                            ar.Add(new Wrapper(o));
                        }
                        grid.DataSource = ar;
                    }
                }
            }
            catch (Exception e)
            {
                sql = PrintException(e, query);
            }
            return sql;
        }


        /// <summary>
        /// Builds display text recursively: OpenAccess errors keep their message plus nested
        /// errors, and other exceptions show message and stack trace.
        /// </summary>
        string PrintException(Exception e, string query)
        {
            string s = "";
            OpenAccessException oae = e as OpenAccessException;            
            if (oae != null)
            {
                s = e.Message;
                // Each collected query error is formatted on its own, separated by a blank line.
                if (e.InnerException != null && e.InnerException is QueryExceptionHelper)
                {
                    foreach (Exception e1 in ((QueryExceptionHelper)(e.InnerException)).exceptions)
                    {
                        s += "\r\n\r\n" + PrintException(e1, query);
                    }
                }
                else if (e.InnerException != null)
                {
                    // An ordinary inner exception replaces the message rather than extending it.
                    s = oae.InnerException.Message + "\r\n" + oae.InnerException.StackTrace;
                }
                else
                {
                    string sl;
                    int line, col;
                    // Errors that have line=?? col=?
                    try
                    {
                        sl = e.Message.Substring(e.Message.IndexOf("line=")+5);
                        sl = sl.Substring(0, sl.IndexOf(","));
                        line = Int32.Parse(sl);                         
                        sl = e.Message.Substring(e.Message.IndexOf("col=")+4);
                        sl = sl.Substring(0, sl.IndexOf("]"));
                        col = Int32.Parse(sl);
                        string [] strl = query.Split('\n');
                        s += "\r\n";
                        s += strl[line - 1].Substring(0, col - 1);
                        s += "~~~";
                        s += strl[line - 1].Substring(col - 1);
                    }
                    catch (Exception)
                    {
                        // Errors that have line x: y:
                        try
                        {
                            sl = e.Message.Substring(e.Message.IndexOf("line ") + 5);
                            sl = sl.Substring(0, sl.IndexOf(":"));
                            line = Int32.Parse(sl);
                            sl = e.Message.Substring(e.Message.IndexOf("line ") + 5);
                            sl = sl.Substring(sl.IndexOf(":") + 1);
                            sl = sl.Substring(0, sl.IndexOf(":"));
                            col = Int32.Parse(sl);
                            string[] strl = query.Split('\n');
                            s += "\r\n";
                            s += strl[line - 1].Substring(0, col - 1);
                            s += "~~~";
                            s += strl[line - 1].Substring(col - 1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Nested OpenAccess errors are appended after the positional marker, each
                    // formatted recursively.
                    if (oae.InnerExceptions != null)
                    {
                        foreach (Exception e2 in oae.InnerExceptions)
                        {
                            s += "\r\n\r\n" + PrintException(e2, query);
                        }
                    }
                }
            }
            else if (e.InnerException != null)
            {
                s = e.InnerException.Message + "\r\n" + e.InnerException.StackTrace;
            }
            else
            {
                TargetInvocationException tie = e as TargetInvocationException;
                if (tie != null)
                {
                    s = "TargetInvocationException\r\n" + tie.Message + "\r\n" + tie.StackTrace;
                    Exception tied = tie.InnerException;
                    if (tied != null)
                    {
                        s += "\r\n" + tied.Message + "\r\n" + tied.StackTrace;
                    }
                }
                else
                {
                    s = e.Message + "\r\n" + e.StackTrace;
                }
            }
            return s;
        }

        /// <summary>
        /// Fills the tree only when it is empty, so repeated calls do not duplicate nodes. Each
        /// persistent type becomes a node named "Type : BaseType" with image index 0, and it gets
        /// one child per property, such as "Name - [System.String]", with image 16. Returns null on
        /// success, or error text otherwise.
        /// </summary>
        public string FillTreeView(TreeView tree)
        {
            string error = null;
            try
            {
                if(tree != null && tree.Nodes.Count == 0)
                {
					IObjectScope scope = Scope;
					foreach (string name in scope.PersistentMetaData.GetPersistentTypeNames())
                    {
                        IPersistentTypeDescriptor ptd = scope.PersistentMetaData.GetPersistentTypeDescriptor(name);
                        string nodename = ptd.GetComponentName();
                        if (ptd.BaseType != null)
                        {
                            nodename += " : " + ptd.BaseType.GetComponentName();
                        }
                        TreeNode node = new TreeNode(nodename, 0, 0);
                        tree.Nodes.Add(node);
                        foreach (System.ComponentModel.PropertyDescriptor pd in ptd.GetProperties())
                        {
                            string s = pd.Name;
                            s += " - [" + pd.PropertyType + "]";
                            node.Nodes.Add(new TreeNode(s, 16, 16));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = PrintException(e, "Try to fill persistent model tree.");
            }
            return error;
        }

        /// <summary>
        /// Runs inside the child domain and reads the properties stored under "Properties" by
        /// StartQueryBrowser. ShowDialog blocks until the dialog closes. Missing properties make
        /// the libPath assignment throw, and that error is reported through the message box.
        /// </summary>
        public static void StartQueryBrowserInAppdomain()
        {
            QueryProperties properties = AppDomain.CurrentDomain.GetData("Properties") as QueryProperties;
            System.ResolveEventHandler handler = new System.ResolveEventHandler(OQLQueryBrowser.GetAssembly);
            try
            {
                libPath = properties.path;
                System.AppDomain.CurrentDomain.AssemblyResolve += handler;
                OQLQueryBrowser browser = new OQLQueryBrowser(properties);
                QueryDialog dialog = new QueryDialog();
                dialog.Browser = browser;
                dialog.Text += " - " + properties.projectName;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                MyMessageBox.UnexpectedError("OQL Query Browser", ex);
            }
            finally
            {
                // The resolver is removed whether the dialog closed normally or failed.
                System.AppDomain.CurrentDomain.AssemblyResolve -= handler;
            }
        }

        /// <summary>
        /// Resolves assemblies the child domain cannot find. The display name is cut at the first
        /// comma ("Foo, Version=..." becomes "Foo"). It then probes the project directory and the
        /// add-in bin folder, first for a .dll and then for an .exe. A miss or any error returns
        /// null, which lets normal resolution failure proceed.
        /// </summary>
        public static Assembly GetAssembly(object sender, ResolveEventArgs args)
        {
            try
            {
                if (binPath == null)
                {
                    FileInfo fi = new FileInfo(typeof(OQLQueryBrowser).Assembly.Location);
                    binPath = fi.DirectoryName + "\\..\\bin";
                }
                string name = args.Name;
                int indexOfQuote = name.IndexOf(',');
                if(indexOfQuote > 0)
                {
                    name = name.Substring(0, indexOfQuote);
                }
                string [] names = {libPath + "\\" + name + ".dll", binPath + "\\" + name + ".dll", libPath + "\\" + name + ".exe", binPath + "\\" + name + ".exe" };
                foreach(string s in names)
                {
                    if (File.Exists(s))
                    {
                        return Assembly.LoadFrom(s);
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }


        /// <summary>
        /// Collects the project's output path, connection id, name, help and host version.
        /// DoCallBack then blocks while the dialog runs in the new domain, and the domain is
        /// unloaded in finally, together with every assembly loaded into it.
        /// </summary>
        public static void StartQueryBrowser(VAProject project)
        {
            QueryProperties props = new QueryProperties();
            props.SetAssemblyNames(project.GetFinalAssemblyName());
            props.connectionId = project.GetProjectExtenderProperty("ConnectionId");
            props.projectName = project.Name;
            props.vshelp = OpenAccessAddin80.Help;
            props.vsVersion = OpenAccessAddin80.TheAddin.ApplicationObject.Version;
            AppDomain spDomain = null;
            try
            {
                AppDomainSetup spDomainSetup = new AppDomainSetup();
                // The child domain's base directory is the add-in path, so the add-in's own
                // assemblies load from there, while project assemblies go through GetAssembly.
                spDomainSetup.LoaderOptimization = LoaderOptimization.SingleDomain;
                spDomainSetup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                spDomainSetup.ApplicationBase = VersionInfoManager.GetAddinPath();
                spDomain = AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.Query.OQLQueryBrowser", null, spDomainSetup);
                // QueryProperties crosses the domain boundary through SetData, which is why it is
                // marked serializable.
                spDomain.SetData("Properties", props);
                spDomain.DoCallBack(new CrossAppDomainDelegate(OQLQueryBrowser.StartQueryBrowserInAppdomain));
            }
            finally
            {
                if (spDomain != null)
                    AppDomain.Unload(spDomain);
            }
        }

        /// <summary>
        /// Gives the dialog access to the host's help and version strings carried in the
        /// properties.
        /// </summary>
        internal IHelp Helper
        {
            get { return props.vshelp; }
        }

        internal string VSVersion
        {
            get { return props.vsVersion; }
        }   
    }

    /// <summary>
    /// Carries the settings from the host domain into the query domain.
    /// </summary>
    [Serializable]
    class QueryProperties
    {
        public string assemblyName;
        public string shortName;
        public string path;
        public string projectName;
        public string vsVersion;
        public string connectionId;
        public Telerik.OpenAccess.Sdk.Design.Helper.IHelp vshelp;

        /// <summary>
        /// For a full path ending in "\bin\App.dll", shortName becomes "App" and path becomes the
        /// directory up to "\bin". The input must contain a backslash and a dot in its file name.
        /// </summary>
        public void SetAssemblyNames(string fullname)
        {
            assemblyName = fullname;
            string s = fullname.Substring(fullname.LastIndexOf('\\') + 1);
            shortName = s.Substring(0, s.LastIndexOf('.'));
            path = fullname.Substring(0, fullname.LastIndexOf('\\'));
        }
    }


    /// <summary>
    /// Gives non-persistent result rows a single string property for grid display.
    /// </summary>
    class Wrapper
    {
        object o;

        public Wrapper(object o)
        {
            this.o = o;
        }

        public string Content
        {
            get
            {
                if (o == null)
                    return "<null>";
                // Projection rows arrive as object arrays and are joined with a trailing space,
                // with nulls shown as "<null>"; for example {1, null} becomes "1 <null> ".
                if (o.GetType() == typeof(object[]))
                {
                    string s = "";
                    foreach (object co in (object[])o)
                    {
                        s += (co == null ? "<null>" : co.ToString()) + " ";
                    }
                    return s;
                }
                return o.ToString();
            }
        }
    }
}
