/*
 * Writes timestamped log lines to one file per run, in a Log folder beside the running assembly.
 * The static initializer builds a single shared instance, and getLogger returns it whatever
 * category is passed. Messages whose level sorts after the threshold set by setLogLevel are
 * dropped.
 */
using System;
using System.IO;
using System.Reflection;

namespace LORRIRIA
{
    public class Logger
    {
        static string logFile_ = string.Empty;
        static FileStream logFileStream_;
        static StreamWriter logStreamWriter_;
        /// <summary>
        /// Declared after logFile_ on purpose. Static initializers run in textual order, so moving
        /// this line above logFile_ would let that field's empty initializer wipe the path the
        /// constructor sets.
        /// </summary>
        static Logger default_ = new Logger();
        static LogLevel currentLogLevel_;

        Logger()
        {
            string logFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Log");
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
            }
            // The file is named by start time to the second, so each run normally gets a new file.
            // If the name already exists, it is reopened and written from its start.
            logFile_ = Path.Combine(logFolder, "Log_" + DateTime.Now.ToString("yyyy-MM-dd#HH_mm_ss") + ".log");
            if (!File.Exists(logFile_))
            {
                logFileStream_ = File.Create(logFile_);
            }
            else
            {
                logFileStream_ = File.Open(logFile_, FileMode.Open, FileAccess.ReadWrite);
            }

            currentLogLevel_ = LogLevel.Info;

            logStreamWriter_ = new StreamWriter(logFileStream_);
            // Each line reaches the file at once, even if the writer is never closed.
            logStreamWriter_.AutoFlush = true;
        }

        public static void setLogLevel(LogLevel level)
        {
            currentLogLevel_ = level;
        }

        public void error(string txt)
        {
            error(txt, null);
        }

        public void error(string txt, Exception e)
        {
            log(txt, LogLevel.Error, e);
        }

        public void debug(string txt)
        {
            debug(txt, null);
        }

        public void debug(string txt, Exception e)
        {
            log(txt, LogLevel.Debug, e);
        }

        public void warning(string txt)
        {
            warning(txt, null);
        }

        public void warning(string txt, Exception e)
        {
            log(txt, LogLevel.Warning, e);
        }

        public void info(string txt)
        {
            info(txt, null);
        }

        public void info(string txt, Exception e)
        {
            log(txt, LogLevel.Info, e);
        }

        void log(string txt, LogLevel logLevel, Exception e)
        {
            // Relies on the LogLevel enum order: with the default Info threshold, a message passes
            // only if its level's value is not greater than Info's.
            if (logLevel <= currentLogLevel_)
            {
                string str = string.Format("[{0}] [{1}] {2}", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"), logLevel, txt);
                if (e != null)
                {
                    // Only the stack trace is appended, on its own line; the exception's message
                    // and type are not written.
                    str = string.Format("{0}\n{1}", str, e.StackTrace);
                }

                logStreamWriter_.WriteLine(str);
            }
        }

        public static Logger getLogger(Type category)
        {
            return default_;
        }
    }
}
