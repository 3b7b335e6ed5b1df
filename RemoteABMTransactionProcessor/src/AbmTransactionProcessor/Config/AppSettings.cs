using System.IO;

namespace AbmTransactionProcessor.Config
{
    /// <summary>
    /// Where the program keeps its files (beside its assemblies, so the service and Processor.exe
    /// share them), and the processor's settings in the INI file ConfigFileName.
    /// </summary>
    public class AppSettings
    {
        private readonly Utility.IniFileLight ini;

        public AppSettings()
        {
            ini = new Utility.IniFileLight(ConfigFileName);
            ini.Populate(this);
        }

        public void Save()
        {
            ini.WriteBack(this);
            ini.Save(ConfigFileName);
        }

        /// <summary>
        /// Every folder ends with a separator, since callers join file names by concatenation.
        /// </summary>
        public static string SettingsFolder
        {
            get { return Path.GetDirectoryName(typeof(AppSettings).Assembly.Location) + Path.DirectorySeparatorChar; }
        }

        public static string ConfigFileName
        {
            get { return SettingsFolder + "ABMRTP.ini"; }
        }

        public static string LogConfigFileName
        {
            get { return SettingsFolder + "ABMRTP.log4net.config"; }
        }

        public static string LogFileName
        {
            get { return SettingsFolder + "ABMRTP.log"; }
        }

        public static string PrintFormQueueFolder
        {
            get { return GetFolder("PrintQueue"); }
        }

        public static string PrintFormFailedFolder
        {
            get { return GetFolder("PrintFailed"); }
        }

        public static string PrintFormArchivedFolder
        {
            get { return GetFolder("PrintArchive"); }
        }

        private static string GetFolder(string name)
        {
            var folder = SettingsFolder + name + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Utility.Ini("processor", false)]
        public bool ExecuteTransactionEngineOCXInCurrentProcess { get; set; }

        [Utility.Ini("processor", false)]
        public bool SaveFormPrintJobsToAFolderOnly { get; set; }

        /// <summary>
        /// Seconds between two print jobs run through Processor.exe.
        /// </summary>
        [Utility.Ini("processor", 0)]
        public int WaitBetweenPrintJobs { get; set; }

        /// <summary>
        /// Folder that the accounting engine imports costing files (.toa) from.
        /// </summary>
        [Utility.Ini("processor", "")]
        public string TransactionFolder { get; set; }

        [Utility.Ini("processor", 0)]
        public int ExportId { get; set; }

        [Utility.Ini("processor", 30)]
        public int WaitForImportCostingFileToDisappear { get; set; }

        /// <summary>
        /// "net use" commands run at start, separated by '&amp;' or line breaks.
        /// </summary>
        [Utility.Ini("processor", "")]
        public string StartupScript { get; set; }
    }
}
