using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using GARRETEC.BusinessLogic.TM.MemoQTMServer;
using GARRETEC.BusinessLogic.Utils;
using GARRETEC.BusinessLogic.TM.Entities;
using log4net;

namespace GARRETEC.API.Managers
{
	/// <summary>
	/// Defines basic methods for TM server calls.
	/// </summary>
	public class MemoQServiceManager
	{
		#region - Private constants -
		/// <summary>
		/// Used to export file with length greater than <c>C_CHUNK_SIZE</c> long.
		/// In this case sub part of the file will send.
		/// </summary>
		private const int C_CHUNK_SIZE = 8000;
		#endregion


		#region - Logger -
		/// <summary>
		/// Log4net logger object.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger("LoggerTMAdminModule");
		#endregion

		#region - Private members -
		/// <summary>
		/// Proxy object for the memoQ TM server web services; each thread (request) has its own.
		/// </summary>
		[ThreadStatic]
		private static TMServiceClient proxy = null;
		#endregion

		#region - Properties -
		/// <summary>
		/// Gets the memoQ TM server end point URL.
		/// </summary>
		private static String TMServerEndpointURL
		{
			get
			{
				// Read on every call. A missing key gives null, which the EndpointAddress built in
				// InitProxy cannot take.
				string retVal = System.Configuration.ConfigurationManager.AppSettings["TMServerEndpointURL"];

				log.Debug(string.Format("Call get static property TMServerCalls.TMServerEndpointURL. Value = '{0}'.", retVal));

				return retVal;
			}
		}
		#endregion

		#region - Public Methods -


		/// <summary>
		/// Used to create new TM into memoQ TM server.
		/// </summary>
		/// <param name="db">BMS representation for TM data.</param>
		/// <returns>Returns the unique ID of the newly created TMs.</returns>
		public static Guid AddTMToDatabase(BMSTMDatabase db)
		{
			log.Debug(string.Format("Call static public method TMServerCalls.AddTMToDatabase(...) with param db = '{0}'.", db.ToString()));

			// Every public call rebuilds this thread's proxy, aborting the one left from its
			// previous call.
			InitProxy();
			Guid retVal = proxy.CreateAndPublish(db);

			log.Debug(string.Format("End call static private method TMServerCalls.AddTMToDatabase(...) with retVal(Guid) = '{0}'.", retVal.ToString()));

			return retVal;
		}

		/// <summary>
		/// Exports the specified TM.
		/// </summary>
		/// <param name="db">database</param>
		/// <returns>Returns the TM export file as array of byte.</returns>
		public static byte[] ExportTM(BMSTMDatabase db)
		{
			log.Debug(string.Format("Call static method TMServerCalls.ExportTM(...) with param db = '{0}'.", db.ToString()));

			byte[] chunk;
			byte[] retVal;
			InitProxy();

			//begin
			Guid xport = proxy.BeginChunkedTMXExport(db.Guid);

			// A null from GetNextTMXChunk ends the export; chunks are appended in the order
			// received.
			using (MemoryStream reader = new MemoryStream())
			{
				//get chunks
				while ((chunk = proxy.GetNextTMXChunk(xport)) != null)
				{
					reader.Write(chunk, 0, chunk.Length);
				}

				//end
				proxy.EndChunkedTMXExport(xport);
				// Replacement runs on the whole export after EndChunkedTMXExport, so no tag is
				// split across chunks. memoQ-exported codes become Trados codes.
				retVal = ReplaceCodes(db, reader.ToArray(), false);
			}

			log.Debug("End call static public method TMServerCalls.ExportTM(...) with retVal(byte[]).");

			return retVal;
		}

