namespace GARRETEC.API.InternalActions.GetTermTranslations
{
	#region Using directives

    using GARRETEC.API;
	#endregion

	/// <summary>
	/// Entity class for public_api_get_term_translations.
	/// </summary>
	public class GetTermTranslationsRequest : AuthenticationRequest
	{
		#region Prperties

		/// <summary>
		/// Company id -  user's or user's parent's record updated from 
		/// the api public_api_attach_company public method.
		/// </summary>
		private int companyId;

		/// <summary>
		/// Language_codes from public_api_get_languages - review the 
		/// LanguageItemType section. LocaleId field.
		/// </summary>
		int sourceLanguageId;
		/// <summary>
		/// It takes the same LocaleId values as sourceLanguageId, which the comment above
		/// describes.
		/// </summary>
		int targetLanguageId;

		/// <summary>
		/// These are plain pass-through properties with no validation, so zero or negative ids are
		/// kept as given.
		/// </summary>
		public int CompanyId
		{
			get { return companyId; }
			set { companyId = value; }
		}

		public int SourceLanguageId
		{
			get { return sourceLanguageId; }
			set { sourceLanguageId = value; }
		}

		public int TargetLanguageId
		{
			get { return targetLanguageId; }
			set { targetLanguageId = value; }
		}

		#endregion
}
}
