// Stand-in for the maker's UI framework: Framework.Utility.Logger appends lines to a log file.
using System;
using System.IO;
using Framework.Library.Enum;

namespace Framework.Utility
{
    public class Logger
    {
        private readonly string szLogFile;

        public Logger(string LogFile)
        {
            szLogFile = LogFile;
        }

        public void DoLog(LogSeverityLevel Level, string Message, bool WithTime)
        {
            string szLine = (WithTime ? DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") : "") + "[" + Level + "] " + Message;
            lock (this)
            {
                File.AppendAllText(szLogFile, szLine + Environment.NewLine);
            }
        }
    }
}
