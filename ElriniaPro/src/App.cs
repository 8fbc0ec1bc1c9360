/*
 * WPF application class that creates a file logger at startup, stops it at exit, and handles
 * unhandled dispatcher exceptions by showing a message and, when the log file opened, logging the
 * innermost exception. LogActive records whether that open succeeded.
 */
using System;
using System.Windows;
using Welvaza.Base.AppBasics;
using Welvaza.Base.Interfaces;

namespace ElriniaPro
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Assigned in StartLogging even when the file cannot be opened, so StopLogging always has
        /// an object to call.
        /// </summary>
        public static IAppLogger AppLogInterface;

        private bool LogActive;

        #region Application events

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            StartLogging();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            StopLogging();
            base.OnExit(e);
        }

        private void Application_DispatcherUnhandledException(object sender,
                System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show("Fehler in der Anwendung, speichern versuchen und neu starten, Logfile erzeugt.");
            if (LogActive)
            {
                Exception error = e.Exception;
                while (error.InnerException != null) error = error.InnerException;
                AppLogInterface.AddExceptionEntry(error);
            }
            // Handled also when logging is off or the entry could not be written, so the user
            // can save as the message asks.
            e.Handled = true;
        }

		#endregion

		#region logging 

		private void StartLogging()
        {
            AppLogInterface = new AppLogger();
            string logfile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,
                                "Resources\\Log\\");
            // Minute-level timestamp, so two starts within the same minute get the same file name.
            string datetime = DateTime.Now.ToString("yyyyMMdd_HH-mm") + "_";
            logfile += datetime;
            logfile += System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location) + ".log";
            if (!AppLogInterface.setFileName(logfile))
            {
                MessageBox.Show("Log File could not be opened. No log entries will be made!");
                // Keeps the exception handler from writing entries.
                LogActive = false;
                return;
            }
            LogActive = true;
        }

        private void StopLogging()
        {
            // Runs even when opening the log file failed.
            AppLogInterface.StopLogging();
        }

        #endregion
    }
}
