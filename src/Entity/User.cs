/*
 * Represents an API user who is logged in when constructed, by calling a login stored procedure
 * with the given name and password and reading Id and TypeId from the first returned row. Save
 * writes the name and password through another stored procedure and takes the user id back from an
 * output parameter. Each call creates its own DBProvider.
 */
using System.Data;
using GARRETEC.DB;
using System.Data.SqlClient;

namespace GARRETEC.API.Entity
{
    public class User
    {
        private string name;
        private string password;
        private int id;
        private int typeId;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public int TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }
        /// <summary>
        /// Expects the procedure to return at least one row, because Rows[0] is read directly.
        /// UserID must come back as an int for the cast to work, while UserType is parsed from its
        /// text form.
        /// </summary>
        public User(string name, string password)
        {
            DBProvider dbProvider = new DBProvider();
            SqlParameter[] parameters = {
                     new SqlParameter("@UserName", name),
                     new SqlParameter("@Password", password)
                 };
            DataTable dt = dbProvider.ExecuteSelect("bms_API_spLoginUser", CommandType.StoredProcedure, parameters);
            
            this.Id = (int) dt.Rows[0]["UserID"];
            this.Name = name;
            this.Password = password;
            this.TypeId = int.Parse(dt.Rows[0]["UserType"].ToString());
        }

        public void Save()
        {
            DBProvider dbprovider = new DBProvider();
            // Marked as output so the procedure can report the stored user id, which is copied
            // back into Id after the call.
            SqlParameter parameterId = new SqlParameter("@UserId",Id);
            parameterId.Direction = ParameterDirection.Output;
            SqlParameter[] parameters = {
                                            parameterId,
                                            new SqlParameter("@UserName",Name),
                                            new SqlParameter("@Password",Password)
                                        };
            dbprovider.ExecuteNonQuery("bms_API_spSaveUser", CommandType.StoredProcedure, parameters);
            Id = (int)parameterId.Value;
        }
    }
}
