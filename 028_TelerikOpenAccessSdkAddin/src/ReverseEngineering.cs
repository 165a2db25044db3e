using System;
using System.Collections;
using System.IO;
using System.Xml;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserControls;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess.Sdk.Addin
{
    /// <summary>
    /// Reverse mapping (tables to classes) of a project: gathers the project's connection,
    /// language, namespace and reversemapping.config into ReverseProperties and opens the reverse
    /// engineering window on them.
    /// </summary>
    internal class ReverseEngineering
    {
        internal const string SettingsFileName = "reversemapping.config";

        private readonly VAProject project;

        public ReverseEngineering(VAProject project)
        {
            this.project = project;
        }

        public void ExecuteReverseEngineering()
        {
            ReverseProperties props = new ReverseProperties();
            string settingsFile = project.GetProjectDir() + SettingsFileName;
            // The form writes its settings to a working file and copies that into the project.
            props.Out = Path.GetTempFileName();
            props.In = File.Exists(settingsFile) ? settingsFile : null;
            props.Namespace = project.GetDefaultNamespace();
            props.Lang = project.IsVB() ? "vb" : "cs";
            // The class templates lie in the install folder's sdk folder, the add-in's own folder
            // in an installed product.
            props.TemplateDir = Path.Combine(Telerik.VS.Data.Design.Utils.GetProductInstallDirectoryFromRegistry(), "sdk") + "\\templates";
            props.Backend = ConfigHelper.GetBackend(project);
            props.Base = ConfigHelper.GetDatabaseName(project);
            props.User = ConfigHelper.GetUser(project);
            props.Password = ConfigHelper.GetPassword(project);
            props.Url = GetConnectionUrl(project);
            using (MainForm form = new MainForm(props, project))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The runtime's database URL of the project's connection (the connection named by the
        /// ConnectionId property in the openaccess section of the project's config file), or null.
        /// </summary>
        private static string GetConnectionUrl(VAProject project)
        {
            try
            {
                PropertySet props = MappingXmlHelper.GetConfigManager(project).GetGenieConfigProps(null, null, null, null);
                object url;
                props.TryGetValue("Telerik.OpenAccess.RT.option.ConnectionURL", out url);
                return url as string;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// One create action per table or view that the model maps to a class.
        /// </summary>
        internal static ArrayList GetActions(TreeGenModel model)
        {
            ArrayList actions = new ArrayList();
            AddActions(actions, model.getTableRootNode());
            AddActions(actions, model.getViewRootNode());
            return actions;
        }

        private static void AddActions(ArrayList actions, TreeLevel1 root)
        {
            if (root == null)
                return;
            foreach (TreeLevel2 node in root.children())
            {
                GenClass genClass = node.getGenClass();
                if (node.getAction() == TreeLevel2.ACTION_CLASS && genClass != null)
                {
                    ReverseAction action = ReverseAction.MakeCreateAction(node.TableNode.Table.getCanonicName(), genClass.getName());
                    action.GenClass = genClass;
                    actions.Add(action);
                }
            }
        }

        /// <summary>
        /// The class's source files from its templates: one file, or the user and designer parts
        /// when partial classes are generated. A class without a name gives one empty file.
        /// </summary>
        internal static string[] GenerateClassCode(GenClass genClass, ReverseProperties props)
        {
            string[] code = genClass.getClassCode();
            return code ?? new string[] { "" };
        }
    }
}
