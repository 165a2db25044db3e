/*
 * Turns the reverse engineering choices into files and project changes. GenerateClasses compares
 * the classes first mapped with those now marked generated, backs up the files of dropped or
 * renamed classes, writes class code and rewrites the config mapping. GenerateProcedures writes
 * one partial class of procedure methods. Write and Remove record paths in written and removed,
 * and UpdateProjectItems applies both lists to the project and clears them. GenerateProcedures
 * calls it itself when a project is present, so running GenerateClasses first lets one call add
 * both sets of files. All files go into the project directory, with the extension set by the
 * language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Dom.output;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility
{
    /// <summary>
    /// Writes what the reverse engineering window decided: the source files of the selected
    /// classes (backing up the files of removed and renamed classes) and their mapping in the
    /// project's config, a static method per stored procedure to generate, the settings file as a
    /// project item, and the project items and assembly references the generated code needs.
    /// </summary>
    internal class SourceGenerator
    {
        /// <summary>
        /// Used both as the procedures class name and as its file name, e.g. StoredProcedures.cs.
        /// </summary>
        internal const string ProceduresClassName = "StoredProcedures";

        private readonly TreeGenModel model;
        private readonly ReverseProperties props;
        private readonly IList classes;
        private readonly VAProject project;
        private readonly string folder;
        private readonly string extension;
        /// <summary>
        /// Full paths of the files actually written, for adding to the project.
        /// </summary>
        private readonly List<string> written = new List<string>();
        /// <summary>
        /// File names relative to the project folder, for files that were backed up; only the bare
        /// name is used to find their project items.
        /// </summary>
        private readonly List<string> removed = new List<string>();

        public SourceGenerator(TreeGenModel model, ReverseProperties props, IList classes, VAProject project)
        {
            this.model = model;
            this.props = props;
            this.classes = classes;
            this.project = project;
            this.folder = project.GetProjectDir();
            // The comparison is exact: only "vb" gives ".vb", and any other value, including "VB",
            // gives ".cs".
            this.extension = props.Lang == "vb" ? ".vb" : ".cs";
        }

        public DialogResult DisplaySummary()
        {
            // The form is disposed once it closes, and the user's choice is returned.
            using (ConfirmationForm form = new ConfirmationForm(classes, model))
            {
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// Copies the file into the project folder under itemName and adds it to the project.
        /// </summary>
        public void Update(string file, string itemName, EnvDTE.ProjectItems items)
        {
            string target = Path.Combine(folder, itemName);
            // Overwrites an existing file of that name. Items outside the root are used when
            // given; otherwise the file joins the project's top-level items.
            File.Copy(file, target, true);
            if (project != null)
            {
                (items ?? project.DteProject.ProjectItems).AddFromFile(target);
            }
        }

        public bool GenerateClasses()
        {
            // One create action for each class still marked generated, carrying its GenClass so
            // that both code and mapping can be produced from it.
            ArrayList mapped = new ArrayList();
            foreach (GenClass genClass in classes)
            {
                if (genClass.getGenerated())
                {
                    ReverseAction action = ReverseAction.MakeCreateAction(genClass.getJdbcTable().getCanonicName(), genClass.getName());
                    action.GenClass = genClass;
                    mapped.Add(action);
                }
            }
            // Comparing the first-mapped classes with the current set yields REMOVE for dropped
            // classes and RENAME, with the old file names, for renamed ones.
            foreach (ReverseAction action in ReverseAction.CalculateActions(props.InitialClasses, mapped))
            {
                if (action.Action == ReverseAction.REMOVE || action.Action == ReverseAction.RENAME)
                {
                    // A removed class's old files are its current names, while a renamed class's
                    // old files are its previous names.
                    string oldName = action.Action == ReverseAction.REMOVE ? action.ClassFileName : action.OldClassFileName;
                    string oldDesigner = action.Action == ReverseAction.REMOVE ? action.DesignerFileName : action.OldDesignerFileName;
                    Remove(oldName + extension);
                    Remove(oldDesigner + extension);
                }
                // Every action except REMOVE, renames included, writes code under the current file
                // names.
                if (action.Action != ReverseAction.REMOVE)
                {
                    string[] code = ReverseEngineering.GenerateClassCode(action.GenClass, props);
                    // Example: a two-part result writes code[0] to the user file only if that file
                    // is missing, and always overwrites code[1] in the designer file. A one-part
                    // result always overwrites the class file.
                    if (code.Length > 1)
                    {
                        // The user part is written once; later runs only renew the designer part.
                        Write(action.ClassFileName + extension, code[0], false);
                        Write(action.DesignerFileName + extension, code[1], true);
                    }
                    else
                    {
                        Write(action.ClassFileName + extension, code[0], true);
                    }
                }
            }
            if (project != null)
            {
                UpdateConfig(mapped);
            }
            // Every path that finishes returns true; failures leave as exceptions.
            return true;
        }

        /// <summary>
        /// Puts each generated class's mapping element (a locked class's merged one) into the first
        /// mapping that the project's backend configuration names, under its namespace, in place of
        /// the class's earlier element; a backend configuration naming none gets one, as the
        /// forward mapping saves it.
        /// </summary>
        private void UpdateConfig(ArrayList mapped)
        {
            XmlDocument doc = project.Config.Load();
            // The backend configuration is found by the name stored in the project's connection
            // data.
            XmlNode backend = MappingXmlHelper.GetBackendConfigurationXmlNode(doc, ConnectionDataManager.GetConnectionData(project).BackendConfigurationName);
            // The mappings that the backend names are looked up two levels above the backend, and
            // the first one that exists is used; names without an element are skipped.
            XmlElement mapping = MappingXmlHelper.GetMappingXmlElements(backend.ParentNode.ParentNode, MappingXmlHelper.GetMappingNames(backend)).FirstOrDefault(m => m != null);
            if (mapping == null)
            {
                // The new mapping's id comes from the backend and is registered on it, and the
                // mapping element is created in the backend's XML namespace.
                string id = MappingXmlHelper.DefaultMappingname((XmlElement)backend);
                MappingXmlHelper.CreateMappingnameXmlElement(backend, id);
                mapping = (XmlElement)MappingXmlHelper.GetMappingsXmlElement(backend.ParentNode.ParentNode, true).AppendChild(doc.CreateElement("mapping", backend.NamespaceURI));
                mapping.SetAttribute("id", id);
            }
            // Earlier nodes of these classes are removed by full class name before the new ones
            // are appended, so rerunning does not duplicate them.
            MappingXmlHelper.RemoveClassNodesFromBackendConfiguration(backend, new ArrayList(mapped.Cast<ReverseAction>().Select(a => a.GenClass.getFullName()).ToArray()));
            foreach (ReverseAction action in mapped)
            {
                // Classes of the same package share one namespace element, which is created on
                // first use.
                XmlElement ns = mapping.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "namespace" && e.GetAttribute("name") == action.GenClass.getPackageName());
                if (ns == null)
                {
                    ns = (XmlElement)mapping.AppendChild(doc.CreateElement("namespace", mapping.NamespaceURI));
                    ns.SetAttribute("name", action.GenClass.getPackageName());
                }
                // The row's element is rendered into this document under the mapping's XML
                // namespace and appended.
                ns.AppendChild(new DotNetDOMOutputter(mapping.NamespaceURI).output(action.GenClass.getTreeLevel2().getElement(), doc));
            }
            // The whole document is written back once, after all changes are made.
            project.Config.Update(doc);
        }

        public bool GenerateProcedures()
        {
            StringBuilder methods = new StringBuilder();
            foreach (ProcedureNode node in model.ProcedureRootNode.children())
            {
                // Unchecked nodes, and nodes whose code is null, contribute nothing.
                string code = node.Generate ? node.GetCode() : null;
                if (code != null)
                {
                    methods.AppendLine(code);
                }
            }
            // With no methods, no file is written and the project is left untouched.
            if (methods.Length == 0)
            {
                return true;
            }
            // Example: with namespace Model in C#, the text is namespace Model, then a public
            // static partial class StoredProcedures containing the methods, each brace on its own
            // line. VB uses Namespace and Partial Public Class instead.
            string text = props.Lang == "vb"
                ? "Namespace " + props.Namespace + Environment.NewLine + "Partial Public Class " + ProceduresClassName + Environment.NewLine + methods + "End Class" + Environment.NewLine + "End Namespace" + Environment.NewLine
                : "namespace " + props.Namespace + Environment.NewLine + "{" + Environment.NewLine + "public static partial class " + ProceduresClassName + Environment.NewLine + "{" + Environment.NewLine + methods + "}" + Environment.NewLine + "}" + Environment.NewLine;
            // Always overwritten, since the file is wholly generated.
            Write(ProceduresClassName + extension, text, true);
            // Without a project, only the file is written.
            return project == null || UpdateProjectItems();
        }

        public bool UpdateProjectItems()
        {
            EnvDTE.ProjectItems items = project.DteProject.ProjectItems;
            foreach (string file in removed)
            {
                // Removed items are looked up by bare file name.
                EnvDTE.ProjectItem item = project.GetProjectItemByName(null, Path.GetFileName(file));
                if (item != null)
                {
                    item.Remove();
                }
            }
            foreach (string file in written)
            {
                items.AddFromFile(file);
            }
            // The lists are cleared so that a later call does not add or remove the same files
            // again.
            removed.Clear();
            written.Clear();
            return true;
        }

        public void AddAssemblyReferences()
        {
            Dictionary<string, List<string>> references = new Dictionary<string, List<string>>();
            // Keys gather the assembly names from all nodes, so each assembly gets one reference;
            // the lists are not used here.
            foreach (ProcedureNode node in model.ProcedureRootNode.children())
            {
                if (node.Generate)
                {
                    node.ObtainReqdAssemblyReferences(references, true);
                }
            }
            foreach (string assemblyName in references.Keys)
            {
                project.AddReference(assemblyName);
            }
        }

        private void Write(string fileName, string code, bool overwrite)
        {
            string path = Path.Combine(folder, fileName);
            // An existing file that must not be overwritten is left alone and not recorded, so it
            // is not added to the project again.
            if (File.Exists(path) && !overwrite)
            {
                return;
            }
            // Null code writes an empty file.
            File.WriteAllText(path, code ?? "");
            written.Add(path);
        }

        private void Remove(string fileName)
        {
            // Only existing files are backed up and recorded; missing ones are ignored.
            if (File.Exists(Path.Combine(folder, fileName)))
            {
                Helper.BackupFile(fileName, folder);
                removed.Add(fileName);
            }
        }
    }
}
