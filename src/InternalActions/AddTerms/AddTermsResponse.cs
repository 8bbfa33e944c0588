/*
 * Empty reply: only the inherited Errors tell the caller the outcome.
 */
namespace GARRETEC.API.InternalActions.AddTerms
{
    public class AddTermsResponse : BaseResponse
    {
    }
}
