using System;
using System.Runtime.Serialization;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Eintrag im Logbuch: wer welche Aktion ausgeführt hat und wann.
    /// </summary>
    [Serializable]
    [DataContract]
    class LogEintrag : FsBaseObject
    {
        #region private Felder
        string autor = string.Empty;
        string eintrag = string.Empty;
        DateTime zeitpunkt = DateTime.Now;
        #endregion

        #region public Properties

        /// <summary>
        /// Name des Nutzers oder Clients, der die Aktion ausgelöst hat
        /// </summary>
        [DataMember]
        public string Autor
        {
            get { return autor; }
            set { autor = value; }
        }

        /// <summary>
        /// Beschreibung der Aktion
        /// </summary>
        [DataMember]
        public string Eintrag
        {
            get { return eintrag; }
            set { eintrag = value; }
        }

        /// <summary>
        /// Zeitpunkt des Eintrags
        /// </summary>
        [DataMember]
        public DateTime Zeitpunkt
        {
            get { return zeitpunkt; }
            set { zeitpunkt = value; }
        }

        #endregion
    }
}
