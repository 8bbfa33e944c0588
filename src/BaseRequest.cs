/*
 * Request base whose Validate returns a fresh empty list each call; subclasses call it first and
 * append their own errors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
	/// <summary>
	/// Summary description for BaseRequest.
	/// </summary>
	[Serializable]
    [DataContract]
	public class BaseRequest : BaseObject
	{
		private string encoding = string.Empty;

		public BaseRequest()
		{
		}

		public virtual List<Error> Validate()
		{
			List<Error> errors = new List<Error>();
			return errors;
		}
	}
}
