/*
 * Applies a list of term edits one by one through stored procedures. A term with a null or empty
 * value is deleted by ID, and its ID is added to the response's DeletedIDs. Every other term is
 * saved with its group, value, note, language and validity flag. A negative ID is sent to the save
 * procedure as NULL instead of the number. Each term uses a new DBProvider, and no transaction is
 * opened here. If a call throws part way through, the terms handled before it have already been
 * sent.
 */
using System;
using GARRETEC.API.Actions;
using System.Data.SqlClient;
using GARRETEC.DB;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;


namespace GARRETEC.API.InternalActions.TermFamily
{
    public class UpdateTermFamilyAction : BaseAction<UpdateTermFamilyRequest, UpdateTermFamilyResponse>
    {
        protected override UpdateTermFamilyResponse createResponse()
        {
            return new UpdateTermFamilyResponse();
        }

        protected override void execute(UpdateTermFamilyRequest request, UpdateTermFamilyResponse response)
        {
            DBProvider dbProvider;

            // A null TermFamilysList makes the foreach throw.
            foreach (Term term in request.TermFamilysList)
            {
                dbProvider = new DBProvider();
                // An empty Value, not a flag, is what marks a term for deletion.
                if (string.IsNullOrEmpty(term.Value))
                {
                    dbProvider.ExecuteNonQuery("bms_API_spDeleteTerm", System.Data.CommandType.StoredProcedure, new SqlParameter("@TermId", term.ID));
                    // The ID is recorded only after the delete call returns, so DeletedIDs lists
                    // only deletions that did not throw.
                    response.DeletedIDs.Add(term.ID);
                }    
                        
                else
                {
                    // For example, ID -1 sends @TermId as DBNull while ID 12 sends 12.
                    // term.Language must be set, because its LanguageId is read for every save.
                    dbProvider.ExecuteNonQuery("bms_API_spSaveTerm", System.Data.CommandType.StoredProcedure, new SqlParameter[] {
                                                                    term.ID < 0 
                                                                    ? new SqlParameter("@TermId", DBNull.Value)
                                                                    : new SqlParameter("@TermId", term.ID),
                                                                    new SqlParameter("@GroupId", term.GroupID),
                                                                    new SqlParameter("@Value", term.Value),
                                                                    new SqlParameter("@Description", term.Note),
                                                                    new SqlParameter("@LanguageId", term.Language.LanguageId),
                                                                    new SqlParameter("@IsValid", term.IsValid)});
                }
                 
            }
        }
        public override ActionType Action
        {
            get { return ActionType.UpdateTermFamilyAction; }
        }
    }
}
