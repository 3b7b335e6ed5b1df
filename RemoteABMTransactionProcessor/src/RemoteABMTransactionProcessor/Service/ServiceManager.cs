/*
 * Manages the lifetime of the WCF host for the one ABMOCXTransactionService created in the
 * constructor. Start runs the configured startup commands, opens a ServiceHost on that instance,
 * and records the machine-based address as URI. It writes that address to ProgramSettings.Binding
 * when it has changed, and only then marks the manager as started. Stop closes the host, and Start
 * calls Stop first when already running, so Start also serves as a restart.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace RemoteABMTransactionProcessor.Service
{
    public class ServiceManager
    {
        private ServiceHost _serviceHost;
        public string URI { get; private set; }
        public bool Started { get; private set; }
        readonly IHost host;
        private log4net.ILog log;
        readonly ABMOCXTransactionService svc;

        /// <summary>
        /// Returns the same instance the host serves, so direct calls share its print queue.
        /// </summary>
        public IABMOCXTransactionService GetprintService()
        {
            return svc;
        }
        public ServiceManager(IHost host)
        {
            log = AbmTransactionProcessor.Config.Logger.GetLogger(this);
            Started = false;
            this.host = host;
            svc = new ABMOCXTransactionService(host);
        }

        public void Start()
        {
            try
            {
                // A restart reuses svc, so its queue and printing thread carry over.
                if (Started)
                    Stop();

                HandleStartupCommands();

                log.Info("Starting service...");

                // The address is built from the machine name and the fixed port 6420, and it is
                // used for logging, URI and the stored binding.
                var address = new Uri("http://" + Environment.MachineName + ":6420/ABMTransactionProcessor");

                _serviceHost = new ServiceHost(svc);
                URI = address.ToString();
                _serviceHost.Open();
                log.Info("Service started: " + address.ToString());
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Service started: " + address.ToString(), 1);

                var s = new DrateVex.ProgramSettings();
                // The binding is saved only when it changes, so settings are not rewritten on
                // every start.
                if (s.Binding != address.ToString())
                {
                    s.Binding = address.ToString();
                    s.Save();
                }

                Started = true;
            }
            catch (Exception e)
            {
                log.Error("Could not initialise service.", e);
                AbmTransactionProcessor.Config.Logger.EventLogError("Could not initialise service. Error\n" + e.Message);
                // Failures are logged twice and then rethrown with the same text, so Started stays
                // false.
                throw new Exception("Could not initialise service. Error\n" + e.Message);
            }
        }

        private void HandleStartupCommands()
        {
            var appSettings = new AbmTransactionProcessor.Config.AppSettings();
            // The script is split on newlines, carriage returns and '&', dropping empty pieces, so
            // "a&b\r\nc" yields three commands.
            char[] separators = { '\n', '\r', '&' };
            var toExecute = appSettings.StartupScript.Split(
                                    separators, StringSplitOptions.RemoveEmptyEntries);

            if (!toExecute.Any())
            {
                AbmTransactionProcessor.Config.Logger.EventLogInfo("No startup commands", 1);
            }
            foreach (var cmd in toExecute)
            {
                // A failing command is logged and the rest still run, so startup continues either
                // way.
                try
                {
                    var exitCode = Execute(cmd);
                    AbmTransactionProcessor.Config.Logger.EventLogInfo(string.Format("Command:({1}) executed {0}", (exitCode == 0 ? " successfully." : " with a error code " + exitCode + "."), cmd), 1);
                }
                catch (Exception e)
                {
                    AbmTransactionProcessor.Config.Logger.EventLogInfo(string.Format("Error running command : {0} Error:{1}", cmd, e.Message), 1);
                }
            }
        }
        /// <summary>
        /// Each entry runs as arguments to net use through cmd.exe. A leading "net use" is stripped
        /// first, so "net use Z: /delete" and "Z: /delete" run the same command.
        /// </summary>
        private static int Execute(string command)
        {
            try
            {
                command = command.Trim();
                if (command.StartsWith("net use", StringComparison.InvariantCultureIgnoreCase))
                {
                    command = command.Substring("net use".Length);
                }

                using (var p = new Process())
                {
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p.StartInfo.FileName = "cmd.exe";
                    p.StartInfo.Arguments = "/c net use " + command;
                    p.StartInfo.UseShellExecute = false;
                    p.Start();
                    p.WaitForExit();
                    return p.ExitCode;
                }
            }
            catch (Exception ex)
            {
                // A Win32Exception, such as when the process cannot be started, is returned as its
                // native error code, which HandleStartupCommands logs like a non-zero exit code.
                if (ex is Win32Exception)
                {
                    return (ex as Win32Exception).NativeErrorCode;
                }
                else
                {
                    throw;
                }
            }
        }
        public void Stop()
        {
            // Stop does nothing when the service is not started, so it is safe to call repeatedly.
            if (Started)
            {
                log.Info("Stopping service...");
                _serviceHost.Close();
                Started = false;
            }
        }
    }
}
