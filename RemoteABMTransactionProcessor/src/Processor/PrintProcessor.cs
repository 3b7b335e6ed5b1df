using System;
using System.Linq;
using ABM.Transaction.Printing;
using ABMProcessor;

namespace Processor
{
    /// <summary>
    /// Prints queued form jobs through the accounting engine: a job is marked as in progress,
    /// printed, and archived, or moved to the failed folder when printing fails.
    /// </summary>
    public class PrintProcessor
    {
        private readonly log4net.ILog log = AbmTransactionProcessor.Config.Logger.GetLogger(typeof(PrintProcessor));

        public void HandlePrintFiles()
        {
            foreach (var file in PrintJob.GetPrintFiles().ToList())
            {
                HandlePrintFile(file);
            }
        }

        public void HandlePrintFile(string file)
        {
            var wipFile = PrintJob.MarkFileAsWIP(file);
            try
            {
                var job = PrintJob.Load(wipFile);
                log.Info("Printing form: " + job);
                FormPrinter.Print(job.Details);
            }
            catch (Exception e)
            {
                log.Error("Printing failed: " + file, e);
                PrintJob.MoveItToFailed(wipFile);
                throw;
            }
            PrintJob.MoveItToArchive(wipFile);
        }
    }
}
