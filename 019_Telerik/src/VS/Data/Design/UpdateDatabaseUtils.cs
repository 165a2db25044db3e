namespace Telerik.VS.Data.Design
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using EnvDTE;
    using EnvDTE80;
    using Telerik.Data.Dsl;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.CodeGeneration;
    using Telerik.OpenAccess.Metadata;
    
    public class UpdateDatabaseUtils
    {
        /// <summary>
        /// Used as the middle part of generated script names, giving ".rlinq.sql".
        /// </summary>
        internal const string FileExtension = "rlinq";

        /// <summary>
        /// Generates a file name of 'rlinq.sql' extension and specific prefix based on the current local time. The time
        /// separators are dashes in the final filename.  e.g. Standard_Model(2009-07-18 10-41-21).rlinq.sql
        /// </summary>
        /// <param name="appendDatetime">Specify if the current time suffix will be appended. If set to false the used filename format is [specified prefix][model Name].rlinq.sql.</param>
        /// <param name="prefix">A temaplate or a user defined file prefix</param>
        /// <param name="modelName">The name of the model</param>
        /// <returns>A file name</returns>
        internal static string GenerateFileName(bool appendDatetime, string prefix, string modelName)
        {
            string fileName = string.Empty;

            if (appendDatetime == true)
            {
                // Dashes instead of colons keep the time valid in a Windows file name. Local time
                // is used, e.g. "Model(2009-07-18 10-41-21).rlinq.sql".
                string currentTime = string.Format("{0:yyyy-MM-dd HH-mm-ss}", DateTime.Now);
                fileName = string.Format("{0}{1}({2}).{3}.sql", prefix, modelName, currentTime, FileExtension);
            }
            else
            {
                fileName = string.Format("{0}{1}.{2}.sql", prefix, modelName, FileExtension);
            }
            return fileName;
        }

        /// <summary>
        /// Sets the ShouldUpdateSchema on the OpenAccess metadata for the passed MetaPersistentType
        /// </summary>
        /// <param name="shouldUpdateSchema">Determines if ShouldUpdateSchema will be true</param>
        /// <param name="type">The MetaPersistentType that we are updating ShouldUpdateSchema</param>
        internal static void SetUpdateSchema(bool shouldUpdateSchema, MetaPersistentType type)
        {
            // The same flag is also pushed to the type's stored procedures and join tables, so the
            // whole mapping is included in or excluded from a schema update together.
            type.ShouldUpdateSchema = shouldUpdateSchema;

            UpdateDatabaseUtils.SetMetaStoredProcedureMappingUpdateSchema(shouldUpdateSchema, type);
            UpdateDatabaseUtils.SetMetaJoinTableAssociationUpdateSchema(shouldUpdateSchema, type);
        }
        
        /// <summary>
        /// Sets the StoredProcedures ShouldUpdateSchema on the OpenAccess metadata for the passed MetaPersistentType
        /// </summary>
        /// <param name="shouldUpdateSchema">Determines if ShouldUpdateSchema will be true</param>
        /// <param name="type">The MetaPersistentType that we are updating ShouldUpdateSchema</param>
        internal static void SetMetaStoredProcedureMappingUpdateSchema(bool shouldUpdateSchema, MetaPersistentType type)
        {
            // Every level may be null. Missing mappings are skipped without an error.
            if (type.Table != null)
            {
                if (type.Table.InsertStoredProcedure != null)
                {
                    if (type.Table.InsertStoredProcedure.Procedure != null)
                    {
                        type.Table.InsertStoredProcedure.Procedure.ShouldUpdateSchema = shouldUpdateSchema;
                    }
                }
                if (type.Table.UpdateStoredProcedure != null)
                {
                    if (type.Table.UpdateStoredProcedure.Procedure != null)
                    {
                        type.Table.UpdateStoredProcedure.Procedure.ShouldUpdateSchema = shouldUpdateSchema;
                    }
                }
                if (type.Table.DeleteStoredProcedure != null)
                {
                    if (type.Table.DeleteStoredProcedure.Procedure != null)
                    {
                        type.Table.DeleteStoredProcedure.Procedure.ShouldUpdateSchema = shouldUpdateSchema;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the MetaJoinTableAssociation ShouldUpdateSchema on the OpenAccess metadata for the passed MetaPersistentType
        /// </summary>
        /// <param name="shouldUpdateSchema">Determines if ShouldUpdateSchema will be true</param>
        /// <param name="type">The MetaPersistentType that we are updating ShouldUpdateSchema</param>
        internal static void SetMetaJoinTableAssociationUpdateSchema(bool shouldUpdateSchema, MetaPersistentType type)
        {
            System.Collections.Generic.IList<MetaNavigationMember> members = Telerik.OpenAccess.Metadata.MetadataWorker.GetNavigationMembers(type);

            if (members.Count > 0)
            {
                foreach (MetaNavigationMember navMember in members)
                {
                    // Only join-table associations carry their own schema flag. Other association
                    // kinds are left unchanged.
                    MetaJoinTableAssociation metaJoinTableAssociation = navMember.Association as MetaJoinTableAssociation;

                    if (metaJoinTableAssociation != null)
                    {
                        metaJoinTableAssociation.ShouldUpdateSchema = shouldUpdateSchema;
                    }
                }
            }
        }


        /// <summary>
        /// This function sees if the sent in settings are equal. Does this without using equals.
        /// 
        /// 
        /// This is done by making a binary array for each subset and comparing
        /// </summary>
        /// <param name="settingsA"></param>
        /// <param name="settingsB"></param>
        /// <returns></returns>
        public static bool AreModelSettingsEqual(ModelSettings settingsA, ModelSettings settingsB)
        {
            // Two settings objects count as equal when their XML serializations match byte for
            // byte. Any property the serializer skips is not compared.
            var xmlSerializer = new XmlSerializer(typeof(ModelSettings));
            MemoryStream msA = new MemoryStream();
            //First, see if the settings are equal
            xmlSerializer.Serialize(msA, settingsA);

            byte[] settingABytes = msA.ToArray();
            MemoryStream msB = new MemoryStream();
            xmlSerializer.Serialize(msB, settingsB);
            byte[] settingBBytes = msB.ToArray();
            int aLen = settingABytes.Length;
            // Different lengths mean different serializations, so there is no need to compare
            // bytes.
            if (aLen != settingBBytes.Length)
                return false;
            for (int x = 0; x < aLen; x++)
                if (settingABytes[x] != settingBBytes[x])
                    return false;
            return true;
        }

        /// <summary>
        /// Gets the root path of the passed project
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        internal static string GetProjectRootPath(Project project)
        {
            if (project == null)
                return string.Empty;

            return UpdateDatabaseUtils.GetParentDirectory(project.FullName);
        }

        /// <summary>
        /// Gets the full filename for the initial file that triggered wizard
        /// </summary>
        /// <param name="project">The project that the initial file belongs to</param>
        /// <returns></returns>
        internal static string GetActiveDocumentFileName(Project project)
        {
            if (project == null || project.DTE == null || project.DTE.ActiveDocument == null)
                return string.Empty;

            Document currentDocument = project.DTE.ActiveDocument;

            ProjectItem item = currentDocument.ProjectItem;

            string fileName = string.Empty;
            if (item != null)
            {
                fileName = item.FileNames[0];
            }

            return fileName;
        }

        /// <summary>
        /// Gets the full path for the initial file that triggered wizard
        /// </summary>
        /// <param name="project">The project that the initial file belongs to</param>
        /// <returns></returns>
        internal static string GetActiveDocumentPath(Project project)
        {
            string fileName = GetActiveDocumentFileName(project);

            return UpdateDatabaseUtils.GetParentDirectory(fileName);
        }

        /// <summary>
        /// Returns the parent directory from a full path
        /// </summary>
        /// <param name="fullPath">The full absolute path to a file or directory</param>
        /// <returns></returns>
        internal static string GetParentDirectory(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
                return string.Empty;

            // Cuts at the last separator, e.g. "C:\a\b.csproj" becomes "C:\a". A path with no
            // separator makes LastIndexOf return -1, and Remove(-1) throws.
            return fullPath.Remove(fullPath.LastIndexOf(Path.DirectorySeparatorChar));
        }
        
        /// <summary>
        /// Sets the active document 
        /// </summary>
        /// <param name="project"></param>
        /// <param name="settings"></param>
        internal static void SetActiveDocumentPathPath(Project project, SchemaUpdateSettings settings)
        {
            if (project == null || project.DTE == null || project.DTE.ActiveDocument == null || settings == null)
                return;

            string activeDocumentPath = UpdateDatabaseUtils.GetActiveDocumentPath(project);

            //This is the project root, but not the project directory, these are different for web projects
            string projectRootPath = UpdateDatabaseUtils.GetProjectRootPath(project);
            // The relative path is computed only when the active document has a file. Otherwise
            // the settings keep their previous values.
            if (string.IsNullOrEmpty(activeDocumentPath))
                return;

            settings.DeploymentDirectory = PathHelper.RelativePathTo(projectRootPath, activeDocumentPath);
            ProjectItem item = project.DTE.ActiveDocument.ProjectItem;

            if (item != null && item.ContainingProject != null)
            {
                settings.DeploymentProject = project.DTE.ActiveDocument.ProjectItem.ContainingProject.Name;
            }
        }        

        /// <summary>
        /// This will format the project path and the project folder path which is an objectspace path 
        /// </summary>
        /// <returns>A friendly Project + project folder path </returns>
        internal static string GetProjectFolderPath(string projectName, string projectFolder)
        {
            if (!string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(projectFolder))
            {
                // A leading backslash on the folder is stripped so the two parts are joined by
                // exactly one backslash, e.g. ("P", "\Sql") becomes "P\Sql".
                return projectName + "\\" + projectFolder.TrimStart('\\');
            }
            else
            {
                return projectName;
            }
        }
    }
}
