/*
 * Turns a JSON-serialised ABMProcessor.ABMTransaction into an ABM.Transaction.TransactionProcessor
 * and runs it. This is the same shape that ProcessExt in the service serialises for Processor.exe,
 * and the processor receives its company, user, header and lines.
 */
using ABM.Transaction;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ABM_RTP_Common
{
    public class TransactionProcessor
    {
        public static void Process(string jsonSerialisedData)
        {
            Process(JsonConvert.DeserializeObject<ABMProcessor.ABMTransaction>(jsonSerialisedData));
        }
        public static void Process(ABMProcessor.ABMTransaction transaction)
        {
            ABM.Transaction.TransactionProcessor tp = new ABM.Transaction.TransactionProcessor()
            {
                Company = transaction.Company,
                UserID = transaction.User,
                Header = transaction.Header
            };

            // Lines are appended to the processor's own list rather than replacing it.
            tp.Lines.AddRange(transaction.Lines);


            tp.Process();
        }
    }
}
