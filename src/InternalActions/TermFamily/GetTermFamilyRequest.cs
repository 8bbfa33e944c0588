/*
 * Authenticated request holding one term id, set either through the property or through the
 * one-argument constructor.
 */
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;

namespace GARRETEC.API.InternalActions.TermFamily
{
	public class GetTermFamilyRequest : AuthenticationRequest
	{
		private int termId;
		public int TermId
		{
			get
			{
				return termId;
			}
			set
			{
				termId=value;
			}
		}
		
		public GetTermFamilyRequest()
		{
		}
		
		public GetTermFamilyRequest(int termId)
		{
			TermId = termId;
		}
	}
}
