/*
 * Reads and writes settings of a Visual Studio automation Project through its Properties
 * collection: target framework, language, web server port, default namespace, assembly name,
 * output folder, output file extension and project kind. Each public setter rejects invalid input,
 * reads the current value through the matching getter, and writes only when the value differs. It
 * returns true only when a write happened. The target framework goes through the string moniker
 * property first, and the numeric TargetFramework property is used only when that path fails.
 * FilterTypes and IsTypeVisibleInProject narrow a collection of reflected types to those the
 * project defines, builds into its intermediate folder, or references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.OpenAccess.Extensibility.Contracts;
using Language = Telerik.OpenAccess.Extensibility.Contracts.Language;
using VSLangProj;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility
{
    public static partial class DteProjectUtility
    {
        /// <summary>
        /// The first two values are markers cut out of or spliced into a moniker string such as
        /// ".NETFramework,Version=v4.0,Profile=Client". The rest are property keys passed to
        /// Properties.Item, plus the two web site language values GetLanguage compares against.
        /// </summary>
        private static readonly string FrameworkVersionPattern = ",Version=v";
        private static readonly string FrameworkVersionClientProfileSufix = ",Profile=Client";
        private static readonly string DefaultNamespaceKey = "DefaultNamespace";
        private static readonly string AssemblyNameKey = "AssemblyName";
        private static readonly string TargetFrameworkMonikerKey = "TargetFrameworkMoniker";
        private static readonly string TargetFrameworkKey = "TargetFramework";
        private static readonly string OutputPathKey = "OutputPath";
        private static readonly string OutputFileNameKey = "OutputFileName";
        private static readonly string VsWebServerPortKey = "VsWebServerPort";
        private static readonly string DevelopmentServerPortKey = "WebApplication.DevelopmentServerPort";
        private static readonly string CurrentWebsiteLanguageKey = "CurrentWebsiteLanguage";
        private static readonly string CurrentWebsiteLanguageValueCSharp = "Visual C#";
        private static readonly string CurrentWebsiteLanguageValueVB = "Visual Basic";
        /// <summary>
        /// These unpack the numeric TargetFramework value. Four bits at bit 16 hold the major
        /// version and the low four bits hold the minor version. For example, 0x30005 reads as
        /// major 3 and minor 5.
        /// </summary>
        private static readonly uint FrameworkVersionMajorMask = 0xF0000;
        private static readonly uint FrameworkVersionMinorMask = 0xF;
        private static readonly int FrameworkVersionMajorShiftPositions = 16;

        /// <summary>
        /// Returns its argument unchanged. Property values pass through it before
        /// Convert.ChangeType or ToString.
        /// </summary>
        private static object AsObject(object value)
        {
            return value;
        }

        /// <summary>
        /// Prefers the moniker string. If that cannot be read or parsed, it decodes the numeric
        /// TargetFramework property, which never carries build, revision or client profile
        /// information.
        /// </summary>
        public static FrameworkVersion GetTargetFrameworkVersion(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // This value is only a placeholder for the ref parameter. It is returned only when the
            // Try call succeeds and has overwritten it.
            FrameworkVersion extendedVersion = FrameworkVersion.Empty;
            if (TryGetExtendedTargetFrameworkVersion(project, ref extendedVersion))
            {
                return extendedVersion;
            }

            // Convert.ChangeType throws if the property value cannot be converted to uint. Nothing
            // here catches that exception.
            uint framework = (uint)Convert.ChangeType(AsObject(project.Properties.Item(TargetFrameworkKey).Value), typeof(uint));
            // Worked example: 0x30005 & 0xF0000 = 0x30000, shifted right by 16 gives 3. Then
            // 0x30005 & 0xF gives 5. Only majors and minors from 0 to 15 survive this decoding.
            uint majorVersion = (framework & FrameworkVersionMajorMask) >> FrameworkVersionMajorShiftPositions;
            uint minorVersion = (framework & FrameworkVersionMinorMask);
            return new FrameworkVersion((int)majorVersion, (int)minorVersion, false);
        }

        /// <summary>
        /// Returns false for Empty or for a version equal to the current one. Returns true after a
        /// write through either the moniker path or the numeric fallback.
        /// </summary>
        public static bool SetTargetFrameworkVersion(Project project, FrameworkVersion version)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // Stops before any property read, so an Empty version never reaches the moniker or
            // numeric writers.
            if (version == FrameworkVersion.Empty)
            {
                return false;
            }

            // Comparing first keeps an unchanged version from being written and from reporting
            // true.
            FrameworkVersion currentVersion = GetTargetFrameworkVersion(project);
            if (currentVersion == version)
            {
                return false;
            }

            // The numeric property is written only when the moniker write fails or the property is
            // absent. For 3.5, the fallback writes (3 << 16) | 5 = 0x30005.
            if (!TrySetExtendedTargetFrameworkVersion(project, version))
            {
                // This int contains the major framework version in its two upper bytes, and the minor framework version in its two lower bytes.
                project.Properties.Item(TargetFrameworkKey).Value = (version.Major << FrameworkVersionMajorShiftPositions) | version.Minor;
            }

            return true;
        }

        /// <summary>
        /// Checks the code model language identifier first, then the web site language property.
        /// Comparisons are case-insensitive, and the first match wins. Any other value yields
        /// Language.Unknown.
        /// </summary>
        public static Language GetLanguage(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // Visual Studio Language.
            if (project.CodeModel != null && project.CodeModel.Language != null)
            {
                // Each identifier is compared against a DteLanguageGuid constant. An identifier
                // that matches none of them falls through to the web site check below.
                string dteLanguage = project.CodeModel.Language;
                if (string.Compare(dteLanguage, DteLanguageGuid.CSharp, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.CSharp;
                }
                if (string.Compare(dteLanguage, DteLanguageGuid.VisualBasic, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.VisualBasic;
                }
                if (string.Compare(dteLanguage, DteLanguageGuid.ManagedCPP, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.ManagedCPP;
                }
                if (string.Compare(dteLanguage, DteLanguageGuid.JSharp, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.JSharp;
                }
                if (string.Compare(dteLanguage, DteLanguageGuid.VisualCPP, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.VisualCPP;
                }
                if (string.Compare(dteLanguage, DteLanguageGuid.IDL, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.IDL;
                }
            }

            // Visual Web Developer Language.
            if (project.Properties.Item(CurrentWebsiteLanguageKey) != null)
            {
                // This branch needs the property's Value to be non-null, because ToString is
                // called on it directly. Only the exact texts "Visual C#" and "Visual Basic"
                // (ignoring case) are recognised.
                string language = project.Properties.Item(CurrentWebsiteLanguageKey).Value.ToString();
                if (string.Compare(language, CurrentWebsiteLanguageValueCSharp, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.CSharp;
                }
                else if (string.Compare(language, CurrentWebsiteLanguageValueVB, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Language.VisualBasic;
                }
            }

            // Reached when neither source names a known language.
            return Language.Unknown;
        }

        /// <summary>
        /// Chooses the port property by project shape. When project.Object is not a VSProject, the
        /// web site port key is used. Otherwise the development server port key is used. int.Parse
        /// throws if the value is not a plain integer.
        /// </summary>
        public static int GetPort(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // The same cast test decides the key in SetPort, so reading and writing always use the
            // same property for a given project.
            VSProject vsProject = project.Object as VSProject;
            if (vsProject == null)
            {
                // Visual Web Site.
                return int.Parse(AsObject(project.Properties.Item(VsWebServerPortKey).Value).ToString());
            }

            // Visual Web Application.
            return int.Parse(AsObject(project.Properties.Item(DevelopmentServerPortKey).Value).ToString());
        }

        /// <summary>
        /// Returns false for zero, negative or unchanged ports. GetPort runs before the write, so a
        /// project whose port property cannot be parsed throws here instead of being written.
        /// </summary>
        public static bool SetPort(Project project, int port)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            if (port <= 0)
            {
                return false;
            }

            // An equal port means no write occurs, and false tells the caller nothing changed.
            var existingPort = GetPort(project);
            if (existingPort == port)
            {
                return false;
            }

            // The key is chosen by the same VSProject test as in GetPort.
            VSProject vsProject = project.Object as VSProject;
            if (vsProject == null)
            {
                // Visual Web Site.
                project.Properties.Item(VsWebServerPortKey).Value = port;
            }
            else
            {
                // Visual Web Application.
                project.Properties.Item(DevelopmentServerPortKey).Value = port;
            }

            return true;
        }

        /// <summary>
        /// Reads the project-level DefaultNamespace property. ToString throws if its value is null.
        /// </summary>
        public static string GetDefaultNamespace(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            return project.Properties.Item(DefaultNamespaceKey).Value.ToString();
        }

        /// <summary>
        /// Null or empty input returns false without touching the project. The comparison with the
        /// current value uses ordinal, case-sensitive string equality, so "App.Data" and "app.data"
        /// count as a change.
        /// </summary>
        public static bool SetDefaultNamespace(Project project, string defaultNamespace)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            if (string.IsNullOrEmpty(defaultNamespace))
            {
                return false;
            }

            // Reading the current value first keeps redundant writes from reporting true.
            var existing = GetDefaultNamespace(project);
            if (existing == defaultNamespace)
            {
                return false;
            }

            project.Properties.Item(DefaultNamespaceKey).Value = defaultNamespace;
            return true;
        }

        /// <summary>
        /// Returns the project-level AssemblyName property. IsTypeVisibleInProject also reads this
        /// property to recognise types built by the project itself.
        /// </summary>
        public static string GetOutputAssemblyName(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            return project.Properties.Item(AssemblyNameKey).Value.ToString();
        }

        /// <summary>
        /// Follows the same pattern as SetDefaultNamespace: empty input or an unchanged name
        /// (case-sensitive) returns false, otherwise the name is written and true returned.
        /// </summary>
        public static bool SetOutputAssemblyName(Project project, string assemblyName)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            if (string.IsNullOrEmpty(assemblyName))
            {
                return false;
            }

            var existing = GetOutputAssemblyName(project);
            if (existing == assemblyName)
            {
                return false;
            }

            project.Properties.Item(AssemblyNameKey).Value = assemblyName;
            return true;
        }

        /// <summary>
        /// Reads OutputPath from the active configuration only, so other configurations keep their
        /// own values.
        /// </summary>
        public static string GetOutputFolder(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            return project.ConfigurationManager.ActiveConfiguration.Properties.Item(OutputPathKey).Value.ToString();
        }

        /// <summary>
        /// Writes OutputPath for the active configuration only. Returns false on empty input or an
        /// unchanged path. The path comparison is case-sensitive, so paths differing only in letter
        /// case are written.
        /// </summary>
        public static bool SetOutputFolder(Project project, string outputFolder)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            if (string.IsNullOrEmpty(outputFolder))
            {
                return false;
            }

            var existing = GetOutputFolder(project);
            if (existing == outputFolder)
            {
                return false;
            }

            // Switching the active configuration afterwards would expose a different OutputPath
            // than the one written here.
            project.ConfigurationManager.ActiveConfiguration.Properties.Item(OutputPathKey).Value = outputFolder;
            return true;
        }

        /// <summary>
        /// Takes the OutputFileName property and passes it to the shared path helper's
        /// GetExtension. The project must therefore expose an OutputFileName value.
        /// </summary>
        public static string GetOutputFileExtension(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            return Telerik.OpenAccess.Common.UI.PathUtility.Instance.GetExtension(project.Properties.Item(OutputFileNameKey).Value.ToString());
        }

        /// <summary>
        /// Tries the aggregate kind string first and uses it only when it maps to a known kind.
        /// Otherwise it matches project.Kind. GetKind(string) throws for null or empty input, so
        /// the fallback requires a non-empty Kind.
        /// </summary>
        public static string GetKind(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // The string from GetAggregateProjectKindGuids may hold several kinds. GetKind(string)
            // picks the first one found in its fixed check order.
            string guids = GetAggregateProjectKindGuids(project);

            if (!string.IsNullOrEmpty(guids))
            {
                string guidKind = GetKind(guids);
                if (guidKind != DteObjectKind.Unknown)
                    return guidKind;
            }

            // Reached when there is no aggregate string or it matched nothing. The project's own
            // Kind then goes through the same matcher.
            return GetKind(project.Kind);
        }

        /// <summary>
        /// Keeps types in input order, applying the cheap flag filters before the project
        /// visibility check. Null entries are skipped. Duplicates are removed by assembly-qualified
        /// name, and the first occurrence is kept.
        /// </summary>
        private static List<Type> FilterTypes(ICollection availableTypes, Project project, bool excludeReferencesTypes,
                                              bool excludePrivateTypes, bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes)
        {
            List<Type> types = new List<Type>();
            // Holds the assembly-qualified names already accepted. The dictionary values are never
            // read, and only key lookups matter.
            Dictionary<string, Type> typeNames = new Dictionary<string, Type>();
            foreach (Type type in availableTypes)
            {
                if (type == null)
                {
                    continue;
                }

                if (excludePrivateTypes && !type.IsPublic)
                {
                    continue;
                }

                if (excludeAbstractTypes && type.IsAbstract)
                {
                    continue;
                }

                if (excludeInterfaceTypes && type.IsInterface)
                {
                    continue;
                }

                if (excludeGenericTypes && type.IsGenericType)
                {
                    continue;
                }

                // A second type with the same assembly-qualified name is dropped, even if it is a
                // different Type object.
                if (typeNames.ContainsKey(type.AssemblyQualifiedName))
                {
                    continue;
                }

                // If project.Object is not a VSProject, the null passed here makes
                // IsTypeVisibleInProject throw ArgumentNullException for the first type that
                // reaches this check.
                if (!IsTypeVisibleInProject(type, project.Object as VSProject, excludeReferencesTypes))
                {
                    continue;
                }

                types.Add(type);
                typeNames.Add(type.AssemblyQualifiedName, type);
            }

            return types;
        }

        /// <summary>
        /// Accepts a type in any of these cases, in this order: the project has no reference list;
        /// the type's assembly has the project's assembly name; its file lies under the project's
        /// intermediate path; or, when references are allowed, an assembly reference has the same
        /// identity.
        /// </summary>
        internal static bool IsTypeVisibleInProject(Type type, VSProject vsProject, bool excludeReferencesTypes)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type", "The given parameter cannot be null.");
            }

            if (vsProject == null)
            {
                throw new ArgumentNullException("vsProject", "The given parameter cannot be null.");
            }

            // A null reference collection is treated as visible for every type, before any
            // assembly check runs.
            if (vsProject.References == null)
            {
                return true; // No validation required.
            }

            // Checks if the type is available in the project's context.
            var assembly = type.Assembly;
            var assemblyName = assembly.GetName().Name;
            var assemblyFile = assembly.Location;
            var project = vsProject.Project;

            // Ordinal, case-sensitive match. A type compiled into the project's own assembly
            // passes here without looking at references.
            string projectAssemblyName = (string)project.Properties.Item("AssemblyName").Value;
            if (assemblyName.Equals(projectAssemblyName,StringComparison.Ordinal))
            {
                return true;
            }

            // Builds the project folder plus IntermediatePath and tests the type's assembly file
            // path as a case-insensitive prefix. This accepts assemblies loaded from the project's
            // build output.
            var intermediatePath = project.ConfigurationManager.ActiveConfiguration.Properties.Item("IntermediatePath").Value as string;

            var projectObjPath = Telerik.OpenAccess.Common.UI.PathUtility.Instance.Combine(Telerik.OpenAccess.Common.UI.PathUtility.Instance.GetDirectoryName(project.FullName), intermediatePath);
            if (assemblyFile.StartsWith(projectObjPath, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            
            // With excludeReferencesTypes set, only the project's own and intermediate assemblies
            // count, so types from references are rejected.
            if (excludeReferencesTypes)
            {
                return false;
            }
            
            // Only references that are non-null, have a name, and are of assembly type are
            // compared. Project or COM references are skipped.
            foreach (Reference reference in vsProject.References)
            {
                if (reference != null && !string.IsNullOrEmpty(reference.Name) && (reference.Type == prjReferenceType.prjReferenceTypeAssembly))
                {
                    var refIdentity = reference.Identity;
                    // A single trailing NUL character is trimmed before comparing. For example,
                    // "System.Data" followed by char 0 becomes "System.Data".
                    if (refIdentity.EndsWith(Char.ToString((char)0), StringComparison.Ordinal))
                    {
                        refIdentity = refIdentity.Substring(0, refIdentity.Length - 1);
                    }

                    // Compares against the simple assembly name, ignoring case. Version and public
                    // key do not take part.
                    if (refIdentity.Equals(assemblyName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Calls Save only when the project reports unsaved changes, so a clean project is left
        /// untouched.
        /// </summary>
        public static void SafeSave(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            if (!project.Saved)
            {
                project.Save("");
            }
        }

        /// <summary>
        /// Parses the moniker into a version and returns true only when at least major and minor
        /// are found. Any exception is swallowed, including parse failures from
        /// GetFrameworkVersion, and false is returned so the caller falls back to the numeric
        /// property.
        /// </summary>
        internal static bool TryGetExtendedTargetFrameworkVersion(Project project, ref FrameworkVersion version)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            try
            {
                // Only the new version of the .NET runtime (With Core library refactorization) supports the TargetFrameworkMoniker property.
                if (project.Properties.Item(TargetFrameworkMonikerKey) != null)
                {
                    string initialString = project.Properties.Item(TargetFrameworkMonikerKey).Value.ToString();
                    if (initialString != null)
                    {
                        // Spaces are removed first so the marker search matches even when the
                        // moniker contains spaces around its parts.
                        initialString = initialString.Replace(" ", "");
                        int index = initialString.IndexOf(FrameworkVersionPattern, StringComparison.OrdinalIgnoreCase);
                        if (index >= 0 && index < initialString.Length)
                        {
                            // Keeps everything after the marker. For
                            // ".NETFramework,Version=v4.0,Profile=Client" this leaves
                            // "4.0,Profile=Client".
                            initialString = initialString.Remove(0, index + FrameworkVersionPattern.Length);

                            // Check for client profile, and remove it from the stream.
                            bool isClientProfile = false;
                            // The client profile marker and everything after it are cut off. In
                            // the example this leaves "4.0" with isClientProfile set to true.
                            var indexOfClientProfile = initialString.IndexOf(FrameworkVersionClientProfileSufix, StringComparison.OrdinalIgnoreCase);
                            if (indexOfClientProfile >= 0)
                            {
                                isClientProfile = true;
                                initialString = initialString.Remove(indexOfClientProfile);
                            }

                            // Extract version number components.
                            char[] periodSeparator = new char[] { '.' };
                            // Empty pieces are dropped, so "4..0" yields two numbers. A text like
                            // "4" yields one number and fails the length check below.
                            string[] versionNumbers = initialString.Split(periodSeparator, StringSplitOptions.RemoveEmptyEntries);

                            // With fewer than two numbers the method falls through to false,
                            // leaving version unchanged.
                            if (versionNumbers.Length >= 2)
                            {
                                version = GetFrameworkVersion(versionNumbers, isClientProfile);
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when the property is missing, the marker is absent, too few numbers are
            // found, or any exception was caught.
            return false;
        }

        /// <summary>
        /// Requires at least two entries and parses them as major, minor, then optional build and
        /// revision. Any entry that is not an integer throws InvalidOperationException naming the
        /// bad part. Entries beyond the fourth are ignored.
        /// </summary>
        public static FrameworkVersion GetFrameworkVersion(string[] versionNumbers, bool isClientProfile)
        {
            if (versionNumbers == null)
            {
                throw new ArgumentNullException("versionNumbers");
            }

            if (versionNumbers.Length < 2)
            {
                throw new ArgumentException("The version numbers should be at least 2.");
            }

            FrameworkVersion extendedVersion;
            int major = 0;
            int minor = 0;
            // For ["4","5","1"] this produces major 4, minor 5 and build 1, with revision left at
            // its default.
            if (int.TryParse(versionNumbers[0], out major))
            {
                if (int.TryParse(versionNumbers[1], out minor))
                {
                    extendedVersion = new FrameworkVersion(major, minor, isClientProfile);
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Invalid Minor number format: '{0}'.", versionNumbers[1]));
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("Invalid Major number format: '{0}'.", versionNumbers[0]));
            }

            // Revision is read only when build is present, because the fourth entry check sits
            // inside the third.
            if (versionNumbers.Length >= 3)
            {
                int build = 0;
                if (int.TryParse(versionNumbers[2], out build))
                {
                    extendedVersion.Build = build;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Invalid Build number format: '{0}'.", versionNumbers[2]));
                }

                if (versionNumbers.Length >= 4)
                {
                    int revision = 0;
                    if (int.TryParse(versionNumbers[3], out revision))
                    {
                        extendedVersion.Revision = revision;
                    }
                    else
                    {
                        throw new InvalidOperationException(string.Format("Invalid Revision number format: '{0}'.", versionNumbers[3]));
                    }
                }
            }

            return extendedVersion;
        }

        /// <summary>
        /// Rewrites the moniker while keeping only the text before the version marker. Anything
        /// after the old version, including a client profile suffix, is replaced. Returns false
        /// when the property or marker is absent, or when any exception occurs, so the caller
        /// writes the numeric property instead.
        /// </summary>
        internal static bool TrySetExtendedTargetFrameworkVersion(Project project, FrameworkVersion version)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            try
            {
                // Only the new version of the .NET runtime (With Core library refactorization) supports the TargetFrameworkMoniker property.
                if (project.Properties.Item(TargetFrameworkMonikerKey) != null)
                {
                    string currentValue = project.Properties.Item(TargetFrameworkMonikerKey).Value.ToString();

                    int index = currentValue.IndexOf(FrameworkVersionPattern, StringComparison.OrdinalIgnoreCase);
                    if (index >= 0 && index < currentValue.Length)
                    {
                        // For ".NETFramework,Version=v4.0" the prefix is ".NETFramework", and
                        // version 4.5 produces ".NETFramework,Version=v4.5".
                        string prefix = currentValue.Substring(0, index);
                        string newValue = string.Format("{0}{1}{2}.{3}",
                            prefix,
                            FrameworkVersionPattern,
                            version.Major.ToString(),
                            version.Minor.ToString()
                            );

                        if (version.Build != 0 || version.Revision != 0)
                        {
                            newValue += "." + version.Build;
                        }

                        if (version.Revision != 0)
                        {
                            newValue += "." + version.Revision;
                        }

                        // The profile suffix is appended only when requested, so writing a
                        // non-client version drops an existing client profile.
                        if (version.IsClientProfile)
                        {
                            newValue += FrameworkVersionClientProfileSufix;
                        }

                        // Writes the string regardless of whether it differs from the current
                        // value. SetTargetFrameworkVersion does that comparison beforehand.
                        project.Properties.Item(TargetFrameworkMonikerKey).Value = newValue;

                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns the first DteObjectKind constant found as a substring of the input, or Unknown
        /// when none is found. The check order sets priority: input containing both the WPF and
        /// WindowsCSharp constants returns WPF.
        /// </summary>
        internal static string GetKind(string guids)
        {
            if (string.IsNullOrEmpty(guids))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "guids");
            }

            // Matching runs on the upper-cased input with case-sensitive Contains. A constant
            // therefore matches only if it contains no lower-case letters.
            guids = guids.ToUpperInvariant();
            // The solution folder kind is checked first, so it wins over every other kind present
            // in the same string.
            if (guids.Contains(DteObjectKind.SolutionDirectory))
            {
                return DteObjectKind.SolutionDirectory;
            }

            if (guids.Contains(DteObjectKind.WPF))
            {
                return DteObjectKind.WPF;
            }

            if (guids.Contains(DteObjectKind.WCF))
            {
                return DteObjectKind.WCF;
            }

            if (guids.Contains(DteObjectKind.Silverlight))
            {
                return DteObjectKind.Silverlight;
            }

            if (guids.Contains(DteObjectKind.Test))
            {
                return DteObjectKind.Test;
            }

            if (guids.Contains(DteObjectKind.XNAZune))
            {
                return DteObjectKind.XNAZune;
            }

            if (guids.Contains(DteObjectKind.XNAXBox))
            {
                return DteObjectKind.XNAXBox;
            }

            if (guids.Contains(DteObjectKind.XNAWindows))
            {
                return DteObjectKind.XNAWindows;
            }

            if (guids.Contains(DteObjectKind.WorkflowVisualBasic))
            {
                return DteObjectKind.WorkflowVisualBasic;
            }

            if (guids.Contains(DteObjectKind.WorkflowCSharp))
            {
                return DteObjectKind.WorkflowCSharp;
            }

            if (guids.Contains(DteObjectKind.Workflow4CSharp))
            {
                return DteObjectKind.Workflow4CSharp;
            }

            if (guids.Contains(DteObjectKind.Database))
            {
                return DteObjectKind.Database;
            }

            if (guids.Contains(DteObjectKind.DatabaseOtherProjTypes))
            {
                return DteObjectKind.DatabaseOtherProjTypes;
            }

            if (guids.Contains(DteObjectKind.DeploymentCab))
            {
                return DteObjectKind.DeploymentCab;
            }

            if (guids.Contains(DteObjectKind.DeploymentMergeModule))
            {
                return DteObjectKind.DeploymentMergeModule;
            }

            if (guids.Contains(DteObjectKind.DeploymentSetup))
            {
                return DteObjectKind.DeploymentSetup;
            }

            if (guids.Contains(DteObjectKind.DeploymentSmartDeviceCab))
            {
                return DteObjectKind.DeploymentSmartDeviceCab;
            }

            if (guids.Contains(DteObjectKind.DistributedSystem))
            {
                return DteObjectKind.DistributedSystem;
            }

            if (guids.Contains(DteObjectKind.Legacy2003SmartDeviceCSharp))
            {
                return DteObjectKind.Legacy2003SmartDeviceCSharp;
            }

            if (guids.Contains(DteObjectKind.Legacy2003SmartDeviceVisualBasic))
            {
                return DteObjectKind.Legacy2003SmartDeviceVisualBasic;
            }

            if (guids.Contains(DteObjectKind.SharePointCSharp))
            {
                return DteObjectKind.SharePointCSharp;
            }

            if (guids.Contains(DteObjectKind.SharePointVisualBasic))
            {
                return DteObjectKind.SharePointVisualBasic;
            }

            if (guids.Contains(DteObjectKind.SharePointWorkflow))
            {
                return DteObjectKind.SharePointWorkflow;
            }

            if (guids.Contains(DteObjectKind.SmartDeviceCSharp))
            {
                return DteObjectKind.SmartDeviceCSharp;
            }

            if (guids.Contains(DteObjectKind.SmartDeviceVisualBasic))
            {
                return DteObjectKind.SmartDeviceVisualBasic;
            }

            if (guids.Contains(DteObjectKind.VisualDatabaseTools))
            {
                return DteObjectKind.VisualDatabaseTools;
            }

            if (guids.Contains(DteObjectKind.VSTA))
            {
                return DteObjectKind.VSTA;
            }

            if (guids.Contains(DteObjectKind.VSTO))
            {
                return DteObjectKind.VSTO;
            }

            if (guids.Contains(DteObjectKind.WebSite))
            {
                return DteObjectKind.WebSite;
            }

            if (guids.Contains(DteObjectKind.WebApplication))
            {
                return DteObjectKind.WebApplication;
            }

            if (guids.Contains(DteObjectKind.WindowsCSharp))
            {
                return DteObjectKind.WindowsCSharp;
            }

            if (guids.Contains(DteObjectKind.WindowsVisualBasic))
            {
                return DteObjectKind.WindowsVisualBasic;
            }

            if (guids.Contains(DteObjectKind.WindowsVisualCPP))
            {
                return DteObjectKind.WindowsVisualCPP;
            }

            return DteObjectKind.Unknown;
        }

        /// <summary>
        /// Returns WebServer.IISExpress when the project's full name starts with the local host
        /// address prefix (case-sensitive), and WebServer.Cassini for any other name.
        /// </summary>
        internal static WebServer GetServer(Project dteProject)
        {
            if (dteProject.FullName.StartsWith("http://localhost"))
            {
                return WebServer.IISExpress;
            }

            return WebServer.Cassini;
        }
    }
}
