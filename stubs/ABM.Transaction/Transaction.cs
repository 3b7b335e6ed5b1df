// Stand-in for the accounting engine's .NET library (namespace ABM.Transaction): it posts nothing
// to a real ledger, but checks its input and records what it posted, beside the running program.
using System;
using System.Collections.Generic;
using System.IO;
using ABM.Transaction.Printing;

namespace ABM.Transaction
{
    /// <summary>
    /// TransactionProcessor.Process throws an Exception when the header is missing or there are no
    /// lines, and otherwise appends Describe's text to a record file. That text is ToString, then
    /// company, user, accounting date and each line on its own line. TransactionProcessorDump and
    /// Record append to files the same way, adding a newline after each text.
    /// </summary>
    public class TransactionHeader
    {
        public enum TransactionType
        {
            Journal,
            ImportCosting
        }

        public DateTime AccountingDate { get; set; }
        public DateTime TradingDate { get; set; }
        public string AccountingRef { get; set; }
        public TransactionType Transaction { get; set; }
    }

    public class TransactionProcessor
    {
        public int Company { get; set; }
        public int UserID { get; set; }
        public TransactionHeader Header { get; set; }
        public List<string> Lines { get; } = new List<string>();

        public void Process()
        {
            if (Header == null)
                throw new Exception("The transaction has no header.");
            if (Lines.Count == 0)
                throw new Exception("The transaction has no lines.");
            Record.Append("ABM.Transaction.posted.txt", TransactionProcessorDump.Describe(this));
        }

        public override string ToString()
        {
            return Header == null ? "(no header)" : Header.Transaction + " " + Header.AccountingRef;
        }
    }

    public class PrintFormDetails
    {
        public int Company { get; set; }
        public int UserId { get; set; }
        public FormType FormType { get; set; }
        public PrintOptions PrintOptions { get; set; }
        public string Reference { get; set; }
        public int FormId { get; set; }
        public string FormTitle { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1} {2} ({3})", Reference, FormType, FormId, FormTitle);
        }
    }

    public static class TransactionProcessorDump
    {
        public static void Log(TransactionProcessor tp)
        {
            Record.Append("ABM.Transaction.dump.txt", Describe(tp));
        }

        public static void Log(PrintFormDetails details)
        {
            Record.Append("ABM.Transaction.dump.txt", "FORM " + details);
        }

        internal static string Describe(TransactionProcessor tp)
        {
            return string.Format("{0} company={1} user={2} date={3:yyyy-MM-dd}{4}{5}", tp, tp.Company, tp.UserID,
                tp.Header == null ? DateTime.MinValue : tp.Header.AccountingDate, Environment.NewLine, string.Join(Environment.NewLine, tp.Lines));
        }
    }

    internal static class Record
    {
        public static string Folder
        {
            get { return Path.GetDirectoryName(typeof(Record).Assembly.Location); }
        }

        public static void Append(string fileName, string text)
        {
            File.AppendAllText(Path.Combine(Folder, fileName), text + Environment.NewLine);
        }
    }
}
