using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AbmTransactionProcessor.Config;
using RemoteABMTransactionProcessor.Service;

namespace Backend.Tests
{
    /// <summary>
    /// A host whose Dispose raises OnStopping, as the service does when it stops.
    /// </summary>
    public sealed class TestHost : IHost, IDisposable
    {
        public event Action<object, EventArgs> OnStopping;

        public void Dispose()
        {
            OnStopping?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Each test starts from no settings, empty print folders and no engine records, with the
    /// service created as ServiceManager creates it.
    /// </summary>
    public abstract class ServiceTest : IDisposable
    {
        protected const string Posted = "ABM.Transaction.posted.txt";
        protected const string PrintedForms = "ABM.Transaction.printed.txt";
        protected const string PrintedLabels = "FastReport.printed.txt";

        private readonly TestHost host = new TestHost();
        protected readonly ABMOCXTransactionService Service;

        protected ServiceTest()
        {
            // File.Delete does nothing for an absent file, but the three print folders must
            // already exist, because Directory.GetFiles throws on a missing one.
            File.Delete(AppSettings.ConfigFileName);
            foreach (var name in new[] { Posted, PrintedForms, PrintedLabels })
                File.Delete(AppSettings.SettingsFolder + name);
            foreach (var folder in new[] { AppSettings.PrintFormQueueFolder, AppSettings.PrintFormFailedFolder, AppSettings.PrintFormArchivedFolder })
                foreach (var file in Directory.GetFiles(folder))
                    File.Delete(file);
            // The cast requires GetprintService to return an ABMOCXTransactionService.
            Service = (ABMOCXTransactionService)new ServiceManager(host).GetprintService();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        protected static void Configure(Action<AppSettings> change)
        {
            // Each call saves a new AppSettings after applying the change; the tests read saved
            // values back the same way, with new AppSettings().
            var settings = new AppSettings();
            change(settings);
            settings.Save();
        }

        protected static string Record(string name)
        {
            var file = AppSettings.SettingsFolder + name;
            // A missing record file reads as empty, which lets tests assert that nothing was
            // posted or printed.
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        protected static byte[] Labels(params string[] codes)
        {
            // Builds a DataSet named Labels holding a table Label with one column, Code, and one
            // row per code: Labels("A", "B") gives two rows. Writing the schema with the data lets
            // the reader rebuild the same table.
            var data = new DataSet("Labels");
            var table = data.Tables.Add("Label");
            table.Columns.Add("Code");
            foreach (var code in codes)
                table.Rows.Add(code);
            var stream = new MemoryStream();
            data.WriteXml(stream, XmlWriteMode.WriteSchema);
            return stream.ToArray();
        }

        protected static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked first, so a true one returns at once; otherwise it is
            // retried every 100 ms, returning false once more than the given seconds (30 by
            // default) have passed.
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
