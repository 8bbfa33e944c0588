/*
 * Returns a stored file's name from its Guid, read from the metadata FSEAdapter holds for that
 * file.
 */
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.FSEIntegration;

namespace GARRETEC.API.InternalActions
{
    public class GetFileNameByGuidAction : BaseAction<GetFileNameByGuidRequest, GetFileNameByGuidResponse>
    {
        public override ActionType Action
        {
            // Reports ActionType.GetFileName, the same type as the id-based GetFileNameAction.
            get { return ActionType.GetFileName; }
        }

        protected override GetFileNameByGuidResponse createResponse()
        {
            return new GetFileNameByGuidResponse();
        }

        protected override void execute(GetFileNameByGuidRequest request, GetFileNameByGuidResponse response)
        {
            response.FileName = new FSEAdapter().GetFileMetadata(request.FileGUID).Name;
        }
    }
}
