/*
 * Computes and caches two folder paths. One is the DSW root, built from the DSL extensibility
 * directory, and the other is the DTO templates folder, built from the DSL templates directory.
 * Each combines a fixed folder name with a directory supplied by Utils, and each is resolved on
 * first read and then reused from a static field.
 */
using Microsoft.Win32;
using Telerik.OpenAccess.Common.UI;
using Telerik.VS.Data.Design;
using Utils = Telerik.VS.Data.Design.Utils;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Provides access to the dsw application 
    /// </summary>
    public static class EnviromentUtility
    {
        private static string dswRootPath = null;
        private static string dtoTemplatesPath = null;

        /// <summary>
        /// Gets the dsw root path.
        /// </summary>
        public static string DswRootPath
        {
            get
            {
                // Null marks "not yet computed", so if GetDswRootPath returned null the path would
                // be recomputed on every read. The check and assignment are not locked.
                if (dswRootPath == null)
                {
                    dswRootPath = GetDswRootPath();
                }

                return dswRootPath;
            }
        }

        private static string GetDswRootPath()
        {
            var dslRootPath = Utils.GetAbsoluteDslExtensibilityDirPath();
            return PathUtility.Instance.Combine(dslRootPath, DswConsts.DswRootFolder);
        }

        /// <summary>
        /// Gets the path to DTO templates.
        /// </summary>
        public static string DtoTemplatesPath
        {
            get
            {
                // The same lazy rule applies here: a null result is not cached and is retried on
                // the next read.
                if (dtoTemplatesPath == null)
                {
                    dtoTemplatesPath = GetDtoTemplatesPath();
                }

                return dtoTemplatesPath;
            }
        }
        
        private static string GetDtoTemplatesPath()
        {
            var dslTempaltesPath = Utils.GetAbsoluteDslTemplatesDirPath();
            return PathUtility.Instance.Combine(dslTempaltesPath, DswConsts.DtoTemplatesFolder);
        }
    }
}
