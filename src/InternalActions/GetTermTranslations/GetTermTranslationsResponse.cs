namespace GARRETEC.API.InternalActions.GetTermTranslations
{
	#region Using directives

	using System.Xml.Serialization;
	using System.Collections.Generic;
	using GARRETEC.API.Entity;

	#endregion

	public class GetTermTranslationsResponse : BaseResponse
	{
		#region Properties

		List<TermTranslation> bo;

		public List<TermTranslation> TermTranslations
		{
			get { return bo; }
			set { bo = value; }
		}

		#endregion
	}
}
