/*
 * Provides one lazily created log4net logger for the whole library. The first access to Log
 * creates the log folder and loads log4net's configuration from the application configuration. It
 * then moves every root file appender into that folder, keeping each file name, and remembers the
 * XML and plain-text log paths. The remaining methods write an exception together with the current
 * call stack, or open the plain-text log through the shell.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using log4net;
using log4net.Config;


namespace Evdania.Kostra.Common
{
    public static class Logger
    {
        private static log4net.ILog m_logger;
        private static readonly object lockObject = new object();
        /// <summary>
        /// Set during initialisation to the path of the appender whose file ends in .xml; it stays
        /// null until Log is first read.
        /// </summary>
        public static string LogFileXml;

        public static string LogFile;

        public static log4net.ILog Log
        {
            get
            {
                // The lock makes concurrent first callers run Init only once.
                lock (lockObject)
                {
                    if (m_logger == null)
                    {
                        Init();
                    }
                    return m_logger;
                }
            }
        }

        private static void Init()
        {
            string dirLogFile = HelperClassGeneral.GetLogFilePath();

            // CreateDirectory does nothing when the folder already exists.
            System.IO.Directory.CreateDirectory(dirLogFile);
            log4net.Config.XmlConfigurator.Configure();

            m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log4net.Config.XmlConfigurator.Configure();
            foreach (var appender in ((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).Root.Appenders)
            {
                if (appender is log4net.Appender.FileAppender)
                {
                    log4net.Appender.FileAppender fileAppender = (log4net.Appender.FileAppender)appender;

                    // Only the file name of the configured path is kept; a configured
                    // "logs\app.log" moves to the log folder as app.log.
                    FileInfo fileInfo = new FileInfo(fileAppender.File);

                    fileAppender.File = System.IO.Path.Combine(dirLogFile, fileInfo.Name);
                    // Every appender whose file does not end in .xml is stored in LogFile, so when
                    // there are several, the last one enumerated wins.
                    if (System.IO.Path.GetExtension(fileAppender.File).Equals(".xml", StringComparison.CurrentCultureIgnoreCase))
                    {
                        LogFileXml = fileAppender.File;
                    }
                    else
                    {
                        LogFile = fileAppender.File;
                    }
                    // Reopens the appender so the new file path takes effect.
                    fileAppender.ActivateOptions();
                }
            }
        }

        public static void LogException(Exception ex)
        {
            // Writes three Fatal entries: the message, the exception's stack trace, and the stack
            // at the point of logging.
            Log.Fatal(ex.Message);
            Log.Fatal(ex.StackTrace);
            Log.Fatal(CurrentStackCustomizedLog());
        }

        public static void ShowLogFile()
        {
            // Opens the plain-text log file with its associated application through the shell;
            // reading Log first runs Init, which sets LogFile when such an appender is configured.
            if (Log != null && LogFile != null)
            {
                System.Diagnostics.Process.Start(LogFile);
            }
        }

        public static String CurrentStackCustomizedLog()
        {
            StringBuilder lStrBldr = new StringBuilder();
            // Frames of Logger's own methods are dropped, so the result starts at the caller.
            StackTrace lStackTrc = new StackTrace(false);
            for (int i = 0; i < lStackTrc.FrameCount; i++)
            {
                StackFrame lStackMthd = lStackTrc.GetFrame(i);
                if (IsMethodToBeIncluded(lStackMthd))
                {
                    lStrBldr.AppendLine(MethodCallLog(lStackMthd));
                }
            }
            return lStrBldr.ToString();
        }

        private static Boolean IsMethodToBeIncluded(StackFrame p_StackMethod)
        {
            var lMthdBase = p_StackMethod.GetMethod();
            if (lMthdBase.DeclaringType == typeof(Logger))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Formats one frame as "Type.Method(ParamType name, ...)", for example "Foo.Save(String
        /// path)". It appends the file and line only when the frame carries a file name.
        /// </summary>
        private static String MethodCallLog(StackFrame p_MethodCall)
        {
            StringBuilder outStrBldr = new StringBuilder();
            MethodBase lCurntMthdBase = p_MethodCall.GetMethod();
            outStrBldr.Append(lCurntMthdBase.DeclaringType.ToString());
            outStrBldr.Append(".");
            outStrBldr.Append(p_MethodCall.GetMethod().Name);
            var lMthdParams = lCurntMthdBase.GetParameters();
            outStrBldr.Append("(");
            for (int i = 0; i < lMthdParams.Length; i++)
            {
                if (i > 0)
                {
                    outStrBldr.Append(", ");
                }
                ParameterInfo lMthdPrm = lMthdParams[i];
                outStrBldr.Append(lMthdPrm.ParameterType.Name);
                outStrBldr.Append(" ");
                outStrBldr.Append(lMthdPrm.Name);
            }
            outStrBldr.Append(")");
            String lFileName = p_MethodCall.GetFileName();
            if (!String.IsNullOrEmpty(lFileName))
            {
                outStrBldr.Append(" in ");
                outStrBldr.Append(lFileName);
                outStrBldr.Append(": line ");
                outStrBldr.Append(p_MethodCall.GetFileLineNumber().ToString());
            }
            return outStrBldr.ToString();
        }

    }
}
