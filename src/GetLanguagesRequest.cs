/*
 * Language-list request that adds nothing to the inherited AuthenticationRequest members.
 */
namespace GARRETEC.API
{
	#region Using

	using System;
    using System.Runtime.Serialization;

	#endregion

	[Serializable]
	[DataContract]
	public class GetLanguagesRequest : AuthenticationRequest
	{	
	}
}
