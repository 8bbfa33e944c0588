/*
 * Holds one term as a serializable data contract: a text Value with a Note, the group it belongs
 * to, validity and approval flags, its creation time and a Language. Every property simply wraps
 * its private field.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API.Entity
{
    [Serializable]
    [DataContract]
    public class Term
    {
        private int _id;
        private int _groupId;
        private bool _isValid;
        private bool _isApproved;
        private string _value;
        private string _note;
        private DateTime _dateCreated;
        private Language _language;

        [DataMember]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        public int GroupID
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        [DataMember]
        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        [DataMember]
        public bool IsApproved
        {
            get { return _isApproved; }
            set { _isApproved = value; }
        }

        [DataMember]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        [DataMember]
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        [DataMember]
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; }
        }

        [DataMember]
        public Language Language
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// Leaves every field at its default: ID and GroupID are 0, both flags are false, Value and
        /// Note are null, and DateCreated is DateTime.MinValue until they are set.
        /// </summary>
        public Term()
        {
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so any logic later added to a
        /// setter also runs here; the val parameter fills Value.
        /// </summary>
        public Term(int id, int groupId, bool isValid, bool isApproved, string val, string note, DateTime dateCreated, Language language)
        {
            ID = id;
            GroupID = groupId;
            IsValid = isValid;
            IsApproved = isApproved;
            Value = val;
            Note = note;
            DateCreated = dateCreated;
            Language = language;
        }
    }
}
