/*
 * Collects the attribute types available to a Visual Studio project. Reload uses a new
 * child-domain reader and loads each project reference except mscorlib, by path or else by strong
 * name. It then loads the project's built outputs flagged as internally visible and asks the proxy
 * for attribute names grouped by namespace and for per-attribute information. The results are
 * assigned in a finally block, so a failure leaves empty dictionaries rather than earlier values,
 * and the reader is disposed, unloading its domain. InvalidateInformation sets all three
 * properties to null, so the getters return null until the next Reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using VSLangProj;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    internal class SeparateAppDomainProjectHelper : ICustomAttributeProjectHelper
    {
        public IDictionary<string, IList<string>> AttributesGroupedByNamespaces { get; private set; }

        public IDictionary<string, IList<AttributeInformation>> AttributesInfomration { get; private set; }

        public IList<string> AttributesFullnames { get; private set; }

        public void Reload(VSProject vsProject)
        {
            SeparateAppDomainAttributesReader reader = null;
            IDictionary<string, IList<string>> attributesGroupedByNamepspaces = new Dictionary<string, IList<string>>();
            IDictionary<string, IList<AttributeInformation>> attributeInformation = new Dictionary<string, IList<AttributeInformation>>();
            IList<string> attributeFullNames = new List<string>();

            try
            {
                reader = new SeparateAppDomainAttributesReader();

                foreach (Reference vsReference in vsProject.References)
                {
                    var fullName = string.Format("{0}, Version={1}.{2}.{3}.{4}, Culture={5}, PublicKeyToken={6}",
                                                 vsReference.Name,
                                                 vsReference.MajorVersion,
                                                 vsReference.MinorVersion,
                                                 vsReference.BuildNumber,
                                                 vsReference.RevisionNumber,
                                                 string.IsNullOrEmpty(vsReference.Culture) ? "neutral" : vsReference.Culture,
                                                 string.IsNullOrEmpty(vsReference.PublicKeyToken) ? "null" : vsReference.PublicKeyToken);

                    var path = vsReference.Path;

                    // References whose name starts with "mscorlib," are never loaded.
                    if (!fullName.StartsWith("mscorlib,"))
                    {
                        bool success = reader.LoadAssemblyByPath(path);
                        if (!success)
                        {
                            // The result of the fallback is ignored; a reference that fails both
                            // ways simply contributes no attributes.
                            reader.LoadAssemblyByName(fullName);
                        }
                    }
                }

                // A failure while finding or loading the build outputs is swallowed here, so the
                // references still yield their attributes.
                try
                {
                    IEnumerable<string> files = this.GetFilesBuildByThisProject(vsProject);
                    foreach (string fileFullNamePath in files)
                    {
                        reader.LoadAssemblyByPath(fileFullNamePath, true /*isInternallyVisible*/);
                    }
                }
                catch (Exception)
                {
                }

                // Queried after every load, so the proxy sees all assemblies loaded into the child
                // domain.
                attributesGroupedByNamepspaces = reader.GetAttributesGroupedByNamespaces();
                attributeInformation = reader.GetAttributesInformation();
            }
            catch (Exception exception)
            {
                var debugText = exception.Message;
            }
            finally
            {
                // Runs even after an exception, leaving whatever the dictionaries held at that
                // point, which is empty if the queries never ran.
                this.AttributesGroupedByNamespaces = attributesGroupedByNamepspaces;
                this.AttributesInfomration = attributeInformation;
                // Nothing in Reload adds to this list, so AttributesFullnames stays an empty list
                // after each Reload.
                this.AttributesFullnames = attributeFullNames;

                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        public void InvalidateInformation()
        {
            this.AttributesGroupedByNamespaces = null;
            this.AttributesInfomration = null;
            this.AttributesFullnames = null;
        }

        public IDictionary<string, IList<string>> GetAttributeGroupedByNamespaces()
        {
            return this.AttributesGroupedByNamespaces;
        }

        public IDictionary<string, IList<AttributeInformation>> GetAttributesInformation()
        {
            return this.AttributesInfomration;
        }

       
        private IEnumerable<string> GetFilesBuildByThisProject(VSProject vsProject)
        { 
            HashSet<string> fileNamesList = new HashSet<string>();

            // Takes the "Built" output group of the active configuration; First throws when no
            // group has that name.
            OutputGroup buildedFiles = vsProject.Project.ConfigurationManager.ActiveConfiguration.OutputGroups.OfType<OutputGroup>().First(x => x.CanonicalName == "Built");
            foreach (var fileUrl in ((object[])buildedFiles.FileURLs).OfType<string>())
            {
                var fileUri = new Uri(fileUrl, UriKind.Absolute);
                var fileFullNamePath = fileUri.LocalPath;
                fileNamesList.Add(fileFullNamePath);
            }

            return fileNamesList;
        }
    }
}
