// Stand-in for the session stores of the maker's website and back office (GARRETEC.Frontend.FrontendSession,
// GARRETEC.SessionUtility; not available here): both read the sessions that those programs write into the database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GARRETEC.Stubs
{
    /// <summary>
    /// The values of one stored session, by lower-case column name ("userid", "lcid", "usertype");
    /// a value that the session lacks reads as null.
    /// </summary>
    public class SessionValues
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        protected SessionValues(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
                values[column.ColumnName.ToLowerInvariant()] = row.IsNull(column) ? null : Convert.ToString(row[column]);
        }

        public string this[string name]
        {
            get
            {
                string value;
                return values.TryGetValue(name.ToLowerInvariant(), out value) ? value : null;
            }
        }

        /// <summary>
        /// The row of a session used within the last timeout minutes, or null.
        /// </summary>
        internal static DataRow Load(string procedure, string sessionId, string connectionString, int timeout)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(procedure, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@SessionID", (object)sessionId ?? DBNull.Value);
                command.Parameters.AddWithValue("@Timeout", timeout);
                new SqlDataAdapter(command).Fill(table);
            }
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }
    }
}

namespace GARRETEC.Frontend.FrontendSession
{
    public class mySession : GARRETEC.Stubs.SessionValues
    {
        internal mySession(DataRow row) : base(row)
        {
        }
    }

    public class SessionPersistence
    {
        public mySession LoadSession(string sessionId, string connectionString, int timeout)
        {
            DataRow row = GARRETEC.Stubs.SessionValues.Load("bms_spLoadFrontendSession", sessionId, connectionString, timeout);
            return row == null ? null : new mySession(row);
        }
    }
}

namespace GARRETEC.SessionUtility
{
    public class mySession : GARRETEC.Stubs.SessionValues
    {
        internal mySession(DataRow row) : base(row)
        {
        }
    }

    public class SessionPersistence
    {
        public mySession LoadSession(string sessionId, string connectionString, int timeout)
        {
            DataRow row = GARRETEC.Stubs.SessionValues.Load("bms_spLoadBMSSession", sessionId, connectionString, timeout);
            return row == null ? null : new mySession(row);
        }
    }
}
