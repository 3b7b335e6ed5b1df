/*
 * Adds one process installer and one service installer. Installing creates the service named
 * Service.Name, with automatic start and the configured title as its display name.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ABM_RTP_Service
{
    /// <summary>
    /// Run by ManagedInstallerClass.InstallHelper: installs Service under the account given by the
    /// "user" and "password" parameters.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private readonly ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();

        public ProjectInstaller()
        {
            Installers.Add(processInstaller);
            Installers.Add(new ServiceInstaller
            {
                ServiceName = Service.Name,
                DisplayName = AbmTransactionProcessor.Config.AppInfo.Title,
                StartType = ServiceStartMode.Automatic
            });
        }

        /// <summary>
        /// The account is read here, not in the constructor, because the install context with its
        /// parameters is only available once installation runs.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            // User makes the install use Username and Password instead of a built-in account.
            processInstaller.Account = ServiceAccount.User;
            processInstaller.Username = Context.Parameters["user"];
            processInstaller.Password = Context.Parameters["password"];
            base.OnBeforeInstall(savedState);
        }
    }
}
