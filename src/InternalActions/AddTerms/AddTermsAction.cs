/*
 * Creates one glossary term family for a company and saves each term of the request into it. A
 * first stored procedure returns the new family's id through an output parameter. Each term is
 * then saved under that id.
 */
using System.Data;
using System.Data.SqlClient;
using GARRETEC.API.Actions;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;
using GARRETEC.DB;

namespace GARRETEC.API.InternalActions.AddTerms
{
    /// <summary>
    /// Stores the request's terms as one new term family of the company.
    /// </summary>
    public class AddTermsAction : BaseAction<AddTermsRequest, AddTermsResponse>
    {
        public override ActionType Action
        {
            get { return ActionType.AddTerms; }
        }

        protected override AddTermsResponse createResponse()
        {
            return new AddTermsResponse();
        }

        protected override void execute(AddTermsRequest request, AddTermsResponse response)
        {
            DBProvider dbProvider = new DBProvider();
            SqlParameter groupId = new SqlParameter("@GroupId", SqlDbType.Int);
            // The procedure writes the new GroupId here. It must run before the loop, because the
            // loop reads groupId.Value.
            groupId.Direction = ParameterDirection.Output;
            dbProvider.ExecuteNonQuery("bms_API_spAddTermFamily", CommandType.StoredProcedure,
                groupId, new SqlParameter("@CompanyId", request.CompanyID));

            // An empty TermsList still leaves the new family created, with no terms in it.
            foreach (Term term in request.TermsList)
            {
                // Each term needs a Language, since its LanguageId is read here. The term's
                // approval flag is not passed; only IsValid is.
                dbProvider.ExecuteNonQuery("bms_API_spSaveTerm", CommandType.StoredProcedure,
                    new SqlParameter("@TermId", System.DBNull.Value),
                    new SqlParameter("@GroupId", groupId.Value),
                    new SqlParameter("@Value", term.Value),
                    new SqlParameter("@Description", term.Note),
                    new SqlParameter("@LanguageId", term.Language.LanguageId),
                    new SqlParameter("@IsValid", term.IsValid));
            }
        }
    }
}
