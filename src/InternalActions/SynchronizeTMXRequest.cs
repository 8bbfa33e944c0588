namespace GARRETEC.API.InternalActions
{
	public class SynchronizeTMXRequest : GARRETEC.API.Framework.AuthenticationRequest
	{
		public int JobId;
		public string FileName;
	}
}
