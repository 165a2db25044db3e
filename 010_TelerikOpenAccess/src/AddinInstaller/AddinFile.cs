/*
 * Writes and inspects the add-in descriptor XML files, one per installed IDE, all kept in the
 * add-in directory. GetAddinFileContent builds descriptor text that holds an __ASSEMBLY__
 * placeholder and a LoadBehavior of 5 or 0. The CreateOrPatch methods take each installation's
 * prepared enabled or disabled content, put the SDK dll path in place of the placeholder, and
 * rewrite the file. IsAvailable, Content, IsOk and IsEnabled read the same files back. Every path
 * is AddinFileDirectory + "\\" + FilenameAddin, so the InstallationPaths passed in must already
 * have had Init called.
 */
using System;
using System.IO;
using System.Reflection;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess.AddinInstaller
{
    internal class AddinFile
    {
        private readonly InstallationPaths paths;

        public AddinFile(InstallationPaths paths)
        {
            this.paths = paths;
        }

        /// <summary>
        /// Writes the enabled descriptor for each installed IDE in list order; if one write throws,
        /// the loop stops and the files already written stay rewritten.
        /// </summary>
        public void CreateOrPatchFile()
        {
            foreach (VisualStudioInstallation installation in paths.InstalledVisualStudios)
            {
                CreateOrPatchFile(paths.AddinFileDirectory + "\\" + installation.FilenameAddin, installation.FileContentAddin);
            }
        }

        /// <summary>
        /// Writes the disabled content instead, so the uninstall paths leave each descriptor in
        /// place but switched off.
        /// </summary>
        public void CreateOrPatchAllFileDisabled()
        {
            foreach (VisualStudioInstallation installation in paths.InstalledVisualStudios)
            {
                CreateOrPatchFile(paths.AddinFileDirectory + "\\" + installation.FilenameAddin, installation.FileContentDisabledAddin);
            }
        }

        /// <summary>
        /// An existing file is deleted and then created again, so it is replaced whole rather than
        /// edited in place.
        /// </summary>
        private void CreateOrPatchFile(string filename, string filecontent)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            // Plain concatenation, so SdkDirectory must end with a separator: "C:\sdk\" gives
            // "C:\sdk\Telerik.OpenAccess.SDK.Addin.dll". Every placeholder in the text is
            // replaced.
            filecontent = filecontent.Replace("__ASSEMBLY__", paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll");
            StreamWriter sw = File.CreateText(filename);
            sw.Write(filecontent);
            sw.Close();
        }

        /// <summary>
        /// Version 12 yields "&lt;Version&gt;12.0&lt;/Version&gt;", and enabled picks LoadBehavior
        /// 5 where disabled picks 0. The __ASSEMBLY__ placeholder is left for CreateOrPatchFile to
        /// fill in.
        /// </summary>
        public static String GetAddinFileContent(int version, bool enabled)
        {
            string load = enabled ? @"5" : @"0";
            return string.Format("<?xml version=\"1.0\"?>\r\n" +
                "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
                "\t<HostApplication>\r\n" +
                "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
                "\t\t<Version>{0}.0</Version>\r\n" +
                "\t</HostApplication>\r\n" +
                "\t<Addin>\r\n" +
                "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
                "\t\t<Description>Build and deploy database solution</Description>\r\n" +
                "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
                "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
                "\t\t<LoadBehavior>{1}</LoadBehavior>\r\n" +
                "\t\t<CommandPreload>1</CommandPreload>\r\n" +
                "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
                "\t</Addin>\r\n" +
                "</Extensibility>\r\n", version, load);
        }

        public bool IsAvailable(VisualStudioInstallation i)
        {
            return File.Exists(paths.AddinFileDirectory + "\\" + i.FilenameAddin);
        }

        /// <summary>
        /// File.ReadAllText throws if the descriptor is missing, so callers check IsAvailable
        /// first.
        /// </summary>
        public string Content(VisualStudioInstallation i)
        {
            return File.ReadAllText(paths.AddinFileDirectory + "\\" + i.FilenameAddin);
        }

        /// <summary>
        /// Matches the assembly element case-insensitively, built the same way as the written path.
        /// LoadBehavior is not checked, so a disabled descriptor still passes.
        /// </summary>
        public bool IsOk(VisualStudioInstallation i)
        {
            string filecontent = Content(i);
            string filecontentCheck = "<assembly>" + paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll</assembly>";
            if (filecontent.ToLower().Contains(filecontentCheck.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if any installation of version 10 or later with a known directory has a
        /// matching descriptor. If an exception occurs, it is logged, the rest are skipped, and the
        /// result so far is returned.
        /// </summary>
        internal bool IsEnabled()
        {
            bool result = false;
            try
            {
                foreach (VisualStudioInstallation installation in paths.InstalledVisualStudios)
                {
                    if (installation.Version >= 10 && (!string.IsNullOrEmpty(installation.VisualStudioDirectory)))
                    {
                        string filecontent = Content(installation);
                        string filecontentCheck = "<assembly>" + paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll</assembly>";
                        // The LoadBehavior literal is lowered too, so the match ignores case, but
                        // spacing inside the element must match exactly.
                        if (filecontent.ToLower().Contains(filecontentCheck.ToLower()) && filecontent.ToLower().Contains("<LoadBehavior>5</LoadBehavior>".ToLower()))
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AddError(GetType(), "IsEnabled error: " + ex);
            }
            return result;
        }
    }
}
