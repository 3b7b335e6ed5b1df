using System;
using System.IO;
using System.Threading.Tasks;
using ABM.Transaction;
using AbmTransactionProcessor.Config;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests
{
    public class TransactionTests : ServiceTest
    {
        private static string Header(string reference, TransactionHeader.TransactionType type = TransactionHeader.TransactionType.Journal)
        {
            return JsonConvert.SerializeObject(new TransactionHeader { AccountingRef = reference, Transaction = type, AccountingDate = DateTime.Today, TradingDate = DateTime.Today });
        }

        private static string Lines(params string[] lines)
        {
            return JsonConvert.SerializeObject(lines);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Process_posts_the_transaction_through_the_engine(bool inProcess)
        {
            Configure(s => s.ExecuteTransactionEngineOCXInCurrentProcess = inProcess);

            Assert.Equal("", Service.Process(7, 3, Header("INV-1"), Lines("L1|10", "L2|20")));

            var posted = Record(Posted);
            Assert.Contains("Journal INV-1 company=7 user=3", posted);
            Assert.Contains("L2|20", posted);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Process_returns_the_engines_refusal_as_an_error(bool inProcess)
        {
            Configure(s => s.ExecuteTransactionEngineOCXInCurrentProcess = inProcess);

            var reply = Service.Process(7, 3, Header("INV-2"), Lines());

            Assert.StartsWith("ERROR:", reply);
            Assert.Contains("no lines", reply);
            Assert.Equal("", Record(Posted));
        }

        private static string UseTransactionFolder(int waitSeconds)
        {
            // A new folder for each test, so a file left by an earlier run cannot be mistaken for
            // this one.
            var folder = Path.Combine(Path.GetTempPath(), "toa-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // waitSeconds limits how long Process waits for the written file to be removed.
            Configure(s => { s.TransactionFolder = folder; s.WaitForImportCostingFileToDisappear = waitSeconds; });
            return folder;
        }

        [Fact]
        public async Task Import_costing_writes_the_file_and_returns_once_the_engine_takes_it()
        {
            // The expected name is PI_, then the export id (1 after a fresh settings file),
            // reference, company and user: PI_1_SHIP-1_7_3.toa.
            var expected = Path.Combine(UseTransactionFolder(20), "PI_1_SHIP-1_7_3.toa");
            string[] taken = null;
            // Acts as the engine: it waits for the file, keeps its lines and deletes it, which
            // lets Process return.
            var engine = Task.Run(() =>
            {
                WaitFor(() => File.Exists(expected));
                taken = File.ReadAllLines(expected);
                File.Delete(expected);
            });

            // Process runs while the task waits, and should return only after the file has been
            // deleted.
            Assert.Equal("", Service.Process(7, 3, Header("SHIP-1", TransactionHeader.TransactionType.ImportCosting), Lines("A", "B")));

            await engine;
            Assert.Equal(new[] { "A", "B" }, taken);
            // The export id used in the file name is expected to be saved as 1 in the settings.
            Assert.Equal(1, new AppSettings().ExportId);
            // Import costing does not go through TransactionProcessor, so nothing is recorded as
            // posted.
            Assert.Equal("", Record(Posted));
        }

        [Fact]
        public void Import_costing_file_not_taken_in_time_gives_info_and_stays()
        {
            var folder = UseTransactionFolder(1);

            // With a one-second wait and nothing deleting the file, an INFO: reply is expected and
            // the file must stay in place.
            var reply = Service.Process(7, 3, Header("SHIP-2", TransactionHeader.TransactionType.ImportCosting), Lines("A"));

            Assert.StartsWith("INFO:", reply);
            Assert.True(File.Exists(Path.Combine(folder, "PI_1_SHIP-2_7_3.toa")));
        }

        [Fact]
        public void Import_costing_refuses_a_reference_that_leaves_the_folder()
        {
            var folder = UseTransactionFolder(1);

            // The reference holds separators and .. that would place the file above the folder;
            // the reply is this fixed error, and no file should be written there.
            var reply = Service.Process(7, 3, Header("x/../../SHIP-3", TransactionHeader.TransactionType.ImportCosting), Lines("A"));

            Assert.Equal("ERROR:Import Invoice: Accounting reference is not a valid file name part.", reply);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(folder), "SHIP-3_7_3.toa")));
        }
    }
}
