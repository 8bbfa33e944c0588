/*
 * Stores uploaded files on disk alongside metadata rows written by stored procedures, reads them
 * back, streams downloads into the current HTTP response, and provides helpers for icons, format
 * descriptions and template tag replacement. The static SaveAs overloads turn their input into
 * bytes and call the private SaveAs. That method opens a transaction, inserts the row through
 * SaveFileToDB to obtain an ID, writes the bytes to a file named after that ID, and commits or
 * rolls back. SimpleWriteFile and the BinaryWriteFile overloads instead get an ID from an output
 * parameter and write a file whose name part is replaced by that ID, with no transaction.
 * DownloadFile copies a stored file into a download subfolder before streaming it.
 */
using System;
using System.Text;
using System.IO;
using GARRETEC.API.Framework;
using GARRETEC.DB;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Text.RegularExpressions;
using System.Collections;

namespace GARRETEC.API.Utility
{
    public class FileManager
    {        
        /// <summary>
        /// Returned by GetFileFormatDescription whenever no description is found or the lookup
        /// fails.
        /// </summary>
        private static string UnknownFormat = "Unknown format";

        public FileManager() { }

        #region Files

        /// <summary>
        /// The text is encoded as UTF-8, but the caller's fileSize is passed on instead of the byte
        /// length. SaveFileToHD writes exactly fileSize bytes, so "é" (2 bytes) with fileSize 1
        /// writes only one byte.
        /// </summary>
        public static int SaveAs(string fileBody, string fileName, int fileSize, IFileHolder fileHolder, int userID)
        {
            Encoding utfEncoding = System.Text.Encoding.UTF8;
            byte[] buffer = utfEncoding.GetBytes(fileBody);
            return SaveAs(buffer, fileName, fileSize, FilePathMapper.GetFileDir(fileHolder), fileHolder.FileTable, fileHolder.FileHolderID, userID);
        }

        
        /// <summary>
        /// The whole posted body is read into memory, with its size taken from ContentLength.
        /// </summary>
        public static int SaveAs(HttpPostedFile myFile, IFileHolder fileHolder, int userID)
        {
            return SaveAs(GetFileBody(myFile), myFile.FileName, myFile.ContentLength, FilePathMapper.GetFileDir(fileHolder), fileHolder.FileTable, fileHolder.FileHolderID, userID);
        }


        /// <summary>
        /// With an HttpContext, the file is written under the site's /files folder with the given
        /// name, and that name is stored in the database. Without one, the file name part of the
        /// given path is replaced by the new ID, and a windows-1252 meta header is prepended to the
        /// body.
        /// </summary>
        public int SimpleWriteFile(string fileBody, string fileName, HttpContext context)
        {
            int fileId = 0;
            string newFileName = fileName;
            string fileHeader = string.Empty;

            if (context != null)
            {
                newFileName = context.Server.MapPath("/files");
                newFileName = newFileName + "\\" + fileName;
            }
            else
            {
                // The greedy pattern removes everything up to the last backslash, so
                // "C:\out\a.htm" is stored as "a.htm" while newFileName keeps the full path.
                fileName = Regex.Replace(fileName, @".*\\", "");
                fileHeader = @"<meta http-equiv=""Content-Type"" content=""text/html; charset=windows-1252"">";
            }

            Encoding fileEncoding = System.Text.Encoding.GetEncoding("windows-1252");
            // The stored size counts the header's bytes as well as the body's.
            int fileSize = fileEncoding.GetByteCount(fileHeader + fileBody);

            DBProvider db = new DBProvider();
            db.OpenConnection();
            try
            {
                SqlParameter fileIdParam = new SqlParameter("@FileId", DbType.Int32);
                fileIdParam.Direction = ParameterDirection.Output;

                db.ExecuteSelect("bms_spFileAdd", CommandType.StoredProcedure,
                    new SqlParameter("@Name", fileName),
                    new SqlParameter("@FileName", fileName),
                    new SqlParameter("@FileSize", fileSize),
                    fileIdParam);

                // Replace substitutes every occurrence of the bare name, so "C:\out\a.htm" with ID
                // 42 becomes "C:\out\42". A folder whose name contains that text would be changed
                // too.
                newFileName = (context != null) ? newFileName : newFileName.Replace(fileName, fileIdParam.Value.ToString());

                // false means an existing file at the path is overwritten, not appended to.
                using (StreamWriter fs = new StreamWriter(newFileName, false, fileEncoding))
                {
                    fileBody = fileHeader + fileBody;
                    fs.Write(fileBody);
                }

                // The ID is returned only after the write succeeds. If the write throws, the row
                // added by bms_spFileAdd is not removed here, and only the connection is closed.
                fileId = (int)fileIdParam.Value;

            }
            finally
            {
                db.CloseConnection();
            }
            return fileId;
        }

