using System;
using System.ComponentModel.Design.Serialization;
using System.IO;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Base conversion settings builder.
    /// </summary>
    /// <typeparam name="TSettings">The type of the conversion settings.</typeparam>
    public abstract class ConversionSettingsBuilderBase<TSettings> where TSettings : ConversionSettingsBase
    {
        /// <summary>
        /// Gets the conversion settings.
        /// </summary>
        public TSettings ConversionSettings { get; protected set; }

        /// <summary>
        /// Gets or sets the current assembly full name.
        /// The current assembly is the one passed to <see cref="CreateTempDal"/>.
        /// </summary>
        /// <value>
        /// The current assembly full name.
        /// </value>
        protected virtual string CurrentAssemblyFullName { get; private set; }

        /// <summary>
        /// Gets or sets the name of the temporary assembly.
        /// </summary>
        /// <value>
        /// The name of the temporary assembly.
        /// </value>
        public string TempAssemblyFullName { get; private set; }

        /// <summary>
        /// Gets the system temporary folder.
        /// </summary>
        protected virtual string SystemTemporaryFolder
        {
            // This is virtual so a derived builder can point temp copies at a different folder.
            get
            {
                return Path.GetTempPath();
            }
        }

        /// <summary>
        /// Builds the namespace.
        /// </summary>
        protected virtual void BuildNamespace(string nameSpace)
        {
            this.ConversionSettings.Namespace = nameSpace;
        }

        /// <summary>
        /// Creates a temporary copy of the data access layer assembly (obtained through <paramref name="dalPath"/>) 
        /// in the system temporary folder.
        /// </summary>
        protected virtual void CreateTempDal(string dalPath)
        {
            if (string.IsNullOrEmpty(dalPath))
            {
                // ArgumentNullException is thrown even when the path is only empty.
                throw new ArgumentNullException("dalPath", "Value cannot be null or empty.");
            }

            if (!File.Exists(dalPath))
            {
                throw new ConversionException(string.Format("Cannot find assembly '{0}'.", dalPath));
            }

            // The source path is recorded before the copy is tried, so it is set even if the copy
            // later fails.
            this.CurrentAssemblyFullName = dalPath;

            string converterTempFolder = Path.Combine(this.SystemTemporaryFolder, "Converter");
            this.TempAssemblyFullName = Path.Combine(converterTempFolder, Path.GetFileName(this.CurrentAssemblyFullName));

            try
            {
                if (!Directory.Exists(converterTempFolder))
                {
                    Directory.CreateDirectory(converterTempFolder);
                }

                // An existing temp copy is never overwritten. A numbered name is used instead,
                // e.g. "Dal.dll" taken gives "Dal1.dll". Otherwise the copy would clash with a
                // file already in use.
                if (File.Exists(this.TempAssemblyFullName))
                {
                    // find a free file name in the temp dir and use this
                    string filebase = Path.GetFileNameWithoutExtension(this.TempAssemblyFullName);
                    string ext = Path.GetExtension(this.TempAssemblyFullName);
                    string path = string.Empty;
                    for (int i = 1; i < int.MaxValue; i++)
                    {
                        path = Path.Combine(converterTempFolder, filebase + i + ext);
                        if (!File.Exists(path))
                        {
                            this.TempAssemblyFullName = path;
                            break;
                        }
                    }
                }

                // Any failure in the block is swallowed. TempAssemblyFullName then still holds the
                // planned path even though no file may exist there.
                File.Copy(this.CurrentAssemblyFullName, this.TempAssemblyFullName, true);
            }
            catch
            {
            }
        }
    }
}
