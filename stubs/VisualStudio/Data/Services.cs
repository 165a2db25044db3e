// Stands in for the connection services of the VS data designer extensibility
// (Microsoft.VisualStudio.Data.Services in Microsoft.VisualStudio.Data.Services.dll): the interfaces
// that the Server Explorer connections and the data connection dialog are reached through.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Data.Services
{
    public enum DataConnectionState
    {
        Closed,
        Open,
        Broken
    }

    public interface IVsDataConnection
    {
        Guid Provider { get; }

        string EncryptedConnectionString { get; }

        string DisplayConnectionString { get; }

        DataConnectionState State { get; }

        void Close();
    }

    public interface IVsDataConnectionManager
    {
        IVsDataConnection GetConnection(Guid provider, string connectionString, bool encryptedString);
    }

    public interface IVsDataExplorerConnection
    {
        string DisplayName { get; }

        Guid Provider { get; }

        IVsDataConnection Connection { get; }
    }

    public interface IVsDataExplorerConnectionManager
    {
        IDictionary<string, IVsDataExplorerConnection> Connections { get; }

        IVsDataExplorerConnection AddConnection(string name, Guid provider, string connectionString, bool encryptedString);
    }

    public delegate bool DataConnectionDialogFilterCallback(Guid source, Guid provider);

    public interface IVsDataConnectionDialog
    {
        bool SaveSelection { get; }

        void AddSources(DataConnectionDialogFilterCallback filterCallback);

        void LoadSourceSelection();

        IVsDataConnection ShowDialog(bool connect);

        void SaveProviderSelections();

        void SaveSourceSelection();
    }

    public interface IVsDataConnectionDialogFactory
    {
        IVsDataConnectionDialog CreateConnectionDialog();
    }
}
