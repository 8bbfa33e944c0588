/*
 * Authenticated request that adds a single JobID member, marked required in the data contract.
 */
using System.Runtime.Serialization;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;

namespace GARRETEC.API.InternalActions.GetAssignmentStatus
{
	public class GetAssignmentStatusRequest : AuthenticationRequest
	{
		private int jobID;
		[DataMember(IsRequired=true)]
		public int JobID
		{
			get
			{
				return jobID;
			}
			set
			{
				jobID=value;
			}
		}
	}
}
