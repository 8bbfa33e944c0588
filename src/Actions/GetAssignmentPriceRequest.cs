/*
 * Request for an assignment's price that adds a required AssignmentId to the inherited
 * authentication data. Validate keeps the base checks and adds a RequiredField error when the id
 * was never supplied.
 */
namespace GARRETEC.API.Actions
{
	using System;
	using System.Runtime.Serialization;
    using System.Collections.Generic;
    
	using GARRETEC.API.Framework;

	/// <summary>
	/// Summary description for public_api_get_price.
	/// </summary>
	[Serializable]
	[DataContract]
	public class GetAssignmentPriceRequest : AuthenticationRequest
	{
		#region Property
		
		[DataMember(IsRequired=true)]
		public int AssignmentId
		{
			get{ return assignmentId; }
			set{ assignmentId = value; }
		}
		#endregion

		#region Fields

		/// <summary>
		/// -1 marks the id as not set, so a client that explicitly sends -1 is rejected the same as
		/// one that omits it.
		/// </summary>
		private int assignmentId = -1;


		#endregion
		
		#region Methods
		
		/// <summary>
		/// Performs additional validation:
		/// parameter is required
		/// </summary>
		public override List<Error> Validate()
		{
			// The base errors come first and this method only appends to their list, so every
			// problem is reported in one pass.
			List<Error> errors = base.Validate();

			if (AssignmentId == -1)
			{
				Error error = new Error();
				ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
				// The text set by InitError is used as a format string and receives the field
				// name.
				error.Message = string.Format(error.Message, "AssignmentId");				
				errors.Add(error);
			}
			
			return errors;		
		}
		
		#endregion
	}
}
