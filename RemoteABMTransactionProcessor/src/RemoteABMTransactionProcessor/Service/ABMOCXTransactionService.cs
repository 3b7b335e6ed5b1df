/*
 * Hosts the WCF service as a single shared instance and runs its print pipeline. The constructor
 * starts a dedicated thread that polls the printJobs queue filled by PrintForm and prints at most
 * one job per wake-up. The thread stops once the host's OnStopping event sets formCloseEvent. Each
 * job is saved to a file first; then it is left there, passed to an in-process print processor, or
 * handed to Processor.exe with a configurable pause between external prints. Import costing
 * transactions are written to a numbered .toa file in the transaction folder, and the caller then
 * waits for that file to disappear.
 */
using ABM.Transaction;
using ABM.Transaction.Printing;
using ABM_RTP_Common.Service;
using ABMProcessor;
using DrateVex.Interface.LabelPrinting;
using RenveTo;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;

namespace RemoteABMTransactionProcessor.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
                    AddressFilterMode = AddressFilterMode.Any)]
    public partial class ABMOCXTransactionService : IABMOCXTransactionService, IPrint
    {
        private readonly IHost host;
        private Thread printingThread;
        private log4net.ILog log;
        private const int EVENT_PRINT = 3;
        /// <summary>
        /// The queue is shared between WCF request threads, which enqueue, and the printing thread,
        /// which dequeues, hence the concurrent queue.
        /// </summary>
        private readonly ConcurrentQueue<PrintJob> printJobs = new ConcurrentQueue<PrintJob>();
        /// <summary>
        /// This event stays unset while the service runs; setting it ends the printing loop within
        /// about 200 ms.
        /// </summary>
        private readonly ManualResetEvent formCloseEvent = new ManualResetEvent(false);
        private readonly Random r = new Random();

        public delegate string OnPrintmethod(string templateName, string order, string extra, string user, byte[] xmlData);
        public delegate string OnPrintmethod2(Dictionary<string, string> keyValues, byte[] xmlData);

        public ABMOCXTransactionService(IHost host)
        {
            log = AbmTransactionProcessor.Config.Logger.GetLogger(this);
            this.host = host;
            host.OnStopping += (a, b) =>
            {
                formCloseEvent.Set();
            };
            // The thread starts in the constructor, so the service begins draining jobs as soon as
            // it is created.
            printingThread = new Thread(new ThreadStart(ABMPrinting));
            printingThread.Start();
        }
        private void ABMPrinting()
        {
            log.Info("Printing thread started");
            // WaitOne(200) both paces the polling and wakes early on shutdown. Jobs still queued
            // when the event is set are not printed by this loop.
            while (formCloseEvent.WaitOne(200) == false)
            {
                if (printJobs.Count != 0)
                {
                    try
                    {
                        PrintJob pj;
                        if (printJobs.TryDequeue(out pj))
                        {
                            log.Info("Dequeue printing job : " + pj.ToString());
                            Print(pj);

                            log.Info("Finished printing job : " + pj.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        // A failing job is logged and dropped, and the loop moves on to the next
                        // one.
                        log.Error("Error printing a job", e);
                    }
                }
            }
            log.Info("Printing thread closed");
        }
        /// <summary>
        /// This is static, so all instances share it. It is set only after a successful external
        /// print, and it starts at MinValue so the first print never waits.
        /// </summary>
        static DateTime lastPrint = DateTime.MinValue;

        private void Print(PrintJob pj)
        {
            var settings = new AbmTransactionProcessor.Config.AppSettings();

            log.Info("Storing print job to a file: " + pj.ToString());
            // The job is saved before any mode check, so every job leaves a file even when
            // printing is skipped or fails.
            var fileName = pj.Save();
            AbmTransactionProcessor.Config.Logger.EventLogInfo("Printing to file queue:" + pj.ToString(), EVENT_PRINT);
            if (settings.SaveFormPrintJobsToAFolderOnly)
            {
                return;
            }

            if (settings.ExecuteTransactionEngineOCXInCurrentProcess)
            {
                log.Info("Print InProcess: " + pj.ToString());
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Printing(InProcess): " + pj.ToString(), 1);
                new Processor.PrintProcessor().HandlePrintFile(fileName);
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Printing(InProcess) completed.", 1);
            }
            else
            {
                if (settings.WaitBetweenPrintJobs > 0)
                {
                    // Example: with WaitBetweenPrintJobs at 5 and the last external print 2
                    // seconds ago, dw is 3 seconds ahead and the thread sleeps about 3000 ms.
                    var dw = lastPrint.AddSeconds(settings.WaitBetweenPrintJobs);
                    if (dw > DateTime.Now)
                    {
                        int ms = (int)(dw - DateTime.Now).TotalMilliseconds;
                        if (ms > 0)
                        {
                            log.Info(string.Format("Waiting {0} ms out of {1} ms between prints.", ms, settings.WaitBetweenPrintJobs * 1000));
                            Thread.Sleep(ms);
                        }
                    }
                }
                log.Info("Print ExtProcess: " + pj.ToString());
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Printing(ExtProcess): " + pj.ToString(), 1);
                ProcessExecutor pe = new ProcessExecutor();
                var folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The saved file path is passed in quotes after -p -i so that paths with spaces
                // survive.
                pe.Execute(Path.Combine(folder, "Processor.exe"), @"-p -i """ + fileName + "\"");

                if (pe.Received.StartsWith("ERROR:"))
                {
                    AbmTransactionProcessor.Config.Logger.EventLogError("Printing(ExtProcess) completed with an error:" + pe.Received);
                    // The exception is thrown so the printing loop logs it; lastPrint is left
                    // unchanged for a failed job.
                    throw new Exception(pe.Received);
                }
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Printing(ExtProcess) completed.", 1);
                lastPrint = DateTime.Now;

            }
        }

        private void ProcessImportCostingFile(TransactionProcessor tps)
        {
            var appSettings = new AbmTransactionProcessor.Config.AppSettings();

            var exportFolder = appSettings.TransactionFolder;

            if (string.IsNullOrEmpty(exportFolder))
            {
                throw new Exception("Import Invoice: Export folder not configured. Please configure transaction processor!");
            }
            if (!exportFolder.EndsWith(@"\"))
            {
                exportFolder = exportFolder + @"\";
            }

            // The export id is incremented before the file is named, so each hand-off gets a new
            // number, and it is persisted below. Example: ExportId 41, AccountingRef "INV1",
            // company 2 and user 7 give PI_42_INV1_2_7.toa.
            appSettings.ExportId = appSettings.ExportId + 1;
            var baseFolder = Path.GetFullPath(exportFolder);
            exportFolder = exportFolder + string.Format("PI_{0}_{1}_{2}_{3}.toa", appSettings.ExportId,
                                                                    tps.Header.AccountingRef,
                                                                    tps.Company,
                                                                    tps.UserID);

            var targetFolder = Path.GetDirectoryName(Path.GetFullPath(exportFolder)) ?? "";
            // The file's folder must equal the export folder itself. An accounting reference with
            // path separators or ".." that would place the file elsewhere is rejected before
            // anything is written.
            if (!string.Equals(targetFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Import Invoice: Accounting reference is not a valid file name part.");
            }

            // AppendAllLines creates the file if it is absent and writes one line per transaction
            // line.
            File.AppendAllLines(exportFolder, tps.Lines);

            try
            {
                // A failed save is only logged; by this point the file has already been written.
                appSettings.Save();
            }
            catch (Exception e)
            {
                AbmTransactionProcessor.Config.Logger.EventLogError("Couldn't save configuration file.");
                log.Error("Couldn't save configuration file.", e);
            }

            WaitForFileToDissapear(exportFolder, appSettings.WaitForImportCostingFileToDisappear);

            // A file still present after the wait becomes an "INFO:" exception, which the Process
            // methods report as a delay rather than an error.
            if (File.Exists(exportFolder))//timeout
            {
                throw new Exception(string.Format("INFO:Import file was not processed withing {0} seconds. Label printing can't be done now.", appSettings.WaitForImportCostingFileToDisappear));
            }
        }

        void WaitForFileToDissapear(string outFileName, int timeout_in_seconds)
        {
            // i counts elapsed milliseconds in 200 ms steps. A timeout of 30 allows up to 150
            // sleeps, and a timeout of 0 or less returns at once.
            for (int i = 0; File.Exists(outFileName) && i < (timeout_in_seconds * 1000); i = i + 200)
            {
                Thread.Sleep(200);
            }
        }
    }
}
