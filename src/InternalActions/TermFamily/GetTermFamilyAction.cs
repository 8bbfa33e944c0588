/*
 * Finds the group of a term and answers with the group's id and the term records of its members.
 * The term's own row supplies GroupID, a second procedure lists the member ids of that group, and
 * GetTermsListByIdsListAction loads those ids, its errors being added to this response's own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.API.InternalActions.GetTermsListByIdsList;
using GARRETEC.DB;

namespace GARRETEC.API.InternalActions.TermFamily
{
    /// <summary>
    /// The family of a term: its id and all the terms in it.
    /// </summary>
    public class GetTermFamilyAction : BaseAction<GetTermFamilyRequest, GetTermFamilyResponse>
    {
        public override ActionType Action
        {
            get { return ActionType.GetTermFamilyAction; }
        }

        protected override GetTermFamilyResponse createResponse()
        {
            return new GetTermFamilyResponse();
        }

        protected override void execute(GetTermFamilyRequest request, GetTermFamilyResponse response)
        {
            DBProvider dbProvider = new DBProvider();
            DataTable term = dbProvider.ExecuteSelect("bms_API_spGetTermByID", CommandType.StoredProcedure, new SqlParameter("@ID", request.TermId));
            List<int> termIds = new List<int>();
            // With no row for the id, TermFamilyId stays unset and the list action still runs,
            // with an empty id list.
            if (term.Rows.Count > 0)
            {
                // Only the first row is read if the procedure returns several.
                response.TermFamilyId = Convert.ToInt32(term.Rows[0]["GroupID"]);
                DataTable family = dbProvider.ExecuteSelect("bms_API_spGetTermIDsByGroupID", CommandType.StoredProcedure, new SqlParameter("@GroupID", response.TermFamilyId));
                foreach (DataRow row in family.Rows)
                    termIds.Add(Convert.ToInt32(row["ID"]));
            }
            GetTermsListByIdsListResponse terms = new GetTermsListByIdsListAction().Execute(new GetTermsListByIdsListRequest(termIds));
            response.Errors.AddRange(terms.Errors);
            response.TermsInFamily = terms.Terms;
        }
    }
}
