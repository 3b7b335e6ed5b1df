/*
 * Declares a WCF print service for printing with a template name or a key-value dictionary plus
 * XML data bytes, and for listing label templates for given fields.
 */
namespace RenveTo
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using ABM_RTP_Common.Service;
    [ServiceContract]
    public interface IPrint
    {
        [OperationContract]
        string Print(string templateName, string order, string extra,string user, byte[] xmlData);
        [OperationContract]
        string Print2(Dictionary<string,string> keyValues, byte[] xmlData);
        [OperationContract]
        List<PrintLabelTemplate> GetTemplates(Dictionary<string, string> fields);
    }
}
