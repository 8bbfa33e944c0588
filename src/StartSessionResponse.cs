/*
 * Returns a session id string to the client in an optional data member, which is null until it is
 * assigned.
 */
namespace GARRETEC.API
{
	#region Using directives

	using System;
    using System.Runtime.Serialization;

	#endregion


	[Serializable]
	[DataContract]
	public class StartSessionResponse : BaseResponse
	{
		#region Properties
		
		[DataMember]
		public string SessionId
		{
			get{ return sessionId; }
			set{ sessionId = value; }
		}
		#endregion

		#region Fields

		private string sessionId;

		#endregion
	}
}