        /// <summary>
        /// Same flow as the context-less branch of SimpleWriteFile, but writes raw bytes and also
        /// passes the GUID to bms_API_spFileAdd. FileMode.Create overwrites an existing file.
        /// </summary>
        public int BinaryWriteFile(byte[] buffer, string fileName, Guid fileGuid)
        {
            int fileId = 0;
            string newFileName = fileName;

           
            fileName = Regex.Replace(fileName, @".*\\", "");

            int fileSize = buffer.Length;

            DBProvider db = new DBProvider();
            db.OpenConnection();
            try
            {

                SqlParameter fileIdParam = new SqlParameter("@FileId", DbType.Int32);
                fileIdParam.Direction = ParameterDirection.Output;

                db.ExecuteSelect("bms_API_spFileAdd", CommandType.StoredProcedure,
                    new SqlParameter("@Name", fileName),
                    new SqlParameter("@FileName", fileName),
                    new SqlParameter("@FileSize", fileSize),
                    new SqlParameter("@FileGuid", fileGuid),
                    fileIdParam);

                newFileName = newFileName.Replace(fileName, fileIdParam.Value.ToString());
                using (BinaryWriter fs = new BinaryWriter(File.Open(newFileName, FileMode.Create)))
                {
                    fs.Write(buffer);
                }

                fileId = (int)fileIdParam.Value;

            }
            finally
            {
                db.CloseConnection();
            }
            return fileId;

        }

        /// <summary>
        /// Same as the GUID overload but calls bms_spFileAdd, which takes no GUID parameter.
        /// </summary>
        public int BinaryWriteFile(byte[] buffer, string fileName)
        {
            int fileId = 0;
            string newFileName = fileName;


            fileName = Regex.Replace(fileName, @".*\\", "");

            int fileSize = buffer.Length;

            DBProvider db = new DBProvider();
            db.OpenConnection();
            try
            {

                SqlParameter fileIdParam = new SqlParameter("@FileId", DbType.Int32);
                fileIdParam.Direction = ParameterDirection.Output;

                db.ExecuteSelect("bms_spFileAdd", CommandType.StoredProcedure,
                    new SqlParameter("@Name", fileName),
                    new SqlParameter("@FileName", fileName),
                    new SqlParameter("@FileSize", fileSize),
                    fileIdParam);

                newFileName = newFileName.Replace(fileName, fileIdParam.Value.ToString());
                using (BinaryWriter fs = new BinaryWriter(File.Open(newFileName, FileMode.Create)))
                {
                    fs.Write(buffer);
                }

                fileId = (int)fileIdParam.Value;

            }
            finally
            {
                db.CloseConnection();
            }
            return fileId;

        }

        #region SaveFIle
        
        /// <summary>
        /// The row is inserted first because its ID names the file on disk. Writing the file inside
        /// the same try means a failed write rolls the row back. Any failure, including one in
        /// opening the connection, is rethrown wrapped with the "File was not uploaded." prefix.
        /// </summary>
        private static int SaveAs(byte[] fileBody, string fileName, int fileSize, string storePath, string TableName, int holderId, int userID)
        {
            try
            {
                DBProvider db = new DBProvider();
                db.OpenConnection();
                db.BeginTransaction();
                int fileId = 0;
                try
                {
                    fileId = SaveFileToDB(fileName, fileSize, TableName, holderId, userID, db);
                    // The file gets no extension, for example storePath "D:\store" and ID 42 give
                    // "D:\store\42". An ID of 0, which SaveFileToDB returns when the output is
                    // DBNull, gives a file named "0".
                    SaveFileToHD(string.Format(@"{0}\{1}", storePath, fileId), fileBody, fileSize);
                    db.Commit();
                    }
                catch (Exception ex)
                {
                    db.RollBack();
                    throw ex;
                }
                finally
                {
                    db.CloseConnection();
                }

                return fileId;
        }
            catch (Exception ex)
            {
                throw new Exception("Utility::FileManager::SaveAs" + " - " + "File was not uploaded. " + ex.Message);
            }
        }

