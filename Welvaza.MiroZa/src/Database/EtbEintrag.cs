/*
 * Models a log book entry: a number, content, remark, attachment text, kind and a reference to the
 * entry it supplements, all stored as data members. A new entry starts in state neu with the
 * current time and empty texts. Once its Status text is anything other than neu, IsReadOnly
 * reports it as read-only. Name puts "Eintrag" and the number in front of the base name, and the
 * setter removes that prefix.
 */
using System;
using System.Collections.Generic;


using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// EtbEinträge genügen der anerkannten Regeln der Technik. Sie dokumentieren immer Ereignisse näher auf Wort-, Zahlen- und Zahlenwörterebene. Formulierungen sind knapp und lassen keine Deutungsspielraum.
    /// </summary>
    [Serializable]
    [DataContract]
    class EtbEintrag : TactDataObject
    {
        #region private Felder
        int nummer;

        int parententry;
        EtbTyp art;
        string inhalt;
        string bemerkung;
        string anhang;
        #endregion

        #region constructor

        public EtbEintrag()
            : base()
        {
            // Zeitpunkt comes from the local clock at construction, not at the moment the entry is
            // stored.
            Status = EtbEntryState.neu.ToString();
            Zeitpunkt = System.DateTime.Now;
            ParentEntry = 0;
            // Inhalt, Bemerkung and Anhang start as empty strings rather than null.
            inhalt = string.Empty;
            bemerkung = string.Empty;
            anhang = string.Empty;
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
        /// Referenz auf den Eintrag der ergänzt/geändert wird.
        /// </summary>
        [DataMember]
        public int ParentEntry
        {
            get { return parententry; }
            set { parententry = value; }
        }

        [DataMember]
        public string Inhalt
        {
            get { return inhalt; }
            set { inhalt = value; }
        }
        [DataMember]
        public string Bemerkung
        {
            get { return bemerkung; }
            set { bemerkung = value; }
        }

        [DataMember]
        public EtbTyp Art
        {
            get { return art; }
            set { art = value; }
        }

        [DataMember]
        public string Anhang
        {
            get { return anhang; }
            set { anhang = value; }
        }
        
        #endregion

        #region general overrides

        public override string Name
        {
            get
            {
                // With Nummer 3 and base name "Brand" this reads "Eintrag 3: Brand"; an empty base
                // name gives "Eintrag 3:".
                if (!string.IsNullOrEmpty(base.Name)) return string.Format("Eintrag {0}: {1}", nummer.ToString(), base.Name);
                else return string.Format("Eintrag {0}:", nummer.ToString());
            }
            set
            {
                 // Only the prefix "Eintrag n:" is removed, so "Eintrag 3: Brand: Nord" stores
                 // "Brand: Nord". Text without the prefix is kept whole.
                 base.Name = System.Text.RegularExpressions.Regex.Replace(value, @"^Eintrag -?\d+:", "").TrimStart(' ');
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                // The comparison is on the enum name text. An entry therefore becomes read-only as
                // soon as its Status is erstellt, ergaenzt or any string other than neu.
                if (Status != EtbEntryState.neu.ToString()) return true;
                else return false;
            }
        }

        public override bool HasStaerke
        {
            // Log entries carry no strength report.
            get { return false; }
        }

        #endregion 
    }
}
