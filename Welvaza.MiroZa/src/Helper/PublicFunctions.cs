using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Welvaza.MiroZa.Helper
{
    ///<summary>
    /// Allgemeine Funktionen
    ///</summary>
    public static class PublicFunctions
    {
        ///<summary>
        /// Funktion Öffnet die Angeforderte Hilfeseite im Browser (Übersetzung der hmt-Seiten).
        ///</summary>
        public static void OpenHelp(String page)
        {
            String index;
            String appfile = System.Windows.Forms.Application.ExecutablePath;
            // Cuts the executable file name so the help folder is resolved beside the executable,
            // independent of the working directory.
            appfile = appfile.Remove(appfile.LastIndexOf("\\"));
            appfile += "\\Resources\\Help\\";
            // With no page given the index page is opened; note the local branch then appends
            // ".htm" to "index.hmt".
            if (String.IsNullOrEmpty(page)) page = "index.hmt";
            // CheckInternetConnection always returns false, so only the local help file branch is
            // reached.
            if (CheckInternetConnection()) //Link zur Website: Neue Hilfe
                index = "http://www.helpdesk.example/help" + page;       
            else //Verknüpfung zur Resource: Alte Hilfe
                index = appfile + page + ".htm";
            try
            {
                // Process.Start opens the path with its associated program; a missing file throws
                // and lands in the catch below.
                Process.Start(index);
            }
            catch (Exception)
            {
                MessageBox.Show("Die Hilfe wurde nicht gefunden. Im elrinia Verzeichnis unter Resources Ordner Help prüfen.", "elrinia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        ///<summary>
        /// Prüft die Internetverbindung
        /// derzeit überflüssig
        ///</summary>
        public static Boolean CheckInternetConnection() 
        {
            return false;
        }
    }
}
