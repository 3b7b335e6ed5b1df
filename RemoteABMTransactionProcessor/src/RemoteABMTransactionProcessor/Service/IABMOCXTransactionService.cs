/*
 * Declares a WCF service for processing a transaction from company, user, header and lines text,
 * and for printing forms either by separate arguments or by one job string. It also declares a
 * host stopping event.
 */
using System;
using System.ServiceModel;

namespace RemoteABMTransactionProcessor.Service
{
    [ServiceContract]
    public interface IABMOCXTransactionService
    {
        [OperationContract]
        string Process(int company, int user, string header, string lines);

        [OperationContract]
        string PrintForm(int company, int userId, int formtype, string reference, int formId, int options);

        [OperationContract]
        string PrintForm2(string printJobDetails);
        

    }

    public interface IHost
    {
        event Action<object, EventArgs> OnStopping;
    }
}
