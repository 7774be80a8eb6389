/*
 * Logging contract with six levels from Trace to Fatal, each taking a format string and params
 * arguments, plus an exception logger and an asynchronous log-file dump.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GartaTro.Logger
{
    public interface ILoggerService
    {
        void Trace(string text, params object[] args);

        void Debug(string text, params object[] args);

        void Info(string text, params object[] args);

        void Warn(string text, params object[] args);

        void Error(string text, params object[] args);

        void Fatal(string text, params object[] args);

        void LogException(Exception exception);

        Task DumpLogFile();
    }
}
