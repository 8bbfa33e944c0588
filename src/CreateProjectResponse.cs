/*
 * Reply giving the id of the project just created. ProjectID is marked required in the data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class CreateProjectResponse : BaseResponse
    {
        private int projectID;

        [DataMember(IsRequired = true)]
        public int ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }
    }
}