		/// <summary>
		/// MemoQ import into server.
		/// </summary>
		/// <param name="fileName">TMX file name and path.</param>
		/// <param name="db">BMS representation for TM data.</param>
		/// <returns>Returns information about import as a <c>TmxImportResult</c> object.</returns>
		public static TmxImportResult PerformTMImport(string fileName, BMSTMDatabase db)
		{
			log.Debug(string.Format("Call static method TMServerCalls.PerformTMImport(...) with params filename = '{0}', db = '{1}'.", fileName, db));

			StreamReader sr = null;
			TmxImportResult retVal = null;
			int bytesSend = 0;
			byte[] chunk = null;
			InitProxy();

			try
			{
				// Only the BaseStream is used, so the UTF-16 setting does not affect the raw bytes
				// read below. Length is cast to int, so the file must be under 2 GB.
				sr = new StreamReader(fileName, Encoding.GetEncoding("UTF-16"));
				//start import process
				Guid import = proxy.BeginChunkedTMXImport(db.Guid);

				//'downgrade' <tuv lang=> into <tuv xml:lang=> so the file can be uploaded to memoQ server.
				//The whole file at once, so that no tag is split by a chunk boundary.
				Stream reader = new MemoryStream(ReplaceCodes(db, new BinaryReader(sr.BaseStream).ReadBytes((int)sr.BaseStream.Length), true));

				//read chunk by chunk until reach the end of the file.
				while (reader.Length > bytesSend)
				{
					// Full C_CHUNK_SIZE chunks are sent while more than 8000 bytes remain, then
					// one chunk holding the rest. E.g. 20000 bytes go as 8000, 8000, 4000. An
					// empty file sends no chunk but still ends the import.
					if (reader.Length - bytesSend > C_CHUNK_SIZE)
					{
						chunk = new byte[C_CHUNK_SIZE];
						reader.Read(chunk, 0, C_CHUNK_SIZE);
						bytesSend += C_CHUNK_SIZE;
					}
					else
					{
						// The remainder is at most C_CHUNK_SIZE, so the conversion cannot
						// overflow.
						int sizeToEnd = Convert.ToInt32(reader.Length - bytesSend);
						chunk = new byte[sizeToEnd];
						reader.Read(chunk, 0, sizeToEnd);
						bytesSend += sizeToEnd;
					}

					proxy.AddNextTMXChunk(import, chunk);
				}

				retVal = proxy.EndChunkedTMXImport(import);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
			// Reached only when no call threw. A null result is logged as an error and still
			// returned.
			if (retVal != null)
			{
				log.Debug(string.Format("End call static public method TMServerCalls.PerformTMImport(...) with retVal(TmxImportResult) = '{0}'.", retVal.ToString()));
			}
			else
			{
				log.Error("End call static public method TMServerCalls.PerformTMImport(...) with retVal(TmxImportResult) = 'null'.");
			}
			return retVal;
		}

		/// <summary>
		/// MemoQ import into server.
		/// </summary>
		/// <param name="data">represents the import file.</param>
		/// <param name="db">BMS representation for TM data.</param>
		/// <returns>Returns information about import as a <c>TmxImportResult</c> object.</returns>
		public static TmxImportResult PerformTMImport(byte[] data, BMSTMDatabase db)
		{
			log.Debug(string.Format("Call static method TMServerCalls.PerformTMImport(...) with params data = 'byte[]', db = '{0}'.", db.ToString()));

			MemoryStream reader = null;
			TmxImportResult retVal = null;
			int bytesSend = 0;
			byte[] chunk = null;
			InitProxy();

			// ReplaceCodes runs before BeginChunkedTMXImport, so a failure there starts no import
			// on the server.
			try
			{
				//'downgrade' <tuv lang=> into <tuv xml:lang=> so the file can be uploaded to memoQ server.
				data = ReplaceCodes(db, data, true);

				reader = new MemoryStream(data);

				//start import process
				Guid import = proxy.BeginChunkedTMXImport(db.Guid);

				//read chunk by chunk until reach the end of the file.
				while (reader.Length > bytesSend)
				{
					// Same chunking as the file overload: 8000-byte chunks, with the last one
					// holding the remainder.
					if (reader.Length - bytesSend > C_CHUNK_SIZE)
					{
						chunk = new byte[C_CHUNK_SIZE];
						reader.Read(chunk, 0, C_CHUNK_SIZE);
						bytesSend += C_CHUNK_SIZE;
					}
					else
					{
						int sizeToEnd = Convert.ToInt32(reader.Length - bytesSend);
						chunk = new byte[sizeToEnd];
						reader.Read(chunk, 0, sizeToEnd);
						bytesSend += sizeToEnd;
					}

					proxy.AddNextTMXChunk(import, chunk);
				}

				retVal = proxy.EndChunkedTMXImport(import);
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
			if (retVal != null)
			{
				log.Debug(string.Format("End call static public method TMServerCalls.PerformTMImport(...) with retVal(TmxImportResult) = '{0}'.", retVal.ToString()));
			}
			else
			{
				log.Error("End call static public method TMServerCalls.PerformTMImport(...) with retVal(TmxImportResult) = 'null'.");
			}

			return retVal;
		}

		#endregion

		#region - Private Methods -


		/// <summary>
		/// Used to replace specific expression in the file returned from memoQ server with expression expected from bms during import process.
		/// Used also to replace the expected by memoQ expression with file generating hole bms before file export from memoQ to Trados.
		/// </summary>
		/// <param name="db">BMS representation for TM data.</param>
		/// <param name="data">file as a byte[].</param>
		/// <param name="isImport">shows if the action is import or export.</param>
		/// <returns>Returns file in a byte[] format with replaced expressions.</returns>
		private static byte[] ReplaceCodes(BMSTMDatabase db, byte[] data, bool isImport)
		{
			log.Debug(string.Format("Call static method TMServerCalls.ReplaceCodes(...) with params db = '{0}', data = 'byte[]', isImport = '{1}'.", db == null ? "null" : db.ToString(), isImport.ToString()));

			// db must not be null; only the log line above tolerates it. Steps run in order on the
			// same buffer, so a code written by one step is matched by a later step if they are
			// equal.
			if (isImport)
			{
				// Import keeps the attribute form and swaps only the code. Trados and
				// memoQ-exported codes become the BMS source or target codes, in both the lang=
				// and xml:lang= forms.
				Utilities.ReplaceText(ComposeStringToReplace(db.TradosSourceCode, isImport), ComposeStringToReplace(db.SourceLanguageCode, isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.TradosTargetCode, isImport), ComposeStringToReplace(db.TargetLanguageCode, isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.TradosSourceCode, !isImport), ComposeStringToReplace(db.SourceLanguageCode, !isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.TradosTargetCode, !isImport), ComposeStringToReplace(db.TargetLanguageCode, !isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedSourceCode, isImport), ComposeStringToReplace(db.SourceLanguageCode, isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedTargetCode, isImport), ComposeStringToReplace(db.TargetLanguageCode, isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedSourceCode, !isImport), ComposeStringToReplace(db.SourceLanguageCode, !isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedTargetCode, !isImport), ComposeStringToReplace(db.TargetLanguageCode, !isImport), ref data);
			}
			else
			{
				// Export maps memoQ-exported codes back to Trados codes, again in both attribute
				// forms.
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedSourceCode, isImport), ComposeStringToReplace(db.TradosSourceCode, isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedTargetCode, isImport), ComposeStringToReplace(db.TradosTargetCode, isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedSourceCode, !isImport), ComposeStringToReplace(db.TradosSourceCode, !isImport), ref data);
				Utilities.ReplaceText(ComposeStringToReplace(db.MemoqExportedTargetCode, !isImport), ComposeStringToReplace(db.TradosTargetCode, !isImport), ref data);
			}

			log.Debug("End call static method TMServerCalls.ReplaceCodes(...) with retVal(byte[]).");
			return data;
		}


