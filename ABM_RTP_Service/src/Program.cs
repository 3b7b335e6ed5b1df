/*
 * Entry point for a Windows service executable that also installs, removes, starts and stops
 * itself. Command-line arguments are checked first, and any recognised one ends the process
 * without running the service. Otherwise old print-job files are cleared. The service then runs
 * under the service control manager, unless the "interactive" argument is given in a user session.
 * In that case it is driven from the console by calling its protected OnStart and OnStop through
 * reflection. Installing asks for credentials and keeps reopening the dialog after failures.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace ABM_RTP_Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // One shared service array is passed to every helper; ServiceExists reads only element
            // 0.
            var ServicesToRun = new ServiceBase[] 
			{ 
				new Service() 
			};

            // True when any argument was recognised or when handling one threw, so the service is
            // never run after an install, stop or failed command.
            if (HandleStart(ServicesToRun)) return;
            // Cleanup failures are swallowed so they cannot keep the service from running.
            try
            {
                // remove old files
                ABMProcessor.PrintJob.ClearOldFiles();
            }
            catch
            {
            }
            // Without the "interactive" argument, a console launch still goes to ServiceBase.Run.
            // The match here ignores case, as HandleStart's lowercasing does.
            if (Environment.UserInteractive &&
                    Environment.GetCommandLineArgs().Contains("interactive", StringComparer.OrdinalIgnoreCase))
            {
                AbmTransactionProcessor.Config.Logger.EventLogInfo("Initialising service [UserInteractive]...", 1);
                try
                {
                    RunInteractiveServices(ServicesToRun);

                }
                catch (Exception ex)
                {
                    AbmTransactionProcessor.Config.Logger.EventLogInfo(String.Format("Error while running the service interactively. {0}", ex.Message), 1);
                }
            }
            else
            {
                ServiceBase.Run(ServicesToRun);
            }
        }

        /// <summary>
        /// Stops any installed copy so two instances do not run together, starts the in-process
        /// one, and waits for Enter. It then stops that instance and restarts the installed service
        /// through the service control manager. Exceptions, for example from controlling a service
        /// that is not installed, reach Main's catch.
        /// </summary>
        static void RunInteractiveServices(ServiceBase[] servicesToRun)
        {
            Console.WriteLine();
            Console.WriteLine("Start the services in interactive mode.");

            // Call Stop in case it is already running.
            StopServices(servicesToRun);

            Console.WriteLine("Initialising service.");
            // OnStart is protected, hence the NonPublic instance lookup. The method is found on
            // ServiceBase, but Invoke dispatches to the Service override.
            var onStartMethod = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.Write("Starting {0} ... ", service.ServiceName);
                // OnStart takes a string array, so an empty array stands in for start parameters.
                onStartMethod.Invoke(service, new object[] { new string[] { } });
                Console.WriteLine("Started");
            }
            Console.WriteLine();


            Console.WriteLine("Press the Enter key to stop interactive mode and restart service...");
            Console.ReadLine();
            Console.WriteLine();

            var onStopMethod = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.Write("Stopping {0} ... ", service.ServiceName);
                // OnStop is parameterless, so no arguments are passed.
                onStopMethod.Invoke(service, null);
                Console.WriteLine("Stopped");
            }
            Console.WriteLine();

            Console.WriteLine("Restarting service in normal mode...");
            StartServices(servicesToRun);
            // Keeps the process alive three seconds after the start request before Main returns.
            Thread.Sleep(3000);
        }

        /// <summary>
        /// Each argument is trimmed and lowercased, so " Install" matches. Several recognised
        /// arguments run in the order given, so "uninstall install" reinstalls. Any exception stops
        /// processing the remaining arguments.
        /// </summary>
        static bool HandleStart(ServiceBase[] ServicesToRun)
        {
            // Setup event log before anything!

            var handled = false;
            try
            {
                // try to configure event log - this is usually done by the installer but may fail!
                try
                {
                    // A failure here is only logged, so argument handling still goes ahead.
                    AbmTransactionProcessor.Config.Logger.ConfigureEvents();
                }
                catch (Exception ex)
                {
                    AbmTransactionProcessor.Config.Logger.GetLogger(typeof(Program)).Error("Error creating event object", ex);
                }



                foreach (var arg in Environment.GetCommandLineArgs())
                {
                    var key = arg.Trim().ToLower();
                    if (key == @"install")
                    {
                        Program.InstallService(ServicesToRun);
                        handled = true;
                    }
                    // Only the first service's name is checked, and the argument counts as handled
                    // even when nothing is installed.
                    if (key == @"install_if_none")
                    {
                        if (!Program.ServiceExists(ServicesToRun))
                        {
                            Program.InstallService(ServicesToRun);
                        }
                        handled = true;
                    }

                    if (key == @"uninstall")
                    {
                        Program.UninstallService(ServicesToRun);
                        handled = true;
                    }
                    if (key == @"start")
                    {
                        Program.StartServices(ServicesToRun);
                        handled = true;
                    }

                    if (key == @"stop")
                    {
                        Program.StopServices(ServicesToRun);
                        handled = true;
                    }

                }

            }
            catch (Exception ex)
            {
                Console.Write(@"Error: " + ex.Message);

                AbmTransactionProcessor.Config.Logger.GetLogger(typeof(Program)).Error(ex);
                AbmTransactionProcessor.Config.Logger.EventLogError("Error: " + ex.Message);
                // Marked handled so that Main does not run the service after a failed command.
                handled = true;
            }
            return handled;
        }

        static bool ServiceExists(ServiceBase[] servicesToRun)
        {
            // "." is the local machine. The name comparison is exact and case-sensitive.
            return ServiceController.GetServices(".").FirstOrDefault(s => servicesToRun[0].ServiceName == s.ServiceName) != null;
        }

        /// <summary>
        /// The user name and password prefill the dialog. Cancelling it returns without installing.
        /// </summary>
        static void InstallService(ServiceBase[] ServicesToRun, bool showDialog = true, string userName = "", string password = "")
        {
            Console.Write(@"Installing service...");
            AbmTransactionProcessor.Config.Logger.EventLogInfo(@"Installing service...", 1);

            if (showDialog)
            {
                var form = new CredentialsForm();
                form.SetUsernamePassword(userName, password);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                userName = form.UserName;
                password = form.Password;
            }

            try
            {

                // The credentials are passed as installer context parameters alongside this
                // assembly's path. Failures arrive as InvalidOperationException with the
                // underlying cause as InnerException.
                ManagedInstallerClass.InstallHelper(new string[]
		        {
			        @"/user=" + userName, 
			        @"/password=" + password,
			        Assembly.GetExecutingAssembly().Location
		        });

            }
            catch (InvalidOperationException ex)
            {
                AbmTransactionProcessor.Config.Logger.GetLogger(typeof(Program)).Error(ex);
                if (ex.InnerException != null)
                    if (ex.InnerException is Win32Exception)
                    {
                        var iex = ex.InnerException as Win32Exception;
                        // "The specified service already exists": stopped, uninstalled and installed
                        // again once; the reinstall's own 1073 is shown below.
                        if (iex.NativeErrorCode == 1073 && showDialog)
                        {
                            try
                            {
                                Program.StopServices(ServicesToRun);

                            }
                            catch { }
                            try
                            {
                                Program.UninstallService(ServicesToRun);
                            }
                            catch { }
                            // Passing false for showDialog skips the dialog and this branch, so a
                            // second 1073 falls through to the message box below.
                            Program.InstallService(ServicesToRun, false, userName, password);

                            return;
                        }
                        MessageBox.Show(iex.Message, AbmTransactionProcessor.Config.AppInfo.Title + @" (" + iex.NativeErrorCode.ToString() + @")", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // After the error is shown, the dialog reopens with empty fields. This
                        // repeats until the install succeeds or the user cancels.
                        InstallService(ServicesToRun);
                        return;
                    }


                // A failure whose inner cause is not a Win32Exception gets the same show-and-retry
                // handling.
                MessageBox.Show(ex.Message, AbmTransactionProcessor.Config.AppInfo.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                InstallService(ServicesToRun);
            }
            catch (Exception ex)
            {
                // Other exception types are shown once, with no retry.
                AbmTransactionProcessor.Config.Logger.GetLogger(typeof(Program)).Error(ex);
                MessageBox.Show(ex.Message, AbmTransactionProcessor.Config.AppInfo.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        static void StartServices(ServiceBase[] ServicesToRun)
        {
            Console.Write(@"Starting service...");
            AbmTransactionProcessor.Config.Logger.EventLogInfo(@"Starting service...", 1);
            foreach (var toRun in ServicesToRun)
            {
                // Each service is controlled by name on the local machine. Start throws if the
                // service is not installed.
                var sc = new ServiceController(toRun.ServiceName);
                sc.Start();
                // Throws a timeout exception if the service is not running within 10 seconds.
                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
            }
        }
        static void UninstallService(ServiceBase[] ServicesToRun)
        {
            Console.Write(@"Uninstalling service...");
            AbmTransactionProcessor.Config.Logger.EventLogInfo(@"Uninstalling service...", 1);
            // "/u" removes the installers in this assembly. Errors propagate to the caller.
            ManagedInstallerClass.InstallHelper(new string[]
		        {
			        @"/u", 
			        Assembly.GetExecutingAssembly().Location
		        });
        }
        static void StopServices(ServiceBase[] ServicesToRun)
        {
            Console.Write(@"Stopping service...");
            AbmTransactionProcessor.Config.Logger.EventLogInfo(@"Stopping service...", 1);
            foreach (var toRun in ServicesToRun)
            {
                var sc = new ServiceController(toRun.ServiceName);
                // CanStop is false for an already stopped service, so Stop is skipped and the wait
                // returns at once. A running service that refuses stop requests makes the wait
                // time out after 10 seconds.
                if (sc.CanStop)
                    sc.Stop();
                sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
            }

        }

    }
}
