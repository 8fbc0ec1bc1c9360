using System;
using System.Runtime.Serialization;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Erreichbarkeit einer Einheit: über welche Verbindung, unter welcher Nummer oder welchem Rufnamen.
    /// </summary>
    [Serializable]
    [DataContract]
    class Kontakt
    {
        [DataMember]
        public VerbindungType Verbindung { get; set; }

        /// <summary>
        /// Rufnummer oder Funkrufname
        /// </summary>
        [DataMember]
        public string Nummer { get; set; }
    }
}
