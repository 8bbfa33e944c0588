/*
 * Carries the statuses text that GetStatusesAction fills in, as a single Result member marked as a
 * required data member.
 */
namespace GARRETEC.API
{
	#region Using derectivs

	using System;
    using System.Runtime.Serialization;

	#endregion

	/// <summary>
	/// Summary description for public_api_get_statuses.
	/// </summary>
	[Serializable]
	[DataContract]
	public class GetStatusesResponse : BaseResponse
	{
		#region Properties
		
		[DataMember(IsRequired=true)]
		public string Result
		{
			get{ return result; }
			set{ result = value; }
		}
		#endregion

		#region Fields

		/// <summary>
		/// Starting at string.Empty means Result is never null unless it is set to null.
		/// </summary>
		private string result = string.Empty;

		#endregion

		public GetStatusesResponse()
		{
		}
	}
}
