/*
 * Accepts form and label print requests for the service. Form requests, sent as JSON or as
 * separate integers, are turned into PrintFormDetails, dumped, and put on the printJobs queue that
 * the background printing thread drains, so the caller gets an answer before anything prints.
 * Label requests print synchronously: Print2 reads an XML dataset, can repeat each row once per
 * copy, and drives a FastReport report once for each configured template whose Id matches the
 * request. GetTemplates lists the templates for a group and event. The print methods return an
 * empty string on success and an error text otherwise.
 */
using ABM.Transaction;
using ABM.Transaction.Printing;
using ABM_RTP_Common;
using ABM_RTP_Common.Service;
using RenveTo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;

namespace RemoteABMTransactionProcessor.Service
{
    public partial class ABMOCXTransactionService
    {
        /// <summary>
        /// Any failure here, including malformed JSON, is written to the event log and returned as
        /// the exception message instead of being thrown to the caller.
        /// </summary>
        public string PrintForm2(string printFormSerialisedData)
        {
            try
            {
                return PrintForm(JsonConvert.DeserializeObject<PrintFormDetails>(printFormSerialisedData));
            }
            catch (Exception e)
            {
                AbmTransactionProcessor.Config.Logger.EventLogError("Print Form Failed: " + e.Message);
                return e.Message;
            }
        }

        public string PrintForm(int company, int userId, int formtype, string reference, int formId, int options)
        {
            try
            {
                // Casting an int to an enum never throws, so an undefined formtype or options
                // value passes unchanged into the queued job.
                var ft = (FormType)formtype;
                var po = (PrintOptions)options;
                return PrintForm(new PrintFormDetails
                {
                    Company = company,
                    FormId = formId,
                    FormType = ft,
                    PrintOptions = po,
                    UserId = userId,
                    Reference = reference,
                });

            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                AbmTransactionProcessor.Config.Logger.EventLogError("Print Form Failed: " + e.Message);
                return e.Message;
            }
        }


        /// <summary>
        /// This only enqueues the job, so success means it was queued, not printed; the elapsed
        /// time covers the dump and the enqueue. The dump is best effort: a dump failure is logged
        /// and the job is still queued.
        /// </summary>
        public string PrintForm(PrintFormDetails printFormDetails)
        {
            int ticks = Environment.TickCount;
            try
            {
                log.Info("PRINTING: " + printFormDetails.Reference + " Type:" + printFormDetails.FormType.ToString() + "(" + printFormDetails.FormTitle + ") Id:" + printFormDetails.FormId.ToString());
                AbmTransactionProcessor.Config.Logger.EventLogInfo("PRINTING: " + printFormDetails.Reference + " Type:" + printFormDetails.FormType.ToString() + "(" + printFormDetails.FormTitle + ") Id:" + printFormDetails.FormId.ToString(), 1);

                try
                {
                    TransactionProcessorDump.Log(printFormDetails);
                }
                catch (Exception e)
                {
                    log.Error("Couldn't log print transaction. " + e.Message, e);
                }
                // The count is read before this job is added and may already be stale, because the
                // printing thread dequeues concurrently.
                log.InfoFormat("Adding job in queue, there are {0} outstanding jobs waiting to be printed", printJobs.Count);
                printJobs.Enqueue(new ABMProcessor.PrintJob() { Details = printFormDetails });


            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                AbmTransactionProcessor.Config.Logger.EventLogError("Print Form Failed: " + e.Message);
                return e.Message;
            }

            log.Info("SUCCESS:  (" + (Environment.TickCount - ticks).ToString() + "ms)");
            AbmTransactionProcessor.Config.Logger.EventLogInfo("Print Form processed in (" + (Environment.TickCount - ticks).ToString() + "ms).", 1);
            return "";
        }

        /// <summary>
        /// Wraps the positional arguments into PrintLabelParameters with one copy and delegates, so
        /// both entry points share Print2's behaviour.
        /// </summary>
        public string Print(string templateName, string order, string extra, string user, byte[] xmlData)
        {
            var pp = new DrateVex.Interface.LabelPrinting.PrintLabelParameters()
            {
                Order = order,
                Extra = extra,
                User = user,
                TemplateId = templateName,
                Copies = "1"
            };
            return Print2(pp.KeyValues, xmlData);

        }

