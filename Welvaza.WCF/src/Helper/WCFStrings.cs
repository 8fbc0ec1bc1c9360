/*
 * Holds the fixed German texts for the WCF mode switch: command labels matching
 * ComHandlerCommands, the caption and failure messages that WcfComHandler shows in message boxes,
 * and two confirmation prompts whose line breaks are embedded in the strings.
 */
namespace Welvaza.WCF.Helper
{
    /// <remarks>
    /// Texte für WCF
    /// </remarks>
    public static class WCFStrings
    {
        public const string setClient = "Client";
        public const string setOffline = "Offline";
        public const string setService = "Service";

        public const string ComHandlerDisplayName = "WCF ComHandler";   

        public const string setClientFailedMessage = "Verbindung zum Service fehlgeschlagen.";
        public const string setServiceFailedMessage = "Service konnte nicht erstellt werden.";

        public const string setServerOfflineFailedClient = "Es bestehen noch Verbindungen zum Projekt! \r\nDies kann zu Fehlern bei den verbundenen Teilnehmern führen.\r\n Fortfahren ?"; 
        public const string setServiceSaveNotice = "Das Projekt sollte erst gespeichert werden\r\nJetzt speichern?"; 

    }
}
