/*
 * Response with a term family's id and the terms in it. TermsInFamily stays null until it is
 * assigned, so readers must handle null.
 */
using System.Collections.Generic;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions.TermFamily
{
	public class GetTermFamilyResponse : BaseResponse
	{
		private int termFamilyId;
		private List<Term> termsInFamily; 
		public int TermFamilyId
		{
			get
			{
				return termFamilyId;
			}
			set
			{
				termFamilyId=value;
			}
		}
		public List<Term> TermsInFamily
		{
			get
			{
				return termsInFamily;
			}
			set {
				termsInFamily = value;
			}
		}
	}
}
