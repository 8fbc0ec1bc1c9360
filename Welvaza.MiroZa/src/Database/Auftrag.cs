/*
 * Models an order: a numbered text with author, sender, transmission kind, receipt and dispatch
 * times and a list of recipients, all marked for data-contract serialization. The constructor puts
 * it in state Erstellt with transmission kind offen and an empty recipient list. The Name override
 * wraps the base name with the order number, and its setter strips that prefix again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Welvaza.MiroZa.Helper;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Objekt für in Auftrag gegebene Tätigkeiten
    /// </summary>
    [Serializable]
    [DataContract]
    class Auftrag : TactDataObject
    {
        #region private Felder

        DateTime eingang;
        DateTime ausgang;
        string inhalt;
        string verfasser;
        string absender;
        string ueberm;
        /// <summary>
        /// Created in the constructor, so AddEmpfaenger works on a new order; setting Empfaenger
        /// replaces the whole collection.
        /// </summary>
        ObservableCollection<FsBaseObject> empfaenger;
        int nummer;

        #endregion

        #region constructor

        public Auftrag()
            : base()
        {
            // Status and Ueberm hold enum member names as text, so any comparison must use the
            // ToString text of AuftragState and UebermType.
            Status = AuftragState.Erstellt.ToString();
            ueberm = UebermType.offen.ToString();
            empfaenger = new ObservableCollection<FsBaseObject>();
        }

        #endregion

        #region public Properties

        [DataMember]
        public int Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        [DataMember]
        public string Inhalt
        {
            get { return inhalt; }
            set { inhalt = value; ObjectChanged("Inhalt", inhalt); }
        }

        [DataMember]
        public string Verfasser
        {
            get { return verfasser; }
            set { verfasser = value; OnPropertyChanged("Verfasser"); }
        }

        [DataMember]
        public string Absender
        {
            get { return absender; }
            set { absender = value; }
        }

        [DataMember]
        public string Ueberm
        {
            get { return ueberm; }
            set { ueberm = value; }
        }

        [DataMember]
        public DateTime Eingang
        {
            get { return eingang; }
            set { eingang = value; }
        }

        [DataMember]
        public DateTime Ausgang
        {
            get { return ausgang; }
            set { ausgang = value; }
        }

        [DataMember]
        public ObservableCollection<FsBaseObject> Empfaenger
        {
            get { return empfaenger; }
            set { empfaenger = value; }
        }

        public void AddEmpfaenger(FsBaseObject obj)
        {
            // Contains keeps a recipient from being listed twice. The check goes through the
            // Empfaenger property and the add through the field, but both refer to the same
            // collection.
            if (!Empfaenger.Contains(obj)) empfaenger.Add(obj);
        }

        #endregion

        #region general overrides

        public override string Name
        {
            get
            {
                // With Nummer 7 and base name "Bericht" this reads "Auftrag 7: Bericht"; an empty
                // or null base name gives just "Auftrag 7:".
                if (!string.IsNullOrEmpty(base.Name)) return string.Format("Auftrag {0}: {1}", nummer.ToString(), base.Name);
                else return string.Format("Auftrag {0}:", nummer.ToString());
            }
            set
            {
                // As in EtbEintrag, only the "Auftrag n:" prefix from the getter is cut off, so a
                // Name that was read can be written back without doubling the prefix.
                base.Name = System.Text.RegularExpressions.Regex.Replace(value, @"^Auftrag -?\d+:", "").TrimStart(' ');
            }
        }


        /// <summary>
        /// Orders carry no strength report, unlike TaktischesElement.
        /// </summary>
        public override bool HasStaerke
        {
            get { return false; }
        }

        #endregion
    }
}
