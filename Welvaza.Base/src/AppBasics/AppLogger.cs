/*
 * Appends timestamped lines to a log file chosen through setFileName. One StreamWriter is shared
 * by all methods and guarded by a single lock, so entries, reopening and stopping from different
 * threads do not interleave. Until setFileName succeeds, and again after StopLogging, there is no
 * writer: entries are dropped, and AddExceptionEntry returns false.
 */
using System;
using System.IO;
using Welvaza.Base.Interfaces;

namespace Welvaza.Base.AppBasics
{
    /// <summary>
    /// Schreibt je Eintrag eine Zeile mit Zeitstempel und Art in die Logdatei.
    /// </summary>
    public class AppLogger : IAppLogger
    {
        #region Felder
        private StreamWriter writer;
        private readonly object sperre = new object();
        #endregion

        #region IAppLogger

        public bool setFileName(string path)
        {
            // The previous file is closed first, so a failed switch leaves no file open rather
            // than keeping the old one.
            StopLogging();
            try
            {
                StreamWriter neu = new StreamWriter(path, true);
                // AutoFlush pushes every line to disk as it is written, so the file is complete
                // even if StopLogging is never called.
                neu.AutoFlush = true;
                lock (sperre)
                {
                    writer = neu;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void AddInformationEntry(string entry)
        {
            Write("Information", entry);
        }

        public void AddErrorEntry(string entry)
        {
            Write("Fehler", entry);
        }

        public bool AddExceptionEntry(Exception exception)
        {
            // The entry spans several lines: full type name, message, then the stack trace, e.g.
            // "System.InvalidOperationException: kaputt" followed by the trace.
            return Write("Ausnahme", exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        public void StopLogging()
        {
            lock (sperre)
            {
                if (writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
            }
        }

        #endregion //IAppLogger

        #region Hilfsfunktionen

        /// <summary>
        /// Schreibt eine Zeile; false ohne geöffnete Datei oder bei einem Schreibfehler.
        /// </summary>
        private bool Write(string art, string text)
        {
            lock (sperre)
            {
                if (writer == null)
                {
                    return false;
                }
                try
                {
                    writer.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " " + art + ": " + text);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }
        }

        #endregion //Hilfsfunktionen
    }
}
