using System;
using System.Collections;
using EnvDTE;
using System.Windows.Forms;
using System.Diagnostics;
using VSLangProj;
using System.IO;
using System.Runtime.InteropServices;
using VsWebSite;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Design.CheckSettings.References;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using Telerik.OpenAccess.Sdk.Design.Core;
using Microsoft.Win32;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Exceptions;
using System.Text.RegularExpressions;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    /// <summary>
    ///     Maps DTE Object Project to OA IProject
    /// </summary>
    internal partial class VAProject : IProject
    {
        // GUIDs from VSConstants are not visible!
        //See VSLangProj.VSConstants.VsProjectKindCPP
        public const string Prjkind_CPP_GUID = "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}";

        //See VSLangProj.VSConstants.CATID_ProjBrowseObject_CPP
        public const string
            PrjBrowseObjectCATID_CPP_GUID = "{EE8299CB-19B6-4f20-ABEA-E1FD9A33B683}";

        //See VSLangProj.VSConstants.VsProjectKindWeb
        public const string Prjkind_Web_GUID = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

        //See VSLangProj.VSConstants.CATID_ProjBrowseObject_Web
        public const string
            PrjBrowseObjectCATID_Web_GUID = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

        //WebApplication is defined in VSProject2.Extender
        public const string PrjExtenderNameWebAPP = "WebApplication";

        // see VSLangProj Documention or VB reference documentation for configuration.OutputPath
        // name, etc.
        public const string OUTPUTPATH = "OutputPath";
        public const string OUTPUTFILENAME = "OutputFileName";
        public const string INTERMEDIATEPATH = "IntermediatePath";
        private VASolution vasolution; //the VAProject is the child of the VASolution
        private EnvDTE.Project dteProject; // the DTE Project Object
        private ProjectItemsEvents projectItemsEvents;
        private LanguageSupport languageSupport; // the langugage specific stuff

        // flags and bits caching the property result so we don't query the same property
        // multiple times.
        // PropsBits are structured as follow (size 32 bit)
        // Bit 1/2: instead of Value true or flase are two bits which allows the determination
        // whether the port has been computed yet or not, if no the value is not valid
        // Bit 3/4: instead of Value true or flase are two bits which allows the determination
        // whether the port has been computed yet or not, if no the value is not valid
        // Bit 5: only the value false is cached in this bit. If a call to a method returns
        // false we know that Enabled cannot be true because we do only test API calls
        // as definition for Enabled
        // Bit 6-31: reserved
        private const uint
            PropWebDone =
                0x1; // If 0 we haven't check the IsWebSite Property at all. If not 0 we already did.

        private const uint
            PropWebIs = 0x2; // if set to 1 IsWebsite==true (only valid if PropWebDone!=0, too)

        private const uint
            PropWebServiceDone =
                0x4; // If 0 we haven't check the IsWebServiceSite Property at all. If not 0 we already did.

        private const uint
            PropWebServiceIs =
                0x8; // if set to 1 IsWebServiceSite==true (only valid if PropWebDone!=0 and IsWebsite!=0, too)

        private const uint
            PropEnabledIs =
                0x80000000; // if set to 1 IsEnabled==true 

        private Hashtable cachedVSCodeElements; //cached Projectelements

        private uint chachedPropsBits; // allow caching of properties

        
        
        /// <summary>
        ///     constructor
        /// </summary>
        internal VAProject(VASolution soln, EnvDTE.Project dteprj)
        {
            vasolution = soln;
            dteProject = dteprj;
            languageSupport = null;
            chachedPropsBits = 0;
            projectItemsEvents = null;
        }

        public void ProjectItemAdded(ProjectItem projectItem)
        {
        }

        

        public void ProjectItemRemoved(ProjectItem projectItem)
        {
            // Only removals from this project invalidate the type cache; additions and renames
            // leave stale entries until a refresh.
            if (projectItem.ContainingProject == dteProject)
            {
                ResetVSCodeElementCache();
            }
        }

        public void ProjectItemRenamed(ProjectItem projectItem, string oldname)
        {
        }

        // interface visibiblality is bad, we need to access member variables

        /// <summary>
        ///     The name of the project
        /// </summary>
        public string Name => dteProject.Name;

        public string GetProjectFullnameWithoutException()
        {
            try
            {
                return dteProject.FullName;
            }
            catch (Exception)
            {
                // An unavailable project full name is reported as "" instead of throwing.
                return "";
            }
        }

        public string FullName => GetProjectFullnameWithoutException();

        public VASolution Solution => vasolution;

        public EnvDTE.Project DteProject => dteProject;

        // This methods serves as a help routine for debugging. It dumps all
        // the properties of a project into the debug output.
        public void TraceProjectProperties()
        {
            var properties = new ArrayList();

            // Retrieve Project Properties, put them into an array, sort them
            foreach (Property p in dteProject.Properties)
            {
                var s = p.Name;
                try
                {
                    var v = p.Value;
                    if (v != null)
                    {
                        s = s + " : " + v;
                    }
                    else
                    {
                        s = s + " : " + "null";
                    }
                }
                catch (Exception e)
                {
                    s = s + " : " + "EXCEPTION " + e.Message;
                }
                properties.Add(s);
            }

            properties.Sort();

            //Print all the available properties for debugging
            foreach (var s in properties)
            {
                Trace.WriteLine(s);
            }
        }

        // Retrieve a VS Property for the active configuration
        public Property GetProperty(string n)
        {
            try
            {
                // Item throws for unknown names, so null means the property is absent or
                // unreadable.
                return dteProject.Properties.Item(n);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     tells whether the output assembly should be signed with a key file.
        /// </summary>
        public SigningInfo GetSigningInfo()
        {
            if (dteProject != null)
            {
                string keyFile = null;
                bool delaySigning = false;
                // Never true here, because the enclosing check already requires dteProject to be
                // non-null.
                if (dteProject == null)
                {
                    TraceProjectProperties();
                }
                var prop = GetProperty("SignAssembly");
                if (prop != null && Convert.ToBoolean(prop.Value))
                {
                    //project is enabled for signing
                    var keyfileprop = GetProperty("AssemblyOriginatorKeyFile");
                    if (keyfileprop != null)
                    {
                        var keyFileName = (string) keyfileprop.Value;
                        keyFile = ToAbsPath(keyFileName);
                    }
                    // A signing-enabled project without an AssemblyOriginatorKeyFile property
                    // returns null, the same as an unsigned project.
                    if (keyFile != null)
                    {
                        // at this point, there is a valid key file for this project
                        var delayprop = GetProperty("DelaySign");
                        if (delayprop != null)
                        {
                            var v = delayprop.Value;
                            delaySigning = Convert.ToBoolean(v);
                        }
                        else
                        {
                            // use the default: "no DelaySign" as the default
                        }

                        return new SigningInfo(keyFile, delaySigning);
                    }
                }
                else
                {
                    // Signing not enabled for this project, use the default value "unsigned"
                }
            }
            return null;
        }

        /// <summary>
        ///     Convert the path into an absolute path if necessary
        /// </summary>
        private string ToAbsPath(string keyFileName)
        {
            if (Path.IsPathRooted(keyFileName) == false)
            {
                // Relative key paths resolve against the project directory, which ends in a
                // backslash, so plain concatenation is enough.
                keyFileName = GetProjectDir() + keyFileName;
            }
            return keyFileName;
        }

        /// <summary>
        ///     returns the <c>LanguageSupport</c> class for this project
        /// </summary>
        public LanguageSupport LanguageSupport
        {
            get
            {
                if (languageSupport == null)
                {
                    // Created once on first access and reused afterwards.
                    languageSupport = Model.LanguageSupport.MakeLanguage(this);
                }
                return languageSupport;
            }
        }


        /// <summary>
        ///     returns the Unique Name attribute of this project.
        /// </summary>
        public string GetProjectUniqueName()
        {
            string retValue = null;
            try
            {
                retValue = dteProject.UniqueName;
            }
            catch (COMException e)
            {
                Trace.WriteLine(" GetProjectUniqueName caught exception " + e);
            }
            Trace.WriteLine("-GetProjectUniqueName <- " + retValue);
            return retValue;
        }

        /// <summary>
        ///     returns the Unique Name attribute of this project.
        ///     If there is no Unique Name retrievalable, then return the project full name.
        /// </summary>
        public string GetProjectName()
        {
            var retValue = GetProjectUniqueName();
            if (retValue == null)
            {
                // No project unique name defined, use something else.
                // In particular start using the project file name instead of the project name
                // because the project name will be determined dynamically...
                retValue = GetProjectFullnameWithoutException();
            }
            Trace.WriteLine("-GetProjectName <- " + retValue);
            return retValue;
        }


        /// <summary>
        ///     the TargetFramework of the project
        /// </summary>
        public TargetFramework TargetFramework
        {
            get
            {
                var fxval = _GetDtePropertyValue("TargetFramework");
                if (fxval != null)
                {
                    // The stored value is cast through uint into the enum, so it is expected to be
                    // a numeric version code, and unknown numbers pass through unchecked. A
                    // non-numeric value throws InvalidCastException.
                    return (TargetFramework) (uint) fxval;
                }

                return TargetFramework.DOTNET20; //use .NET 20 as default but this should never happen
            }
        }

        /// <summary>
        ///     The Target Profile of the project. An empty string if profile is not set or project does not support profiles.
        /// </summary>
        public string TargetProfile
        {
            get
            {
                var value = (string) _GetDtePropertyValue("TargetFrameworkMoniker");
                if (string.IsNullOrEmpty(value))
                {
                    return "";
                }
                // from "TargetFrameworkMoniker", get the string that follows in "Profile="
                foreach (var nameValue in value.Split(','))
                {
                    // Takes the text after "Profile=" in a comma-separated moniker; "Profile="
                    // with no text after it is treated as no profile. Entries with leading spaces
                    // do not match.
                    if (nameValue.StartsWith("Profile=") && nameValue.Length > 8)
                    {
                        return nameValue.Substring(8); // 8 is the length of the string "Profile="
                    }
                }

                return "";
            }
        }

        public string GetProjectProperty(string propertyName)
        {
            return _GetProjectProperty(propertyName, false);
        }

        public string GetProjectExtenderProperty(string propertyName)
        {
            return _GetProjectProperty(propertyName, true);
        }


        public object _GetDtePropertyValue(string propertyName)
        {
            object result = null;

            try
            {
                Property myProperty = null;

                // Properties are matched by linear scan and exact case-sensitive name. Any
                // failure, including a value getter that throws, yields null.
                foreach (Property prop in dteProject.Properties)
                {
                    if (propertyName.Equals(prop.Name))
                    {
                        myProperty = prop;
                        break;
                    }
                }

                // This may raise an exception if no value is assigned...
                result = (myProperty != null) ? myProperty.Value : null;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        ///     Retrieves the value of a property set by the VSAddIn instance that was created as an EnvDTE.Global.VariablePersists
        ///     property.
        /// </summary>
        private string _GetProjectProperty(string propertyName, bool fromExtender)
        {
            var fullName = propertyName;
            string value = null;
            try
            {
                // Extender properties are stored under a full name supplied by the add-in. Without
                // a solution or add-in, the bare name is used.
                if (fromExtender && vasolution != null && vasolution.VSAddin != null)
                {
                    fullName = vasolution.VSAddin.GetProjectExtenderPropertyFullname(propertyName);
                }
                if (dteProject != null)
                {
                    {
                        var propvalue = _GetDtePropertyValue(fullName);
                        if (propvalue != null)
                        {
                            // Non-string values become "" instead of being converted with
                            // ToString.
                            value = propvalue as string;
                        }
                    }
                } // if dteProject!=null
            }
            catch (Exception)
            {
            }

            if (value != null)
            {
                return value;
            }
            return "";
        }

        /// <summary>
        ///     Sets the value of a property as an EnvDTE.Globals variable that persists.
        /// </summary>
        public bool SetProjectProperty(string propertyName, string propertyValue)
        {
            return _SetProjectProperty(propertyName, propertyValue, false);
        }

        public bool SetProjectExtenderProperty(string propertyName, string propertyValue)
        {
            return _SetProjectProperty(propertyName, propertyValue, true);
        }

        private bool _SetProjectProperty(string propertyName, string propertyValue, bool fromExtender)
        {
            var fullName = propertyName;
            if (dteProject != null)
            {
                if (fromExtender && vasolution != null && vasolution.VSAddin != null)
                {
                    fullName = vasolution.VSAddin.GetProjectExtenderPropertyFullname(propertyName);
                }
                // The value is set first and the persist flag second, so the global variable
                // exists before it is marked to persist; persisted globals are kept with the
                // project.
                dteProject.Globals[fullName] = propertyValue;
                dteProject.Globals.set_VariablePersists(fullName, true);
                return true;
            } // if dteProject!=null
            return false;
        }

        /// <summary>
        ///     returns if this project is a class library or not.
        /// </summary>
        /// <returns></returns>
        public bool IsClassLibrary()
        {
            var isClassLibrary = false;

            var outputType = _GetDtePropertyValue("OutputType");
            if (outputType != null)
            {
                isClassLibrary = (prjOutputType) outputType == prjOutputType.prjOutputTypeLibrary;
            }
            return isClassLibrary;
        }

        /**********************************************************************/

        #region IProject Members

        /// <summary>
        ///     Determines if the Object System should be enabled for this project
        ///     by retrieving the flags stored in the subproperties of the project
        ///     properties. If everything is configured, then OpenAccess is enabled
        /// </summary>
        /// <returns>bool, true: Project wants OpenAccess ability; false: Project does not want it</returns>
        public bool IsEnabled()
        {
            // Only a true result is cached. A false answer is recomputed on every call, so a
            // project becomes enabled as soon as ConfigFile or Enhancing gets a value, but
            // clearing both later does not disable it for this object.
            if ((chachedPropsBits & PropEnabledIs) != 0)
            {
                return true;
            }

            // If the config file property or the enhancing property is not empty
            // the project is switched to OpenAccess, so return true
            if (GetProjectExtenderProperty("ConfigFile").Length != 0 ||
                GetProjectExtenderProperty("Enhancing").Length != 0)
            {
                chachedPropsBits |= PropEnabledIs;
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Enable or disable or enhance flag (retrieved from project property)
        /// </summary>
        public bool IsEnhancingTrue()
        {
            bool result = false;
            var strisenhance = GetProjectExtenderProperty("Enhancing");
            if (strisenhance != null && strisenhance != "")
            {
                // Boolean.Parse throws FormatException for any stored text other than "True" or
                // "False" in any letter case; the exception reaches the caller.
                result = Boolean.Parse(strisenhance);
            }
            return result;
        }

        /// <summary>
        ///     Determines wheter database update is needed or not.
        /// </summary>
        public bool IsDatabaseUpdateTrue()
        {
            bool result = false;
            var strisenhance = GetProjectExtenderProperty("UpdateDatabase");
            if (strisenhance != null && strisenhance != "")
            {
                // Same parse rule as Enhancing: a malformed UpdateDatabase value throws instead of
                // returning false.
                result = Boolean.Parse(strisenhance);
            }
            return result;
        }

        /// <summary>
        ///     Determines wheter schema update is needed or not.
        /// </summary>
        public bool IsSchemaUpdateTrue()
        {
            return false;
        }

        /// <summary>
        ///     does check configFile property
        /// </summary>
        public bool IsAppConfigDefined()
        {
            bool result = false;

            var configFile = GetProjectExtenderProperty("ConfigFile");
            if (configFile != null && configFile != "")
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        ///     does check connection ID property
        /// </summary>
        public bool IsConnectionIdDefined()
        {
            bool result = false;

            var configFile = GetProjectExtenderProperty("ConnectionId");
            if (configFile != null && configFile != "")
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        ///     Determines if this project is one which supports the OpenAccess ability
        ///     We may not want to add Persistence Packages to each project, because additional
        ///     references are needed and the files have to be copied.
        /// </summary>
        /// <returns>true: Project supports OpenAccess ability; false: Project does not support this ability</returns>
        public bool IsSupportedProjectType()
        {
            bool retVal = false;

            if (GetProjectItemExtension().Length != 0)
                retVal = true;

            return retVal;
        }

        /// <summary>
        ///     Checks whether an project supports DLR or not.
        /// </summary>
        public bool IsEnhancingSupported()
        {
            // just check the project kind so the unnecessary cast is not performed
            if (dteProject != null)
            {
                if ((dteProject.Kind == "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}") ||
                    (dteProject.Kind == "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}") ||
                    (dteProject.Kind == "{13B7A3EE-4614-11D3-9BC7-00C04F79DE25}") ||
                    (dteProject.Kind == "{E6FDF86B-F3D1-11D4-8576-0002A516ECE8}") ||
                    (dteProject.Kind == Prjkind_CPP_GUID))
                {
                    if (dteProject.Object is VSLangProj.VSProject)
                    {
                        return true;
                    }
                    //otherwise either not yet initialized or older database or nonmanaged or non-project
                }
            }

            return false;
        }

        /// <summary>
        ///     Determines the Default Namespace of the project
        /// </summary>
        /// <returns>string, containing the Default Namespace</returns>
        public string GetDefaultNamespace()
        {
            string retValue = null;
            var propertyValue = _GetDtePropertyValue("DefaultNamespace");
            if (propertyValue != null)
            {
                retValue = propertyValue.ToString();
            }
            else
            {
                // if this is a websitr project,
                // take the Name of the site as default
                retValue = "Telerik.OpenAccess";
                // Web sites use their folder name as the namespace, and web service projects then
                // get ".WebService" appended, for example "MySite.WebService".
                if (IsWebSite())
                {
                    retValue = GetWebSiteName();
                }
                //append .WebSerivce to the namespace when using it in an webservice project 
                if (IsWebServiceProject())
                {
                    retValue += ".WebService";
                }
            }
            return retValue;
        }

        public string GetWebSiteName()
        {
            // Takes the last word-character segment that ends with a backslash, for example
            // "C:\Sites\MySite\" gives "MySite". A path without a trailing backslash, or a last
            // segment containing characters such as '.' or '-', gives "".
            var m = Regex.Match(FullName, @"\\?(?<site>\w+)\\$");
            var g = m.Groups["site"];
            return g.Value;
        }

        /// <summary>
        ///     Determines the full path of the project item to add a file to
        /// </summary>
        /// <param name="projItem">an project item</param>
        /// <returns>string, containing the full path of the folder the new file will be stored in.</returns>
        public string GetFullPath(ProjectItem projItem)
        {
            // This retrieves the object system project directory.
            //
            var pathName = GetProjectDir();
            if (dteProject != null && projItem != null)
            {
                pathName = pathName + projItem.Name + "\\";
            }
            return pathName;
        }

        /// <summary>
        ///     Determines the project directory for this project
        /// </summary>
        /// <returns>string, containing the project directory</returns>
        public string GetProjectDir()
        {
            string path = "";
            if (dteProject != null)
            {
                // Working solution was found
                // If a project is added from a different drive at creation time
                // the project directory retrieved by this is wrong. We try to parse
                // the full name of the project instead.
                var propertyValue = _GetDtePropertyValue("FullPath");
                path = propertyValue as string;
                // Path.GetFullPath throws if FullPath is missing or unreadable, because the null
                // from _GetDtePropertyValue is passed straight in.
                path = Path.GetFullPath(path);
                // Ensures a trailing backslash, because callers concatenate file names directly:
                // "C:\P" becomes "C:\P\", and "C:\P\" + "app.config" becomes "C:\P\app.config".
                if (path.ToCharArray()[path.Length - 1] != '\\')
                {
                    path = path + "\\";
                }
            }
            return path;
        }


        /// <summary>
        ///     Returns fully qualified file name of the configuration file
        ///     This can throw a <see cref="ConfigurationException" />
        /// </summary>
        public string GetFullyQualifiedConfigFileName()
        {
            var fileName = GetFullyQualifiedConfigFileNameNoException();
            if (fileName == null || fileName == "")
            {
                // An empty or missing ConfigFile setting is turned into an add-in error here,
                // while the NoException variant returns null.
                var e = new AddinException(this, null);
                e.Add(AddinException.ErrorCode.ErrorConfigFilePropertyNotSet, "");
                throw e;
            }
            return fileName;
        }

        /// <summary>
        ///     Returns fully qualified file name of the configuration file
        ///     Does not throw an exception if the config file property is not set.
        ///     It may still throw a <see cref="ConfigurationException" /> if the configuration file has been explicitely configured
        ///     and it does not exist in that location.
        /// </summary>
        public string GetFullyQualifiedConfigFileNameNoException()
        {
            var fileName = GetProjectExtenderProperty("ConfigFile");

            if (fileName == null || fileName == "")
            {
                return null;
            }

            string fullyQualifiedPath;
            if (Path.IsPathRooted(fileName))
            {
                // we have a full path here
                fullyQualifiedPath = fileName;
            }
            else
            {
                // check if we have a project relative path here
                // assume that fileName is relative to project path
                fullyQualifiedPath = GetProjectDir() + fileName;
            }
            // A configured but missing file throws ConfigurationException even from the
            // NoException variant; only an unset property returns null.
            if (!File.Exists(fullyQualifiedPath))
            {
                // The user has sepecified a valid mappingfile
                // but it does not exist
                var e = new ConfigurationException(
                    "The configuration file '" + fullyQualifiedPath +
                    "' as specified in the project properties under ConfigFile cannot be found.\r\n" +
                    "Please check this property and either make sure, that the file exists or empty the ConfigFile property.\r\n",
                    ConfigurationException.ConfigErrorType.FileNotFound);

                throw e;
            }

            return fullyQualifiedPath;
        }

        /// <summary>
        ///     Determines the compile assembly of this project during this build process.
        /// </summary>
        /// <returns>string, containing the full name of the compile assembly</returns>
        public string GetIntermediateAssemblyName()
        {
            return GetAssemblyName(INTERMEDIATEPATH);
        }

        /// <summary>
        ///     Determines the final assembly generated by this project
        ///     probably the user wants to target enhancement to this assembly
        /// </summary>
        /// <returns>string, containing the full name of the generated assembly</returns>
        public string GetFinalAssemblyName()
        {
            return GetAssemblyName(OUTPUTPATH);
        }

        private string GetAssemblyName(string which)
        {
            var full = "";
            var path = "";
            var filename = "";
            var trailingpath = "";
            if (dteProject != null)
            {
                var webprojpath = GetWebProjectPath();
                // The output or intermediate path comes from the active configuration and is
                // relative to the project unless it is rooted; the output file name is then
                // appended with no separator.
                path = (string) dteProject.ConfigurationManager.ActiveConfiguration.Properties
                    .Item(which)
                    .Value;

                filename = (string) _GetDtePropertyValue(OUTPUTFILENAME);

                // For web projects the configuration path is appended to the web cache path even
                // when it is rooted.
                if (webprojpath != null)
                {
                    full = webprojpath + path + filename;
                }
                else
                {
                    if (!Path.IsPathRooted(path))
                    {
                        if ((which == OUTPUTPATH) || which.Equals(INTERMEDIATEPATH))
                        {
                            // GetProjectDir already ends in a backslash, so "bin\Debug\" +
                            // "App.dll" gives "<projectdir>bin\Debug\App.dll".
                            trailingpath = Path.GetFullPath(GetProjectDir());
                        }
                    }

                    full = trailingpath + path + filename;
                }
            }
            return full;
        }

        public string GetOutputDir()
        {
            var full = "";
            if (dteProject != null)
            {
                var webprojpath = GetWebProjectPath();
                full = (string) dteProject.ConfigurationManager.ActiveConfiguration.Properties.Item(OUTPUTPATH).Value;
                if (webprojpath != null)
                {
                    full = webprojpath + full;
                }
                else if (!Path.IsPathRooted(full))
                {
                    full = Path.GetFullPath(GetProjectDir()) + full;
                }
            }
            return full;
        }

        /// <summary>
        ///     returns the cxpath of an elementName
        ///     <param name="elementName">Name of the Element</param>
        /// </summary>
        public string GetFileNameFromElementName(string elementName)
        {
            var file = "";
            string name;
            var cnt = 0;
            try
            {
                var element = GetCodeTypeFromFullNameWithLocation(elementName);
                if (element != null)
                {
                    cnt = element.DteCodeElement.ProjectItem.FileCount;
                    if (cnt == 1)
                    {
                        file = element.DteCodeElement.ProjectItem.get_FileNames(0);
                    }
                    else
                    {
                        string currentfile = "";
                        name = element.DteCodeElement.ProjectItem.Name;
                        // With several files, takes the first one whose path contains the item
                        // name; "" if none does or if lookup fails.
                        for (short i = 0; i < cnt; i++)
                        {
                            currentfile = element.DteCodeElement.ProjectItem.get_FileNames(i);
                            if (currentfile.IndexOf(name) >= 0)
                            {
                                file = currentfile;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return file;
        }

        /// <summary>
        ///     returns the language of  this project
        /// </summary>
        public string GetLanguageOfProject()
        {
            return LanguageSupport.Language;
        }

        /// <summary>
        ///     returns the <c>true</c> if this project is written in VB.NET.
        /// </summary>
        public bool IsVB()
        {
            if (LanguageSupport == null)
            {
                return false;
            }
            // The language is identified by the code model language GUID returned by
            // LanguageSupport.
            return GetLanguageOfProject() == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
        }

        /// <summary>
        ///     returns the <c>true</c> if this project is written in C#.
        /// </summary>
        public bool IsCSharp()
        {
            if (LanguageSupport == null)
            {
                return false;
            }
            return GetLanguageOfProject() == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        }

        /// <summary>
        ///     returns the <c>true</c> if this project is written in J#.
        /// </summary>
        public bool IsJSharp()
        {
            if (LanguageSupport == null)
            {
                return false;
            }
            return GetLanguageOfProject() == "{E6FDF8BF-F3D1-11D4-8576-0002A516ECE8}";
        }

        /// <summary>
        ///     returns the <c>Extensions</c> of a project item
        /// </summary>
        public string GetProjectItemExtension()
        {
            var extension = "";
            if (dteProject == null)
            {
                return extension;
            }

            try
            {
                var kind = dteProject.Kind;
                // Known project-kind GUIDs map straight to a source extension; other kinds fall
                // back to the web site language setting. An unknown kind gives "", which
                // IsSupportedProjectType reports as unsupported.
                if (kind.Equals("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}"))
                {
                    extension = ".cs";
                }
                else if (kind.Equals("{E6FDF86B-F3D1-11D4-8576-0002A516ECE8}"))
                {
                    extension = ".jsl";
                }
                else if (kind.Equals("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}"))
                {
                    extension = ".vb";
                }
                else if (kind.Equals("{20D4826A-C6FA-45db-90F4-C717570B9F32}"))
                {
                    extension = ".cs";
                }
                else if (kind.Equals("{CB4CE8C6-1BDB-4dc7-A4D3-65A1999772F8}"))
                {
                    extension = ".vb";
                }
                else
                {
                    // Check for a WebCode project
                    if (IsWebProject())
                    {
                        object lang = _GetDtePropertyValue("CurrentWebsiteLanguage");
                        if (lang != null)
                        {
                            var l = (string) lang;
                            if (l == "Visual C#")
                            {
                                extension = ".cs";
                            }
                            else if (l == "Visual Basic")
                            {
                                extension = ".vb";
                            }
                            else if (l == "Visual J#")
                            {
                                extension = ".jsl";
                            }
                            else
                            {
                                extension = ""; // Unknown type of project, cannot be supported.
                            }
                        }
                        return extension;
                    }
                    return extension;
                }
            }
            catch (NullReferenceException ex)
            {
                //catch error if it is coming from exception. Some 3rd part tools are not implemented Project Object methods, for example:PowerShellTools
                //throws NotImplemented exception instead return NULL from the Project.ExtenderNames that leads to NullReferenceException.
                //It is not number to be fixed, we will ignore it
                if (ex.Source != "PowerShellTools" ||
                    (!ex.StackTrace.Contains(
                        "at Microsoft.VisualStudioTools.Project.Automation.OAProject.get_ExtenderNames()")))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex);
            }

            return extension;
        }


        /// <summary>
        ///     adds a new project item from a template, returns the newly created project item
        /// </summary>
        public ProjectItem AddProjectItemFromTemplate(ProjectItem parent, string source, string dest)
        {
            ProjectItem item;
            if (parent == null)
            {
                item = dteProject.ProjectItems.AddFromTemplate(source, dest);
            }
            else
            {
                item = parent.ProjectItems.AddFromTemplate(source, dest);
                if (IsWebProject())
                {
                    try
                    {
                        // Files added under a folder of a web project are set to compile. Items
                        // that do not expose BuildAction throw ArgumentException, which is
                        // ignored.
                        item.Properties.Item("BuildAction").Value = prjBuildAction.prjBuildActionCompile;
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            return item;
        }

        /// <summary>
        ///     returns a project item by name, null of not existing
        /// </summary>
        public ProjectItem GetProjectItemByName(ProjectItem parent, string name)
        {
            return GetProjectItemByName(parent, name, false);
        }

        public ProjectItem GetProjectItemByName(ProjectItem parent, string name, bool endswith)
        {
            ProjectItem item = null;
            var items = (parent == null) ? dteProject.ProjectItems : parent.ProjectItems;
            foreach (ProjectItem pitem in items)
            {
                var s = pitem.Name;
                if (endswith)
                {
                    // The suffix match is case-sensitive and returns the first hit. Otherwise
                    // names are compared case-insensitively, and only direct children of the given
                    // parent are searched.
                    if (string.IsNullOrEmpty(s) || !s.EndsWith(name))
                    {
                        continue;
                    }
                    item = pitem;
                    break;
                }

                if (string.Compare(s, name, true) == 0)
                {
                    item = pitem;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        ///     returns the CodeModel of the project
        /// </summary>
        public CodeModel CodeModel
        {
            get
            {
                CodeModel codeModel = null;
                try
                {
                    codeModel = DteProject.CodeModel;
                }
                catch (Exception)
                {
                }
                return codeModel;
            }
        }

        /*************************************************************************/
        //Handling of CodeElements:
        //  a CodeElements can't be retrieved directly via a method (0.3.7.3),
        //      but in a hierachical tree (o.3.7.4/5)
        //  this means: getting the CodeElement ".NETSmartbrowser.Dialogs" would mean
        //      first, to get ".NETSmartbrowser", this can be done by calling methods
        //      of the class (GetCodeElementFromName), and with a recursive call
        //      of this method, it would search ".NETSmartbrowser.Dialogs" in within the
        //      childs of ".NETSmartbrowser"
        private Hashtable GetCachedVSCodeElements()
        {
            // The cache is built lazily on first use and holds every code element that
            // CheckClassInterface accepts. It is dropped by ResetVSCodeElementCache, which runs on
            // item removal or a refresh request, not on add or rename.
            if (cachedVSCodeElements == null)
            {
                cachedVSCodeElements = new Hashtable();
                GetAllUserDefTypesInAllNamespace(cachedVSCodeElements, AddinDefs.CheckMethodFunction.CheckClassInterface);
            }
            return cachedVSCodeElements;
        }

        public void ResetVSCodeElementCache()
        {
            cachedVSCodeElements = null;
        }

        public VSCodeElement GetCodeElement(string fullCodeElementName)
        {
            var prevname = "";

            var projectCodeElements = GetCachedVSCodeElements();
            // First lookup is an exact full-name match in the cache of all project classes,
            // interfaces, structs, modules and namespaces.
            var element = (VSCodeElement) projectCodeElements[fullCodeElementName];
            if (element != null)
            {
                return element;
            }

            // Next treats the name as Parent.Member and asks a cached parent for the member.
            // Example: "A.B.Field" looks up "A.B" and then asks it for the field.
            element = GetCodeElementFromChild(fullCodeElementName, projectCodeElements);
            if (element != null)
            {
                return element;
            }

            // Successful lookups through the code model are added to the cache so later calls hit
            // the first lookup.
            element = GetCodeTypeFromFullNameWithLocation(fullCodeElementName);

            if (element != null)
            {
                // Hashtable.Add throws on a duplicate key. That is reachable only if the element's
                // FullName differs from the name that was just missed in the cache.
                projectCodeElements.Add(element.FullName, element);
                return element;
            }

            // Last fallback: loads the parent type from the code model, caches it and retries the
            // member lookup. Returns null if the name has no "." or the parent is not a project
            // type.
            prevname = StringHelper.RemoveLastElementFromString(fullCodeElementName, ".");
            if (prevname != null)
            {
                element = GetCodeTypeFromFullNameWithLocation(prevname);
                if (element != null)
                {
                    if (!projectCodeElements.Contains(element.FullName))
                    {
                        projectCodeElements.Add(element.FullName, element);
                    }
                    element = GetCodeElementFromChild(fullCodeElementName, projectCodeElements);
                }
            }
            return element;
        }

        /// <summary>
        ///     get the CodeElement from the hashtable that is a child of another CodeElemnt.
        ///     e.g., get the codeElement "sitecontent" from classname
        /// </summary>
        private VSCodeElement GetCodeElementFromChild(string fullCodeElementName, Hashtable projectCodeElements)
        {
            // get VSCodeElement (=parent) from hashtable
            VSCodeElement element = null;
            var prevname = "";

            if ((prevname = StringHelper.RemoveLastElementFromString(fullCodeElementName, ".")) != null)
            {
                element = (VSCodeElement) projectCodeElements[prevname];

                if (element == null)
                {
                    element = GetCodeTypeFromFullNameWithLocation(prevname);
                    if (element != null)
                    {
                        // Re-reads the parent from the cache under its canonical FullName. A type
                        // found in the code model but absent from the cache still yields null
                        // here.
                        element = (VSCodeElement) projectCodeElements[element.FullName];
                    }
                }

                if (element != null)
                {
                    // get childs of element and return it
                    return element.GetField(fullCodeElementName);
                }
            }

            //fallback
            return null;
        }

        public VSCodeElement GetCodeTypeFromFullNameWithLocation(string fullCodeElementName)
        {
            var cm = CodeModel;

            CodeType element = null;
            if (cm != null)
            {
                try
                {
                    //get VSCodeElement from CodeModel
                    element = cm.CodeTypeFromFullName(fullCodeElementName);
                    // Types from referenced assemblies are discarded, so only types defined in
                    // this project's own source count as found.
                    if (element != null && element.InfoLocation != vsCMInfoLocation.vsCMInfoLocationProject)
                    {
                        element = null;
                    }
                }
                catch (Exception)
                {
                }
            }

            if (element != null)
            {
                return new VSCodeElement((CodeElement) element);
            }

            return null;
        }


        //seaches a full typename (namespace + name) of a codeelement in a project codemodel
        public void FindTypeNameInNamespace(string typeName, string fullNameSpace, bool qualifiedTypeName,
            ArrayList foundVSCodeElements)
        {
            CodeNamespace ns = null;
            var cm = CodeModel;
            if (cm != null)
            {
                foreach (CodeElement element in cm.CodeElements)
                {
                    if (element.Kind == vsCMElement.vsCMElementNamespace)
                    {
                        ns = (CodeNamespace) element;

                        if (IsSameNamespace(ns, fullNameSpace))
                        {
                            if (SearchTypeNameInCodeElements(ns.Members, typeName, fullNameSpace, qualifiedTypeName,
                                true, foundVSCodeElements))
                            {
                                // Stops after the first matching namespace that yields a result.
                                // Namespaces that do not match are skipped without searching
                                // inside them.
                                break;
                            }
                        }
                    }
                }
            }
        }


        public void FindTypeNameInAllNamespace(string typeName, string alreadySearchedFullNamespace,
            bool qualifiedTypeName, ArrayList foundVSCodeElements)
        {
            CodeNamespace ns = null;
            var cm = CodeModel;
            if (cm != null)
            {
                foreach (CodeElement elem in cm.CodeElements)
                {
                    if (elem.Kind == vsCMElement.vsCMElementNamespace)
                    {
                        ns = (CodeNamespace) elem;
                        // Skips the namespace already searched by FindTypeNameInNamespace and the
                        // excluded framework roots, so results are not duplicated.
                        if (ns.FullName != alreadySearchedFullNamespace && (AllowNamespaceSearch(ns.FullName)))
                        {
                            SearchTypeNameInCodeElements(ns.Members, typeName, "", qualifiedTypeName, false,
                                foundVSCodeElements);
                        }
                    }
                }
            }
        }


        private bool SearchTypeNameInCodeElements(CodeElements elements, string typeName, string fullNameSpace,
            bool qualifiedTypeName, bool searchInOneNamespace, ArrayList foundVSCodeElements)
        {
            if (elements != null)
            {
                foreach (CodeElement element in elements)
                {
                    if (CheckMatch(element, typeName, fullNameSpace, qualifiedTypeName, searchInOneNamespace))
                    {
                        foundVSCodeElements.Add(new VSCodeElement(element));
                        // In a one-namespace search the first match stops the whole recursion;
                        // otherwise every match is collected.
                        if (searchInOneNamespace)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // Without the qualifiedType, we aren't interested in this element:
                        var foundType = false;

                        if (element.Kind == vsCMElement.vsCMElementNamespace)
                        {
                            // recursive call
                            foundType = SearchTypeNameInCodeElements(((CodeNamespace) element).Members, typeName,
                                fullNameSpace, qualifiedTypeName, searchInOneNamespace, foundVSCodeElements);
                        }
                        else if (element.IsCodeType)
                        {
                            // test also childs of the actual codeelemnt can be tested and are shown
                            if (qualifiedTypeName)
                            {
                                foundType = SearchTypeNameInCodeElements(((CodeType) element).Members, typeName,
                                    fullNameSpace,
                                    qualifiedTypeName, searchInOneNamespace, foundVSCodeElements);
                            }
                        }
                        if (foundType)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static bool CheckMatch(CodeElement element, string typeName, string fullNameSpace,
            bool qualifiedTypeName, bool searchInOneNamespace)
        {
            // Qualified or all-namespace searches match by substring and then require the type
            // name to end the full name. For example, "Order" matches "Shop.Order" but also
            // "Shop.SpecialOrder", since no dot boundary is checked.
            if (qualifiedTypeName || (searchInOneNamespace == false))
            {
                var searchResult = element.FullName.IndexOf(typeName, StringComparison.Ordinal);
                if ((searchResult >= 0) && (element.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject))
                {
                    if (searchInOneNamespace)
                    {
                        // For a single namespace the full name must equal namespace + "." + type
                        // name exactly.
                        if (element.FullName.Equals(fullNameSpace + "." + typeName))
                        {
                            return true;
                        }
                    }
                    else if ((searchResult + typeName.Length) == element.FullName.Length)
                    {
                        return true;
                    }
                }
            }
            else if ((element.Name == typeName) && (element.FullName == (fullNameSpace + "." + typeName)) &&
                     (element.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject))
            {
                return true;
            }
            return false;
        }

        internal void GetAllUserDefTypesInAllNamespace(Hashtable foundVSCodeElements,
            AddinDefs.CheckMethodFunction checkMethodFunction)
        {
            var cm = CodeModel;
            if (cm != null)
            {
                foreach (EnvDTE.CodeElement element in cm.CodeElements)
                {
                    var metadata = new VSMetadata();
                    metadata.Project = this;
                    metadata.DteCodeElement = element;

                    if (element.Kind == vsCMElement.vsCMElementNamespace)
                    {
                        CodeNamespace codens = null;
                        codens = (CodeNamespace) element;
                        if (AllowNamespaceSearch(codens.FullName))
                        {
                            GetAllPersUserDefTypes(metadata, foundVSCodeElements, checkMethodFunction);
                        }
                    }
                    else
                    {
                        GetAllPersUserDefTypes(metadata, foundVSCodeElements, checkMethodFunction);
                    }
                }
            }
        }

        private void GetAllPersUserDefTypes(VSMetadata metadata, Hashtable foundVSCodeElements,
            AddinDefs.CheckMethodFunction checkMethodFunction)
        {
            CheckAdd(metadata, foundVSCodeElements, checkMethodFunction);
            var element = metadata.CodeElement;
            // The top-level element is added even if it is external, because CheckAdd runs before
            // any location check. Only nested elements are filtered by location.
            if (element.Kind == vsCMElement.vsCMElementNamespace)
            {
                _GetAllPersUserDefTypes(metadata, ((CodeNamespace) element.DteCodeElement).Members, foundVSCodeElements,
                    checkMethodFunction);
            }
            else if (element.IsCodeType)
            {
                _GetAllPersUserDefTypes(metadata, element.CodeType.Members, foundVSCodeElements, checkMethodFunction);
            }
        }

        private void _GetAllPersUserDefTypes(VSMetadata metadata, CodeElements elements, Hashtable foundVSCodeElements,
            AddinDefs.CheckMethodFunction checkMethodFunction)
        {
            foreach (CodeElement element in elements)
            {
                // Namespaces are always descended, since their members may be project-defined.
                // Other elements from external assemblies are pruned together with their whole
                // subtree.
                if (element.Kind == vsCMElement.vsCMElementNamespace ||
                    element.InfoLocation != vsCMInfoLocation.vsCMInfoLocationExternal)
                {
                    if (CheckClassStructInterface(element))
                    {
                        var m = new VSMetadata(metadata.Project, element);
                        // Only project-located elements are added, but their members are still
                        // walked, so nested types are found.
                        if (element.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject)
                        {
                            CheckAdd(m, foundVSCodeElements, checkMethodFunction);
                        }
                        if (element.Kind == vsCMElement.vsCMElementNamespace)
                        {
                            _GetAllPersUserDefTypes(m, ((CodeNamespace) element).Members, foundVSCodeElements,
                                checkMethodFunction);
                        }
                        else if (element.IsCodeType)
                        {
                            _GetAllPersUserDefTypes(m, ((CodeType) element).Members, foundVSCodeElements,
                                checkMethodFunction);
                        }
                    }
                }
            }
        }


        //is checkMethod done?
        private void CheckAdd(VSMetadata metadata, Hashtable foundVSCodeElements,
            AddinDefs.CheckMethodFunction checkMethodFunction)
        {
            var ok = Check(metadata, checkMethodFunction);
            if (ok)
            {
                // Duplicate full names, such as partial classes or namespaces split across files,
                // keep the first element found.
                if (!foundVSCodeElements.Contains(metadata.CodeElement.FullName))
                {
                    foundVSCodeElements.Add(metadata.CodeElement.FullName, metadata.CodeElement);
                }
            }
        }

        private bool Check(VSMetadata metadata, AddinDefs.CheckMethodFunction checkMethodFunction)
        {
            switch (checkMethodFunction)
            {
                case AddinDefs.CheckMethodFunction.CheckPersClassStruct:
                    return metadata.CheckPersClassStruct();
                case AddinDefs.CheckMethodFunction.CheckClassInterface:
                    return CheckClassStructInterface(metadata.DteCodeElement);
                default:
                    return false;
            }
        }

        private bool CheckClassStructInterface(CodeElement element)
        {
            switch (element.Kind)
            {
                case vsCMElement.vsCMElementInterface:
                case vsCMElement.vsCMElementStruct:
                case vsCMElement.vsCMElementClass:
                case vsCMElement.vsCMElementModule:
                case vsCMElement.vsCMElementNamespace:
                    return true;
            }

            return false;
        }

        private bool AllowNamespaceSearch(string fullNamespace)
        {
            switch (fullNamespace)
            {
                // Only these exact names are excluded. Child namespaces such as "System.IO" are
                // separate entries in CodeElements only if the code model lists them at top level.
                case "Telerik.OpenAccess":
                case "Microsoft":
                case "java":
                case "com":
                case "System":
                    return false;
            }

            return true;
        }

        private static bool IsSameNamespace(CodeNamespace codeNamespace, string fullNameSpace)
        {
            var idx = 0;
            if (codeNamespace.FullName == fullNameSpace)
            {
                return true;
            }
            // A namespace counts as the same when its full name is a prefix of the requested one.
            // "Shop" matches "Shop.Data", and also "ShopX", since no dot boundary is checked.
            idx = fullNameSpace.IndexOf(codeNamespace.FullName, StringComparison.Ordinal);
            if (idx == 0)
            {
                return true;
            }
            return false;
        }

        public bool AddReference(string strPath, bool copyLocal, bool checkPath)
        {
            var success = true;
            var foundWeb = false;
            FileInfo file = null;
            if (checkPath)
            {
                file = new FileInfo(strPath);
            }

            // With checkPath false, the file is never checked and the existing-reference scan
            // never matches, because file stays null.
            if ((file != null && file.Exists) || !checkPath)
            {
                // Web sites take the reference through VSWebSite; CopyLocal is not set for them.
                if ((dteProject.Object != null) && (dteProject.Object is VSWebSite))
                {
                    foundWeb = true;

                    var vsProj = (VSWebSite) dteProject.Object;
                    vsProj.References.AddFromFile(strPath);
                }
                if (!foundWeb)
                {
                    var vsProj = dteProject.Object as VSLangProj.VSProject;
                    if (vsProj != null)
                    {
                        // enumerate existing references
                        {
                            foreach (Reference referr in vsProj.References)
                            {
                                // Compares reference name + ".dll" with the file name,
                                // case-sensitively. A matching old reference is removed before the
                                // new one is added, so the path is replaced instead of duplicated.
                                if (file != null && ((referr.Name + ".dll") == file.Name))
                                {
                                    // we need not be false here, the assembly is already included.
                                    referr.Remove();
                                    // Leaving the loop right after Remove avoids enumerating a
                                    // collection that has just been modified.
                                    break; // be sure to break here because the collection is unstable.
                                }
                            }
                        }
                        var projectref = vsProj.References.Add(strPath);

                        // set the copylocal property
                        projectref.CopyLocal = copyLocal;
                    }
                }
            }
            else
            {
                success = false;
            }
            return success;
        }

        public void AddReference(string assemblyName)
        {
            var vsProj = dteProject.Object as VSLangProj.VSProject;
            if (vsProj != null)
            {
                vsProj.References.Add(assemblyName);
            }
        }

        /// <summary>
        ///     Generates an <c>ArrayList</c> which contains the fully qualified paths to references of this projects
        ///     <param name="configRelevant">Just select the references needed to operate OpenAccess</param>
        ///     <param name="paths">Arrya ustin</param>
        ///     <returns></returns>
        /// </summary>
        public ArrayList GetProjectReferencesWithFullyQualifiedPath(bool configRelevant, ArrayList paths)
        {
            var result = new ArrayList();

            if (paths == null)
            {
                paths = new ArrayList();
            }
            if (dteProject == null)
            {
                return result;
            }

            {
                // phase 1, search through the VSWebSite Object if one is available
                if ((dteProject.Object != null) && (dteProject.Object is VSWebSite))
                {
                    var vsProj = (VSWebSite) dteProject.Object;
                    foreach (var r in vsProj.References)
                    {
                        var reference = (AssemblyReference) r;
                        // Filtering is by ordinal name prefix, so any assembly whose name starts
                        // with "System", "vjs" or "mscorlib" is left out when configRelevant is
                        // set.
                        if (!configRelevant ||
                            (!reference.Name.StartsWith("System", StringComparison.Ordinal) &&
                             !reference.Name.StartsWith("vjs", StringComparison.Ordinal) &&
                             !reference.Name.StartsWith("mscorlib", StringComparison.Ordinal)))
                        {
                            // Web site references with an empty FullPath are skipped, so names and
                            // paths stay paired one to one.
                            if (reference.FullPath != "")
                            {
                                result.Add(reference.Name);
                                paths.Add(reference.FullPath);
                            }
                            else
                            {
                                // no information available
                            }
                        }
                    }
                }
            }

            {
                //phase 2, search through the VSLang Object if one is available
                if ((dteProject.Object != null) && (dteProject.Object is VSProject))
                {
                    var vsProj = (VSProject) dteProject.Object;
                    foreach (var r in vsProj.References)
                    {
                        Reference reference = (Reference) r;
                        if (!configRelevant ||
                            (!reference.Name.StartsWith("System", StringComparison.Ordinal) &&
                             !reference.Name.StartsWith("vjs", StringComparison.Ordinal) &&
                             !reference.Name.StartsWith("mscorlib", StringComparison.Ordinal)))
                        {
                            // A project reference with an empty Path is still added here, unlike
                            // the web branch, so paths may hold empty strings.
                            result.Add(reference.Name);
                            paths.Add(reference.Path);
                        }
                    }
                }
            }

            //hacks to handle the fact that projectwizard assumes all references are in the gac
            //instead of being explicit dependend on the client project
            if (configRelevant)
            {
                DomainCaller.CheckPersistentLibraries(result, paths);
            }

            return result;
        }

        /// <summary>
        ///     Generates an <c>ArrayList</c> which contains the fully qualified paths to references of this projects.
        ///     The <c>ArrayList</c> constists of <c>ReferenceData</c> objects.
        ///     <param name="configRelevant">Just select the references needed to operate OpenAccess</param>
        ///     <returns>ArrayList of ReferencesData</returns>
        ///     <seealso cref="ReferenceData" />
        /// </summary>
        public ArrayList GetProjectReferencesData(bool configRelevant)
        {
            var hashDataList = new Hashtable();
            var returnList = new ArrayList();

            // Return result when no valid DTE Project could be found
            if (dteProject == null)
            {
                return returnList;
            }

            {
                if ((dteProject.Object != null) && (dteProject.Object is VSWebSite))
                {
                    var vsProj = (VSWebSite) dteProject.Object;
                    foreach (var r in vsProj.References)
                    {
                        var reference = (AssemblyReference) r;
                        // This list excludes "Telerik.OpenAccess." assemblies instead of mscorlib,
                        // unlike GetProjectReferencesWithFullyQualifiedPath.
                        if (!configRelevant ||
                            (!reference.Name.StartsWith("System", StringComparison.Ordinal) &&
                             !reference.Name.StartsWith("vjs", StringComparison.Ordinal) &&
                             !reference.Name.StartsWith("Telerik.OpenAccess.", StringComparison.Ordinal)))
                        {
                            //Some system DLLs have empty fullpath, filter them out
                            if (!string.IsNullOrEmpty(reference.FullPath))
                            {
                                // The value false marks the reference as not persistent;
                                // CheckPersistentLibraries may change these flags before they are
                                // read below.
                                hashDataList.Add(reference, false);
                            }
                        }
                    }
                }
            }

            {
                if ((dteProject.Object != null) && (dteProject.Object is VSProject))
                {
                    var vsProj = (VSProject) dteProject.Object;
                    foreach (var r in vsProj.References)
                    {
                        Reference reference = (Reference) r;
                        if (!configRelevant || (!reference.Name.StartsWith("System") &&
                                                !reference.Name.StartsWith("vjs") &&
                                                !reference.Name.StartsWith("Telerik.OpenAccess.")))
                        {
                            // Some system DLLs have empty fullpaths, filter them out
                            if (!string.IsNullOrEmpty(reference.Path))
                            {
                                hashDataList.Add(reference, false);
                            }
                        }
                    }
                }
            }

            if (configRelevant)
            {
                DomainCaller.CheckPersistentLibraries(hashDataList);
            }

            foreach (var objectKey in hashDataList.Keys)
            {
                string assemblyName = null;
                var dteProjectReferenceName = "";
                var persistentAssembly = false;

                Property prop = null;
                EnvDTE.Project refProj = null;

                // Keys are cast back by the same project-kind test used when they were added, so
                // the two branches must stay in step with the collection loops above.
                if (dteProject.Object is VSWebSite)
                {
                    var r = (AssemblyReference) objectKey;
                    refProj = r.ReferencedProject;
                    persistentAssembly = (bool) hashDataList[r];
                    dteProjectReferenceName = r.Name;
                }

                else if (dteProject.Object is VSProject)
                {
                    var r = (Reference) objectKey;
                    refProj = r.SourceProject;
                    persistentAssembly = (bool) hashDataList[r];
                    dteProjectReferenceName = r.Name;
                }
                if (refProj != null)
                {
                    try
                    {
                        prop = refProj.Properties.Item("OutputFileName");
                        dteProjectReferenceName = (string) prop.Value;
                        // That value may be: "project.dll" or "project.exe". That is the filename instead of the assemblyName is
                        // what we need.
                        // Remove the extension. We always deliver "bare" assemblyNames to the user. He is the one who implicitely
                        // assumes that it is a dll.
                        dteProjectReferenceName = dteProjectReferenceName.EndsWith(".dll", StringComparison.Ordinal)
                            ? dteProjectReferenceName.Substring(0, (dteProjectReferenceName.Length - 4))
                            : dteProjectReferenceName;
                    }
                    catch (ArgumentException)
                    {
                        // Fall through, should never happen, every project must have the filename reuqested
                    }
                    // For project references, the assembly name is the referenced project's name,
                    // not its output file name.
                    assemblyName = refProj.Name;
                }
                else
                {
                    assemblyName = dteProjectReferenceName;
                }

                var refData = new ReferenceData(assemblyName, dteProjectReferenceName, persistentAssembly);
                returnList.Add(refData);
            }
            return returnList;
        }

        public ArrayList GetProjectReferences(bool configRelevant)
        {
            var simple = new ArrayList();
            // The paths list is filled but thrown away; only the reference names are returned.
            var fullyqualified = GetProjectReferencesWithFullyQualifiedPath(configRelevant, simple);

            return fullyqualified;
        }

        public bool IsWebProject()
        {
            try
            {
                if (dteProject == null)
                {
                    return false;
                }
                // if Website or Webservice check will not callable, return false
                var redo = false;
                // PropWebDone is set before the probe runs. If the probe throws
                // NotImplementedException, later calls return the cached "not web" answer and do
                // not probe again.
                if ((chachedPropsBits & PropWebDone) == 0)
                {
                    //if we didn't check yet, do so.
                    chachedPropsBits |= PropWebDone;
                    redo = true;
                }

                if (!redo)
                {
                    // PropWebIs is meaningful only once PropWebDone is set; both bits are only
                    // ever added, so a project classified as web stays web for the life of this
                    // object.
                    return !((chachedPropsBits & PropWebIs) == 0);
                }

                if (dteProject.Object is VSWebSite)
                {
                    chachedPropsBits |= PropWebIs; // PropWebDone is already set to 1.
                    return true;
                }
                // ExtenderNames may not be an enumerable at all; a null from the cast means no
                // extenders, not an error.
                var extes = dteProject.ExtenderNames as IEnumerable;
                if (extes != null)
                {
                    foreach (var exten in extes)
                    {
                        if (exten.Equals(PrjExtenderNameWebAPP))
                        {
                            chachedPropsBits |= PropWebIs; // PropWebDone is already set to 1.
                            return true;
                        }
                    }
                }
            }
            catch (NotImplementedException)
            {
            }

            return false;
        }

        //don't need to check csc.exe is a website or not.
        public bool IsWebSite()
        {
            if (dteProject.Object is VSWebSite)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///     Determines if the project is a web service (site)
        /// </summary>
        /// <returns></returns>
        public bool IsWebServiceProject()
        {
            // The web-service bits are evaluated only for web projects, so PropWebServiceIs always
            // implies PropWebIs. A non-web project returns false without touching the cache.
            if (IsWebProject())
            {
                var redo = false;
                if ((chachedPropsBits & PropWebServiceDone) == 0)
                {
                    chachedPropsBits |= PropWebServiceDone;
                    redo = true;
                }
                if (!redo)
                {
                    return !((chachedPropsBits & PropWebServiceIs) == 0);
                }
                var foundWebService = false;

                if (dteProject.Object != null)
                {
                    if (!foundWebService)
                    {
                        {
                            // Only top-level project items are scanned; an .asmx file inside a
                            // folder does not make the project count as a web service. The check
                            // is case-sensitive.
                            foreach (ProjectItem t in dteProject.ProjectItems)
                            {
                                var itemName = t.Name;
                                if (itemName.EndsWith(".asmx", StringComparison.Ordinal))
                                {
                                    foundWebService = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Repeats the bit already set above and has no effect on the result.
                chachedPropsBits |= PropWebServiceDone;
                if (foundWebService)
                {
                    chachedPropsBits |= PropWebServiceIs; // PropWebDone, PropWebIs is already set to 1.
                }
                return foundWebService;
            }

            return false;
        }


        /// <summary>
        ///     Determines the web service host class name
        /// </summary>
        /// <returns>Name of the web service host class</returns>
        /// <returns></returns>
        public ArrayList GetWebServiceHosts(ArrayList webmethods)
        {
            if (dteProject == null)
            {
                return null;
            }
            // Hosts are looked up only in projects that do not themselves serve .asmx files. A web
            // service project returns null, while an empty list means no matching reference.
            if (IsWebServiceProject() == false)
            {
                var servicename = "ObjectContainerService";
                var hostNames = new ArrayList();
                if (dteProject.Object != null)
                {
                    if (dteProject.Object is VSProject)
                    {
                        ProjectItems webreferences = null;
                        foreach (ProjectItem pi in dteProject.ProjectItems)
                        {
                            if ((pi.Name.IndexOf("Web References", StringComparison.Ordinal) >= 0) ||
                                (pi.Name.IndexOf("Service References", StringComparison.Ordinal) >= 0))
                            {
                                if (pi.ProjectItems.Count > 0)
                                {
                                    webreferences = pi.ProjectItems;
                                    break;
                                }
                            }
                        }
                        if (webreferences != null)
                        {
                            foreach (ProjectItem wr in webreferences)
                            {
                                ProjectItems referencelist = null;
                                var found = false;
                                foreach (ProjectItem refer in wr.ProjectItems)
                                {
                                    if (refer.Name.IndexOf(servicename, StringComparison.Ordinal) >= 0)
                                    {
                                        found = true;
                                    }
                                    if (webmethods != null)
                                    {
                                        if (refer.Name.IndexOf("Reference.map") >= 0 ||
                                            refer.Name.IndexOf("Reference.svcmap") >= 0)
                                        {
                                            if (refer.ProjectItems.Count > 0)
                                            {
                                                referencelist = refer.ProjectItems;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (referencelist != null)
                                {
                                    foreach (ProjectItem item in referencelist)
                                    {
                                        if (item.FileCodeModel != null)
                                        {
                                            // Each proxy file overwrites found, so the last file
                                            // with a code model decides whether the host is added.
                                            found = ListWebMethods(item.FileCodeModel, webmethods);
                                        }
                                    }
                                }
                                if (found)
                                {
                                    hostNames.Add(wr.Name);
                                }
                            }
                        }
                    }
                }
                return hostNames;
            }

            return null;
        }

        public string GetProxyClassName()
        {
            if (dteProject == null)
            {
                return null;
            }
            ProjectItems webreferences = null;
            ProjectItems proxies = null;

            var found = false;

            // Collect target strings for websites 
            var targetstrings = new ArrayList();

            // Look for reference editor entry depending on the target framework
            // Service References is only for >= 3.0
            if ((int) TargetFramework > (int) TargetFramework.DOTNET20)
            {
                targetstrings.Add("Service References");
            }
            // Web References is always looked for
            targetstrings.Add("Web References");

            foreach (var target in targetstrings)
            {
                //
                foreach (ProjectItem pi in dteProject.ProjectItems)
                {
                    if (pi.Name.Equals(target) && pi.ProjectItems.Count > 0)
                    {
                        //there is a Web References Project Item Folder
                        webreferences = pi.ProjectItems;
                        // Only the first folder with that name that has children is used.
                        // webreferences is not reset between targets, so a Service References
                        // folder found first is searched again on the Web References pass.
                        break;
                    }
                }

                if (webreferences != null)
                {
                    // Interate web references
                    foreach (ProjectItem wr in webreferences)
                    {
                        //Look for map paths
                        foreach (ProjectItem refer in wr.ProjectItems)
                        {
                            if (refer.Name.IndexOf("Reference.map", StringComparison.Ordinal) >= 0 ||
                                refer.Name.IndexOf("Reference.svcmap", StringComparison.Ordinal) >= 0)
                            {
                                if (refer.ProjectItems.Count > 0)
                                {
                                    proxies = refer.ProjectItems;
                                    break;
                                }
                            }
                        }

                        if (proxies != null)
                        {
                            // check code elements of proxy
                            foreach (ProjectItem item in proxies)
                            {
                                if (item.FileCodeModel != null)
                                {
                                    if (item.Name.ToLower().StartsWith("reference.", StringComparison.Ordinal))
                                    {
                                        // go through elements
                                        foreach (CodeElement el in item.FileCodeModel.CodeElements)
                                        {
                                            if (el is CodeNamespace)
                                            {
                                                foreach (CodeElement elnm in ((CodeNamespace) el).Members)
                                                {
                                                    // The first proxy class whose lowercased name
                                                    // contains "objectcontainerservice" is returned.
                                                    if (elnm is CodeClass && elnm.Name.ToLower().Contains(
                                                            "objectcontainerservice"))
                                                    {
                                                        return elnm.Name;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // found is never set, so when no proxy class is located this always throws instead of
            // returning "".
            if (!found)
            {
                var e = new AddinException(this, null);
                e.Add(AddinException.ErrorCode.ErrorProxyReferenceClassNotFound, "");
                throw e;
            }
            return "";
        }

        private static bool ListWebMethods(FileCodeModel fcm, ArrayList webmethods)
        {
            var found = false;

            foreach (CodeElement ce in fcm.CodeElements)
            {
                if (ce is CodeNamespace)
                {
                    foreach (CodeElement cns in ((CodeNamespace) ce).Members)
                    {
                        if (cns is CodeClass)
                        {
                            foreach (CodeElement cmeth in ((CodeClass) cns).Members)
                            {
                                if (cmeth is CodeFunction)
                                {
                                    var cfun = (CodeFunction) cmeth;
                                    // We don't want to use throw exceptions here, it would prevent
                                    // the getting of the other functions.
                                    // if property cannot be retrieved, it will not be considered as the persitence method.
                                    try
                                    {
                                        // A web method is a member function that returns a type
                                        // named ChangeSet and takes no parameters. A member whose
                                        // type cannot be read is skipped instead of aborting the
                                        // scan.
                                        if ((cfun.Type.TypeKind == vsCMTypeRef.vsCMTypeRefCodeType) &&
                                            (cfun.Type.CodeType.Name == "ChangeSet") && (cfun.Parameters.Count == 0))
                                        {
                                            if (webmethods != null)
                                            {
                                                webmethods.Add(cfun.FullName);
                                            }
                                            found = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // ignore, this is only a part of the written code
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        ///     The web project path is only available for a web project.
        /// </summary>
        /// <returns>
        ///     a URL gen by MS VS when create a web project.
        /// </returns>
        internal string GetWebProjectPath()
        {
            var projKind = DteProject.Kind;

            // The C# project kind never gets a web cache path, so callers resolve output paths
            // against the project directory instead.
            if (projKind.Equals("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}"))
            {
                return null;
            }

            String webpath = null;
            var offlineurl = _GetDtePropertyValue("OfflineURL") as string;
            if (!String.IsNullOrEmpty(offlineurl))
            {
                // e.g. http://localhost/WebApplication2/ => WebApplication2
                var namehp = offlineurl.TrimEnd('/').Substring(offlineurl.TrimEnd('/').LastIndexOf('/') + 1);

                // check wheter the webproj is in a subfolder.
                var webProjcFullname = dteProject.Name;
                var dname = webProjcFullname;
                try
                {
                    var reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\InetStp");
                    // e.g. C:\Inetpub\wwwroot\WebApplication2\work\WebApplication2\
                    var full = GetProjectFullnameWithoutException();
                    // go from HKEY_LOCAL_MACHINE/SOFTWARE/Microsoft/Inetstp/PathWWWRoot = "C:\Inetpub\wwwroot\" fit with the full string
                    if (reg != null)
                    {
                        var inetwww = (string) reg.GetValue("PathWWWRoot");
                        if (full.ToLower().StartsWith(inetwww.ToLower()))
                        {
                            // expect: "work\WebApplication2\"
                            full = full.Substring(inetwww.Length + 1);
                            // go to WebApplication2\ to get the project name
                            // e.g. work\WebApplication2 -> https.. -> WebApplication2 in subfolder work
                            var lastslash = full.LastIndexOf('\\');
                            // Keeps only the part before the last backslash, so a name like
                            // "work\WebApplication2" gives "work". With no backslash, or one at
                            // index 0, dname stays the project name.
                            if (lastslash > 0)
                            {
                                dname = full.Substring(0, lastslash);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Reached only when the offline URL is set. vasolution and its VSAddin are used
                // here without the null checks the property helpers make.
                var enviHp = vasolution.VSAddin.ApplicationObject.get_Properties("Projects", "WebSettings");
                //the webProjPath has already trailing a \
                //e.g.
                // temp cache path:
                // c:\Users\...\AppData\Local\Temp\Temporary ASP.NET Files
                // server path
                // http://localhost/WebApplication2/
                // name of the project folder
                // WebApplication2\
                var webProjPath = (string) enviHp.Item("WebProjectCacheDirectory").Value;
                // Builds cache directory + "\" + site segment + "\" + project folder + "\", so the
                // result always ends in a backslash. GetAssemblyName and GetOutputDir append
                // relative output paths directly to it.
                webpath = webProjPath + "\\" + namehp + "\\" + dname + "\\";
            }
            return webpath;
        }

        public VSConfig Config
        {
            get
            {
                var fileName = GetProjectExtenderProperty("ConfigFile");
                // The config file is looked up only among top-level items by its stored name, so a
                // ConfigFile value that includes a folder path is not found and throws.
                var projItem = GetProjectItemByName(null, fileName);
                if (projItem == null)
                {
                    var e = new AddinException(this, null);
                    e.Add(AddinException.ErrorCode.ErrorConfigFileNotFound, fileName);
                    throw e;
                }

                var vsconfig = new VSConfig(projItem);
                return vsconfig;
            }
        }

        /// <summary>
        ///     returns a sorted list of all classes in the project.
        ///     <param name="refresh">whether to refresh the cached CodeElement or not</param>
        /// </summary>
        public SortedList GetProjectContent(bool refresh)
        {
            if (refresh)
            {
                ResetVSCodeElementCache();
            }
            var result = new SortedList();
            foreach (VSCodeElement se in GetCachedVSCodeElements().Values)
            {
                try
                {
                    var kind = se.Kind;
                    // Namespaces and generic classes are left out. Add throws if two ProjectClass
                    // items compare equal under the SortedList ordering, and that exception is
                    // swallowed.
                    if ((kind != vsCMElement.vsCMElementNamespace) && !se.IsGenericClass())
                    {
                        var pclass = new ProjectClass(se, this);
                        // since a VSCodeElement can be only once in the cachedVSCodeElements, add always.
                        result.Add(pclass, pclass);
                    }
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        /// <summary>
        ///     Updates the database
        /// </summary>
        public void UpdateDatabase()
        {
        }

        internal bool HasReverseMappingConfig()
        {
            var reverseConf = GetProjectItemByName(null, "reversemapping.config");
            return (reverseConf != null);
        }

        internal bool IsRLinq()
        {
            var dotrlinq = GetProjectItemByName(null, ".rlinq", true);
            if (dotrlinq != null)
            {
                return true;
            }

            return false;
        }
    }

    #endregion
}