		/// <summary>
		/// Creates the expression to be replaced.
		/// </summary>
		/// <param name="source">root expression to start from.</param>
		/// <param name="isImport">shows if the action is import or export.</param>
		/// <returns>Returns the ume expression in a string format prepared to be replaced 
		/// either into the import or in the exported file.</returns>
		private static string ComposeStringToReplace(string source, bool isImport)
		{
			log.Debug(string.Format("Call static private method TMServerCalls.ComposeStringToReplace(...) with params source = '{0}', isImport = '{1}'.", source, isImport.ToString()));

			string retVal = string.Empty;

			// Text is matched exactly: "en-US" gives <tuv lang="en-US"> or <tuv xml:lang="en-US">.
			// Single quotes, other spacing or extra attributes will not match.
			if (isImport)
			{
				retVal = string.Format("<tuv lang=\"{0}\">", source);
			}
			else
			{
				retVal = string.Format("<tuv xml:lang=\"{0}\">", source);
			}

			log.Debug(string.Format("End call static private method TMServerCalls.ComposeStringToReplace(...) with retVal(String) = '{0}'.", retVal));

			return retVal;
		}

		/// <summary>
		/// Init web service proxy.
		/// </summary>
		private static void InitProxy()
		{
			// Abort, unlike Close, does not throw if the previous channel faulted.
			log.Debug("Call static private method TMServerCalls.InitProxy(...).");

			// The previous proxy of this thread has done its work: release its channel.
			if (proxy != null)
				proxy.Abort();

			BasicHttpBinding binding = new BasicHttpBinding();
			//#4109. The max size of the file uploaded to memoQ is expanded up to 100Mb.
			binding.MaxReceivedMessageSize = 100000000;
			// With the default buffered transfer mode, MaxBufferSize must equal
			// MaxReceivedMessageSize, so both are raised together.
			binding.MaxBufferSize = 100000000;
			// Reader quotas also cap a single byte array or string in a message, so the same
			// 100,000,000-byte limit (about 95 MiB) applies to them.
			binding.ReaderQuotas.MaxArrayLength = 100000000;
			binding.ReaderQuotas.MaxStringContentLength = 100000000;
			EndpointAddress address = new EndpointAddress(TMServerEndpointURL);
			// Stored in the ThreadStatic field, so calls on other threads keep their own proxies.
			proxy = new GARRETEC.BusinessLogic.TM.MemoQTMServer.TMServiceClient(binding, address);

			log.Debug(string.Format("Proxy end point address: '{0}'", proxy.Endpoint.Address.Uri.AbsolutePath));

			log.Debug("End call static private method TMServerCalls.InitProxy(...).");
		}
		#endregion
	}
}
