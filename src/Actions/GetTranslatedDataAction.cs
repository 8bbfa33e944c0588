/*
 * Lists the translated files of an order for the authenticated user. GetTranslatedAssignment fills
 * two caller-owned lists of ids and names, which are paired by index into File entities and
 * returned as an array.
 */
namespace GARRETEC.API.Actions
{
	#region Usinig

	using System;
	using System.Collections;

	using GARRETEC.API.Entity;
	using GARRETEC.API.Framework;
	using GARRETEC.API.Utility;
	using System.Collections.Generic;

	#endregion

    /// <summary>
	/// Summary description for GetTranslatedDataAction.
	/// </summary>
	public class GetTranslatedDataAction : BaseAction<GetTranslatedDataRequest,GetTranslatedDataResponse>
	{
		public override ActionType Action
		{
			get{ return ActionType.GetTranslatedData; }
		}

		protected override GetTranslatedDataResponse createResponse()
		{
			return new GetTranslatedDataResponse();
		}

		protected override void execute( GetTranslatedDataRequest request, GetTranslatedDataResponse response )
		{
			User user = SessionManager.Authenticate(request.SessionId);

			List<int> fileIdArrayList = new List<int>();
			List<string> fileNameArrayList = new List<string>();
			// The two lists are parallel: the id at index i belongs to the name at index i.
			APIManager.GetTranslatedAssignment(request.OrderId, fileIdArrayList, fileNameArrayList, user.Id);

			ArrayList arr = new ArrayList();

			// The count comes from the id list, so the name list must be at least as long or
			// indexing throws.
			for (int i = 0; i < fileIdArrayList.Count; i++)
			{
				Entity.File f = new Entity.File();
				f.FileId	 = fileIdArrayList[i];
				f.FileName	 = fileNameArrayList[i];
				arr.Add(f);
			}

			// ArrayList.ToArray with a type returns an untyped Array, which needs this cast. An
			// order with no files gives an empty array.
			response.Files = (GARRETEC.API.Entity.File[])arr.ToArray(typeof(GARRETEC.API.Entity.File));

		}
	}
}
