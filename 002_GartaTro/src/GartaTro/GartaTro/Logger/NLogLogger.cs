/*
 * Wraps a named NLog logger behind ILoggerService and sets NLog up once per process with one file
 * target under the documents folder that takes every level from Trace to Fatal. Each log method
 * forwards to that logger. DumpLogFile flushes pending entries, reads the whole file and hands it,
 * base64-encoded, to the cache proxy for upload.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Autofac;
using GartaTro.Cache;
using GartaTro.Enums;
using GartaTro.Models;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace GartaTro.Logger
{
    /// <summary>
    /// Logger service writing to the app's log file through NLog.
    /// </summary>
    public class NLogLogger : ILoggerService
    {
        /// <summary>
        /// Guards the check-and-set of the global LogManager configuration, so two loggers built at
        /// once can't both install one.
        /// </summary>
        private static readonly object ConfigLock = new object();
        private readonly NLog.Logger logger;

        public static string LogFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "logs", "GartaTro.log");

        public NLogLogger(string loggerName = "GartaTro")
        {
            lock (ConfigLock)
            {
                // A configuration that already exists is left untouched, so the file target is
                // added only once.
                if (LogManager.Configuration == null)
                {
                    var config = new LoggingConfiguration();
                    var fileTarget = new FileTarget("file")
                    {
                        FileName = LogFilePath,
                        Layout = "${longdate}|${level:uppercase=true}|${logger}|${message}${onexception:|${exception:format=tostring}}",
                    };
                    config.AddRule(LogLevel.Trace, LogLevel.Fatal, fileTarget);
                    LogManager.Configuration = config;
                }
            }

            logger = LogManager.GetLogger(loggerName);
        }

        public void Trace(string text, params object[] args) => logger.Trace(text, args);

        public void Debug(string text, params object[] args) => logger.Debug(text, args);

        public void Info(string text, params object[] args) => logger.Info(text, args);

        public void Warn(string text, params object[] args) => logger.Warn(text, args);

        public void Error(string text, params object[] args) => logger.Error(text, args);

        public void Fatal(string text, params object[] args) => logger.Fatal(text, args);

        /// <summary>
        /// The exception's message becomes the log text, and the full exception fills the layout's
        /// onexception part.
        /// </summary>
        public void LogException(Exception exception) => logger.Error(exception, exception?.Message);

        /// <summary>
        /// Sends the current log file to the backend.
        /// </summary>
        public async Task DumpLogFile()
        {
            // Flushing first makes entries still held by NLog reach the file before it is read.
            LogManager.Flush();
            if (!File.Exists(LogFilePath))
            {
                return;
            }

            // The upload name carries the current UTC time as yyyyMMddHHmmss, so dumps made at
            // different seconds get different names.
            var fileData = new FileData
            {
                FileName = $"GartaTro-{DateTime.UtcNow:yyyyMMddHHmmss}.log",
                FileBase64Data = Convert.ToBase64String(File.ReadAllBytes(LogFilePath)),
            };

            await App.DiContainer.Resolve<ICacheProxy>().SaveAndPostItemAsync(Resource.FileUpload, null, fileData);
        }
    }
}
