/*
 * Pairs a glossary term with its translation and loads every such pair of a company for one
 * language pair. GetTermTranslations runs one stored procedure and turns each result row into a
 * TermTranslation. ReadTerm builds both sides from the same row, using the Source-prefixed columns
 * for one Term and the Target-prefixed columns for the other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using GARRETEC.DB;

namespace GARRETEC.API.Entity
{
    /// <summary>
    /// A term of a company's glossary with its translation: two terms of one family.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TermTranslation
    {
        private Term sourceTerm;
        private Term targetTerm;

        [DataMember]
        public Term SourceTerm
        {
            get { return sourceTerm; }
            set { sourceTerm = value; }
        }

        [DataMember]
        public Term TargetTerm
        {
            get { return targetTerm; }
            set { targetTerm = value; }
        }

        public static List<TermTranslation> GetTermTranslations(int companyId, int sourceLanguageId, int targetLanguageId)
        {
            // The result is an empty list, not null, when the company has no pairs for these
            // languages.
            List<TermTranslation> result = new List<TermTranslation>();
            DBProvider db = new DBProvider();
            DataTable dt = db.ExecuteSelect("bms_API_spGetTermTranslations", CommandType.StoredProcedure,
                new SqlParameter("@CompanyID", companyId),
                new SqlParameter("@SourceLanguageID", sourceLanguageId),
                new SqlParameter("@TargetLanguageID", targetLanguageId));
            foreach (DataRow row in dt.Rows)
            {
                TermTranslation translation = new TermTranslation();
                // Both terms take the row's single GroupID column, which is what puts them in one
                // family.
                translation.SourceTerm = ReadTerm(row, "Source");
                translation.TargetTerm = ReadTerm(row, "Target");
                result.Add(translation);
            }
            return result;
        }

        /// <summary>
        /// The term whose columns carry the given prefix (Source or Target), built as GetTermsListByIdsListAction builds one.
        /// </summary>
        private static Term ReadTerm(DataRow row, string prefix)
        {
            // With prefix "Source", this reads SourceID, SourceTerm, SourceLanguageID and the
            // other Source columns. A DBNull in an ID, flag or date column makes Convert throw. A
            // DBNull Term, Note or LanguageName becomes an empty string through ToString.
            return new Term(Convert.ToInt32(row[prefix + "ID"]),
                            Convert.ToInt32(row["GroupID"]),
                            Convert.ToBoolean(row[prefix + "IsValid"]),
                            Convert.ToBoolean(row[prefix + "Approved"]),
                            row[prefix + "Term"].ToString(),
                            row[prefix + "Note"].ToString(),
                            Convert.ToDateTime(row[prefix + "DateCreated"]),
                            new Language(Convert.ToInt32(row[prefix + "LanguageID"]), row[prefix + "LanguageName"].ToString()));
        }
    }
}
