/*
 * Carries accounting transactions and queues print jobs as JSON files on disk. ABMTransaction
 * holds a company, user, header and text lines, and Lines starts as an empty array rather than
 * null. Save writes a PrintJob into the queue folder as a .job file. GetPrintFiles lists queued
 * files oldest first, and MarkFileAsWIP renames one to .tmp so later listings skip it.
 * MoveItToArchive or MoveItToFailed then files it away under a .job name again, and ClearOldFiles
 * deletes archived and failed jobs created more than three months ago.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ABM.Transaction;
using DrateVex.Interface.LabelPrinting;
using Newtonsoft.Json;
using AbmTransactionProcessor.Config;

namespace ABMProcessor
{
    public class ABMTransaction
    {
        public int Company { get; set; }
        public int User { get; set; }
        public TransactionHeader Header { get; set; }
        public string[] Lines { get; set; }

        public ABMTransaction()
        {
            Lines = new string[] { };
        }
    }

    public class PrintJob
    {
        private Random rnd;

        public PrintFormDetails Details { get; set; }
        
        public PrintJob()
        {
            // The seed is the current tick count modulo 100000 plus 2222, so it lies between 2222
            // and 102221; it only feeds the random suffix of saved file names.
            rnd = new Random((int)(DateTime.Now.Ticks % 100000) + 2222);
            Details = new PrintFormDetails();
        }
        public override string ToString()
        {
            return Details.ToString();
        }

        public string Save()
        {
            // The name is reference, form id, a yyyyMMddHHmmss stamp and a random number from 0 to
            // 99998, so reference A1 and form 7 give A1_7_<stamp>_<n>.job; the suffix makes a
            // clash between two jobs saved in the same second unlikely.
            var filename = AppSettings.PrintFormQueueFolder + Details.Reference + "_" + Details.FormId.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_"
                + rnd.Next(99999).ToString() + ".job";

            // Json.NET writes public properties, so the private generator is not stored and only
            // Details goes into the file.
            var json = JsonConvert.SerializeObject(this);
            File.WriteAllText(filename, json);
            return filename;
        }

        public static PrintJob Load(string fileName)
        {
            var json = File.ReadAllText(fileName);
            return JsonConvert.DeserializeObject<PrintJob>(json);
        }

        
        public static IEnumerable<string> GetPrintFiles()
        {
            return Directory.EnumerateFiles(AppSettings.PrintFormQueueFolder, "*.job", SearchOption.TopDirectoryOnly)
                .Select(t => new FileInfo(t)).OrderBy(t => t.CreationTimeUtc).Select(t => t.FullName);
        }

        public static void MoveItToFailed(string filename)
        {
            // ChangeExtension turns a .tmp work file back into .job with the same base name before
            // it moves into the failed folder.
            var newFileName = AppSettings.PrintFormFailedFolder + Path.GetFileName(Path.ChangeExtension(filename, ".job"));
            MoveFile(filename, newFileName);
        }

        public static void MoveItToArchive(string filename)
        {
            var newFileName = AppSettings.PrintFormArchivedFolder + Path.GetFileName(Path.ChangeExtension(filename, ".job"));
            MoveFile(filename, newFileName);
        }

        public static void ClearOldFiles()
        {
            var log = Logger.GetLogger(typeof(PrintJob));

            var files = new List<FileInfo>();
            files.AddRange(
                Directory.EnumerateFiles(AppSettings.PrintFormFailedFolder, "*.job", SearchOption.TopDirectoryOnly)
                .Select(t => new FileInfo(t)).Where(t => t.CreationTime < DateTime.Now.AddMonths(-3)));

            files.AddRange(
               Directory.EnumerateFiles(AppSettings.PrintFormArchivedFolder, "*.job", SearchOption.TopDirectoryOnly)
               .Select(t => new FileInfo(t)).Where(t => t.CreationTime < DateTime.Now.AddMonths(-3)));

            // A file that cannot be deleted is logged and the remaining files are still tried.
            files.ForEach(t => { try { File.Delete(t.FullName); log.Info("Deleted old archived file: " + t.FullName); } catch (Exception ee) { log.Error("Failed to delete file: " + t.FullName, ee); } });
        }

        public static string MarkFileAsWIP(string file)
        {
            var newFileName = Path.ChangeExtension(file, ".tmp");
            MoveFile(file, newFileName);
            return newFileName;
        }

        private static void MoveFile(string file, string destination)
        {
            // An existing destination is deleted first, so a move replaces a file of the same name
            // instead of failing.
            if (File.Exists(destination))
                File.Delete(destination);

            File.Move(file, destination);
        }
    }
}
