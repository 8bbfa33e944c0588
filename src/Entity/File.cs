/*
 * Describes a file by an integer id, a Guid and a name, exchanged through data contract
 * serialization. All three members are required in the message. An object built in code and left
 * unset reports -1, Guid.Empty and an empty name, the defaults given to its fields.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Entity
{
    [Serializable]
    [DataContract]
    public class File
    {
        #region Private Members
        private int fileId = -1;
        private Guid fileGuid = Guid.Empty;
        private string fileName = string.Empty;
        #endregion

        #region Public properties

        [DataMember(IsRequired = true)]
        public int FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }

        [DataMember(IsRequired = true)]
        public Guid FileGuid
        {
            get { return fileGuid; }
            set { fileGuid = value; }
        }

        [DataMember(IsRequired = true)]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        #endregion
    }
}
