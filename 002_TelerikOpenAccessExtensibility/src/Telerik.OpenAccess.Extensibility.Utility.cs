using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;
using Telerik.OpenAccess.Common.UI;
using System.Reflection;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Defines useful extension methods for the System.String class.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Converts the given single name to its plural version.
        /// </summary>
        /// <param name="singleName">The single name to convert.</param>
        /// <returns>The plural version of the given name.</returns>
        /// <exception cref="ArgumentNullException">name is null.</exception>
        public static string ToPluralName(this string singleName)
        {
            if (singleName == null)
            {
                throw new ArgumentNullException("singleName", "The given parameter cannot be null.");
            }

            string pluralName = singleName;

            // Checked in order: lowercase y becomes "ies", uppercase Y becomes "IES", an s or S
            // gets "es" or "ES", anything else gets "s"; for example "Category" gives
            // "Categories", "Address" gives "Addresses", "Order" gives "Orders".
            if (singleName.EndsWith("y", StringComparison.Ordinal))
            {
                // Every trailing y is replaced, so "Day" gives "Daies".
                pluralName = singleName.Remove(singleName.Length - 1) + "ies";
            }
            else if (singleName.EndsWith("Y", StringComparison.Ordinal))
            {
                pluralName = singleName.Remove(singleName.Length - 1) + "IES";
            }
            else if (singleName.EndsWith("s", StringComparison.Ordinal))
            {
                pluralName = singleName + "es";
            }
            else if (singleName.EndsWith("S", StringComparison.Ordinal))
            {
                pluralName = singleName + "ES";
            }
            else
            {
                // An empty string takes this branch and gives "s".
                pluralName = singleName + "s";
            }

            return pluralName;
        }
    }

    /// <summary>
    /// Defines useful extension methods for the System.Xml.XmlElement class.
    /// </summary>
    public static class XmlElementExtensions
    {
        /// <summary>
        /// Sets the attribute value - if the given value is null - removes the attribute.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="element">The XmlElement which attribute should be set.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="value">The value - if it is null - the attribute will be removed.</param>
        public static void SetAttributeValue<T>(this XmlElement element, string attributeName, T value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "The given parameter cannot be null.");
            }

            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "attributeName");
            }

            // For a value type T this check is never true, so such values are always written.
            if (value == null)
            {
                element.RemoveAttribute(attributeName);
                return;
            }

            string stringValue = value.ToString();
            // A value whose ToString returns null is stored as an empty attribute instead of being
            // removed.
            if (string.IsNullOrEmpty(stringValue))
            {
                element.SetAttribute(attributeName, string.Empty);
                return;
            }

            element.SetAttribute(attributeName, stringValue);
        }

        /// <summary>
        /// Sets the attribute value - if the given value is null - removes the attribute.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="element">The XmlElement which attribute should be set.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="namespaceURI">The namespaceURI of the attribute.</param>
        /// <param name="value">The value - if it is null - the attribute will be removed.</param>
        public static void SetAttributeValue<T>(this XmlElement element, string attributeName, string namespaceURI, T value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "The given parameter cannot be null.");
            }

            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "attributeName");
            }

            // Removal with a namespace only affects the attribute in that namespace with this
            // local name.
            if (value == null)
            {
                element.RemoveAttribute(attributeName, namespaceURI);
                return;
            }

            string stringValue = value.ToString();
            if (string.IsNullOrEmpty(stringValue))
            {
                element.SetAttribute(attributeName, namespaceURI, string.Empty);
                return;
            }

            element.SetAttribute(attributeName, namespaceURI, stringValue);
        }
    }

    /// <summary>
    /// Defines utility methods for work with assemblies.
    /// </summary>
    public static class AssemblyUtility
    {
        /// <summary>
        /// Loads the assembly by the given path with its references in the current directory.
        /// </summary>
        /// <param name="assemblyPath">Path to the given assembly.</param>
        /// <returns>The loaded assembly.</returns>
        public static Assembly LoadFile(string assemblyPath)
        {
            return AssemblyUtility.LoadFile(assemblyPath, null);
        }

        /// <summary>
        /// Loads the assembly by the given path with its references in the given references directory.
        /// </summary>
        /// <param name="assemblyPath">Path to the given assembly.</param>
        /// <param name="referencesDirectory">Path to the references to load in.</param>
        /// <returns>The loaded assembly.</returns>
        public static Assembly LoadFile(string assemblyPath, string referencesDirectory)
        {
            if (string.IsNullOrEmpty(assemblyPath))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "assemblyPath");
            }

            Assembly loadedAssembly = null;
            ResolveEventHandler resolveEventHandler = null;
            try
            {
                string refsDirectory = referencesDirectory;
                // A missing or non-existent references directory falls back to the application
                // base directory instead of failing.
                if (string.IsNullOrEmpty(refsDirectory) || !Directory.Exists(refsDirectory))
                {
                    refsDirectory = AppDomain.CurrentDomain.BaseDirectory;
                }

                // The handler looks only in the chosen directory, first for a .dll and then for an
                // .exe with the requested simple name.
                resolveEventHandler = new ResolveEventHandler(delegate(object sender, ResolveEventArgs args)
                {
                    Assembly result = null;

                    // Names without a comma are not resolved by this handler, so only full display
                    // names are handled.
                    if (!string.IsNullOrEmpty(args.Name) && args.Name.Contains(','))
                    {
                        // We are not interested in CultureInfo and Version from FullName of the requested assembly.
                        string assemblyName = args.Name.Substring(0, args.Name.IndexOf(','));

                        // Check if .dll or .exe with the required name exists.
                        string dllFile = Path.Combine(refsDirectory, assemblyName + ".dll");
                        string exeFile = Path.Combine(refsDirectory, assemblyName + ".exe");

                        if (File.Exists(dllFile))
                        {
                            result = Assembly.LoadFile(dllFile);
                        }
                        else if (File.Exists(exeFile))
                        {
                            result = Assembly.LoadFile(exeFile);
                        }
                    }

                    return result;
                });
                // The handler is attached before loading so dependencies requested during the load
                // and during GetTypes below can be found.
                AppDomain.CurrentDomain.AssemblyResolve += resolveEventHandler;

                // Assembly.LoadFile loads from the exact path, so the same file at another path
                // loads as a separate assembly.
                loadedAssembly = Assembly.LoadFile(assemblyPath);

                // In some cases the runtime loads assemblies only when they are needed - this triggers the loading of them...
                loadedAssembly.GetTypes();
            }
            finally
            {
                if (resolveEventHandler != null)
                {
                    // The handler is removed even when the load throws, so it does not stay
                    // attached to the domain and answer later requests.
                    AppDomain.CurrentDomain.AssemblyResolve -= resolveEventHandler;
                    resolveEventHandler = null;
                }
            }

            return loadedAssembly;
        }

        /// <summary>
        /// Gets the version of the given assembly.
        /// </summary>
        /// <param name="assemblyPath">Path to the assembly.</param>
        /// <returns>The version of the given assembly.</returns>
        public static Version GetVersion(string assemblyPath)
        {
            // Reads the version without loading the assembly into the current domain; the file
            // must exist and be a valid assembly or this throws.
            return AssemblyName.GetAssemblyName(assemblyPath).Version;
        }

        /// <summary>
        /// Gets the version of the file searched by its name.
        /// </summary>
        /// <param name="seachedPath">The path where the file will be searched.</param>
        /// <param name="searchedAssemblyName">The name of the assembly.</param>
        /// <returns>Assembly version.</returns>
        public static Version GetVersion(string seachedPath, string searchedAssemblyName)
        {
            // The empty Version returned here is 0.0, so callers can compare it against real
            // versions without a null check.
            Version result = new Version();
            if (!Directory.Exists(seachedPath))
            {
                return result;
            }

            // The name may contain wildcards, and subfolders are searched too; when several files
            // match, the first one found is used.
            string[] resultPaths = Directory.GetFiles(seachedPath, searchedAssemblyName, SearchOption.AllDirectories);
            if (resultPaths == null || resultPaths.Length == 0)
            {
                return result;
            }

            result = AssemblyUtility.GetVersion(resultPaths[0]);
            return result;
        }
    }

    /// <summary>
    /// Helper class to convert colors from System.Windows.Media.Color from this into System.Drawing.Color from client side.
    /// </summary>
    public static class ColorUtility
    {
        /// <summary>
        /// Converts to color from system.drawing from server to system.media.color from this.
        /// </summary>
        /// <param name="color">system.drawing.color to convert.</param>
        /// <returns>The converted color.</returns>
        public static System.Windows.Media.Color FromDrawingToMediaColor(System.Drawing.Color color)
        {
            // Copies all four channels, including alpha.
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

    /// <summary>
    /// Gives access over the metadata of the file.
    /// </summary>
    public static class EncodingUtility
    {
        /// <summary>
        /// Gets the text encoding of the file by its path.
        /// </summary>
        /// <param name="filePath">Path of the file to examine.</param>
        /// <returns>Text encoding - if there is not text inside the file or the path is invalid - Encoding.Default.</returns>
        public static Encoding GetEncoding(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath", "The given parameter cannot be null.");
            }

            // Missing files and empty files both return the system default ANSI encoding.
            Encoding encodingType = Encoding.Default;

            /* If the file does not exist
             * the default encoding is returned */
            if (false == PathUtility.Instance.ExistsFile(filePath))
            {
                return encodingType;
            }

            using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                if (file.Length > 0)
                {
                    using (StreamReader fileReader = new StreamReader(file, true))
                    {
                        char[] unused = new char[1];
                        // One character must be read so the reader can inspect the byte order mark
                        // and set CurrentEncoding.
                        fileReader.Read(unused, 0, 1);
                        encodingType = fileReader.CurrentEncoding;

                        /* Get back in the beginning of the file and check
                         * if the read encoding is the same as 
                         * the encoding of the file content */
                        fileReader.BaseStream.Position = 0;

                        // A reader reports UTF-8 both for a UTF-8 mark and when it finds no mark
                        // at all, so the first bytes are compared with the UTF-8 preamble to tell
                        // the two apart.
                        if (encodingType == Encoding.UTF8)
                        {
                            byte[] encoding = encodingType.GetPreamble();

                            // A file shorter than the preamble cannot carry the mark and is
                            // treated as the default encoding.
                            if (encoding.Length <= file.Length)
                            {
                                byte[] result = new byte[encoding.Length];
                                file.Read(result, 0, result.Length);

                                for (int i = 0; i < result.Length; i++)
                                {
                                    if (result[i] != encoding[i])
                                    {
                                        // A mismatch means the file had no UTF-8 mark, so the
                                        // default encoding is returned.
                                        encodingType = Encoding.Default;

                                        return encodingType;
                                    }
                                }
                            }
                            else
                            {
                                encodingType = Encoding.Default;
                            }
                        }
                    }
                }
            }

            /* In case the read encoding 
             * is null - force UTF8 */
            if (encodingType == null)
            {
                encodingType = Encoding.UTF8;
            }

            return encodingType;
        }
    }

    /// <summary>
    /// Helper methods for temp directories creation.
    /// </summary>
    public static class TempDirectoryUtility
    {
        /// <summary>
        /// A wrapper of the method which does the same but with its second parameter set to true.
        /// </summary>
        /// <param name="assemblyPath">The path to the assembly.</param>
        /// <returns>The path to the copied file.</returns>
        public static string CreateTempAssembly(string assemblyPath)
        {
            return CreateTempAssembly(assemblyPath, true);
        }

        /// <summary>
        /// Copies the asembly into temp directory, created for the current user.
        /// Copies the .config file and the .pdb file if they exist.
        /// </summary>
        /// <param name="sourceAssemblyPath">The path to the source assembly.</param>
        /// <param name="deployConfigFile">Whether the .config file should be copied too.</param>
        /// <returns>The full path to the copied file.</returns>
        public static string CreateTempAssembly(string sourceAssemblyPath, bool deployConfigFile)
        {
            if (string.IsNullOrEmpty(sourceAssemblyPath))
            {
                throw new ArgumentNullException("sourceAssemblyPath", "The given parameter cannot be bull.");
            }
            
            if (!PathUtility.Instance.ExistsFile(sourceAssemblyPath))
            {
                throw new InvalidOperationException(string.Format("The file located in '{0}' does not exist and cannot be copied into the temp directory.", sourceAssemblyPath));
            }

            // The config name keeps the full file name and adds the extension, for example App.exe
            // becomes App.exe.config.
            string config = sourceAssemblyPath + FileExtensions.ConfigFile;
            string symbols = PathUtility.Instance.ChangeExtension(sourceAssemblyPath, FileExtensions.PDB);

            // Removing the dashes leaves 32 hex digits, so the copy is named for example Model
            // followed by those digits and .dll, which avoids clashes with earlier copies still in
            // use.
            string guidUniquePart = Guid.NewGuid().ToString().Replace("-", "");

            string fileDirectory = PathUtility.Instance.GetTempDirectoryPath();
            string artificialAssemblyName = PathUtility.Instance.GetFileNameWithoutExtension(sourceAssemblyPath) + guidUniquePart + PathUtility.Instance.GetExtension(sourceAssemblyPath);
            
            // Copy the file from the original project.
            string fileToLoadPath = PathUtility.Instance.CopyFile(sourceAssemblyPath, fileDirectory, artificialAssemblyName, true);

            string artificialConfigName;
            if (deployConfigFile && PathUtility.Instance.ExistsFile(config))
            {
                // The config copy follows the same naming rule as the source, so it sits next to
                // the copied assembly under its new name.
                artificialConfigName = artificialAssemblyName + FileExtensions.ConfigFile;
                PathUtility.Instance.CopyFile(config, fileDirectory, artificialConfigName, true);
            }

            string artificialSymbolsName;
            // Symbols are copied whenever they exist, regardless of deployConfigFile, and renamed
            // to match the copy.
            if (PathUtility.Instance.ExistsFile(symbols))
            {
                artificialSymbolsName = PathUtility.Instance.ChangeExtension(artificialAssemblyName, FileExtensions.PDB);
                PathUtility.Instance.CopyFile(symbols, fileDirectory, artificialSymbolsName, true);
            }

            return fileToLoadPath;
        }

        /// <summary>
        /// Creates the clone of the given file in the temp directory.
        /// </summary>
        /// <param name="sourceFileName">The path to the file to copy.</param>
        /// <returns>The full path to the copied file.</returns>
        public static string CreateTempFile(string sourceFileName)
        {
            if (string.IsNullOrEmpty(sourceFileName))
            {
                throw new ArgumentNullException("sourceFileName", "The given parameter cannot be bull.");
            }

            if (!PathUtility.Instance.ExistsFile(sourceFileName))
            {
                throw new InvalidOperationException(string.Format("The file located in '{0}' does not exist and cannot be copied into the temp directory.", sourceFileName));
            }

            string guidUniquePart = Guid.NewGuid().ToString().Replace("-", "");

            string fileDirectory = PathUtility.Instance.GetTempDirectoryPath();
            // Uses the same GUID suffix scheme as CreateTempAssembly, so each call produces a new
            // file name.
            string artificialFileName = PathUtility.Instance.GetFileNameWithoutExtension(sourceFileName) + guidUniquePart + PathUtility.Instance.GetExtension(sourceFileName);

            // Copy the file from the given directory in the temp directory.
            return PathUtility.Instance.CopyFile(sourceFileName, fileDirectory, artificialFileName, true);
        }
    }
}
