/*
 * Data-contract base carrying an optional MessageId, which BaseAction.Execute copies from request
 * to response.
 */
using System;
using System.Runtime.Serialization;


namespace GARRETEC.API
{
	/// <summary>
	/// Summary description for BaseObject.
	/// </summary>
	[Serializable()]
	[DataContract()]
	public class BaseObject
	{
		public BaseObject()
		{
			
		}

		[DataMember(Order = 2, IsRequired = false)]
		public string MessageId
		{
			get { return messageId; }
			set { messageId = value; }
		}
		private string messageId = string.Empty;
	}
}
