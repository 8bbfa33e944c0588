namespace GARRETEC.API.InternalActions.GetTermsListByIdsList
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using GARRETEC.API;
    using GARRETEC.API.Actions;
    using GARRETEC.API.Entity;
    using GARRETEC.API.Framework;
    using GARRETEC.DB;

    //
    //    This action gets the terms list of the given id ints
    // 
    public class GetTermsListByIdsListAction : BaseAction<GetTermsListByIdsListRequest, GetTermsListByIdsListResponse>
    {
        protected override GetTermsListByIdsListResponse createResponse()
        {
            return new GetTermsListByIdsListResponse();
        }

        /// <summary>
        /// One stored procedure call per id, so the database is hit once for each entry in the
        /// list.
        /// </summary>
        protected override void execute(GetTermsListByIdsListRequest request, GetTermsListByIdsListResponse response)
        {
            DBProvider dbProvider = new DBProvider();

            // we need to return back a list of terms
            List<Term> termsListToBeReturned = new List<Term>();
            DataTable dtTransTerm;

            // go through the ids, in each iteration we should get a term.
            foreach(int id in request.TermIdsList)
            {
                // get the term
                dtTransTerm = dbProvider.ExecuteSelect("bms_API_spGetTermByID", CommandType.StoredProcedure, new SqlParameter("@ID", id));

                // if a term has been selected
                if (dtTransTerm.Rows.Count > 0)
                {
                    // add it to the list
                    termsListToBeReturned.Add(new Term( Convert.ToInt32(dtTransTerm.Rows[0]["ID"]),
                                                        Convert.ToInt32(dtTransTerm.Rows[0]["GroupID"]),
                                                        Convert.ToBoolean(dtTransTerm.Rows[0]["IsValid"]),
                                                        Convert.ToBoolean(dtTransTerm.Rows[0]["Approved"]),
                                                        dtTransTerm.Rows[0]["Term"].ToString(),
                                                        dtTransTerm.Rows[0]["Note"].ToString(),
                                                        Convert.ToDateTime(dtTransTerm.Rows[0]["DateCreated"]),
                                                        new GARRETEC.API.Entity.Language(Convert.ToInt32(dtTransTerm.Rows[0]["LanguageID"]), dtTransTerm.Rows[0]["LanguageName"].ToString())));
                }
            }
            
            // return the terms list back 
            response.Terms = termsListToBeReturned;
        }

        public override ActionType Action
        {
            get { return ActionType.GetTermsListByIdsListAction; }
        }                 
    }
}
