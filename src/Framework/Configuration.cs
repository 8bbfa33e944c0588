namespace GARRETEC.API.Framework
{
	/// <summary>
	/// Summary description for Configuration. A setting that is absent throws from its property
	/// (null.ToString(), int.Parse(null)), and the catch names the setting.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Use this encoding for serialize xml
		/// </summary>
		public static System.Text.Encoding Encoding = System.Text.Encoding.UTF8;

		/// <summary>
		/// If true, api will clear temp directories in process.
		/// If false, api will start separate dispatcher thread 
		/// which will clear temp direcoties.
		/// </summary>
        public static bool ClearTempDirectoriesInProcess = false;

		public static string TempStorageFolder
		{
			get
			{
				try
				{
					// The setting is read from AppSettings on every access; nothing is cached.
					return System.Configuration.ConfigurationManager.AppSettings["TempStorageFolder"].ToString();
				}
				catch
				{
					throw new System.Exception("Set TempStorageFolder in Web.config file");
				}
			}
		}

		public static int SessionTime
		{
			get
			{
				try
				{
					// int.Parse also throws on a non-numeric value, so a malformed setting gets
					// the same "Set ..." message and its original exception is lost.
					return int.Parse(System.Configuration.ConfigurationManager.AppSettings["SessionTime"]);
				}
				catch
				{
					throw new System.Exception("Set SessionTime in Web.config file");
				}
			}
		}

		public static int FileChunkSize
		{
			get
			{
				try
				{
					return int.Parse(System.Configuration.ConfigurationManager.AppSettings["FileChunkSize"]);
				}
				catch
				{
					throw new System.Exception("Set FileChunkSize in Web.config file");
				}
			}
		}

		public static int MaxFileChunkSize
		{
			get
			{
				try
				{
					return int.Parse(System.Configuration.ConfigurationManager.AppSettings["MaxFileChunkSize"]);
				}
				catch
				{
					throw new System.Exception("Set MaxFileChunkSize in Web.config file");
				}
			}
		}

		public static string Connection
		{
			get
			{
				try
				{
					// This is read from AppSettings under the key BMSConnectionString, not from
					// the connection strings section.
					return System.Configuration.ConfigurationManager.AppSettings["BMSConnectionString"].ToString();
				}
				catch
				{
					throw new System.Exception("Set BMSConnectionString in Web.config file");
				
				}
			}
		}
	}
}
