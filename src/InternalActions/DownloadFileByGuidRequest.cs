/*
 * Carries a chunked file download request: the file's GUID and the number of bytes the client
 * already holds. Validate adds a RequiredField error when the GUID is empty, on top of the base
 * checks.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions
{
	/// <summary>
	/// used to download files
	/// </summary>
	[Serializable]
	[DataContract]
	public class DownloadFileByGuidRequest : AuthenticationRequest
	{
		private Guid fileGUID = Guid.Empty;
		[DataMember(IsRequired = true)]
		public Guid FileGUID
		{
			get
			{
				return fileGUID;
			}
			set
			{
				fileGUID = value;
			}
		}

		/// <summary>
		/// Byte offset where the next chunk starts; zero on the first call.
		/// </summary>
		private long downloaded = 0;
		[DataMember(IsRequired = true)]
		public long Downloaded
		{
			get
			{
				return downloaded;
			}
			set
			{
				downloaded = value;
			}
		}

		#region implemented abstract members of Request

		public override List<Error> Validate()
		{
			List<Error> errors = base.Validate();
			
			if (FileGUID == Guid.Empty)
			{
				//FileGuid is required
				Error err = new Error();
				ExceptionHandlingManager.InitError(err, ErrorCodes.RequiredField);
				// The error message is a format template, and the field name fills its
				// placeholder.
				err.Message = string.Format(err.Message, "FileGuid");
				errors.Add(err);
			}

			return errors;
		}

		#endregion
	}
}
