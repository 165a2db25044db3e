/*
 * Builds, checks, repairs and removes the registry entries that register the designer add-in, its
 * COM classes, a file type and a shared package for each detected Visual Studio installation. Init
 * walks the installations in InstallationPaths and appends one OpenAccessRegistryKey per expected
 * value to a single list. CheckKeys and RemoveKeys then iterate that list, so Init must run first
 * or both do nothing. Each OpenAccessRegistryKey holds a full key path beginning with a hive name,
 * a value name, the expected data and its kind. It compares, writes or deletes that one value
 * through the static Registry API and reports findings through Logger.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Configuration.Install;
using System.IO;

namespace Telerik.OpenAccess.AddinInstaller
{
    internal class RegistryKeyHandling
    {
        /// <summary>
        /// Class name, ProgID and CLSID triples passed to AddAddinComKeys; the ProgID becomes a key
        /// directly under the classes root, so the extender's ProgID equal to its class name gives
        /// a key named after the class.
        /// </summary>
        private const string OpenAccessProjectExtender = "Telerik.OpenAccess.Sdk.Addin.Extender.OpenAccessProjectExtender";
        private const string OpenAccessProjectExtenderProgId = "Telerik.OpenAccess.Sdk.Addin.Extender.OpenAccessProjectExtender";
        private const string OpenAccessProjectExtenderGuid = "{0A8011C8-DF6B-41A3-A9EA-847173FCB164}";

        private const string OpenAccessAddin80 = "Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80";
        private const string OpenAccessAddin80ProgId = "OpenAccessAddin80";
        private const string OpenAccessAddin80Guid = "{0A8083C0-70CB-44E3-AF55-04CFCA5341B5}";

        /// <summary>
        /// Supplies the installation list and the bin, sdk and add-in directories that end up as
        /// registry data.
        /// </summary>
        private InstallationPaths paths;
        /// <summary>
        /// Filled by Init before any per-installation keys are built, because AddAddinKeys reads
        /// it.
        /// </summary>
        private String msbuilddirectory;
        /// <summary>
        /// Full key paths are built by concatenating a hive with a subpath;
        /// OpenAccessRegistryKey.Remove later splits them on backslashes and expects the first
        /// segment to name the hive.
        /// </summary>
        private readonly String oaInstallDir = Registry.LocalMachine + @"\Software\\Telerik\OpenAccess\5.0\";
        /// <summary>
        /// Relative suffixes; they are appended to each installation's RegistryRoot, so one entry
        /// is produced per installation.
        /// </summary>
        private readonly String vsLookInFoldersRoot = @"\AutomationOptions\LookInFolders";
        private readonly String vsSaveImportsRoot = @"\MSBuild\SafeImports";
        private readonly String vsAssemblyFolderRoot = Registry.LocalMachine + @"\Software\Microsoft\.NETFramework\AssemblyFolders\OpenAccess .NET";
        private readonly String dotnetAssemblyFolderExBin = Registry.LocalMachine + @"\Software\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\OpenAccess";
        private readonly String dotnetAssemblyFolderExSdk = Registry.LocalMachine + @"\Software\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\OpenAccessSdk";
        /// <summary>
        /// Every expected registry value, in the order it was added; Init appends and nothing
        /// clears it, so calling Init twice doubles each entry.
        /// </summary>
        private readonly List<OpenAccessRegistryKey> packagekeys = new List<OpenAccessRegistryKey>();
        public RegistryKeyHandling(InstallationPaths paths)
        {  this.paths = paths; }

        /// <summary>
        /// Order matters here: msbuilddirectory is set before AddPackages uses it for the MSBuild
        /// import path. The three assembly-folder entries and both COM registrations are added
        /// once, whatever the number of installations.
        /// </summary>
        public void Init() 
        {
            msbuilddirectory = GetMsBuildDir();
            AddRlinqFile();
            AddPackages();
            AddCommonPackages();
            packagekeys.Add(new OpenAccessRegistryKey(vsAssemblyFolderRoot, "", RegistryValueKind.String, paths.BinDirectory));
            packagekeys.Add(new OpenAccessRegistryKey(dotnetAssemblyFolderExBin, "", RegistryValueKind.String, paths.BinDirectory));
            packagekeys.Add(new OpenAccessRegistryKey(dotnetAssemblyFolderExSdk, "", RegistryValueKind.String, paths.SdkDirectory)); 
            AddAddinComKeys(OpenAccessProjectExtender, OpenAccessProjectExtenderProgId, OpenAccessProjectExtenderGuid);
            AddAddinComKeys(OpenAccessAddin80, OpenAccessAddin80ProgId, OpenAccessAddin80Guid);
        }

        /// <summary>
        /// Adds the twelve values for one in-process COM class: ProgID to class name, ProgID to
        /// CLSID, CLSID back to class name and ProgID, and an InprocServer32 key naming the runtime
        /// loader, threading model, class, assembly, runtime version and the add-in DLL under
        /// SdkDirectory.
        /// </summary>
        private void AddAddinComKeys(String className, String progid, String guid)
        {
            packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + @"\" + progid, "", RegistryValueKind.String, className));
            packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + @"\" + progid + @"\CLSID", "", RegistryValueKind.String, guid));
            packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + @"\CLSID\" + guid, "", RegistryValueKind.String, className));
            String inproc = Registry.ClassesRoot.Name + @"\CLSID\" + guid + @"\InprocServer32";
            packagekeys.Add(new OpenAccessRegistryKey(inproc, "", RegistryValueKind.String, @"mscoree.dll"));
            packagekeys.Add(new OpenAccessRegistryKey(inproc, "ThreadingModel", RegistryValueKind.String,  @"Both"));
            packagekeys.Add(new OpenAccessRegistryKey(inproc, "Class", RegistryValueKind.String, className));
            packagekeys.Add(new OpenAccessRegistryKey(inproc, "Assembly", RegistryValueKind.String, @"Telerik.OpenAccess.SDK.AddIn"));
            packagekeys.Add(new OpenAccessRegistryKey(inproc, "RuntimeVersion", RegistryValueKind.String, @"v2.0.50727"));
            // Plain concatenation, so SdkDirectory must end with a path separator for the file
            // name to land inside it.
            packagekeys.Add(new OpenAccessRegistryKey(inproc, "CodeBase", RegistryValueKind.String, paths.SdkDirectory + @"Telerik.OpenAccess.SDK.AddIn.dll"));
            packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + @"\CLSID\" + guid + @"\ProgId", "", RegistryValueKind.String, progid));
            // Empty default value; the entry exists only so that the category subkey is created.
            packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + @"\CLSID\" + guid + @"\Implemented Categories\{62C8FE65-4EBB-45E7-B440-6E39B2CDBF29}", "", RegistryValueKind.String, ""));
        }

        /// <summary>
        /// Returns ProgramFiles plus "\msbuild" even when the folder is missing; the miss is only
        /// logged, so the targets path registered by AddAddinKeys may point to a nonexistent
        /// folder.
        /// </summary>
        private String GetMsBuildDir() 
        {
            String progDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            String result = progDir + @"\msbuild";
            if (!Directory.Exists(result)) 
            { Logger.AddError(this, "MsBuild Directory not found: [" + result + "]"); }
            return result;
        }

        /// <summary>
        /// Registers the .rlinq file type only through installations whose Version is 11 and whose
        /// DslDirectory is set; every such installation adds the full set again, so duplicates
        /// appear if more than one matches.
        /// </summary>
        private void AddRlinqFile() 
        {
            foreach (VisualStudioInstallation inst in paths.InstalledVisualStudios)
            {
                if (inst.Version == 11)
                {
                    if( !String.IsNullOrEmpty( inst.DslDirectory ) )
                    {
                        // Install directory is recorded as one level above DslDirectory.
                        packagekeys.Add(new OpenAccessRegistryKey(oaInstallDir, "OPENACCESSINSTALLDIR", RegistryValueKind.String, inst.DslDirectory + @"..\"));

                        // The extension key points at the rlinq.1.0 key, which in turn carries the
                        // description, icon, open command and DDE settings.
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq", "", RegistryValueKind.String, "rlinq.1.0"));
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0", "", RegistryValueKind.String, "Visual Designer for Telerik Data Access File"));
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0", "AlwaysShowExt", RegistryValueKind.String, @"1"));

                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0\DefaultIcon", "", RegistryValueKind.String, inst.DslDirectory + @"\Telerik.OpenAccess.Dsl.DslPackage.11.dll,0"));

                        // Builds a quoted devenv.exe path followed by /dde and the quoted %1 that
                        // the shell replaces with the opened file's path.
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0\shell\Open\Command", "", RegistryValueKind.String, @"""" + inst.VisualStudioDirectory + @"\devenv.exe"" /dde ""%1"""));
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0\shell\Open\ddeexec", "", RegistryValueKind.String, @"Open(""%1"")"));
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0\shell\Open\ddeexec\Application", "", RegistryValueKind.String, @"VisualStudio.11.0"));
                        packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + @"\.rlinq.1.0\shell\Open\ddeexec\Topic", "", RegistryValueKind.String, @"system"));
                    }      
                }      
            }
        }

        /// <summary>
        /// For every installation with a known directory, installations below version 10 also get
        /// the package registration, while all of them get the add-in lookup folder and MSBuild
        /// safe import.
        /// </summary>
        private void AddPackages() 
        {
            foreach (VisualStudioInstallation inst in paths.InstalledVisualStudios)
            {
                if (!String.IsNullOrEmpty(inst.VisualStudioDirectory))
                {
                    if (inst.Version < 10) 
                    {
                        AddOldPackageKeys(inst.RegistryRoot, @"\InstalledProducts\Telerik OpenAccess ORM", "{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", @"\Packages\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}");
                    }
                    AddAddinKeys(inst.RegistryRoot);
                }
            }
        }

        /// <summary>
        /// Writes the product entry and the package entry under one installation's root. DWord
        /// entries are given as decimal text, for example LogoID "400"; Registry.SetValue converts
        /// it to 400, and CheckKey later compares 400.ToString() with "400", so such values still
        /// match.
        /// </summary>
        private void AddOldPackageKeys(String vsRoot, String vsInstalledProductsRoot, String packageGuid, String vsPackagesRoot)
        {
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "", RegistryValueKind.String, @"100"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "LogoID", RegistryValueKind.DWord, @"400"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "Package", RegistryValueKind.String, packageGuid));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "PID", RegistryValueKind.String, @"2008.03"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "ProductDetails", RegistryValueKind.DWord, @"102"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "UseInterface", RegistryValueKind.String, @"1"));

            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "ID", RegistryValueKind.DWord, @"151"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "MinEdition", RegistryValueKind.String, @"Standard"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "ProductVersion", RegistryValueKind.String, @"2008.03"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "ProductName", RegistryValueKind.String, @"Telerik Data Access"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "CompanyName", RegistryValueKind.String, @"Telerik Corporation"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "", RegistryValueKind.String, @"Telerik.OpenAccess.Sdk.Addin.VSPackage.VsPackage"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "InprocServer32", RegistryValueKind.String, @"mscoree.dll"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "Class", RegistryValueKind.String, @"Telerik.OpenAccess.Sdk.Addin.VSPackage.VsPackage"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "CodeBase", RegistryValueKind.String, paths.SdkDirectory + @"Telerik.OpenAccess.SDK.VSPackage.dll"));
        }

        /// <summary>
        /// The add-in folder is stored as the value name with empty data, so CheckKey matches only
        /// when a value with that exact name exists and holds an empty string.
        /// </summary>
        private void AddAddinKeys(String vsRoot)
        {
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsLookInFoldersRoot, paths.AddinFileDirectory, RegistryValueKind.String, ""));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsSaveImportsRoot, "OpenAccess1", RegistryValueKind.String, msbuilddirectory + @"\OpenAccess.targets"));
        }

        /// <summary>
        /// Registers the shared package once per installation with a known directory, using that
        /// installation's own CommonPackageDirectory as the DLL location.
        /// </summary>
        private void AddCommonPackages() 
        {
            foreach (VisualStudioInstallation inst in paths.InstalledVisualStudios)
            {
                if (!String.IsNullOrEmpty(inst.VisualStudioDirectory))
                {
                    AddCommonPackageKeys(inst.RegistryRoot, @"\InstalledProducts\Telerik_CommonPackagePackage", "{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", @"\Packages\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", inst.CommonPackageDirectory);
                }
            }     
        }

        /// <summary>
        /// Same layout as AddOldPackageKeys, plus an autoload entry and a menu entry, both named by
        /// the package GUID.
        /// </summary>
        private void AddCommonPackageKeys(String vsRoot, String vsInstalledProductsRoot, String packageGuid, String vsPackagesRoot, String packageLocation)
        {
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "Package", RegistryValueKind.String, packageGuid));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsInstalledProductsRoot, "UseInterface", RegistryValueKind.String, @"1"));

            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "InprocServer32", RegistryValueKind.String, @"mscoree.dll"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "Class", RegistryValueKind.String, @"Telerik.CommonPackage.Telerik_CommonPackagePackage"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "CodeBase", RegistryValueKind.String, packageLocation + @"Telerik.CommonPackage.dll"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "ID", RegistryValueKind.DWord, @"1"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "MinEdition", RegistryValueKind.String, @"Standard"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "ProductVersion", RegistryValueKind.String, @"1.0"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "ProductName", RegistryValueKind.String, @"Telerik Common VsPackage"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "CompanyName", RegistryValueKind.String, @"Telerik"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsPackagesRoot, "", RegistryValueKind.String, @"Telerik.CommonPackage.Telerik_CommonPackagePackage, Telerik.CommonPackage, Version=1.0.5.0, Culture=neutral, PublicKeyToken=d63abc9583eb6f32"));

            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + @"\AutoLoadPackages\" + packageGuid, packageGuid, RegistryValueKind.DWord, @"0"));
            packagekeys.Add(new OpenAccessRegistryKey(vsRoot + @"\Menus", packageGuid, RegistryValueKind.String, @", 1000, 1"));
        }

        /// <summary>
        /// Passes false so paths that are already gone are skipped without logging; entries are
        /// processed in list order, so a key removed early stays removed for later entries on the
        /// same path.
        /// </summary>
        public void RemoveKeys() 
        {
            foreach (OpenAccessRegistryKey key in packagekeys)
            { key.Remove(false); }
        }

        /// <summary>
        /// Checks every entry without stopping at the first miss, so each missing or wrong value is
        /// logged and, when fix is true, rewritten; returns true only if all matched.
        /// </summary>
        public bool CheckKeys(bool fix)
        {
            bool foundKeys = true;
            foreach (OpenAccessRegistryKey key in packagekeys)
            {
                if (!key.CheckKey(fix)) 
                { foundKeys = false; }
            }
            return foundKeys;
        }
    }

    /// <summary>
    /// One expected registry value: full key path with hive prefix, value name (empty for the
    /// default value), expected data and the kind used when writing it.
    /// </summary>
    internal class OpenAccessRegistryKey
    {
        private readonly String path;
        private readonly String key;
        private readonly Object value;
        private readonly RegistryValueKind valueType;

        public OpenAccessRegistryKey(String path, String key, RegistryValueKind valueType, Object value)
        { 
            this.path = path; this.value = value; this.valueType = valueType; this.key = key;
        }

        /// <summary>
        /// Registry.GetValue with a null default yields null both when the key is missing and when
        /// the value is missing, so both cases take the first branch. Otherwise the stored data is
        /// compared as text with the expected object, and a mismatch is rewritten only when fix is
        /// true; either miss returns false.
        /// </summary>
        public bool CheckKey(bool fix)
        {
            Object val = Registry.GetValue(path, key, null);
            if (val == null)
            {
                Logger.AddWarning(this, "Registry Key: " + path + @"\" + key + " not found.");
                if (fix) { AddKey(); }
                return false;
            }
            else
            {
                if (!val.ToString().Equals(value))
                {
                    Logger.AddWarning(this, "Registry Key: " + path + @"\" + key + " should be: [" + value + "] but is [" + val + "].");
                    if (fix) { AddKey(); }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Registry.SetValue creates any missing keys along the path before writing the value.
        /// </summary>
        private void AddKey()
        { 
            Registry.SetValue(path, key, value, valueType);
            Logger.AddInfo(this, "Registry Key: " + path + @"\" + key + " set to [" + value + "].");
        }

        /// <summary>
        /// Resolves the hive from the first path segment, then opens each following segment for
        /// writing while keeping the previous key as parent; if any segment is missing it stops,
        /// logging only when error is true. For the InprocServer32 entries, the default-value entry
        /// deletes nothing and the key still holds five other values, but once CodeBase, the last
        /// named value, is deleted only the default value remains and the key itself is removed.
        /// </summary>
        internal void Remove(bool error)
        {
            String[] paths = path.Split(new char[] { '\\' });
            RegistryKey start;
            switch (paths[0])
            {
                case "HKEY_LOCAL_MACHINE":
                    start = Registry.LocalMachine;
                    break;
                case "HKEY_CURRENT_USER":
                    start = Registry.CurrentUser;
                    break;
                case "HKEY_CLASSES_ROOT":
                    start = Registry.ClassesRoot;
                    break;
                case "HKEY_DYN_DATA":
                    start = Registry.DynData;
                    break;
                case "HKEY_PERFORMANCE_DATA":
                    start = Registry.PerformanceData;
                    break;
                case "HKEY_USERS":
                    start = Registry.Users;
                    break;
                default:
                    Logger.AddError(this, "Registry key starts with unknown folder [" + paths[0] + "]");
                    return;
            }
            RegistryKey folder = start;
            RegistryKey parent = null; 
            for (int i = 1; i < paths.Length; i++)
            {
                if (folder == null)
                {   
                    if (error) { Logger.AddError(this, "Path not found [" + path + "]"); }
                    return; 
                }
                parent = folder;
                folder = folder.OpenSubKey(paths[i], true);
            }
            // Reached when the last segment does not exist; the loop only checks for null before
            // opening the next segment.
            if (folder == null) 
            {
                if (error) { Logger.AddError(this, "Path not found [" + path + "]"); }
                return;
            }
            // An empty name refers to the default value, which is never deleted on its own; the
            // key removal below takes it with the key.
            if (!String.IsNullOrEmpty(key)) { DeleteValue(folder); }
            // The key is deleted only when it has no subkeys and no value left other than a
            // default value that was not removed separately.
            if (folder.SubKeyCount == 0 && (folder.ValueCount == 0 || (folder.ValueCount == 1 && folder.GetValue("") != null)) && parent != null) 
            {
                DeleteSubKey(paths, parent);
            } 
        }

        /// <summary>
        /// The last path segment is the key name relative to parent; failures are logged instead of
        /// propagated, so RemoveKeys continues with the next entry.
        /// </summary>
        private void DeleteSubKey(String[] paths, RegistryKey parent) 
        {
            try
            {
                parent.DeleteSubKey(paths[paths.Length - 1]);
                Logger.AddInfo(this, "Path deleted: " + path);
            }
            catch (Exception e) 
            {
                Logger.AddError(this, "DeleteSubKey [" + parent.Name + "#" + paths[paths.Length - 1] + "] throws exception [" + e + "]");
            }

        }

        /// <summary>
        /// Logs instead of throwing, so the emptiness test in Remove still runs after a failed
        /// delete.
        /// </summary>
        private void DeleteValue(RegistryKey folder) 
        {
            try
            {
                folder.DeleteValue(key);
                Logger.AddInfo(this, "Key deleted: " + path + @"\" + key);
            }
            catch (Exception e)
            {
                Logger.AddError(this, "DeleteValue [" + folder.Name + "#" + key + "] throws exception [" + e + "]");
            }
        }
    }
}
