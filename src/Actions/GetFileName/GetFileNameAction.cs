/*
 * Returns a stored file's name from its numeric id. The id is first mapped to the file's Guid, and
 * the name then comes from the metadata FSEAdapter holds for that Guid.
 */
using System;
using GARRETEC.API.Framework;
using GARRETEC.FSEIntegration;

namespace GARRETEC.API.Actions.GetFileName
{
    public class GetFileNameAction : BaseAction<GetFileNameRequest, GetFileNameResponse>
    {
        public override ActionType Action
        {
            get { return ActionType.GetFileName; }
        }

        protected override GetFileNameResponse createResponse()
        {
            return new GetFileNameResponse();
        }

        protected override void execute(GetFileNameRequest request, GetFileNameResponse response)
        {
            // This is the same id-to-Guid lookup that DownloadFileAction uses;
            // GetFileNameByGuidAction does only the second step.
            Guid fileGuid = APIManager.GetFileGuidByFileId(request.FileID);
            response.FileName = new FSEAdapter().GetFileMetadata(fileGuid).Name;
        }
    }
}
