// Stand-in for the maker's GARRETEC.BusinessLogic libraries (not available here): TM entities, the job and TMX
// data managers over the database, TMX helpers, and the memoQ TM server client, which keeps TMs in memory.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using GARRETEC.BusinessLogic.Entities;
using GARRETEC.BusinessLogic.TM.Entities;
using GARRETEC.DB;

namespace GARRETEC.BusinessLogic.Entities
{
    public class ResourceInfo
    {
        public Guid Guid { get; set; }
    }

    public class JobInfo
    {
        public int SourceLanguageID { get; set; }
        public int TargetLanguageID { get; set; }
        public int CompanyID { get; set; }
    }
}

namespace GARRETEC.BusinessLogic.TM.Entities
{
    /// <summary>
    /// A translation memory of a company for one language pair.
    /// </summary>
    public class BMSTMDatabase : ResourceInfo
    {
        public int ID { get; set; }
        public int SourceLanguageID { get; set; }
        public int TargetLanguageID { get; set; }
        public int CompanyID { get; set; }
        public int TUCount { get; set; }
        public string SourceLanguageCode { get; set; }
        public string TargetLanguageCode { get; set; }
        public string TradosSourceCode { get; set; }
        public string TradosTargetCode { get; set; }
        public string MemoqExportedSourceCode { get; set; }
        public string MemoqExportedTargetCode { get; set; }
    }

    /// <summary>
    /// A TMX file of the file store that belongs to a TM database.
    /// </summary>
    public class BMSTMX
    {
        public int FileID { get; set; }
        public int DatabaseID { get; set; }
    }
}

namespace GARRETEC.BusinessLogic.Projects.DataManagers
{
    public class ProjectsManager
    {
        public static JobInfo GetJobInfoByJobID(int jobId)
        {
            DataRow row = new DBProvider().ExecuteSelect("bms_API_spGetOrder", CommandType.StoredProcedure,
                new SqlParameter("@OrderID", jobId)).Rows[0];
            return new JobInfo
            {
                SourceLanguageID = (int)row["SourceLanguageID"],
                TargetLanguageID = (int)row["TargetLanguageID"],
                CompanyID = (int)row["CompanyID"]
            };
        }
    }
}

namespace GARRETEC.BusinessLogic.TM.BMSStorage.DataManagers
{
    public class BMSStorageManager
    {
        public static void AddTMX(BMSTMX tmx)
        {
            new DBProvider().ExecuteNonQuery("bms_spAddTMX", CommandType.StoredProcedure,
                new SqlParameter("@FileID", tmx.FileID), new SqlParameter("@DatabaseID", tmx.DatabaseID));
        }
    }
}

namespace GARRETEC.BusinessLogic.TM.TMServer
{
    public class TMServerUtils
    {
        /// <summary>
        /// The number of translation units (tu elements) in a TMX file.
        /// </summary>
        public static int GetTmxCount(string tmxPath)
        {
            int count = 0;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(tmxPath, settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "tu")
                        count++;
                }
            }
            return count;
        }
    }
}

namespace GARRETEC.BusinessLogic.Utils
{
    public class Utilities
    {
        /// <summary>
        /// Replaces every occurrence of a text in UTF-16 data.
        /// </summary>
        public static void ReplaceText(string oldText, string newText, ref byte[] data)
        {
            data = Encoding.Unicode.GetBytes(Encoding.Unicode.GetString(data).Replace(oldText, newText));
        }
    }
}

namespace GARRETEC.BusinessLogic.TM.MemoQTMServer
{
    public class TmxImportResult
    {
        public long ImportedBytes { get; set; }

        public override string ToString()
        {
            return "Imported " + ImportedBytes + " bytes";
        }
    }

    /// <summary>
    /// Client of the memoQ TM server. The server can't be had here: TMs are kept in this process's
    /// memory, imported and exported in chunks.
    /// </summary>
    public class TMServiceClient
    {
        private const int ChunkSize = 8000;
        private static readonly Dictionary<Guid, byte[]> memories = new Dictionary<Guid, byte[]>();
        private static readonly Dictionary<Guid, KeyValuePair<Guid, MemoryStream>> transfers = new Dictionary<Guid, KeyValuePair<Guid, MemoryStream>>();

        public TMServiceClient(BasicHttpBinding binding, EndpointAddress address)
        {
            Endpoint = new ServiceEndpoint(new ContractDescription("TMService"), binding, address);
        }

        public ServiceEndpoint Endpoint { get; private set; }

        /// <summary>
        /// No channel to release: the TMs are in this process's memory.
        /// </summary>
        public void Abort()
        {
        }

        public Guid CreateAndPublish(BMSTMDatabase db)
        {
            Guid tm = Guid.NewGuid();
            lock (memories) memories[tm] = new byte[0];
            return tm;
        }

        public Guid BeginChunkedTMXImport(Guid tm)
        {
            return BeginTransfer(tm, new MemoryStream());
        }

        public void AddNextTMXChunk(Guid import, byte[] chunk)
        {
            lock (memories) transfers[import].Value.Write(chunk, 0, chunk.Length);
        }

        public TmxImportResult EndChunkedTMXImport(Guid import)
        {
            KeyValuePair<Guid, MemoryStream> transfer = EndTransfer(import);
            lock (memories) memories[transfer.Key] = transfer.Value.ToArray();
            return new TmxImportResult { ImportedBytes = transfer.Value.Length };
        }

        public Guid BeginChunkedTMXExport(Guid tm)
        {
            lock (memories) return BeginTransfer(tm, new MemoryStream(memories[tm]));
        }

        /// <summary>
        /// The next chunk of the export, or null at its end.
        /// </summary>
        public byte[] GetNextTMXChunk(Guid export)
        {
            byte[] chunk = new byte[ChunkSize];
            int read;
            lock (memories) read = transfers[export].Value.Read(chunk, 0, ChunkSize);
            if (read == 0)
                return null;
            Array.Resize(ref chunk, read);
            return chunk;
        }

        public void EndChunkedTMXExport(Guid export)
        {
            EndTransfer(export);
        }

        private static Guid BeginTransfer(Guid tm, MemoryStream data)
        {
            Guid transfer = Guid.NewGuid();
            lock (memories) transfers[transfer] = new KeyValuePair<Guid, MemoryStream>(tm, data);
            return transfer;
        }

        private static KeyValuePair<Guid, MemoryStream> EndTransfer(Guid transfer)
        {
            lock (memories)
            {
                KeyValuePair<Guid, MemoryStream> result = transfers[transfer];
                transfers.Remove(transfer);
                return result;
            }
        }
    }
}
