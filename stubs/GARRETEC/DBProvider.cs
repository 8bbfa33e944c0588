// Stand-in for the maker's GARRETEC.DB library (not available here): DBProvider runs commands through
// System.Data.SqlClient on the BMSConnectionString setting.
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace GARRETEC.DB
{
    /// <summary>
    /// One connection per provider. A call opens it when it is closed and closes it again after
    /// the call, unless OpenConnection opened it; ExecuteReader's connection closes with the reader.
    /// </summary>
    public class DBProvider
    {
        private readonly SqlConnection connection;
        private SqlTransaction transaction;

        public DBProvider()
        {
            connection = new SqlConnection(ConfigurationManager.AppSettings["BMSConnectionString"]);
        }

        public SqlConnection DBConnection
        {
            get { return connection; }
        }

        public void OpenConnection()
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
        }

        public void CloseConnection()
        {
            connection.Close();
        }

        public void BeginTransaction()
        {
            OpenConnection();
            transaction = connection.BeginTransaction();
        }

        public void Commit()
        {
            transaction.Commit();
            transaction = null;
        }

        public void RollBack()
        {
            transaction.Rollback();
            transaction = null;
        }

        public SqlCommand CreateSqlCommand(string commandText, CommandType commandType)
        {
            SqlCommand command = new SqlCommand(commandText, connection, transaction);
            command.CommandType = commandType;
            return command;
        }

        public DataTable ExecuteSelect(string commandText, CommandType commandType, params SqlParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(CreateCommand(commandText, commandType, parameters)))
            {
                adapter.Fill(table);
            }
            return table;
        }

        public SqlDataReader ExecuteReader(string commandText, CommandType commandType, params SqlParameter[] parameters)
        {
            bool wasOpen = connection.State == ConnectionState.Open;
            SqlCommand command = CreateCommand(commandText, commandType, parameters);
            OpenConnection();
            return command.ExecuteReader(wasOpen ? CommandBehavior.Default : CommandBehavior.CloseConnection);
        }

        public int ExecuteNonQuery(string commandText, CommandType commandType, params SqlParameter[] parameters)
        {
            return Run(CreateCommand(commandText, commandType, parameters), command => command.ExecuteNonQuery());
        }

        public object ExecuteScalar(string commandText, CommandType commandType, params SqlParameter[] parameters)
        {
            return Run(CreateCommand(commandText, commandType, parameters), command => command.ExecuteScalar());
        }

        public void ExecuteScalar(string commandText, CommandType commandType, ref object result, params SqlParameter[] parameters)
        {
            result = ExecuteScalar(commandText, commandType, parameters);
        }

        private T Run<T>(SqlCommand command, Func<SqlCommand, T> execute)
        {
            bool wasOpen = connection.State == ConnectionState.Open;
            OpenConnection();
            try
            {
                return execute(command);
            }
            finally
            {
                if (!wasOpen) connection.Close();
            }
        }

        private SqlCommand CreateCommand(string commandText, CommandType commandType, SqlParameter[] parameters)
        {
            SqlCommand command = CreateSqlCommand(commandText, commandType);
            command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
