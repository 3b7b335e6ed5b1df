using System.IO;
using System.Linq;
using System.Threading;
using ABM.Transaction;
using ABM.Transaction.Printing;
using AbmTransactionProcessor.Config;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests
{
    public class PrintFormTests : ServiceTest
    {
        private static bool Has(string folder, string pattern)
        {
            return Directory.GetFiles(folder, pattern).Any();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PrintForm2_queues_a_job_that_is_printed_and_archived(bool inProcess)
        {
            // The same outcome is expected whether the engine runs inside this process or outside
            // it.
            Configure(s => s.ExecuteTransactionEngineOCXInCurrentProcess = inProcess);
            var details = new PrintFormDetails { Company = 7, UserId = 3, FormType = FormType.Invoice, Reference = "INV-9", FormId = 2, FormTitle = "Tax invoice" };

            Assert.Equal("", Service.PrintForm2(JsonConvert.SerializeObject(details)));

            Assert.True(WaitFor(() => Has(AppSettings.PrintFormArchivedFolder, "INV-9_2_*.job")));
            // This matches FormPrinter's record line: the details' ToString, then company and
            // user.
            Assert.Contains("INV-9 Invoice 2 (Tax invoice) company=7 user=3", Record(PrintedForms));
            Assert.Empty(Directory.GetFiles(AppSettings.PrintFormQueueFolder));
        }

        [Fact]
        public void PrintForm_job_that_the_engine_refuses_goes_to_the_failed_folder()
        {
            Assert.Equal("", Service.PrintForm(7, 3, (int)FormType.CreditNote, "", 4, 0));

            Assert.True(WaitFor(() => Has(AppSettings.PrintFormFailedFolder, "_4_*.job")));
            Assert.Equal("", Record(PrintedForms));
            Assert.Empty(Directory.GetFiles(AppSettings.PrintFormArchivedFolder));
        }

        [Fact]
        public void With_SaveFormPrintJobsToAFolderOnly_the_job_stays_queued()
        {
            Configure(s => s.SaveFormPrintJobsToAFolderOnly = true);

            Assert.Equal("", Service.PrintForm(7, 3, 0, "INV-5", 1, 0));

            Assert.True(WaitFor(() => Has(AppSettings.PrintFormQueueFolder, "INV-5_1_*.job")));
            // Waits one more second so that a job handled late would have moved; it must still be
            // queued.
            Thread.Sleep(1000);
            Assert.True(Has(AppSettings.PrintFormQueueFolder, "INV-5_1_*.job"));
            Assert.Equal("", Record(PrintedForms));
        }
    }
}
