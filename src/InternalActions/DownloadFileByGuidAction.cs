using System;
using System.IO;
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.FSEIntegration;
using GARRETEC.DB;
using System.Data.SqlClient;

namespace GARRETEC.API.InternalActions
{
	public class DownloadFileByGuidAction : BaseAction<DownloadFileByGuidRequest, DownloadFileByGuidResponse>
	{
		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override DownloadFileByGuidResponse createResponse()
		{
			return new DownloadFileByGuidResponse();
		}
	
		protected override void execute(DownloadFileByGuidRequest request, DownloadFileByGuidResponse response)
		{
			string fileName = request.FileGUID.ToString();
			var sessionDownloadFolder = APIManager.GetSessionTempStorageFolder(request.SessionId);

			if (!Directory.Exists(sessionDownloadFolder))
			{
				Directory.CreateDirectory(sessionDownloadFolder);
			}

			var localFilePath = Path.Combine(sessionDownloadFolder, fileName);
			
			// The file is fetched once per GUID and session. Later chunk calls read the copy left
			// here until the last chunk deletes it.
			if (!File.Exists(localFilePath))
			{
				FSEAdapter fse = new FSEAdapter();
				var metadata = fse.GetFileMetadata(request.FileGUID);
				fse.DownloadFile(metadata.Id, localFilePath);
			}

			// When Downloaded is at or past the end, only FileSize is set and the cached file is
			// kept.
			using (var fs = File.Open(localFilePath, FileMode.Open))
			{
				response.FileSize = fs.Length;

				// request.Downloaded > 0 means that this is not the first call and
				// we should get rest of data
				if (request.Downloaded < fs.Length)
				{
					fs.Position = request.Downloaded;
					// Strictly greater, so a remainder equal to FileChunkSize is sent by the final
					// branch. E.g. chunk 1000, file 2500: Downloaded goes 1000, 2000, 2500.
					if ((fs.Length - fs.Position) > Configuration.FileChunkSize)
					{
						// set response and update Downloaded (fs.Position)
						var data = new byte[Configuration.FileChunkSize];
						fs.Read(data, 0, data.Length);
						fs.Close();

						response.Data = data;
						response.Downloaded = request.Downloaded + Configuration.FileChunkSize;
					}
					else
					{
						// set response, update fs.Position and delete file
						var data = new byte[fs.Length - fs.Position];
						fs.Read(data, 0, data.Length);

						response.Data = data;
						response.Downloaded = fs.Length;

						// Closed first because the open handle would block the delete.
						fs.Close();
						File.Delete(localFilePath);
						// The session folder may still hold its uploads or other downloads.
						if (Directory.GetFileSystemEntries(sessionDownloadFolder).Length == 0)
							Directory.Delete(sessionDownloadFolder);
					}
				}
			}
		}

		/// <summary>
		/// action type
		/// </summary>
		public override ActionType Action
		{
			get
			{
				return ActionType.FileDownload;
			}
		}
	}
}
