// Stand-in for the maker's GARRETEC.FSEIntegration library (not available here): the file store is the
// folder of the UploadFilesPath setting, one file per id, and its index is the Files table.
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using GARRETEC.DB;

namespace GARRETEC.FSEIntegration
{
    public class FileMetadata
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class FSEAdapter
    {
        private static string StorePath(int fileId)
        {
            return Path.Combine(ConfigurationManager.AppSettings["UploadFilesPath"], fileId.ToString());
        }

        /// <summary>
        /// Copies the local file into the store under the given name and returns its new id.
        /// </summary>
        public int UploadFile(string localPath, string fileName, string description, int userId)
        {
            SqlParameter fileId = new SqlParameter("@FileId", SqlDbType.Int);
            fileId.Direction = ParameterDirection.Output;
            new DBProvider().ExecuteNonQuery("bms_API_spFileAdd", CommandType.StoredProcedure,
                new SqlParameter("@Name", fileName),
                new SqlParameter("@FileName", fileName),
                new SqlParameter("@FileSize", new FileInfo(localPath).Length),
                new SqlParameter("@FileGuid", Guid.NewGuid()),
                fileId);
            System.IO.File.Copy(localPath, StorePath((int)fileId.Value), true);
            return (int)fileId.Value;
        }

        /// <summary>
        /// Id and name of the stored file with that Guid; throws for an unknown Guid.
        /// </summary>
        public FileMetadata GetFileMetadata(Guid fileGuid)
        {
            DataTable table = new DBProvider().ExecuteSelect("bms_spGetFileByGuid", CommandType.StoredProcedure,
                new SqlParameter("@Guid", fileGuid));
            if (table.Rows.Count == 0)
                throw new FileNotFoundException("No stored file has the Guid " + fileGuid);
            return new FileMetadata { Id = (int)table.Rows[0]["Id"], Name = (string)table.Rows[0]["FileName"] };
        }

        public void DownloadFile(int fileId, string localPath)
        {
            System.IO.File.Copy(StorePath(fileId), localPath, true);
        }
    }
}
