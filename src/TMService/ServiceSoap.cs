using System;

namespace GARRETEC.API.TMService
{
    #region Soap

    using System.CodeDom.Compiler;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "TMService.ServiceSoap")]
    public interface ServiceSoap
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/GetOASStatistic", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        string GetOASStatistic(string sourceLanguage, string targetLanguage, int[] listFileID, int assignmentID);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/GetLookup", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        string GetLookup(string lookupData, int tmxid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/GetLookupByTranslationMemoryId", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        TMLookupResult GetLookupByTranslationMemoryId(System.Guid translationMemoryGuid, string lookupData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/GetBestMatch", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        string GetBestMatch(string data, string translationMemoryGuid, int minimumMatch);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SynchronizeTMXToMemoQ", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void SynchronizeTMXToMemoQ(int companyId, int sourceLanguageId, int targetLanguageId);
    }
    #endregion
}
