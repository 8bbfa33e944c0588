<%@ WebService Language="C#" Class="TMServiceStandIn" %>
// Stand-in for the TM web service (not available here) that GARRETEC.API.TMService.ServiceSoapClient calls:
// it answers SynchronizeTMXToMemoQ and writes one line with its three values to its log,
// /tmp/garretec-api/logs/tmservice.log, so that a run can see the call arrived.
using System;
using System.IO;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class TMServiceStandIn : WebService
{
    [WebMethod]
    public void SynchronizeTMXToMemoQ(int companyId, int sourceLanguageId, int targetLanguageId)
    {
        File.AppendAllText("/tmp/garretec-api/logs/tmservice.log",
            string.Format("SynchronizeTMXToMemoQ {0} {1} {2}\n", companyId, sourceLanguageId, targetLanguageId));
    }
}
