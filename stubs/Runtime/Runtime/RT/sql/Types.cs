// Stands in for the data-access runtime, namespace Telerik.OpenAccess.RT.sql: the JDBC-style
// connection, statement and connection source over an ADO.NET connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Telerik.OpenAccess.RT.sql
{
    public class BootstrapPMF
    {
    }

    /// <summary>An open ADO.NET connection of the runtime.</summary>
    public class Connection
    {
        public Connection(DbConnection realConnection)
        {
            this.RealConnection = realConnection;
        }

        public DbConnection RealConnection { get; private set; }

        public PreparedStatement prepareStatement(string sql)
        {
            DbCommand command = this.RealConnection.CreateCommand();
            command.CommandText = sql;
            return new PreparedStatement(command);
        }

        public bool isClosed()
        {
            return this.RealConnection.State == ConnectionState.Closed;
        }

        /// <summary>Closes the ADO.NET connection; the flag (a pooled close) changes nothing here.</summary>
        public void close(bool pooled)
        {
            this.RealConnection.Close();
        }
    }

    public class ControlParams
    {
    }

    public class HighLowRelationalKeyGenerator
    {
        public class Factory : Telerik.OpenAccess.Runtime.KeyGenerator.RelationalKeyGeneratorFactory
        {
            public object createArgsBean()
            {
                return new object();
            }
        }
    }

    /// <summary>A command prepared on a connection.</summary>
    public class PreparedStatement
    {
        public PreparedStatement(DbCommand command)
        {
            this.Command = command;
        }

        public DbCommand Command { get; private set; }
    }

    /// <summary>Hands out connections opened by a factory and closes those given back.</summary>
    public class RelationalConnectionSource
    {
        private readonly Func<Connection> open;

        public RelationalConnectionSource(Func<Connection> open)
        {
            this.open = open;
        }

        public Connection getConnection(bool highPriority, bool autoCommit, int timeout)
        {
            return this.open();
        }

        public void returnConnection(Connection connection, int timeout, bool failed)
        {
            connection.close(!failed);
        }
    }
}
