/*
 * Static helpers shared by the API actions, holding no state besides a logger and flags kept in
 * Configuration. Lookups and file links go to SQL Server, either as inline parameterised queries
 * on a new SqlConnection or as stored procedures on a new DBProvider per call. Session work files
 * live in per-session folders under Configuration.TempStorageFolder, which ClearTempDirectories
 * prunes by access time. Errors and exceptions go through one log4net logger: Error level for
 * response errors, Fatal or Warn for exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;

using GARRETEC.API.Entity;

using DB = GARRETEC.DB;
using log4net;

namespace GARRETEC.API.Framework
{
    /// <summary>
    /// Summary description for APIManager.
    /// </summary>
    public class APIManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(APIManager));

        /// <summary>
        /// Gets the file guid by file id.
        /// </summary>
        /// <param name="fileId">The file id.</param>
        /// <returns>Guid.Empty when no file has that id.</returns>
        public static Guid GetFileGuidByFileId(int fileId)
        {
            // ExecuteScalar yields null when no row matches, which maps to Guid.Empty; fileId 42
            // with no Files row returns Guid.Empty.
            string query = @"
select Guid from Files  Where Id = @FileId
";
            using (SqlConnection con = new SqlConnection(Configuration.Connection))
            {
                con.Open();
                SqlCommand sqlCommand = new SqlCommand(query, con);
                sqlCommand.Parameters.AddWithValue("@FileId", fileId);
                object result = sqlCommand.ExecuteScalar();
                con.Close();
                return result == null ? Guid.Empty : (Guid)result;
            }
        }

        /// <summary>
        /// Clears the temp directories.
        /// </summary>
        /// 
        /// 
        public static void ClearTempDirectories()
        {
            // ClearTempDirectoriesInProcess marks a pass in progress; a call arriving meanwhile
            // returns at once, and the finally block clears the flag even after a failure.
            if (Configuration.ClearTempDirectoriesInProcess)
                return;

            Configuration.ClearTempDirectoriesInProcess = true;
            try
            {
                // Only the immediate subfolders, one per session, are candidates; files lying
                // directly in the temp root are not examined.
                DirectoryInfo _dirInfo = new DirectoryInfo(Configuration.TempStorageFolder);
                List<DirectoryInfo> _directories = new List<DirectoryInfo>();
                _directories.AddRange(_dirInfo.GetDirectories());
                foreach (DirectoryInfo directory in _directories)
                {
                    List<FileInfo> _files = new List<FileInfo>();
                    // Files are collected from the whole subtree, so one recently touched file
                    // anywhere below keeps the folder.
                    _files.AddRange(directory.GetFiles("*.*", SearchOption.AllDirectories));
                    bool needDelete = true;
                    if (_files.Count == 0)
                    {
                        // A folder without any files is judged by its own LastAccessTime instead.
                        if (directory.LastAccessTime.AddMinutes(Configuration.SessionTime) > DateTime.Now)
                        {
                            needDelete = false;
                        }
                    }
                    foreach (FileInfo file in _files)
                    {
                        // A file counts as recent while its last access plus SessionTime minutes
                        // is still in the future; with SessionTime 20, a file read 15 minutes ago
                        // keeps the folder, one read 25 minutes ago doesn't.
                        if (file.LastAccessTime.AddMinutes(Configuration.SessionTime) > DateTime.Now)
                        {
                            // One recent file is enough to keep the folder, so the scan stops
                            // here.
                            needDelete = false;
                            break;
                        }
                    }
                    if (needDelete)
                    {

                        // Recursive delete removes the folder and everything beneath it.
                        Directory.Delete(directory.FullName, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass at that folder and is logged as a warning; the
                // remaining folders wait for a later call.
                ExceptionLog(ex.Message);
            }
            finally
            {
                Configuration.ClearTempDirectoriesInProcess = false;
            }
        }

        /// <summary>
        /// Gets the languages.
        /// </summary>
        public static Language[] GetLanguages()
        {
            ArrayList _result = new ArrayList();
            DB.DBProvider _prov = new DB.DBProvider();
            // Column 0 is read as the language id and column 1 as its name; rows keep the
            // procedure's order.
            using (SqlDataReader reader = _prov.ExecuteReader("bms_API_spGetLanguages", CommandType.StoredProcedure))
            {
                while (reader.Read())
                {
                    Language _language = new Language();
                    _language.LanguageId = reader.GetSqlInt32(0).Value;
                    _language.LanguageName = reader.GetSqlString(1).Value;
                    _result.Add(_language);
                }
            }
            // ToArray with the element type gives a typed Language[]; no rows give an empty array.
            return (Language[])_result.ToArray(typeof(Language));
        }

        /// <summary>
        /// Determines whether [is language exists] [the specified language id].
        /// </summary>
        /// <param name="languageId">The language id.</param>
        public static bool IsLanguageExists(int languageId)
        {
            bool result = false;
            DB.DBProvider _prov = new DB.DBProvider();
            SqlParameter param = new SqlParameter("@LanguageId", languageId);
            // Same procedure as GetLanguages, filtered by @LanguageId; the id counts as existing
            // if at least one row comes back.
            using (SqlDataReader reader = _prov.ExecuteReader("bms_API_spGetLanguages", CommandType.StoredProcedure, param))
            {
                while (reader.Read())
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static bool IsCustomerAPIExists(Guid APICustomerID)
        {
            string query = @"SELECT 1 FROM APICustomers WHERE APICustomerGUID = @PartnerGuid";
            using (SqlConnection con = new SqlConnection(Configuration.Connection))
            {
                con.Open();
                SqlCommand sqlCommand = new SqlCommand(query, con);
                sqlCommand.Parameters.AddWithValue("@PartnerGuid", APICustomerID);
                // SELECT 1 returns a non-null scalar only when a matching row exists.
                object result = sqlCommand.ExecuteScalar();
                con.Close();
                return result != null;
            }
        }

        public static int GetAPIIDByAPICustomerGUID(Guid APICustomerGUID)
        {
            string query = @"SELECT APICustomerID FROM APICustomers WHERE APICustomerGUID = @PartnerGuid";
            using (SqlConnection con = new SqlConnection(Configuration.Connection))
            {
                con.Open();
                SqlCommand sqlCommand = new SqlCommand(query, con);
                sqlCommand.Parameters.AddWithValue("@PartnerGuid", APICustomerGUID);
                object result = sqlCommand.ExecuteScalar();
                con.Close();
                // -1 means no customer has that GUID; GetSimilarJob passes this value on
                // unchanged.
                if (result == null)
                    return -1;
                return (int)result;
            }
        }

        public static int GetCountryIdByName(string countryName, out int localeId)
        {
            DB.DBProvider prov = new DB.DBProvider();
            SqlParameter countryIdParam = new SqlParameter("@CountryId", SqlDbType.Int);
            countryIdParam.Direction = ParameterDirection.Output;
            SqlParameter localeIdParam = new SqlParameter("@LocaleId", SqlDbType.Int);
            localeIdParam.Direction = ParameterDirection.Output;
            // Both output parameters are filled by the procedure and read back after the call; the
            // name is the only input.
            SqlParameter[] paramArray = new SqlParameter[] { countryIdParam, localeIdParam, new SqlParameter("@CountryName", countryName) };

            prov.ExecuteNonQuery("bms_API_spGetCountryIdByName", CommandType.StoredProcedure, paramArray);
            localeId = (int)localeIdParam.Value;
            return (int)countryIdParam.Value;
        }

        /// <summary>
        /// Gets the currency id by code.
        /// </summary>
        /// <param name="currencyCode">The currency code.</param>
        /// <returns></returns>
        public static int GetCurrencyIdByCode(string currencyCode)
        {
            DB.DBProvider prov = new DB.DBProvider();
            SqlParameter currencyIdParam = new SqlParameter("@CurrencyId", SqlDbType.Int);
            currencyIdParam.Direction = ParameterDirection.Output;
            // Same output-parameter pattern as GetCountryIdByName, with a single result.
            SqlParameter[] paramArray = new SqlParameter[] { currencyIdParam, new SqlParameter("@CurrencyCode", currencyCode) };
            prov.ExecuteNonQuery("bms_API_spGetCurrencyIdByCode", CommandType.StoredProcedure, paramArray);
            return (int)currencyIdParam.Value;
        }

        /// <summary>
        /// Gets the office id by country id.
        /// </summary>
        /// <param name="countryId">The country id.</param>
        /// <returns></returns>
        public static int GetOfficeIdByCountryId(int countryId)
        {
            DB.DBProvider prov = new DB.DBProvider();
            SqlParameter officeIdParam = new SqlParameter("@OfficeId", SqlDbType.Int);
            officeIdParam.Direction = ParameterDirection.Output;
            SqlParameter[] paramArray = new SqlParameter[] { officeIdParam, new SqlParameter("@CountryId", countryId) };
            prov.ExecuteNonQuery("bms_API_spGetOfficeIdByCountryId", CommandType.StoredProcedure, paramArray);
            return (int)officeIdParam.Value;
        }

        /// <summary>
        /// Gets the language id by culture code.
        /// </summary>
        /// <param name="cultureCode">The culture code.</param>
        /// <returns></returns>
        public static int GetLanguageIdByCultureCode(string cultureCode)
        {
            DB.DBProvider prov = new DB.DBProvider();
            SqlParameter cultureIdParam = new SqlParameter("@LanguageId", SqlDbType.Int);
            cultureIdParam.Direction = ParameterDirection.Output;
            // The language id is read back from the @LanguageId output after the call.
            SqlParameter[] paramArray = new SqlParameter[] { cultureIdParam, new SqlParameter("@CultureCode", cultureCode) };
            prov.ExecuteNonQuery("bms_API_spGetLanguageIdByCultureCode", CommandType.StoredProcedure, paramArray);
            return (int)cultureIdParam.Value;
        }

        /// <summary>
        /// Saves the files.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="orderId">The order id.</param>
        public static void SaveFiles(int[] files, int orderId)
        {
            // A null array does nothing; otherwise the procedure runs once per file id, linking
            // each to orderId.
            if (files == null) return;
            DB.DBProvider prov = new DB.DBProvider();
            foreach (int file in files)
            {
                prov.ExecuteNonQuery("bms_API_spSaveFile", CommandType.StoredProcedure,
                    new SqlParameter("@fileId", file), new SqlParameter("@orderId", orderId));
            }
        }

        /// <summary>
        /// Determines whether [is client support internal live session] [the specified company id].
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <returns>
        ///   <c>true</c> if [is client support internal live session] [the specified company id]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsClientSupportInternalLiveSession(int companyId)
        {
            DB.DBProvider prov = new DB.DBProvider();
            object result = prov.ExecuteScalar("dbo.bms_API_spIsClientSupportInternalLiveSession", CommandType.StoredProcedure,
                new SqlParameter("@CompanyId", companyId));
            // Both a missing row and a SQL NULL read as false.
            if (result == null || result == DBNull.Value)
            {
                return false;
            }
            else
                return (bool)result;
        }

        public static int GetSimilarJob(Order order)
        {
            DB.DBProvider prov = new DB.DBProvider();

            // APICustomerID is resolved from the order's PartnerGuid first; new Guid throws on a
            // null or malformed string, and an unknown partner sends -1.
            object result = prov.ExecuteScalar("dbo.bms_API_spGetSimilarJob", CommandType.StoredProcedure,
                new SqlParameter("@CompanyId", order.CompanyId),
                new SqlParameter("@SLID", order.SourceLanguageId),
                new SqlParameter("@TLID", order.TargetLanguageId),
                new SqlParameter("@AccountID", order.AccountId),
                new SqlParameter("@PrimaryWorkAreaID", order.PrimaryWorkAreaId),
                new SqlParameter("@LWFullService", order.LWFullService),
                new SqlParameter("@APICustomerID", GetAPIIDByAPICustomerGUID(new Guid(order.PartnerGuid))));

            // -1 is returned when the procedure yields no value.
            if (result == null || result == DBNull.Value)
            {
                return -1;
            }
            else
                return (int)result;
        }

        /// <summary>
        /// Same as the two-argument overload, but also sends the file type as its integer enum
        /// value.
        /// </summary>
        public static void SaveFiles(int[] files, int orderId, eFileType filetype)
        {
            if (files == null) return;
            DB.DBProvider prov = new DB.DBProvider();
            foreach (int file in files)
            {
                prov.ExecuteNonQuery("bms_API_spSaveFile", CommandType.StoredProcedure,
                    new SqlParameter("@fileId", file), new SqlParameter("@orderId", orderId),
                    new SqlParameter("@Type", (int)filetype));
            }
        }

        /// <summary>
        /// Gets the session temp storage folder.
        /// </summary>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        public static string GetSessionTempStorageFolder(string sessionGuid)
        {
            // Plain concatenation with no separator inserted, so TempStorageFolder must end with
            // one: "C:\Temp\" plus "abc" gives "C:\Temp\abc".
            return Configuration.TempStorageFolder + sessionGuid;
        }


        /// <summary>
        /// Deletes the directory.
        /// </summary>
        /// <param name="sessionGuid">The session GUID.</param>
        public static void DeleteDirectory(string sessionGuid)
        {
            string folder = GetSessionTempStorageFolder(sessionGuid);
            // A missing folder is a no-op; an existing one is removed with all its contents.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Creates the project.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="jobs">The jobs.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userPassword">The user password.</param>
        /// <returns></returns>
        public static int CreateProject(string name, string description, int[] jobs, string userName, string userPassword)
        {
            int result = -1;
            if (jobs != null)
            {
                string stringJobs = String.Empty;
                // Builds a trailing-comma list: jobs {3, 7} give "3,7,", which splits into two
                // entries and is trimmed to "3,7" for Project.Create.
                for (int i = 0; i < jobs.Length; i++)
                {
                    stringJobs += string.Format("{0},", jobs[i]);
                }
                string[] workflows = stringJobs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                stringJobs = stringJobs.Trim(new char[] { ',' });
                // An empty jobs array leaves no entries, so no project is created and -1 is
                // returned, as for a null array.
                if (workflows.Length > 0)
                {
                    // Project.Create receives the Id of a User built from the supplied name and
                    // password.
                    User user = new User(userName, userPassword);
                    result = Project.Create(name, description, stringJobs, user.Id);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the translated assignment.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <param name="fileIDs">The file I ds.</param>
        /// <param name="fileNames">The file names.</param>
        /// <param name="userId">The User Id.</param>
        public static void GetTranslatedAssignment(int orderId, List<int> fileIDs, List<string> fileNames, int userId)
        {
            // Results are appended to the caller's lists, keys as ints and values as strings, so
            // fileIDs[i] and fileNames[i] describe the same file; Hashtable order is unspecified.
            Hashtable files = AssignmentManager.GetFiles(orderId, userId);
            IDictionaryEnumerator enumerator = files.GetEnumerator();
            while (enumerator.MoveNext())
            {
                fileIDs.Add(Convert.ToInt32(enumerator.Key));
                fileNames.Add(Convert.ToString(enumerator.Value));
            }
        }

        #region :: Write Log ::

        /// <summary>
        /// Errors the log.
        /// </summary>
        /// <param name="error">The error.</param>
        public static void ErrorLog(Error error)
        {
            // Each error produces three Error-level lines: code, message and user hint.
            log.Error(String.Format("Error code:{0}", error.Code));
            log.Error(String.Format("Error Message:{0}", error.Message));
            log.Error(String.Format("Error Message:{0}", error.UserHint));
        }

        /// <summary>
        /// Errors the log.
        /// </summary>
        /// <param name="errors">The errors.</param>
        public static void ErrorLog(List<Error> errors)
        {
            // A null list logs nothing.
            if (errors != null)
            {
                foreach (Error error in errors)
                {
                    ErrorLog(error);
                }
            }
        }

        public static void ExceptionLog(Exception ex)
        {
            // This exception-only overload logs at Fatal; the string overloads below log at Warn.
            log.Fatal(ex.Message, ex);
        }

        public static void ExceptionLog(string message)
        {
            log.Warn(message);
        }

        public static void ExceptionLog(string message, Exception ex)
        {
            log.Warn(message, ex);
        }

        #endregion

        /// <summary>
        /// Converts string param to array of bytes
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns>Encoded string</returns>
        public static byte[] GetBytes(string content)
        {
            // Encoding.UTF8.GetBytes emits no byte-order mark.
            return Encoding.UTF8.GetBytes(content);
        }
    }
}
