/*
 * Data object for one Tbb entry, serialized through DataContract with its number, parent
 * reference, kind and description. It starts with status neu and turns read-only as soon as Status
 * holds anything else. Name is shown with an "Eintrag n:" prefix built from Nummer, and setting
 * Name strips such a prefix again. A value that is read and written back therefore does not
 * collect repeated prefixes.
 */
using System;
using System.Runtime.Serialization;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Eintrag im Technischen Betriebsbuch, aufgebaut wie ein EtbEintrag.
    /// </summary>
    [Serializable]
    [DataContract]
    class TbbEintrag : TactDataObject
    {
        #region private Felder
        int nummer;
        int parententry;
        TbbTyp art;
        string beschreibung;
        #endregion

        #region constructor

        public TbbEintrag()
            : base()
        {
            Status = TbbEntryState.neu.ToString();
            // Null heißt: der Eintrag ergänzt keinen anderen.
            ParentEntry = 0;
            beschreibung = string.Empty;
        }

        #endregion

        #region public Properties

        [DataMember]
        public int Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        /// <summary>
        /// Referenz auf den Eintrag der ergänzt wird.
        /// </summary>
        [DataMember]
        public int ParentEntry
        {
            get { return parententry; }
            set { parententry = value; }
        }

        [DataMember]
        public TbbTyp Art
        {
            get { return art; }
            set { art = value; }
        }

        [DataMember]
        public string Beschreibung
        {
            get { return beschreibung; }
            set { beschreibung = value; }
        }

        #endregion

        #region general overrides

        public override string Name
        {
            get
            {
                // With Nummer 3 and stored name "Pumpe" this reads "Eintrag 3: Pumpe"; with no
                // stored name it reads "Eintrag 3:".
                if (!string.IsNullOrEmpty(base.Name)) return string.Format("Eintrag {0}: {1}", nummer.ToString(), base.Name);
                else return string.Format("Eintrag {0}:", nummer.ToString());
            }
            // The removed prefix may carry a negative number and takes the following spaces with
            // it, so "Eintrag -1:  Pumpe" stores "Pumpe"; a value without the prefix is stored
            // unchanged.
            set
            {
                // Wie beim EtbEintrag wird das Präfix "Eintrag n:" beim Schreiben wieder abgeschnitten.
                base.Name = System.Text.RegularExpressions.Regex.Replace(value, @"^Eintrag -?\d+:", "").TrimStart(' ');
            }
        }

        public override bool IsReadOnly
        {
            get { return Status != TbbEntryState.neu.ToString(); }
        }

        #endregion
    }
}
