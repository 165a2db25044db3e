/*
 * Holds one entry of a connection drop-down: project name, backend, connection id and connection
 * string. It also decides the label the list shows for the entry. ToString picks that label from
 * which fields are empty, so one class serves an empty entry, an entry with only an id, and
 * entries tied to a project.
 */
namespace Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionSettingsDialog
{
    public class ComboBoxProjectConnectionItem
    {

        private string projectName;
        private string connectionId;
        private string connectionString;
        private string backend;

        public string Backend
        {
            get { return backend; }
            set { backend = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public string ConnectionId
        {
            get { return connectionId; }
            set { connectionId = value; }
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public ComboBoxProjectConnectionItem() { }

        public ComboBoxProjectConnectionItem(string projName, string backend, string connId, string connString)
        {
            this.projectName = projName;
            this.backend = backend;
            this.connectionId = connId;
            this.connectionString = connString;
        }

        /// <summary>
        /// A null or empty id takes priority, so an item made by the parameterless constructor
        /// shows "None". An item with an id but no project name shows "Custom defined". Otherwise,
        /// for example, project "Web" with id "Db1" gives "Web \ Db1".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(connectionId))
            {
                return "None";
            }

            if (string.IsNullOrEmpty(projectName))
            {
                return "Custom defined";
            }

            return ProjectName + " \\ " + ConnectionId;
        }
    }
}
