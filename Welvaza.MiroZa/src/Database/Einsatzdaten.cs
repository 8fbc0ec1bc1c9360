using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.Serialization;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Stammdaten des Einsatzes (erstes Element unter der Projektwurzel): Einsatzleiter, Übergaben,
    /// Einsatzbild und die automatischen Funktionen (ETB-Einträge, Speichern, Sicherung).
    /// </summary>
    [Serializable]
    [DataContract]
    public class Einsatzdaten : FsBaseObject
    {
        #region private Felder

        string leiter = string.Empty;
        ObservableCollection<string> uebergabe = new ObservableCollection<string>();
        bool aEtbP;
        bool aEtbL;
        bool aEtbA;
        bool aEtbM;
        bool aSave;
        int aSaveIntv = 10;
        bool aBackup;
        int aBackupIntv = 30;

        #endregion

        #region public Properties

        /// <summary>
        /// Einsatzleiter
        /// </summary>
        [DataMember]
        public string Leiter
        {
            get { return leiter; }
            set { if (value == leiter) return; leiter = value; OnPropertyChanged("Leiter"); }
        }

        /// <summary>
        /// Protokoll der Übergaben der Einsatzleitung
        /// </summary>
        [DataMember]
        public ObservableCollection<string> Uebergabe
        {
            get { return uebergabe; }
            set { uebergabe = value ?? new ObservableCollection<string>(); OnPropertyChanged("Uebergabe"); }
        }

        /// <summary>
        /// Bild des Einsatzes, dasselbe wie Bitmap
        /// </summary>
        public Bitmap EinsatzBitmap
        {
            get { return Bitmap; }
            set { Bitmap = value; }
        }

        #endregion

        #region Automatik

        /// <summary>
        /// automatischer ETB-Eintrag bei Änderungen am Personal
        /// </summary>
        [DataMember]
        public bool AEtbP
        {
            get { return aEtbP; }
            set { aEtbP = value; OnPropertyChanged("AEtbP"); }
        }

        /// <summary>
        /// automatischer ETB-Eintrag bei neuen Lagekartenelementen
        /// </summary>
        [DataMember]
        public bool AEtbL
        {
            get { return aEtbL; }
            set { aEtbL = value; OnPropertyChanged("AEtbL"); }
        }

        /// <summary>
        /// automatischer ETB-Eintrag bei neuen Aufträgen
        /// </summary>
        [DataMember]
        public bool AEtbA
        {
            get { return aEtbA; }
            set { aEtbA = value; OnPropertyChanged("AEtbA"); }
        }

        /// <summary>
        /// automatischer ETB-Eintrag bei neuen Meldungen
        /// </summary>
        [DataMember]
        public bool AEtbM
        {
            get { return aEtbM; }
            set { aEtbM = value; OnPropertyChanged("AEtbM"); }
        }

        /// <summary>
        /// automatisches Speichern
        /// </summary>
        [DataMember]
        public bool ASave
        {
            get { return aSave; }
            set { aSave = value; OnPropertyChanged("ASave"); }
        }

        /// <summary>
        /// Intervall des automatischen Speicherns in Minuten (Takten des Automatik-Timers), mindestens 1
        /// </summary>
        [DataMember]
        public int ASaveIntv
        {
            get { return aSaveIntv; }
            set { aSaveIntv = Math.Max(1, value); OnPropertyChanged("ASaveIntv"); }
        }

        /// <summary>
        /// automatische Sicherungskopie
        /// </summary>
        [DataMember]
        public bool ABackup
        {
            get { return aBackup; }
            set { aBackup = value; OnPropertyChanged("ABackup"); }
        }

        /// <summary>
        /// Intervall der automatischen Sicherung in Minuten (Takten des Automatik-Timers), mindestens 1
        /// </summary>
        [DataMember]
        public int ABackupIntv
        {
            get { return aBackupIntv; }
            set { aBackupIntv = Math.Max(1, value); OnPropertyChanged("ABackupIntv"); }
        }

        #endregion
    }
}
