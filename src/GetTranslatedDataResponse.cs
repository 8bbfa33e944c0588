/*
 * Returns the translated files that GetTranslatedDataAction builds, as an array of File entities.
 * The array is null until the action assigns it.
 */
namespace GARRETEC.API
{
	#region Using directives

	using System;
    using System.Runtime.Serialization;

	#endregion

	[Serializable]
	[DataContract]
	public class GetTranslatedDataResponse : BaseResponse
	{
		
		#region Properties
		
		[DataMember(IsRequired=true)]
		public GARRETEC.API.Entity.File[] Files
		{
			get{ return files; }
			set{ files = value; }
		}
		#endregion

		#region Fields

		private GARRETEC.API.Entity.File[] files;

		#endregion
	}
}
