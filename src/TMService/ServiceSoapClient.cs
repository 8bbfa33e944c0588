using System.ServiceModel;

namespace GARRETEC.API.TMService
{
    /// <summary>
    /// Client of the TM web service; the endpoint of contract TMService.ServiceSoap comes from the
    /// system.serviceModel section of Web.config.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceSoapClient : ClientBase<ServiceSoap>, ServiceSoap
    {
        public ServiceSoapClient()
        {
        }

        public string GetOASStatistic(string sourceLanguage, string targetLanguage, int[] listFileID, int assignmentID)
        {
            return base.Channel.GetOASStatistic(sourceLanguage, targetLanguage, listFileID, assignmentID);
        }

        public string GetLookup(string lookupData, int tmxid)
        {
            return base.Channel.GetLookup(lookupData, tmxid);
        }

        public TMLookupResult GetLookupByTranslationMemoryId(System.Guid translationMemoryGuid, string lookupData)
        {
            return base.Channel.GetLookupByTranslationMemoryId(translationMemoryGuid, lookupData);
        }

        public string GetBestMatch(string data, string translationMemoryGuid, int minimumMatch)
        {
            return base.Channel.GetBestMatch(data, translationMemoryGuid, minimumMatch);
        }

        public void SynchronizeTMXToMemoQ(int companyId, int sourceLanguageId, int targetLanguageId)
        {
            base.Channel.SynchronizeTMXToMemoQ(companyId, sourceLanguageId, targetLanguageId);
        }
    }
}
