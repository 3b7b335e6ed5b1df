/*
 * Provides log4net loggers and writes to and reads from the Windows event log. The first GetLogger
 * call configures log4net from the log config file, creating that file from a built-in default
 * when it is absent, and later calls reuse that setup. ConfigureEvents removes two older event
 * sources and registers this program's source. AddEvent, EventLogError and EventLogInfo write
 * under that source, and GetEvents reads it back newest first.
 */
using log4net.Config;
using System;
using log4net;
using System.Diagnostics;
using System.IO;
using System.Diagnostics.Eventing.Reader;

namespace AbmTransactionProcessor.Config
{
    public static class Logger
    {

        private static bool _configured;
        /// <summary>
        /// Default log4net setup: the root level is DEBUG and it writes to a rolling file of up to
        /// 10000KB with two backups; %%LOGFILENAME%% is replaced by the log file path before the
        /// file is saved.
        /// </summary>
        const string defaultConfiguration = @"

        <log4net>
            <!-- A1 is set to be a ConsoleAppender -->
            <appender name=""A1"" type=""log4net.Appender.ConsoleAppender"">

                <!-- A1 uses PatternLayout -->
                <layout type=""log4net.Layout.PatternLayout"">
                    <conversionPattern value=""%-4timestamp [%thread] %-5level %logger %ndc - %message%newline"" />
                </layout>
            </appender>

	        <appender name=""RollingFile"" type=""log4net.Appender.RollingFileAppender"">
                <file value=""%%LOGFILENAME%%"" />
                <appendToFile value=""true"" />
                <lockingModel type=""log4net.Appender.FileAppender+MinimalLock"" />
                <maximumFileSize value=""10000KB"" />
                <maxSizeRollBackups value=""2"" />
                <layout type=""log4net.Layout.PatternLayout"">
                    <conversionPattern value=""%date [%thread] %-5level %logger [%ndc] - %message%newline"" />
                </layout>
            </appender>

          

            <!-- Set root logger level to DEBUG and its only appender to A1 -->
            <root>
                <level value=""DEBUG"" />
		        <appender-ref ref=""RollingFile"" />
            </root>
        </log4net>
        ";

        public static ILog GetLogger(object o)
        {
            return Logger.GetLogger(o.GetType());
        }

        public static ILog GetLogger(Type t)
        {
            if (!_configured)
            {
                // An existing config file is used as it is, so edits made to it are not
                // overwritten by the default.
                if (!File.Exists(AppSettings.LogConfigFileName))
                {
                    var config = defaultConfiguration.Replace("%%LOGFILENAME%%", AppSettings.LogFileName);
                    File.WriteAllText(AppSettings.LogConfigFileName, config);
                }

                XmlConfigurator.Configure(new FileInfo(AppSettings.LogConfigFileName));
                _configured = true;
            }
            return LogManager.GetLogger(t);
        }



        private const string EVENT_SOURCE = "ASP-ABM Remote Transaction Processor";


        private const string EVENT_NAME = "ASP-ABM Remote Transaction Processor";

        public static void EventLogError(string message)
        {
            AddEvent(message, EventLogEntryType.Error);
        }

        public static void EventLogInfo(string message, int eventid = 1)
        {
            AddEvent(message, EventLogEntryType.Information, eventid);
        }

        public static void ConfigureEvents()
        {         
            //Delete older one:
            try
            {
                // Any error from removing the older sources is ignored.
                EventLog.DeleteEventSource("ABM Remote Transaction Processor");
            }
            catch { }

            try
            {
                EventLog.DeleteEventSource("ASP-ABMRTP");
            }
            catch { }


            // The source is registered with a log of the same name, which is the log GetEvents
            // queries.
            if (!EventLog.SourceExists(EVENT_SOURCE))
            {
                try
                {
                    EventLog.DeleteEventSource(EVENT_SOURCE);
                }
                catch { }

                EventLog.CreateEventSource(
                    new EventSourceCreationData(EVENT_SOURCE,
                        EVENT_NAME));
            }

           
        }


        /// <summary>
        /// Reads newest first and skips events created at or before latest's time, but keeps
        /// reading after a skip. fnc gets each newer event with a zero-based index, and the return
        /// value is how many events reached fnc, also when an error stops the read. Example: with
        /// maxCount 2 and three newer events, fnc sees indexes 0 and 1, and 2 is returned.
        /// </summary>
        public static int GetEvents(Action<EventRecord, int> fnc, EventRecord latest = null, int maxCount = 1000)
        {
            var c = 0;
            try
            {
                var eventsQuery = new EventLogQuery(EVENT_SOURCE, PathType.LogName)
                {
                   ReverseDirection = true
                };

                var logReader = new EventLogReader(eventsQuery);
                logReader.BatchSize = 100;
               

                while (true)
                {
                    var logEvent = logReader.ReadEvent();
                    if (logEvent == null)
                    { return c; }

                    if (latest!=null && logEvent.TimeCreated <= latest.TimeCreated)
                        continue;
                 
                    fnc(logEvent, c++);
                    // The check runs after the increment, so at most maxCount events reach fnc.
                    if (c >= maxCount)
                        break;
                }

                logReader.CancelReading();
                
                return c;
            }
            catch (Exception ee)
            {
                Logger.GetLogger(typeof(Logger)).Error("Error getting events", ee);
            }
            return  c;
        }


        public static void AddEvent(string message, EventLogEntryType type = EventLogEntryType.Information, int eventId = 1)
        {
            
            try
            {
                // Category is fixed at 1, and any write failure is swallowed, so adding an event
                // never throws to the caller.
                EventLog.WriteEntry(EVENT_SOURCE, message
                    , type, eventId, 1);
               
            }
            catch (Exception)
            {
                
            }
            
        }
    }
}
