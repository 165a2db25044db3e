namespace Telerik.OpenAccess.Extensibility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Defines a set of helper methods that work with connection strings in models.
    /// </summary>
    public static class ConnectionStringUtility
    {
        /// <summary>
        /// Copies the connection string with a given key from one project to another.
        /// </summary>
        /// <param name="connectionStringName">The key of the connection string to find in the source project.</param>
        /// <param name="sourceProject">The project to copy from.</param>
        /// <param name="destinationProject">The project to copy to.</param>
        public static void Copy(string connectionStringName, IProject sourceProject, IProject destinationProject)
        {
            // Throws ArgumentNullException even for an empty name, for the same reason as a null
            // name.
            if (string.IsNullOrEmpty(connectionStringName))
            {
                throw new ArgumentNullException("connectionStringName", "The given parameter cannot be null or empty string.");
            }

            if (sourceProject == null)
            {
                throw new ArgumentNullException("sourceProject", "The given parameter cannot be null.");
            }

            if (destinationProject == null)
            {
                throw new ArgumentNullException("destinationProject", "The given parameter cannot be null.");
            }

            var allConfigsInSource = IProjectExtensions.GetAllItems<VsConfigFile>(sourceProject);
            // A source project without config files is a silent no-op, while a source with config
            // files but no matching entry throws below.
            if (!(allConfigsInSource != null && allConfigsInSource.Count > 0))
            {
                return;
            }

            // the connection string to copy from source to destination
            var toCopy = GetConnectionString(connectionStringName, sourceProject);
            if (toCopy == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The connection string with name '{0}' could not be found in project '{1}' to be copied to project '{2}'",
                    connectionStringName,
                    sourceProject.Name,
                    destinationProject.Name));
            }

            // find all the configs in the target project, all those are potential targets for copying connection 
            // string info from one project to another
            List<VsConfigFile> allConfigsInTarget = new List<VsConfigFile>();
            if (destinationProject.ProjectItems != null)
            {
                foreach (IProjectItem projectItem in destinationProject.ProjectItems)
                {
                    // Only direct children of the destination project are checked, so config files
                    // in subfolders are neither updated nor counted.
                    if (projectItem != null)
                    {
                        VsConfigFile cfg = projectItem as VsConfigFile;
                        // if the allConfigFiles list contains a packages.config file then there is no way that this file
                        // should be considered as a candidate for copying connection string information there to and 
                        // from a potential connection string configuration file.
                        if (cfg != null && !string.Equals(cfg.Name, "packages.config"))
                        {
                            allConfigsInTarget.Add(cfg);
                        }
                    }
                }
            }

            VsConfigFile candidateConfigFile = null;

            // if there are no config files esisting in the target project 
            // then create one and add it to the target project, this is the
            // app.config or web.config design time information to be persisted from
            // the copied source connection string
            if (allConfigsInTarget == null || allConfigsInTarget.Count == 0)
            {
                ConfigFileModel cfgModel = new ConfigFileModel();
                // A copy of the source entry is stored, so the source config's model is not shared
                // with the new file.
                cfgModel.ConnectionStrings.Add(new ConnectionString(toCopy));

                // create new config file based on web.config or app.config criteria
                // either VsWebSiteProject, VsWebApplicationProject and VsWcfProject
                if (destinationProject is IWebSiteProject || destinationProject is IWebApplicationProject || destinationProject is IWcfProject)
                {
                    candidateConfigFile = new VsConfigFile("Web.config", cfgModel);
                }
                else
                {
                    candidateConfigFile = new VsConfigFile("App.config" , cfgModel);
                }

                // add to destination project
                destinationProject.AddProjectItem(candidateConfigFile);
                return;
            }

            // if there are some existing config files then find the specific config file
            // to add the connection string there - first config file found containing a connection
            // string collection for which the corresponding connection string name is 
            // a match will be selected for the operation, otherwise the first config file
            // in the collection will be selected in fallback to create a new connection string
            // candidate
            ConnectionString targetCs = null;
            // The first config file in item order that holds an entry with the same Id is updated
            // in place.
            for (int i = 0; i < allConfigsInTarget.Count; i++)
            {
                candidateConfigFile = allConfigsInTarget[i];
                if (candidateConfigFile.Model != null && candidateConfigFile.Model.ConnectionStrings != null)
                {
                    var connectionStringFromTarget = candidateConfigFile.Model.ConnectionStrings
                        .FirstOrDefault(t => t.Id == connectionStringName);

                    if (connectionStringFromTarget != null)
                    {
                        targetCs = connectionStringFromTarget;
                        break;
                    }
                }
            }

            // a match was found so just copy from source to target connection string entry
            if (targetCs != null)
            {
                toCopy.CopyTo(targetCs);
                // DefaultContentSource is set before SubmitModelChanges so the submitted file uses
                // the design-time content setting.
                candidateConfigFile.DefaultContentSource = DefaultContentSource.DesignTimeConfigFilesInAnyProject;
                candidateConfigFile.SubmitModelChanges();
                return;
            }

            // a match was not found for any of the connection string entries in the existing
            // config files in the target project, so use the first one to add such entry there
            candidateConfigFile = allConfigsInTarget[0];
            if (candidateConfigFile.Model != null)
            {
                // This assumes a non-null ConnectionStrings collection on an existing Model; the
                // search loop above did not require it.
                candidateConfigFile.Model.ConnectionStrings.Add(new ConnectionString(toCopy));
                candidateConfigFile.DefaultContentSource = DefaultContentSource.DesignTimeConfigFilesInAnyProject;
                candidateConfigFile.SubmitModelChanges();
            }
            else
            {
                ConfigFileModel cfgModel = new ConfigFileModel();
                cfgModel.ConnectionStrings.Add(new ConnectionString(toCopy));
                // When the first config has no model, a new model is assigned. As in the other
                // branches the source is set to the model first, or the setter refuses it; the
                // assignment itself marks the file changed, as SubmitModelChanges does.
                candidateConfigFile.DefaultContentSource = DefaultContentSource.DesignTimeConfigFilesInAnyProject;
                candidateConfigFile.Model = cfgModel;
            }
        }

        /// <summary>
        /// Gets the connection string with the given connection string name
        /// from the config files of the given project.
        /// </summary>
        /// <param name="connectionStringId">The unique name of the connection string
        /// to find in the given project.</param>
        /// <param name="project">The project to search in for the specific
        /// connection string.</param>
        /// <returns>The connection string with the given name
        /// in the given project if it exists, otherwise null.</returns>
        internal static ConnectionString GetConnectionString(string connectionStringId, IProject project)
        {
            if (string.IsNullOrEmpty(connectionStringId))
            {
                throw new ArgumentNullException("connectionStringId", "The given parameter cannot be null or empty string.");
            }

            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // All config files in the whole project tree are searched, including nested ones,
            // unlike the destination search in Copy.
            List<VsConfigFile> allConfigsInSource = project.GetAllItems<VsConfigFile>();

            ConnectionString storeConnectionString = null;
            for (int i = 0; i < allConfigsInSource.Count; i++)
            {
                VsConfigFile cfg = allConfigsInSource[i];
                if (cfg != null && cfg.Model != null && cfg.Model.ConnectionStrings != null)
                {
                    // lookup only for specific connection string by its key (cs.Id)
                    var cs = cfg.Model.ConnectionStrings.FirstOrDefault(t => t.Id == connectionStringId);
                    if (cs != null)
                    {
                        storeConnectionString = cs;
                        break;
                    }
                }
            }

            return storeConnectionString;
        }
    }
}
