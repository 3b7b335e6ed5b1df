using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using ABM.Transaction;
using AbmTransactionProcessor.Config;
using DrateVex;
using Newtonsoft.Json;
using RemoteABMTransactionProcessor;
using RemoteABMTransactionProcessor.Service;
using RenveTo;
using Xunit;

namespace Backend.Tests
{
    public class ServiceHostTests : ServiceTest
    {
        private static T Client<T>(string path)
        {
            // Creating a channel does not contact the server, so the channels can be made before
            // the service starts.
            return ChannelFactory<T>.CreateChannel(new BasicHttpBinding(), new EndpointAddress("http://localhost:6420/" + path));
        }

        [Fact]
        public void The_service_started_under_mono_service_answers_over_http_until_stopped()
        {
            var templateFile = Path.Combine(Path.GetTempPath(), "service-label.frx");
            File.WriteAllText(templateFile, "<Report/>");
            var settings = new ProgramSettings();
            settings.PrintTemplates.Add(new PrintTemplate { Id = "S1", Name = LabelTemplateTypes.ITEM_LABEL, FileName = templateFile, Events = "OnPrintItemLabel" });
            settings.Save();
            var transactions = Client<IABMOCXTransactionService>("ABMOCXTransactionService");
            var print = Client<IPrint>("ABMTransactionProcessor");

            // A new lock file name for each run, so no earlier run's lock file is reused.
            var lockFile = Path.Combine(Path.GetTempPath(), "abm-rtp-" + Guid.NewGuid().ToString("N") + ".lock");
            var service = Process.Start(new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + AppSettings.SettingsFolder + " ABM_RTP_Service.exe")
            {
                WorkingDirectory = AppSettings.SettingsFolder,
                UseShellExecute = false
            });
            try
            {
                // Polls until the saved settings show the binding on this machine's name and port
                // 6420, which the test takes to mean the service is up.
                Assert.True(WaitFor(() => new ProgramSettings().Binding == "http://" + Environment.MachineName + ":6420/ABMTransactionProcessor"));

                var header = JsonConvert.SerializeObject(new TransactionHeader { AccountingRef = "WEB-1" });
                // Process is called through the ServiceReference1 contract at the same address as
                // the other transaction calls.
                Assert.Equal("", Client<RemoteABMTransactionProcessor.ServiceReference1.IABMOCXTransactionService>("ABMOCXTransactionService").Process(5, 6, header, "[\"W|1\"]"));
                Assert.Equal("", transactions.PrintForm2(JsonConvert.SerializeObject(new PrintFormDetails { Reference = "WEB-2", FormId = 8 })));
                var fields = new Dictionary<string, string> { { "EVENT", "OnPrintItemLabel" }, { "TEMPLATEID", "S1" } };
                Assert.Equal(new[] { "S1" }, print.GetTemplates(fields).Select(t => t.Id));
                Assert.Equal("", print.Print2(fields, Labels("SKU-1")));

                // The form is printed after the reply comes back, so only its archived job file
                // shows that printing has finished.
                Assert.True(WaitFor(() => Directory.GetFiles(AppSettings.PrintFormArchivedFolder, "WEB-2_8_*.job").Any()));
                Assert.Contains("Journal WEB-1 company=5 user=6", Record(Posted));
                Assert.Contains("WEB-2 Invoice 8", Record(PrintedForms));
                Assert.Contains("Code=SKU-1", Record(PrintedLabels));
            }
            finally
            {
                // kill sends SIGTERM by default, letting mono-service stop the service; the test
                // then allows 30 seconds for the process to exit.
                Process.Start("kill", service.Id.ToString()).WaitForExit();
                Assert.True(service.WaitForExit(30000));
            }
            // The channel created before the service started must now throw a communication error.
            Assert.ThrowsAny<CommunicationException>(() => transactions.Process(5, 6, "{}", "[]"));
        }
    }
}
