/*
 * Authenticated request that names a job and a file through public fields.
 */
namespace GARRETEC.API.InternalActions
{
	public class SynchronizeTMXRequest : GARRETEC.API.AuthenticationRequest
	{
		public int JobId;
		public string FileName;
	}
}