        /// <summary>
        /// Returns "" when every matching template prints, or when none match. The first template
        /// that fails stops the loop and returns "ERROR: " plus the message, and later templates
        /// are not printed.
        /// </summary>
        public string Print2(Dictionary<string, string> fields, byte[] xmlData)
        {
            var report = new FastReport.Report();

            var parameters = new DrateVex.Interface.LabelPrinting.PrintLabelParameters(fields);

            DataSet dst = new DataSet();
            // ReadSchema means the XML must carry its own schema to build the tables. Malformed
            // XML throws out of this method, because this step is outside the per-template try.
            dst.ReadXml(new MemoryStream(xmlData), XmlReadMode.ReadSchema);

            var templates = new DrateVex.ProgramSettings().PrintTemplates
                                .Where(t => parameters.TemplateId == t.Id).ToList();

            var templatesStr = string.Join(" , ", templates.Select(t => t.Description));
            // With no matching template, the log names the raw TemplateId instead of an empty
            // description list.
            templatesStr = string.IsNullOrEmpty(templatesStr) ? parameters.TemplateId : templatesStr;

            log.Info(string.Format("Print Requested by {0}. Event: {1} E/I:{2}", parameters.User, templatesStr, parameters.Order));
            AbmTransactionProcessor.Config.Logger.EventLogInfo(string.Format("Print Requested by {0}. Event: {1} E/I:{2}", parameters.User, parameters.Event, parameters.Order), 1);

            var copies = parameters.GetCopies();

            // A copy count of 1 or less leaves the data as it is. Larger counts become extra rows
            // rather than printer copies, which is why PrintSettings.Copies is fixed to 1 below.
            if (copies > 1)
            {
                dst = SpreadDataSet(dst, copies);
            }
            foreach (var template in templates)
            {
                try
                {
                    AbmTransactionProcessor.Config.Logger.EventLogInfo(string.Format("Print to template {0}. Type: {1}", template.Description, LabelTemplateTypes.GetName(template.Name)), 1);
                    // The data is written as the template Id plus ".xml" under the settings
                    // folder, and this file is overwritten on each print for that template.
                    string fileName = AbmTransactionProcessor.Config.AppSettings.SettingsFolder + template.Id + ".xml";
                    log.DebugFormat("Writing data to a file. {0} ", fileName);
                    dst.WriteXml(fileName, XmlWriteMode.WriteSchema);
                    log.DebugFormat("Loading template {0} ", template.FileName);
                    // Loading into the same report object replaces the previous template's layout,
                    // so one instance serves every matching template.
                    report.Load(template.FileName);
                    report.PrintSettings.Copies = 1;
                    log.DebugFormat("Registering data");
                    // Templates must refer to their data source by the name "DRATEVEX"; a mismatch
                    // shows up as the print failure wrapped below.
                    report.RegisterData(dst, "DRATEVEX");
                    report.PrintSettings.ShowDialog = false;
                    report.AutoFillDataSet = true;
                    log.DebugFormat("Printing...");

                    try
                    {
                        report.Print();
                    }
                    catch (Exception reportException)
                    {
                        // The exception is rewrapped so the returned text names the template and
                        // points at field mapping; the outer catch turns it into the "ERROR: "
                        // result.
                        throw new Exception(string.Format("Unable to print to label template {0}.\n Check if fields are mapped correctly. Err: {1}",
                            template.Description, reportException.Message));
                    }
                }
                catch (Exception e)
                {
                    log.Error("Exception occurred (" + e.GetType().ToString() + "):" + e.Message, e);

                    AbmTransactionProcessor.Config.Logger.EventLogError(string.Format("Error during Print request:{0}", e.Message));


                    // The report is disposed on this early return, because the cleanup after the
                    // loop is skipped.
                    report.Dispose();
                    return "ERROR: " + e.Message;
                }
            }
            if (!templates.Any())
            {
                log.Info("Requested not handled: no matching templates");
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Requested not handled: no matching templates", 1);
            }

            report.Clear();
            report.Dispose();
            return "";
        }

        private DataSet SpreadDataSet(DataSet oldDataSet, int copies)
        {
            // Clone copies the schema and tables but no rows, which gives empty tables to refill.
            var newDataSet = oldDataSet.Clone();

            foreach (DataTable dt in newDataSet.Tables)
            {
                if (!dt.Columns.Contains("_CopyCount"))
                {
                    dt.Columns.Add("_CopyCount", typeof(int));
                }
                if (!dt.Columns.Contains("_CopyIndex"))
                {
                    dt.Columns.Add("_CopyIndex", typeof(int));
                }

                // Example: a table with rows A and B and copies 3 becomes A,A,A,B,B,B, with
                // _CopyIndex 1,2,3 for each source row and _CopyCount 3 on all six rows.
                foreach (DataRow dr in oldDataSet.Tables[dt.TableName].Rows)
                {
                    for (int i = 0; i < copies; i++)
                    {
                        dt.ImportRow(dr);
                        dt.Rows[dt.Rows.Count - 1]["_CopyCount"] = copies;
                        dt.Rows[dt.Rows.Count - 1]["_CopyIndex"] = (i + 1);
                    }
                }
            }

            return newDataSet;
        }
        /// <summary>
        /// Returns the templates that belong to the request's group and also support its event,
        /// each copied into a PrintLabelTemplate.
        /// </summary>
        public List<PrintLabelTemplate> GetTemplates(Dictionary<string, string> fields)
        {
            var templates = new DrateVex.ProgramSettings().PrintTemplates;
            var parameters = new DrateVex.Interface.LabelPrinting.PrintLabelParameters(fields);
            return templates.Where(t => t.BelongsToAGroup(parameters.Group) && t.SupportsEvent(parameters.Event))
                            .Select(t => new PrintLabelTemplate(t)).ToList();
        }

    }
}
