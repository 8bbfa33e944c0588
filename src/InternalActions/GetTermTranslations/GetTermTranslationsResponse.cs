/*
 * Holds a list of TermTranslation entities as a plain property with no data-contract attributes.
 * The list stays null until it is set.
 */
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

		List<TermTranslation> termTranslations;

		public List<TermTranslation> TermTranslations
		{
			get { return termTranslations; }
			set { termTranslations = value; }
		}

		#endregion
	}
}
