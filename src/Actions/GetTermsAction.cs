/*
 * Finds the glossary entries whose source term appears in the request text. The user's company
 * supplies the glossary for the requested language pair, and each entry is kept when its source
 * term occurs anywhere in request.Term, ignoring case.
 */
namespace GARRETEC.API.Actions
{
    using System;
    using GARRETEC.API.Entity;
    using GARRETEC.API.Framework;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using GARRETEC.API.InternalActions.GetTermTranslations;

	/// <summary>
	/// Summary description for GetTermsAction.
	/// </summary>
	public class GetTermsAction : BaseAction<GetTermsRequest, GetTermsResponse>
	{
		protected override GetTermsResponse createResponse()
		{
			return new GetTermsResponse();
		}

		protected override void execute( GetTermsRequest request, GetTermsResponse response )
		{
			User user = SessionManager.Authenticate(request.SessionId);
			Customer cust = new Customer(user.Id);
			
			List<TermTranslation> termsTranslations;

			//   If request has string - filter out it
			List<TermTranslation> termTranslationsResult = new List<TermTranslation>();

			// Every translation for the company and language pair is loaded, and the filtering
			// happens in memory.
			termsTranslations = TermTranslation.GetTermTranslations(cust.CompanyId, request.SourceLanguageId, request.TargetLanguageId);
			foreach (TermTranslation tt in termsTranslations)
			{
				// An empty pattern would match any text, so blank source terms are skipped rather
				// than returned for every request.
				if (string.IsNullOrEmpty(tt.SourceTerm.Value))
					continue;

				// Escaping makes the source term match literally, so this is a case-insensitive
				// substring test. For example, the term "Disk" matches the request text "hard disk
				// drive".
				MatchCollection matches = Regex.Matches(request.Term, Regex.Escape(tt.SourceTerm.Value), RegexOptions.IgnoreCase);
				if (matches.Count > 0)
					termTranslationsResult.Add(tt);
			}
			response.TermTranslations = termTranslationsResult;
		}

		public override ActionType Action
		{
			get { return ActionType.GetTerms; }
		}
	}
}