        /// <summary>
        /// Allocates a buffer of ContentLength bytes and fills it with a single Read from the
        /// posted stream.
        /// </summary>
        private static byte[] GetFileBody(HttpPostedFile MyFile)
        {
            int fileSize = MyFile.ContentLength;
            Stream stream;
            Byte[] fileBody = new Byte[fileSize];
            stream = MyFile.InputStream;
            stream.Read(fileBody, 0, fileSize);
            return fileBody;
        }

        /// <summary>
        /// Refuses to overwrite: an existing file raises an exception, which makes the private
        /// SaveAs roll back its row. The stream is closed even when Write throws.
        /// </summary>
        private static void SaveFileToHD(string fileName, byte[] FileBody, int fileSize)
        {
            if (File.Exists(fileName))
            {
                throw new Exception(fileName + " already exists.");
            }
            FileStream fileStream = File.Create(fileName);
            try
            {
                fileStream.Write(FileBody, 0, fileSize);
            }
            finally
            {
                fileStream.Close();
            }
        }

        /// <summary>
        /// Runs on the caller's open connection and transaction. Single quotes are doubled before
        /// the folder part is stripped, so "C:\x\O'Neil.txt" is sent as "O''Neil.txt". A new GUID
        /// and the current local time are sent with every insert. Only SqlException is wrapped, and
        /// other exceptions pass through unchanged.
        /// </summary>
        private static int SaveFileToDB(string fileName, int fileSize, string TableName, int holderID, int userID, DBProvider db)
        {
            try
            {

                SqlParameter idParam = new SqlParameter("@ID", SqlDbType.BigInt);
                idParam.Direction = ParameterDirection.Output;

                db.ExecuteNonQuery("bms_spInsertFile", System.Data.CommandType.StoredProcedure,
                                       new SqlParameter("@FileName", System.IO.Path.GetFileName(fileName.Replace("'", "''"))),
                                       idParam,
                                       new SqlParameter("@GUID", System.Guid.NewGuid()), 
                                       new SqlParameter("@HolderID", holderID),
                                       new SqlParameter("@FileSize", fileSize),  
                                       new SqlParameter("@FileDate", DateTime.Now),           
                                       new SqlParameter("@UserID", userID),
                                       new SqlParameter("@TableName", TableName)); 

                // The output is declared as BigInt but converted to Int32, so an ID above
                // Int32.MaxValue makes Convert throw. DBNull becomes 0.
                return Convert.IsDBNull(idParam.Value) ? 0 : Convert.ToInt32(idParam.Value);

            }
            catch (SqlException ex)
            {
                throw new Exception("Utility::FileManager::SaveFileToDB::bms_spInsertFile" + " - " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Only calls bms_spDeleteFile. This method does not remove anything from disk.
        /// </summary>
        public static void DeleteFile(int id, string TableName)
        {
            DBProvider dbProvider = new DBProvider();
            try
            {
                dbProvider.ExecuteNonQuery("bms_spDeleteFile", System.Data.CommandType.StoredProcedure,
                    new SqlParameter("@ID", id),
                    new SqlParameter("@TableName", TableName));
                }
            catch (SqlException ex)
            {
                throw new Exception("Utility::FileManager::DeleteFile::bms_spDeleteFile" + " - " + ex.Message);
            }
            }

        /// <summary>
        /// Maps the lowercased extension, without its dot, to an icon path. For example
        /// "Report.RTF" gives "/images/icon_file_doc.gif", and a name with no extension gives
        /// "/images/icon_file_unknown.gif". Several extensions share one icon: rtf maps to doc, and
        /// m1v and mpeg map to mpg.
        /// </summary>
        public static string GetFileIcon(string fileName)
        {
            string extension = System.IO.Path.GetExtension(fileName);
            string icon = "unknown";
            switch (extension.Replace(".", "").ToLower())
            {
                case "gif":
                    icon = "gif";
                    break;
                case "jpg":
                    icon = "jpg";
                    break;
                case "bmp":
                    icon = "bmp";
                    break;

                case "txt":
                    icon = "txt";
                    break;
                case "xls":
                    icon = "xls";
                    break;
                case "ppt":
                    icon = "ppt";
                    break;
                case "mdb":
                    icon = "mdb";
                    break;
                case "doc":
                case "rtf":
                    icon = "doc";
                    break;
                case "pdf":
                    icon = "pdf";
                    break;
                case "zip":
                    icon = "zip";
                    break;
                case "mpg":
                case "m1v":
                case "mpeg":
                    icon = "mpg";
                    break;
                case "avi":
                    icon = "avi";
                    break;
                case "mp3":
                    icon = "mp3";
                    break;
                default:
                    icon = "unknown";
                    break;
            }
            return "/images/icon_file_" + icon + ".gif";
        }

        /// <summary>
        /// Fills a typed table with every file row for the holder and table name.
        /// SqlDataAdapter.Fill opens a closed connection itself. Any failure is wrapped, with its
        /// message appended to the procedure name.
        /// </summary>
        public static HolderFiles.FilesDataTable GetAttachedFiles(string TableName, int fileHolderID)
        {
            DBProvider dbProvider = new DBProvider();
            try
            {
               
                SqlCommand cmd = dbProvider.CreateSqlCommand("bms_spGetAttachedFiles", System.Data.CommandType.StoredProcedure);
                cmd.Parameters.Add(new SqlParameter("@HolderID", fileHolderID));
                cmd.Parameters.Add(new SqlParameter("@TableName", TableName));
                
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                
                HolderFiles.FilesDataTable filesTable = new HolderFiles.FilesDataTable();
                filesTable.BeginLoadData();
                da.Fill(filesTable);
                filesTable.EndLoadData();
                dbProvider.CloseConnection();
                return filesTable;
                }
            catch (Exception ex)
            {
                throw new Exception("Utility::FileManager::GetAttachedFiles - bms_spGetAttachedFiles" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the first row only. When the procedure returns no rows, indexing [0] throws an
        /// exception that is not a SqlException, so it propagates unwrapped.
        /// </summary>
        public static HolderFiles.FilesRow LoadFileFromDB(int fileId, string TableName)
        {
           DBProvider dbProvider = new DBProvider();
            try
            {
                
                SqlCommand cmd = dbProvider.CreateSqlCommand("bms_spLoadFile", System.Data.CommandType.StoredProcedure);
                cmd.Parameters.Add(new SqlParameter("@ID", fileId));
                cmd.Parameters.Add(new SqlParameter("@TableName", TableName));
                
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                
                HolderFiles.FilesDataTable filestable = new HolderFiles.FilesDataTable();
                filestable.BeginLoadData();
                da.Fill(filestable);
                filestable.EndLoadData();
                dbProvider.CloseConnection();

                return filestable[0];

               }
            catch (SqlException ex)
            {
                throw new Exception("Utility::FileManager::LoadFileFromDB::bms_spLoadFile" + " - " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the stored file, named by its ID, to download\&lt;id&gt;_&lt;filename&gt;,
        /// overwriting any earlier copy. If the stored file is missing, the copy is skipped and any
        /// copy already in the download folder is what gets opened. The copy is then streamed in
        /// 100000-byte chunks.
        /// </summary>
        public static void DownloadFile(int fileid, string filename, int filesize, string storePath)
        {
            string pathToCopyFile = string.Format(@"{0}\{1}", storePath, fileid);
            string pathToDownload = string.Format(@"{0}\download\{1}_{2}", storePath, fileid, filename);
            try
            {
                if (File.Exists(pathToCopyFile))
                    File.Copy(pathToCopyFile, pathToDownload, true);
            }
            catch (Exception ex)
            {
                throw new Exception("Utility::FileManager::DownloadFile:: - " + ex.Message);
            }

            Stream str = null;
            int bufferSize = 100000;
            byte[] fileBuffer = new byte[bufferSize];
            int byteSize;

            try
            {
                str = new System.IO.FileStream(pathToDownload, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                long dataToRead = str.Length;

                // Clearing first discards any output already buffered for this response, so only
                // the file bytes follow the headers.
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.ContentType = "application/octet-stream";
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpContext.Current.Server.UrlPathEncode(filename));
                HttpContext.Current.Response.AddHeader("Encoding", "Unicode");
                HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                // Each chunk is flushed to the client as it is written. If the client disconnects,
                // dataToRead is set to -1 to leave the loop without reading the rest.
                while (dataToRead > 0)
                {
                    if (HttpContext.Current.Response.IsClientConnected)
                    {
                        byteSize = str.Read(fileBuffer, 0, bufferSize);                        
                        HttpContext.Current.Response.OutputStream.Write(fileBuffer, 0, byteSize);
                        HttpContext.Current.Response.Flush();
                        fileBuffer = new Byte[bufferSize];
                        dataToRead = dataToRead - byteSize;
                    }
                    else
                    {
                        dataToRead = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while opening or streaming are written into the response body as text
                // instead of being thrown to the caller.
                HttpContext.Current.Response.Write("Error : " + ex.Message);
            }
            finally
            {
                if (str != null)
                {
                    str.Close();
                }
                // Response.End ends the request, so no code after DownloadFile in the same request
                // runs.
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// The extension keeps its case. For an empty filename, both sides are empty and "Unknown
        /// format" is returned without a query. For "report", the query runs with an empty ext. A
        /// null or empty result, or any exception, also gives "Unknown format".
        /// </summary>
        public static string GetFileFormatDescription(string filename)
        {
            string ext = Path.GetExtension(filename).Replace(".", string.Empty);
            if (!ext.Equals(filename.ToLower()))
            {
                DBProvider db = new DBProvider();
                try
                {
                    Object oFileFormat = null;
                    db.ExecuteScalar("bms_spGetFileTypeDescription", CommandType.StoredProcedure, ref oFileFormat,
                        new SqlParameter("@ext", ext));
                    if (oFileFormat != null && oFileFormat.ToString() != string.Empty)
                        return oFileFormat.ToString();
                }
                catch { }
            }
            return UnknownFormat;
        }


        /// <summary>
        /// Wraps any exception from the rename procedure with the procedure name.
        /// </summary>
        public static void RenameFile(int id, string newName)
        {
            DBProvider dbProvider = new DBProvider();
            try
            {
                dbProvider.ExecuteNonQuery("bms_spRenameFile", System.Data.CommandType.StoredProcedure,
                    new SqlParameter("@fileID", id),
                    new SqlParameter("@filename", newName));
            }
            catch (Exception ex)
            {
                throw new Exception("Utility::FileManager::RenameFile::bms_spRenameFile - " + ex.Message);
            }
        }

        /// <summary>
        /// Each key is wrapped in double asterisks, so key "name" replaces every "**name**".
        /// Matching is case-sensitive, and Hashtable order is not defined, so a value that contains
        /// another tag may or may not be replaced.
        /// </summary>
        public static string ReplaceTags(string content, Hashtable hash)
        {
            IDictionaryEnumerator en = hash.GetEnumerator();
            while (en.MoveNext())
            {
                content = content.Replace("**" + en.Key.ToString() + "**", en.Value.ToString());
            }
            return content;
        }
        /// <summary>
        /// Only the first row is used, so an empty table makes Rows[0] throw. Tags must be
        /// lowercase because column names are lowercased. For Double, Decimal and Single columns,
        /// commas become dots, so "12,5" becomes "12.5", and a bare "0" becomes "0.00". A DBNull
        /// value becomes an empty string.
        /// </summary>
        public static string ReplaceTags(string content, DataTable values)
        {
            int i = 0;
            string value = string.Empty;
            foreach (DataColumn dc in values.Columns)
            {
                value = values.Rows[0][i].ToString();
                if (dc.DataType == Type.GetType("System.Double") 
                    || dc.DataType == Type.GetType("System.Decimal") 
                    || dc.DataType == Type.GetType("System.Single"))
                {
                    value = value.Replace(',', '.');
                    if (value.Equals("0"))
                    {
                        value = "0.00";
                    }
                }   
            content = content.Replace("**" + dc.ColumnName.ToLower() + "**", value);
                i = i + 1;
            }
            return content;
        }

        /// <summary>
        /// Reads the whole file as windows-1252. A missing file gives an empty string instead of an
        /// exception.
        /// </summary>
        public static string GetFileContent(string filePath)
        {
            string fileContent = string.Empty;
            if (System.IO.File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath, System.Text.Encoding.GetEncoding("windows-1252")))
                {
                    fileContent = sr.ReadToEnd();
                }
            }
            return fileContent;
        }
        #endregion

    }
}
