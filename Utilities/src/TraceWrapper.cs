/*
 * Sends diagnostic output through System.Diagnostics.Trace into a log file at Path.logPath.
 * initTraceListener must run after CommonOperations.initPaths has set that path. The static
 * LogException and LogCurrentStack methods write to whatever Trace listeners are registered, with
 * or without this file listener.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Utilities
{
    public class TraceWrapper
    {
        TextWriterTraceListener m_traceListener;
        FileStream m_traceLog;

        public void traceSystemInfo(String vs, String appInfo)
        {
            Trace.WriteLine("Version: " + vs);
            Trace.WriteLine("Application: " + appInfo);
            Trace.WriteLine("OS: " + Environment.OSVersion);
            Trace.WriteLine("Runtime: " + Environment.Version);
        }

        public void initTraceListener()
        {
            // Appends to an existing log rather than replacing it, and FileShare.Write lets other
            // writers open the file too.
            m_traceLog = new FileStream(Path.logPath, FileMode.Append, FileAccess.Write, FileShare.Write);
            m_traceListener = new TextWriterTraceListener(m_traceLog);
            Trace.Listeners.Add(m_traceListener);
            // AutoFlush pushes each Trace write to the file immediately.
            Trace.AutoFlush = true;
        }

        public void shutdownTraceListener()
        {
            m_traceLog.Flush();
            m_traceLog.Close();
            Trace.Listeners.Remove(m_traceListener);
        }

        public static void LogException(String msg, Exception e)
        {
            Trace.WriteLine(DateTime.Now + " " + msg);
            // Writing the exception object outputs its ToString, which includes the type, message
            // and stack trace.
            Trace.WriteLine(e);
        }

        public static void LogCurrentStack()
        {
            // Passing true requests file and line info. Where no symbols are available, the file
            // name is null and the line number is 0.
            StackTrace st = new StackTrace(true);
            for (Int32 i = 0; i < st.FrameCount; i++)
            {
                StackFrame sf = st.GetFrame(i);
                Trace.WriteLine(sf.GetMethod() + " at " + sf.GetFileName() + ":" + sf.GetFileLineNumber());
            }
        }
    }
}
