/*
 * Collects the application's fixed German texts: default names for new projects and operations,
 * names of the books and views, window and workspace captions, the local server address, file
 * dialog filters and user messages. All are const, so their values are compiled into every place
 * that uses them.
 */
namespace Welvaza.MiroZa.Helper
{
    public static class FSStrings
    {
        public const string newProjectName = "neues Projekt";
        public const string newEinsatzName = "neuer Einsatz";
        /// <summary>
        /// Filter strings use the dialog format description|pattern, with several patterns
        /// separated by semicolons.
        /// </summary>
        public const string FileFilter = "elrinia Projekt (*.spp)|*.spp";
        public const string BitmapFilter = "Bilder |*.jpg;*.png";
        public const string personal = "Personal";
        public const string etb = "Einsatztagebuch";
        public const string tbb = "Techn. Betriebsbuch";
        public const string log = "Logbuch";
        public const string auftraege = "Auftraege";
        public const string karte = "Lagekarte";
        public const string vorlage = "Vorlage";
        public const string unzugeordnet = "Unzugeordnet";
        public const string meldung = "Meldungen";
        //Caption Fenster
        public const string appTitle = "elrinia";
        public const string wsProject = "Projekt";
        public const string wsPersonal = "S1";
        public const string wsTBB = "TBB";
        public const string wsLog = "Log";
        public const string wsRem = "Erinnerung";
        public const string wsRep = "Berichte";

        //message Server
        public const string dvLocalUser = "LokalerNutzer";
        /// <summary>
        /// A net.tcp address on localhost.
        /// </summary>
        public const string ServerUri = "net.tcp://localhost/elrinia";
       
        //Text Messages
        public const string FSBONamePresent = "Dieser Name wird bereits verwendet";
        /// <summary>
        /// Contains a line break between the two sentences.
        /// </summary>
        public const string ComConnectFailed = "Verbindungsanfrage fehlgeschlagen.\r\n Anfrage abgelehnt oder falsche Anmelde-Daten.";
        public const string ObjectLocked = "Objekt wird gerade bearbeitet oder ist gesperrt!";
        public const string NoHelp = "Die Hilfe wurde nicht gefunden. Im elrinia Verzeichnis unter Resources Ordner Help prüfen.";
    }
}
