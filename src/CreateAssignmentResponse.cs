/*
 * Carries an assignment id, an array of file ids and two mail strings back to the caller, on top
 * of what BaseResponse holds, and is marked for both XML and data-contract serialization.
 */
using System;
using System.Xml.Serialization;

namespace GARRETEC.API
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class CreateAssignmentResponse : BaseResponse
    {
        private int _assignmentId;
        /// <summary>
        /// The setter keeps the caller's array reference, so later changes to that array show
        /// through FileIds.
        /// </summary>
        private int[] _fileIds;
        string sendedMail;
        string sendedMailSubject;
        [XmlElement("assignmentId")]
        [System.Runtime.Serialization.DataMember()]
        public int AssignmentId
        {
            get { return _assignmentId; }
            set { _assignmentId = value; }
        }

        [XmlElement("fileIds")]
        [System.Runtime.Serialization.DataMember()]
        public int[] FileIds
        {
            get { return _fileIds; }
            set { _fileIds = value; }
        }

        /// <summary>
        /// With no XmlElement attribute, XmlSerializer names this element SendedMail rather than
        /// using a camel-case name.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public string SendedMail
        {
            get { return sendedMail; }
            set { sendedMail = value; }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SendedMailSubject
        {
            get { return sendedMailSubject; }
            set { sendedMailSubject = value; }
        }     
    }
}
