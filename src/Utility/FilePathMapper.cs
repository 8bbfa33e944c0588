using System;
using System.Configuration;

namespace GARRETEC.API.Utility
{
	/// <summary>
	/// Maps file object to path
	/// </summary>
	public class FilePathMapper
	{
		/// <summary>
		/// Config part of UploadFilesPath; throws when the setting is absent
		/// </summary>
		public static string UploadFilesPath
		{
			get
			{
				try
				{
					return ConfigurationSettings.AppSettings["UploadFilesPath"].ToString();
				}
				catch
				{ 
					throw new Exception("Set UploadFilesPath in Web.config file");
				}
			}
		}

		/// <summary>
		/// Method returns file path by FileInfo object.
		/// Full path to files
		/// </summary>
		public static string GetFileDir(IFileHolder holder)
		{
			// The parts are joined with a backslash, so "C:\Up" and "Docs" give "C:\Up\Docs". A
			// trailing backslash in the setting doubles it.
			return string.Format(@"{0}\{1}", UploadFilesPath, holder.FileTable);
		}
	}
}
