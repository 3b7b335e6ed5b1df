/*
 * Runs Processor.exe from the settings folder through ProcessExecutor, writing the given text to
 * its standard input and taking what it sends back. The tests check posting a JSON transaction,
 * printing queued jobs with -p, replies that start with ERROR:, and the five-minute timeout.
 */
using System.IO;
using System.Linq;
using ABM.Transaction;
using ABMProcessor;
using AbmTransactionProcessor.Config;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests
{
    public class ProcessorExeTests : ServiceTest
    {
        private static string Run(string arguments, string input = "")
        {
            // Received is expected to be empty on success and to start with ERROR: on failure.
            var executor = new ProcessExecutor { ToSend = input };
            executor.Execute(AppSettings.SettingsFolder + "Processor.exe", arguments);
            return executor.Received;
        }

        [Fact]
        public void Posts_the_transaction_on_standard_input_and_writes_a_copy_with_o()
        {
            var copy = Path.GetTempFileName();
            var json = JsonConvert.SerializeObject(new ABMTransaction { Company = 4, User = 9, Header = new TransactionHeader { AccountingRef = "J-1" }, Lines = new[] { "X|1" } });

            // -o names a file that should receive an exact copy of the JSON read from standard
            // input.
            Assert.Equal("", Run("-o \"" + copy + "\"", json));

            Assert.Equal(json, File.ReadAllText(copy));
            // Journal appears because the header sets no type, so it keeps the first enum member.
            Assert.Contains("Journal J-1 company=4 user=9", Record(Posted));
        }

        [Fact]
        public void Prints_every_queued_job_with_p()
        {
            // FormType is not set, so it defaults to Invoice, the first member; the record line
            // shows it.
            new PrintJob { Details = { Reference = "A-1", FormId = 1 } }.Save();
            new PrintJob { Details = { Reference = "A-2", FormId = 1 } }.Save();

            Assert.Equal("", Run("-p"));

            Assert.Empty(Directory.GetFiles(AppSettings.PrintFormQueueFolder));
            Assert.Equal(2, Directory.GetFiles(AppSettings.PrintFormArchivedFolder).Count());
            Assert.Contains("A-2 Invoice 1", Record(PrintedForms));
        }

        [Fact]
        public void Reports_a_failure_on_standard_error()
        {
            Assert.StartsWith("ERROR:", Run("", "{ not json"));
            // -i names a job file that does not exist, which must fail.
            Assert.StartsWith("ERROR:", Run("-p -i \"" + AppSettings.PrintFormQueueFolder + "none.job\""));
        }

        [Fact]
        public void A_program_that_hangs_with_standard_error_open_is_killed_after_five_minutes()
        {
            // sleep 310 runs longer than the five-minute limit, so this test itself takes over
            // five minutes.
            var error = Assert.Throws<System.Exception>(() => new ProcessExecutor().Execute("sleep", "310"));

            Assert.StartsWith("Timeout (5 min)", error.Message);
        }
    }
}
