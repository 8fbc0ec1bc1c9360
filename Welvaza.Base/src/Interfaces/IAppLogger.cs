using System;

namespace Welvaza.Base.Interfaces
{
    /// <summary>
    /// Protokoll der Anwendung in eine Logdatei. Jeder Aufruf ist ohne geöffnete Datei wirkungslos.
    /// </summary>
    public interface IAppLogger
    {
        /// <summary>
        /// Öffnet die Logdatei oder legt sie an; false, wenn das nicht geht.
        /// </summary>
        bool setFileName(string path);

        void AddInformationEntry(string entry);

        void AddErrorEntry(string entry);

        /// <summary>
        /// Schreibt die Ausnahme mit Meldung und Aufrufliste; true, wenn geschrieben.
        /// </summary>
        bool AddExceptionEntry(Exception exception);

        /// <summary>
        /// Schließt die Logdatei.
        /// </summary>
        void StopLogging();
    }
}
