using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Eingegangene Meldung mit Vorrangstufe und den Rollen (Sichtern), für die sie bestimmt ist.
    /// </summary>
    [Serializable]
    [DataContract]
    class Meldung : FsBaseObject
    {
        #region private Felder
        DateTime eingang;
        int nummer;
        string inhalt = string.Empty;
        string vorrangstufe = BosVorrangstufen.ohne.ToString();
        ObservableCollection<string> sichter = new ObservableCollection<string>();
        string sperrgrund = string.Empty;
        bool gesperrt;
        #endregion

        #region public Properties

        [DataMember]
        public DateTime Eingang
        {
            get { return eingang; }
            set { eingang = value; OnPropertyChanged("Eingang"); }
        }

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
            set { inhalt = value ?? string.Empty; OnPropertyChanged("Inhalt"); }
        }

        /// <summary>
        /// Name eines BosVorrangstufen-Wertes
        /// </summary>
        [DataMember]
        public string Vorrangstufe
        {
            get { return vorrangstufe; }
            set { vorrangstufe = value; OnPropertyChanged("Vorrangstufe"); }
        }

        /// <summary>
        /// Rollen (TaktNutzerRollen), die die Meldung sehen sollen
        /// </summary>
        [DataMember]
        public ObservableCollection<string> Sichter
        {
            get { return sichter; }
            set { sichter = value ?? new ObservableCollection<string>(); OnPropertyChanged("Sichter"); }
        }

        /// <summary>
        /// Grund, aus dem die Meldung gesperrt wird
        /// </summary>
        [DataMember]
        public string Sperrgrund
        {
            get { return sperrgrund; }
            set { sperrgrund = value; OnPropertyChanged("Sperrgrund"); }
        }

        /// <summary>
        /// Meldung gesperrt; gilt nur mit Sperrgrund, siehe Sperren
        /// </summary>
        [DataMember]
        public bool Gesperrt
        {
            get { return gesperrt; }
            set { gesperrt = value; OnPropertyChanged("Gesperrt"); }
        }

        #endregion

        #region public Methoden

        public void AddSichter(string rolle)
        {
            if (!sichter.Contains(rolle)) sichter.Add(rolle);
        }

        public void RemoveSichter(string rolle)
        {
            sichter.Remove(rolle);
        }

        /// <summary>
        /// Bestätigt die Sperre: ohne Sperrgrund wird sie aufgehoben.
        /// </summary>
        /// <returns>false, wenn die Meldung gesperrt werden sollte, aber kein Sperrgrund angegeben ist</returns>
        public bool Sperren()
        {
            if (gesperrt && string.IsNullOrWhiteSpace(sperrgrund))
            {
                Gesperrt = false;
                return false;
            }
            return true;
        }

        #endregion

        #region general overrides

        public override string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(base.Name)) return string.Format("Meldung {0}: {1}", nummer.ToString(), base.Name);
                else return string.Format("Meldung {0}:", nummer.ToString());
            }
            set
            {
                // Wie beim EtbEintrag wird das Präfix "Meldung n:" beim Schreiben wieder abgeschnitten.
                base.Name = System.Text.RegularExpressions.Regex.Replace(value, @"^Meldung -?\d+:", "").TrimStart(' ');
            }
        }

        #endregion
    }
}
