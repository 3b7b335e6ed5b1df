/*
 * Handles transaction requests for the service. Process creates a fresh AppSettings on each call
 * and uses it to choose between running the transaction engine in this process or in a separate
 * Processor.exe. Both paths parse the header and lines from JSON, convert the two header dates to
 * local time and dump the transaction best effort. ImportCosting transactions are routed to a file
 * hand-off instead of the engine. The result is "" on success, a message starting "INFO:" for a
 * delayed transaction, or one starting "ERROR:" for a failure.
 */
using ABM.Transaction;
using ABMProcessor;
using DrateVex.Interface.LabelPrinting;
using RenveTo;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace RemoteABMTransactionProcessor.Service
{
    public partial class ABMOCXTransactionService
    {
        public string Process(int company, int user, string headerJson, string linesJson)
        {
            if (new AbmTransactionProcessor.Config.AppSettings().ExecuteTransactionEngineOCXInCurrentProcess)
                return ProcessInt(company, user, headerJson, linesJson);
            return ProcessExt(company, user, headerJson, linesJson);
        }
        public string ProcessExt(int company, int user, string headerJson, string linesJson)
        {
            int ticks = Environment.TickCount;
            // JSON errors here are outside the try blocks, so they reach the caller as exceptions
            // instead of becoming an "ERROR:" result.
            var th = JsonConvert.DeserializeObject<TransactionHeader>(headerJson);
            var tlines = JsonConvert.DeserializeObject<string[]>(linesJson);
            // The dates arrive serialised and are shifted to this machine's local time before the
            // engine or the file sees them.
            th.AccountingDate = th.AccountingDate.ToLocalTime();
            th.TradingDate = th.TradingDate.ToLocalTime();

            var message = "REQUEST(ExtProcess): " + th.AccountingRef + " " + th.Transaction;
            log.Info(message);
            AbmTransactionProcessor.Config.Logger.EventLogInfo(message, 1);

            var tps = new TransactionProcessor()
            {
                Company = company,
                UserID = user,
                Header = th
            };

            tps.Lines.AddRange(tlines);
            try
            {
                log.Info("Dumping transaction");
                // Dump failures are logged and ignored, so a logging problem does not block the
                // transaction.
                TransactionProcessorDump.Log(tps);
            }
            catch (Exception e)
            {
                log.Error("Couldn't log transaction. " + e.Message, e);
                AbmTransactionProcessor.Config.Logger.EventLogError("Couldn't log transaction. " + e.Message);
            }

            try
            {
                // Import costing bypasses the engine. ProcessImportCostingFile can throw an
                // "INFO:" exception on timeout, which is handled below.
                if (tps.Header.Transaction == TransactionHeader.TransactionType.ImportCosting)
                {
                    log.Info("Handling import costing");
                    ProcessImportCostingFile(tps);

                }
                else
                {
                    log.Info("Processing Transaction...");

                    var file = new ABMTransaction()
                    {
                        Company = company,
                        User = user,
                        Header = th,
                        Lines = tlines
                    };

                    // The whole transaction is sent to Processor.exe as JSON in the ABMTransaction
                    // shape, and the executable is looked up beside this assembly.
                    ProcessExecutor pe = new ProcessExecutor() { ToSend = JsonConvert.SerializeObject(file) };
                    var folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    pe.Execute(Path.Combine(folder, "Processor.exe"), "");

                    // A child reply that begins with "ERROR:" is returned unchanged; any other
                    // reply counts as success.
                    if (pe.Received.StartsWith("ERROR:"))
                    {
                        AbmTransactionProcessor.Config.Logger.EventLogError("Transaction(ExtProcess) completed with an error:" + pe.Received);
                        return pe.Received;
                    }
                }
            }
            catch (Exception e)
            {
                // A message starting "INFO:" marks a delay rather than a failure, for example an
                // import costing file not picked up in time. It is returned as is, without the
                // "ERROR:" prefix, although it is still written to the event log as an error.
                if ((e.Message ?? "").StartsWith("INFO:"))
                {
                    AbmTransactionProcessor.Config.Logger.EventLogError("Transaction delayed. " + e.Message);
                    log.Warn(e.Message ?? "Unknown Error", e);
                    return e.Message;
                }

                AbmTransactionProcessor.Config.Logger.EventLogError("Couldn't process transaction. " + (e.Message ?? "Unknown Error"));
                log.Error((e.Message ?? "Unknown Error"), e);
                // Other failures get "ERROR:" prepended so callers can tell them apart from
                // "INFO:" delays.
                return "ERROR:" + e.Message;
            }
            log.Info("SUCCESS:  (" + (Environment.TickCount - ticks).ToString() + "ms)");
            AbmTransactionProcessor.Config.Logger.EventLogInfo("Transaction processed in (" + (Environment.TickCount - ticks).ToString() + "ms).", 1);
            return "";
        }

        /// <summary>
        /// This follows the same steps as ProcessExt, except that the engine runs through
        /// TransactionProcessor.Process on this thread. Engine exceptions therefore arrive directly
        /// in the catch below instead of through a reply string.
        /// </summary>
        public string ProcessInt(int company, int user, string headerJson, string linesJson)
        {
            int ticks = Environment.TickCount;
            var th = JsonConvert.DeserializeObject<TransactionHeader>(headerJson);
            var tlines = JsonConvert.DeserializeObject<string[]>(linesJson);
            th.AccountingDate = th.AccountingDate.ToLocalTime();
            th.TradingDate = th.TradingDate.ToLocalTime();

            var message = "REQUEST(InProcess): " + th.AccountingRef + " " + th.Transaction;
            log.Info(message);
            AbmTransactionProcessor.Config.Logger.EventLogInfo(message, 1);

            var tps = new TransactionProcessor()
            {
                Company = company,
                UserID = user,
                Header = th
            };
            tps.Lines.AddRange(tlines);

            try
            {
                log.Info("Dumping transaction");
                TransactionProcessorDump.Log(tps);
            }
            catch (Exception e)
            {
                log.Error("Couldn't log transaction. " + e.Message, e);
                AbmTransactionProcessor.Config.Logger.EventLogError("Couldn't log transaction. " + e.Message);
            }

            try
            {
                if (tps.Header.Transaction == TransactionHeader.TransactionType.ImportCosting)
                {
                    log.Info("Handling import costing");
                    ProcessImportCostingFile(tps);

                }
                else
                {
                    log.Info("Processing Transaction...");
                    tps.Process();
                }
            }
            catch (Exception e)
            {
                if ((e.Message ?? "").StartsWith("INFO:"))
                {
                    AbmTransactionProcessor.Config.Logger.EventLogError("Transaction delayed. " + e.Message);
                    log.Warn(e.Message ?? "Unknown Error", e);
                    return e.Message;
                }

                AbmTransactionProcessor.Config.Logger.EventLogError("Couldn't process transaction. " + (e.Message ?? "Unknown Error"));
                log.Error((e.Message ?? "Unknown Error"), e);
                return "ERROR:" + e.Message;
            }
            log.Info("SUCCESS:  (" + (Environment.TickCount - ticks).ToString() + "ms)");
            AbmTransactionProcessor.Config.Logger.EventLogInfo("Transaction processed in (" + (Environment.TickCount - ticks).ToString() + "ms).", 1);
            return "";
        }



    }

}
