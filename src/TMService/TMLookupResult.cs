namespace GARRETEC.API.TMService
{
    /// <summary>
    /// Result type of GetLookupByTranslationMemoryId in the TM service's contract.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class TMLookupResult
    {
    }
}
