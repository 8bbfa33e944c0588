/*
 * Returns the term translations for a company and a language pair. It passes the request's three
 * ids to TermTranslation.GetTermTranslations and places the result in the response unchanged.
 */
using System;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions.GetTermTranslations
{
	/// <summary>
	/// returns a list of TermTranslation in response
	/// </summary>
	public class GetTermTranslationsAction : GARRETEC.API.Actions.BaseAction<GetTermTranslationsRequest, GetTermTranslationsResponse>
	{
		#region implemented abstract members of BaseAction

		public override ActionType Action {
			get {
				return ActionType.GetTermTranslations;
			}
		}

		protected override GetTermTranslationsResponse createResponse ()
		{
			
			return new GetTermTranslationsResponse();
		}

		protected override void execute (GetTermTranslationsRequest request, GetTermTranslationsResponse response)
		{
			// No filtering or validation happens here, so whatever the lookup returns, including
			// null, reaches the caller.
			response.TermTranslations =TermTranslation.GetTermTranslations(
				request.CompanyId,
				request.SourceLanguageId,
				request.TargetLanguageId);
		}

		#endregion
	}
}
