/*
 * Builds the reverse-engineering tree model from a database URL and the reverse properties. When a
 * GUI is in use, the build runs behind a modal progress dialog. GetTreeModel runs MakeTreeModel,
 * which leaves either a model or a caught exception in fields; GetTreeModel then reports any
 * failure and returns null. The reloadSchema flag decides whether schema data comes from a saved
 * settings file or from the server. A server with several schemata stops the load early and sets
 * NeedToChooseSchemaSet. Other methods list schemata or databases into the settings, and load or
 * save settings files.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using TeldaTor.DataObjects.tools.workbench.classgeneration;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using System.Windows.Forms;
using Telerik.OpenAccess.RT.sql;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Sdk.Template;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;


namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility
{
    internal class ModelLoader
    {
        /// <summary>
        /// This is true after a load that found more than one schema entry. The model from that
        /// load has no table data and has not been validated.
        /// </summary>
        public bool NeedToChooseSchemaSet
        {
			get { return needToChooseSchemaSet; }
        }

        ReverseProperties props;
        Settings userOptions;

        private TreeGenModel model;
        private System.Exception exception;
        /// <summary>
        /// When set, schema data is read from the server instead of the settings file. ReloadModel
        /// sets it, and so does a missing or unreadable file; no code here clears it.
        /// </summary>
        private bool reloadSchema;
        private ModalProgressBar progressBar;

        private bool needToChooseSchemaSet;

        /// <summary>
        /// The URL is read from the properties once, in the constructor, and every model built here
        /// uses it.
        /// </summary>
        private string url;

		public ModelLoader(ReverseProperties _props, Settings _settings)
		{
			props = _props;
			userOptions = _settings;
            this.url = props.GetUrl();
		}

        public TreeGenModel GetTreeModel()
        {
            if (props.Gui)
            {
                // The dialog runs MakeTreeModel as its task, and MakeTreeModel calls End on the
                // bar in its finally block. The bar is cleared afterwards so that
                // SetProgressStatus stops using it.
                progressBar = new ModalProgressBar("Reverse Engineering", new ModalProgressBar.TaskMethod(MakeTreeModel));
                try
                {
                    progressBar.ShowDialog();
                }
                finally
                {
                    progressBar.Dispose();
                    progressBar = null;
                }
            }
            else 
            {
                MakeTreeModel();
            }

            // Any captured failure discards the partly built model, so the caller gets null.
            if (exception != null)
            {
                model = null;

                string msg;
                bool showBox = true;
                SQLException sex = exception as SQLException;
                if (sex != null)
                {
                    // These two server error codes are reported as a failed login, with the URL in
                    // the message. The method then returns at once and skips the checks below.
                    if (sex.ErrorCode == 4060 || sex.ErrorCode == 18456)
                    {
                        AddinException et = new AddinException(exception);
                        et.Add(AddinException.ErrorCode.ErrorLoginFailed, props.GetUrl());
                        msg = et.Message + et.SuggestedFix;
                        MessageBox.Show(msg, @"Telerik.OpenAccess - Reverse Engineering",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return null;
                    }
                }

                msg = exception.Message;
                if (msg.IndexOf("Unable to reach database server") >= 0)
                {
                    AddinException et = new AddinException(exception);
                    et.AddWithDesc(AddinException.ErrorCode.ErrorHostNotFound, msg);
                    msg = et.Message + et.SuggestedFix;
                }
                // These exception types go to the unexpected-error dialog instead of the warning
                // box.
                if (exception is System.AccessViolationException || exception is System.NullReferenceException)
                {
                    OpenAccess.Sdk.Addin.UserOutput.MyMessageBox.UnexpectedError("Reverse Engineering", exception);
                    showBox = false;
                }

                // An AddinException replaces any message built above with its own message and
                // suggested fix.
                if (exception is AddinException)
                    msg = exception.Message + "\n" + ((AddinException)exception).SuggestedFix;

                if (showBox)
                    MessageBox.Show(msg, @"Telerik.OpenAccess - Reverse Engineering",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return model;
        }

        public TreeGenModel ReloadModel()
        {
            reloadSchema = true; 
            return GetTreeModel();
        }

        private void MakeTreeModel()
        {
            try
            {
                // Both fields are cleared first so that results from an earlier call do not carry
                // over.
                needToChooseSchemaSet = false;
                exception = null;

                model = new TreeGenModel(url, props.Props);
                model.setLanguage(props.Lang);
                model.setTemplateRoot(props.TemplateDir);
                model.setSettings(userOptions);

                // For applying new template mapping after editing mapping
                TemplateUtils.Reset();
                TemplateUtils.getExtraMapping(model.getTemplateDir());

                // On a first load, a settings file that loads supplies the schema and the initial
                // classes. A missing In path or a file that fails to load falls back to the
                // server.
                if (!reloadSchema)
                {
                    if (props.In != null)
                    {
                        string status = "Loading schema information from '" + props.In + "' file";
                        SetProgressStatus(status);
                        if (model.loadSettings(new System.IO.FileInfo(props.In)))
                        {
                            props.InitialClasses = ReverseEngineering.GetActions(model);
                        }
                        else
                        {
                            reloadSchema = true;
                        }
                    }
                    else
                    {
                        reloadSchema = true;
                    }
                }

                if (reloadSchema && props.IsSpecified)
                {
                    // The list always starts with "(default)", so a length above one means the
                    // server named at least one schema. For example, server schemata dbo and sales
                    // give three entries and stop here for a choice. No server schemata give only
                    // "(default)", and loading goes on.
                    if (userOptions.allSchemata == null || userOptions.allSchemata.Length == 0)
                    {
                        SetProgressStatus("Loading schema information from server");
                        GetDBSchemataList();
                        if (userOptions.allSchemata != null && userOptions.allSchemata.Length > 1)
                        {
                            needToChooseSchemaSet = true;
                            // Returning here skips table loading and validation, but the finally
                            // block still ends the progress bar.
                            return;
                        }
                    }

                    SetProgressStatus("Loading table information from server");
                    LoadDatabaseSchema();
                }

                model.validate(false);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                if (progressBar != null)
                    progressBar.End();
            }
        }

        private void LoadDatabaseSchema()
        {
            // Metadata must exist before the package name is set on the table root and before
            // classes are mapped.
            model.buildMetadata(props.User, props.Password, props.Props);
			model.getTableRootNode().setDefaultPackageName(props.Namespace);
			model.mapClasses();
		}

			
		public static void LoadSettings(ReverseProperties props,
			Settings settings)
		{
			// With an input file, the settings parsed from it are passed to CopyTo. Without one,
			// the settings are marked partial.
			if (props.In != null)
			{
				settings.CopyTo(
					SettingsHelper.parse(new System.IO.FileInfo(props.In)));
			}
			else
			{
				settings.setPartial(true);
			}
        }

        private void SetProgressStatus(string status)
        {
            if(progressBar != null)
                progressBar.StatusText = status;
        }

        public void SaveSettings()
        {
            SettingsHelper.saveSettings(new System.IO.FileInfo(props.Out), userOptions);
        }

        /// <summary>
        /// Gets the Schemata
        /// </summary>
        public void GetDBSchemataList()
        {
            if (model == null)
            {
                model = new TreeGenModel(url, props.Props);
                model.setLanguage(props.Lang);
                model.setTemplateRoot(props.TemplateDir);
                model.setSettings(userOptions);
            }

            System.Collections.IList list = model.getSchemata(props.User, props.Password, props.Props);
            // A null list counts as empty. The extra slot holds "(default)" at index 0, so server
            // schemata a and b give "(default)", "a", "b".
            int listCount = list != null ? list.Count : 0;
            string[] res = new string[listCount + 1];
            res[0] = "(default)";

            for (int i = 0; i < listCount; i++)
                res[i + 1] = (string)list[i];

            userOptions.setAllSchemata(res);


            // The selection is reset to the default entry each time the list is rebuilt.
            userOptions.setUsedSchemata(new string[] { "(default)"});
        }

        internal void GetDatabaseList()
        {
            TreeGenModel genModel = new TreeGenModel(url, props.Props);
            genModel.setLanguage(props.Lang);
            genModel.setTemplateRoot(props.TemplateDir);
            genModel.setSettings(userOptions);

            List<string> databases = genModel.getDatabases(props.User, props.Password, props.Props);
            System.Collections.ArrayList curScheamaList = new System.Collections.ArrayList();
            for (int j = 0; j < databases.Count; j++)
            {
                string db = databases[j];
                try
                {
                    // A failure for one database is ignored, so that database adds no entries. Its
                    // schemas are read through a connection to it: the URL with its database name.
                    int prefix = url.IndexOf(':', TeldaTor.common.Utils.URL_PREFIX.Length) + 1;
                    System.Data.Common.DbConnectionStringBuilder dbUrl = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = url.Substring(prefix) };
                    // The catalog key the connection string already uses is overwritten with this
                    // database name. If neither key is present, a Database key is added.
                    dbUrl[dbUrl.ContainsKey("Initial Catalog") ? "Initial Catalog" : "Database"] = db;
                    List<string> list = new TreeGenModel(url.Substring(0, prefix) + dbUrl.ConnectionString, props.Props).getSchemata(props.User, props.Password, props.Props);

                    // Schemata of the base database are listed bare, and those of other databases
                    // as quoted pairs. With Base "main", schema dbo of database other becomes
                    // 'other'.'dbo'.
                    string schemapart = props.Base == db ? "" : "'" + db + "'.'";
                    string closing = props.Base == db ? "" : "'";
                    curScheamaList.Add(schemapart + "(default)" + closing);

                    for (int i = 0; i < list.Count; i++)
                    {
                        curScheamaList.Add(schemapart + list[i] + closing);
                    }
                }
                catch (System.Exception )
                {
                    
                }

                // This runs after each database with the entries gathered so far, so the final
                // settings hold the entries of every database that was read without error. With no
                // databases, the settings are left unchanged.
                userOptions.setAllSchemata((string[])curScheamaList.ToArray(typeof(string)));
                userOptions.setUsedSchemata(new string[] { "(default)" });
            }
        }
    }
}
