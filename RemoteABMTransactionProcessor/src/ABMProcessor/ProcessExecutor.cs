/*
 * Runs an external program, feeding ToSend to its standard input and capturing its standard error
 * into Received. Execute waits at most five minutes and kills the process on timeout, and it
 * throws when the exit code is not zero. Every failure is logged and rethrown, and the process is
 * disposed in all cases.
 */
using AbmTransactionProcessor.Config;
using System;
using System.Diagnostics;

namespace ABMProcessor
{
    public class ProcessExecutor
    {
        public string ToSend { get; set; }
        public string Received { get; set; }

        public void Execute(string filename, string arguments)
        {
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = filename;
                p.StartInfo.Arguments = arguments;

                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();

                p.StandardInput.Write(ToSend);
                // Closing stdin signals end of input to the child, which would otherwise wait for
                // more.
                p.StandardInput.Close();
                // Stderr is read in the background, so the five-minute wait below still ends a
                // child that hangs with stderr open.
                var received = p.StandardError.ReadToEndAsync();

                if (!p.WaitForExit(1000 * 60 * 5))
                {
                    Logger.GetLogger(this).Error("Timeout while executing process  (5 min). Killing the non responsive process:" + filename);
                    p.Kill();
                    throw new Exception("Timeout (5 min) while executing external process :" + filename);
                }
                // Received is set only after a timely exit and before the exit code is checked, so
                // the stderr text is kept even when a nonzero code throws.
                Received = received.Result;

                if (p.ExitCode != 0)
                {
                    throw new Exception("Unable to execute transaction processor error " + p.ExitCode.ToString());
                }

            }
            catch (Exception ee)
            {
                Logger.GetLogger(this).Error("Unable to execute external process:" + filename, ee);
                throw;
            }
            finally
            {
                p.Dispose();
            }
        }


    }
}
