using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.IO;
using System.Reflection;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.Engine.Dbml;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// Prepares the conversion setting for a specified Linq-To-Sql Database (.dbml file) and fills all ConversionSettings members.
    /// </summary>
    public class ConversionSettingsBuilder : ConversionSettingsBuilderBase<ConversionSettings>
    {
        /// <summary>
        /// Initializes a new ininstance of the ConversionSettingsBuilder class and sets ConversionSettings to a new instance of ConversionSettings.
        /// </summary>
        public ConversionSettingsBuilder()
            : base()
        {
            // Replaces whatever settings the base constructor left, so every Build step below
            // fills this same instance.
            this.ConversionSettings = new ConversionSettings();
        }

        /// <summary>
        /// Builds the conversion settings needed for converting an L2S data model from the input .dbml file.
        /// </summary>
        /// <param name="views">A collection of Sql views to be handled during the conversion.</param>
        /// <param name="namespaceName">The code model namespace used in the convertion as the first part of the assembly fully qualified name.</param>
        /// <param name="projectOutputFile">The path to an assembly from which the L2S data model will be extracted.</param>
        /// <param name="dbmlFileForConversion">The path to the .dbml file for conversion.</param>
        /// <param name="projectLanguage">Represents the selected Project Language.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the dbmlFileForConversion (param) is null.</exception>
        /// <exception cref="Telerik.OpenAccess.Converters.Common.ConversionException">Thrown if cannot find the .dbml file where the dbmlFileForConversion points to.</exception>
        /// <exception cref="Telerik.OpenAccess.Converters.Common.ConversionException">Thrown if cannot deserialize the .dbml file where the dbmlFileForConversion points to.</exception>
        /// <exception cref="Telerik.OpenAccess.Converters.Common.ConversionException">Thrown if cannot create a temporary copy of the project output file.</exception>
        /// <exception cref="Telerik.OpenAccess.Converters.Common.ConversionException">Thrown if the source context type is not found.</exception>
        public void BuildConversionSettings(List<string> views, string namespaceName, string projectOutputFile, string dbmlFileForConversion, string projectLanguage)
        {
            // Views and namespace are set before the source model so that cheap argument checks
            // fail before any file is read or assembly loaded.
            this.BuildViews(views);

            this.BuildNamespace(namespaceName);

            // This step reads the .dbml file, copies and loads the project assembly, and can throw
            // ConversionException; it runs before the language check, so a bad language is
            // reported only after that work is done.
            this.BuildSourceModel(projectOutputFile, dbmlFileForConversion);

            this.BuildProjectLanguage(projectLanguage);
        }

        /// <summary>
        /// Builds the project language information (PL).
        /// </summary>
        /// <param name="projectLanguage">Represents the project language.</param>
        private void BuildProjectLanguage(string projectLanguage)
        {
            // An empty string is rejected too, although the exception type names only null.
            if (string.IsNullOrEmpty(projectLanguage))
            {
                throw new ArgumentNullException("projectLanguage");
            }

            this.ConversionSettings.ProjectLanguage = projectLanguage;
        }

        /// <summary>
        /// Builds the data access model.
        /// </summary>
        /// <param name="projectOutputFile">The output file of the LINQ to SQL data project. It can be the path to a file with extensions .dll, .vb, .vbproj, .cs or .csproj</param>
        /// <param name="dbmlFileForConversion">The *.dbml file from where the LINQ to SQL metamodel should be extracted.</param>
        private void BuildSourceModel(string projectOutputFile, string dbmlFileForConversion)
        {
            // An empty path is rejected here as well as null, so File.Exists is never asked about
            // an empty string.
            if (string.IsNullOrEmpty(dbmlFileForConversion))
            {
                throw new ArgumentNullException("dbmlFileForConversion", "Value cannot be null or empty.");
            }

            if (!File.Exists(dbmlFileForConversion))
            {
                throw new ConversionException(string.Format("Cannot find '{0}'.", dbmlFileForConversion));
            }

            // TryLoadDbml signals a parse failure by returning null rather than throwing, which is
            // turned into a ConversionException with a readable message.
            DbmlMetadataWorker dbmlMetadataWorker = DbmlMetadataWorker.TryLoadDbml(dbmlFileForConversion);
            if (dbmlMetadataWorker == null)
            {
                throw new ConversionException(string.Format("Cannot deserialize '{0}'. Please, make sure that the XML representation of the LINQ to SQL model is valid.", dbmlFileForConversion));
            }

            // The assembly is loaded from a temporary copy; success is judged only by whether the
            // expected temporary file now exists, not by any return value.
            this.DoCreateTempDal(projectOutputFile);
            if (!File.Exists(this.TempAssemblyFullName))
            {
                throw new ConversionException(string.Format("Cannot create a temporary copy of '{0}'.", projectOutputFile));
            }

            // The worker is stored before the context type is looked up, so it stays set on the
            // settings even if the lookup below throws.
            this.ConversionSettings.MetadataWorker = dbmlMetadataWorker;

            // Assembly.LoadFile keeps the file loaded in the process for its lifetime, which is
            // why a temporary copy is loaded instead of the project's own output.
            Assembly projectAssembly = Assembly.LoadFile(this.TempAssemblyFullName);
            Type contextType = this.GetSourceContextType(dbmlMetadataWorker.Database.ContextNamespace, dbmlMetadataWorker.Database.Class, projectAssembly);

            if (contextType == null)
            {
                // The message without a namespace is the default; it is swapped for the
                // namespace-qualified one only when the .dbml declares a context namespace.
                string message = string.Format("Cannot extract LINQ to SQL DataContext type with name '{0}' from assembly '{1}'. Open your dbml file and press the Save command. Make sure that the DataContext class is generated.", dbmlMetadataWorker.Database.Class, this.TempAssemblyFullName);
                if (!string.IsNullOrEmpty(dbmlMetadataWorker.Database.ContextNamespace))
                {
                    message = string.Format("Cannot extract LINQ to SQL DataContext type with name '{0}'.'{1}' from assembly '{2}'. Open your dbml file and press the Save command. Make sure that the DataContext class is generated.",dbmlMetadataWorker.Database.ContextNamespace, dbmlMetadataWorker.Database.Class, this.TempAssemblyFullName);
                }

                throw new ConversionException(message);
            }

            // The MetaModel is built from the mapping attributes on the compiled DataContext type,
            // so it reflects the last generated code, not the .dbml file itself.
            AttributeMappingSource mappingSource = new AttributeMappingSource();
            this.ConversionSettings.MetaModel = mappingSource.GetModel(contextType);
        }

        /// <summary>
        /// Builds the selected views.
        /// </summary>
        /// <param name="views">The list where the detected views of the selected model will be added.</param>
        private void BuildViews(List<string> views)
        {
            if (views == null)
            {
                throw new ArgumentNullException("views", "Value cannot be null.");
            }

            foreach (string view in views)
            {
                this.ConversionSettings.Views.Add(view);
            }
        }

        /// <summary>
        /// Loops through the types in the project assembly looking for a type that matches the specified type name and namespace.
        /// </summary>
        /// <param name="typeNamespace">The namespace where the type is defined.</param>
        /// <param name="typeName">The name of the type to look for.</param>
        /// <param name="projectAssembly">The assembly to search in for the type.</param>
        /// <returns>If search is succesfull a reference to the Type is returned, otherwise the method returns null.</returns>
        protected virtual Type GetSourceContextType(string typeNamespace, string typeName, Assembly projectAssembly)
        {
            // GetTypes can throw if some types in the assembly cannot be loaded. The first match
            // in enumeration order wins, so duplicates are not reported.
            foreach (Type type in projectAssembly.GetTypes())
            {
                // With no namespace in the .dbml, any type with the matching simple name is
                // accepted, whatever namespace it lives in.
                if (string.IsNullOrEmpty(typeNamespace))
                {
                    if (type.Name == typeName)
                    {
                        return type;
                    }
                }
                else
                {
                    // Both parts must match exactly and case-sensitively; a nested type's
                    // Namespace is that of its outer type.
                    if (type.Name == typeName && type.Namespace == typeNamespace)
                    {
                        return type;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a temporary *.dll file based on the output dal,
        /// checks if this dal has a custom connection configuration and
        /// creates a copy of any required *.config file.
        /// </summary>
        /// <param name="dalPath">Path to an assembly or project file (i.e. .dll, .vb, .vbproj, .cs or .csproj).</param>
        private void DoCreateTempDal(string dalPath)
        {
            this.CreateTempDal(dalPath);
        }
    }
}
