/*
 * Registers an uploaded TMX file as a new translation-memory database for a job, then asks a SOAP
 * service to synchronise that company's language pair. execute resolves the file inside the
 * session's temp folder and uploads it through FSEAdapter. It then inserts a database row whose
 * generated ID links the TMX file record, and finally calls the service. Any exception propagates
 * to BaseAction.Execute.
 */
using System;
using System.IO;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;
using GARRETEC.BusinessLogic.TM.MemoQTMServer;
using GARRETEC.FSEIntegration;
using GARRETEC.DB;
using System.Data.SqlClient;
using System.Data;
using GARRETEC.BusinessLogic.TM.Entities;
using GARRETEC.API.TMService;
using GARRETEC.BusinessLogic.TM.BMSStorage.DataManagers;
using GARRETEC.BusinessLogic.TM.TMServer;
using GARRETEC.BusinessLogic.Entities;
using GARRETEC.BusinessLogic.Projects.DataManagers;

namespace GARRETEC.API.InternalActions
{
    class SynchronizeTMXAction : GARRETEC.API.Actions.BaseAction<SynchronizeTMXRequest, SynchronizeTMXResponse>
    {
        #region Private members

        /// <summary>
        /// One adapter per action instance, used for the upload in execute.
        /// </summary>
        FSEAdapter fseAdapter = new FSEAdapter();

        #endregion

        #region Abstract members implementtion

        protected override SynchronizeTMXResponse createResponse()
        {
            return new SynchronizeTMXResponse();
        }

        protected override void execute(SynchronizeTMXRequest request, SynchronizeTMXResponse response)
        {
            // Source language, target language and company of the new database all come from this
            // job.
            JobInfo job = ProjectsManager.GetJobInfoByJobID(request.JobId);
            string fileAtTempPlace = GetTempFilePath(request.SessionId, request.FileName);
            int fileId = this.fseAdapter.UploadFile(fileAtTempPlace, request.FileName, null, 0);

            #region Add tm database to DB

            BMSTMDatabase tmdb = new BMSTMDatabase();
            tmdb.Guid = Guid.Empty;
            tmdb.SourceLanguageID = job.SourceLanguageID;            
            tmdb.TargetLanguageID = job.TargetLanguageID;
            tmdb.CompanyID = job.CompanyID;
            tmdb.TUCount = TMServerUtils.GetTmxCount(fileAtTempPlace);
            // Must run before the TMX record is built: it sets tmdb.ID from the procedure's
            // output, which tmx.DatabaseID copies.
            AddTMDatabaseToDB(tmdb);

            Log.DebugFormat("New Database for source {0} target {1} company {2} with TUCount = {3} was added",
                tmdb.SourceLanguageID, tmdb.TargetLanguageID, tmdb.CompanyID, tmdb.TUCount);
            #endregion

            #region Add tmx to DB

            BMSTMX tmx = new BMSTMX();
            tmx.FileID = fileId;
            tmx.DatabaseID = tmdb.ID;
            BMSStorageManager.AddTMX(tmx);

            Log.DebugFormat("New Tmx File '{0}' with Id={1} was assigned to DB with Id = {2}", request.FileName, tmx.FileID, tmx.DatabaseID);
            #endregion
            
            GARRETEC.API.TMService.ServiceSoapClient service = new GARRETEC.API.TMService.ServiceSoapClient();
            // Synchronisation is requested for the job's company and language pair as a whole, not
            // for this file alone.
            service.SynchronizeTMXToMemoQ(job.CompanyID, job.SourceLanguageID, job.TargetLanguageID);
            service.Close();
        }

        public override ActionType Action
        {
            get { return ActionType.SynchornizeTMX; }
        }

        private static string GetTempFilePath(string sessionId, string fileName)
        {
            // sessionId must be a single folder name: null, empty, "." and ".." are rejected, and
            // GetInvalidFileNameChars includes the directory separators.
            if (string.IsNullOrEmpty(sessionId) || sessionId == "." || sessionId == ".." || sessionId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Invalid session identifier.", "sessionId");
            string sessionFolder = Path.GetFullPath(Configuration.TempStorageFolder + sessionId);
            // GetFullPath resolves any ".." in fileName, and Path.Combine returns fileName itself
            // when it is rooted, so this path may lie outside the session folder until checked.
            string filePath = Path.GetFullPath(Path.Combine(sessionFolder, fileName));
            // The trailing separator stops a sibling such as "abc2" passing for session "abc";
            // folder C:\Temp\abc with fileName "..\x\f.tmx" resolves to C:\Temp\x\f.tmx, lacks the
            // prefix C:\Temp\abc\ and is rejected.
            string root = sessionFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The file name must refer to a file in the session folder.", "fileName");
            return filePath;
        }

        private void AddTMDatabaseToDB(BMSTMDatabase tmdb)
        {
            DBProvider prov = new DBProvider();
            SqlParameter id = new SqlParameter("@id", SqlDbType.Int);
            id.Direction = ParameterDirection.Output;            
            // Guid.Empty, as set in execute, is sent as DBNull; any other Guid is sent as is.
            SqlParameter tmxguid = new SqlParameter("@TMXGuid", tmdb.Guid != Guid.Empty ? tmdb.Guid : (object)DBNull.Value);
            try
            {
                prov.ExecuteNonQuery("bms_spAddTMDatabase", CommandType.StoredProcedure, id,
                    new SqlParameter("@TUcount", tmdb.TUCount), tmxguid,
                    new SqlParameter("@sourcelanguageid", tmdb.SourceLanguageID),
                    new SqlParameter("@targetlanguageid", tmdb.TargetLanguageID),
                    new SqlParameter("@companyid", tmdb.CompanyID));
            }
            finally
            {
                // The provider's connection is closed whether or not the procedure throws.
                prov.CloseConnection();
            }
            // The @id output is read after the call, giving the new database's ID.
            tmdb.ID = Convert.ToInt32(id.Value);
        }

        #endregion
    }
}
