using ABM_RTP_Common;
using System;
using System.Linq;
using System.Text;

namespace Processor
{
    /// <summary>
    /// Entry point: either saves stdin transaction data and processes it, or with -p handles print
    /// files; every failure ends up on stderr and the exit code stays 0.
    /// </summary>
    class Program
    {
        // we allow two flags on the command line; the outFile to write the input data to;
        // if empty the input data is written to a timestamped file in the default folder
        // and the inFile (used for printing jobs to specify the file name to be printed);
        // outFile (abbreviation 'o') and 
        // inFile (abbreviation 'i') 

        // let's add a third flag, print (abbreviation 'p') which determines whether we are printing or not.
        static int Main(string[] args)
        {
            string outFileName = "";
            string inFileName = "";

            bool hasPrintFlag = false;

            for (int i = 0; i < args.Count(); i++)
            {
                // Flags match case-insensitively and ignore surrounding spaces; a flag given last
                // with no value is skipped, and a repeated flag keeps its final value.
                if ((args[i].Trim().ToLower() == "-o") && i + 1 < args.Count())
                {
                    outFileName = args[i + 1];
                }
                if ((args[i].Trim().ToLower() == "-i") && i + 1 < args.Count())
                {
                    inFileName = args[i + 1];
                }
                // -p takes no value and wins over any -o, so stdin is never read when printing.
                if (args[i].Trim().ToLower() == "-p")
                {
                    hasPrintFlag = true;
                }
            }

            if (hasPrintFlag)
            {
                ExecutePrinting(inFileName);
            }
            else
            {
                Execute(outFileName);
            }

			// The process always exits with 0, even after an error, so callers must inspect stderr
			// for an "ERROR:" prefix to detect failure.
			Environment.Exit(0);
            return 0;
        }

        private static void ExecutePrinting(string inFileName)
        {
            try
            {
                // no file name was passed in, so handle all pending print files
                if (string.IsNullOrEmpty(inFileName))
                {
                    var printProcessor = new PrintProcessor();
                    printProcessor.HandlePrintFiles();
                }
                else
                {
                    // a file name was passed in, so handle just that file
                    var printProcessor = new PrintProcessor();
                    printProcessor.HandlePrintFile(inFileName);
                }

            }
            catch (Exception ex)
            {
                // some kind of critical failure occurred where we couldn't even log it; let's build a string and send it back over stderr
                StringBuilder errorMessage = new StringBuilder();

                errorMessage.AppendLine(ex.Message);

                // Unwinds the whole inner-exception chain so the root cause reaches stderr, one
                // message per line.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errorMessage.AppendLine(ex.Message);
                }

                Console.Error.Write("ERROR:" + errorMessage.ToString());
            }
            Console.Error.Close();
        }

        private static void Execute(string outFileName)
        {
            try
            {
                // Reads all of stdin before writing anything; empty input is still saved and
                // processed.
                string inputData = Console.In.ReadToEnd();
                if (!string.IsNullOrEmpty(outFileName))
                {
                    // writing the file at a user specified location, so just do that
                    System.IO.File.WriteAllText(outFileName, inputData);
                }
                else
                {
                    // no location specified, so write the file to the default folder with a timestamped name
                    try
                    {
                        // Timestamp has one-second resolution, so the random 1000-9998 suffix
                        // keeps runs in the same second apart, e.g. 240315093012_4821.txt. A
                        // failed save here is swallowed so processing still happens.
                        System.IO.File.WriteAllText(@"c:\temp\asp\" + System.DateTime.Now.ToString("yyMMddHHmmss") + "_" + new Random().Next(1000, 9999) + ".txt", inputData);
                    }
                    catch
                    {
                        // if this is not possible, just continue and
                        // no harm no foul
                    }
                }
                // Runs only after any requested -o write succeeded; a failure in that write skips
                // processing.
                TransactionProcessor.Process(inputData);
            }
            catch (Exception ex)
            {
                // some kind of critical failure occurred where we couldn't even log it; let's build a string and send it back over stderr
                StringBuilder errorMessage = new StringBuilder();

                errorMessage.AppendLine(ex.Message);

                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errorMessage.AppendLine(ex.Message);
                }

                Console.Error.Write("ERROR:" + errorMessage.ToString());
            }
            Console.Error.Close();
        }
    }
}
