/*
 * Holds three personnel counts and keeps their sum in a derived total, raising change
 * notifications so bound views stay current. Each count setter stores its value and then calls the
 * update method, which recomputes the total and notifies for the total and all three counts. The
 * operators build a new instance from two operands, field by field.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Staerkeklasse fuer Geraete die Fuehrer Helfer und Realter Ausbildung korrespondieren
    /// und dadurch besetzt werden
    /// </summary>
    [Serializable]
    [DataContract]
    public class Staerke : INotifyPropertyChanged
    {
        
        private int fuehrer;
        private int unterfuehrer;
        private int helfer;
        private int gesamt;

        /// <summary>
        /// Keeps subscribers out of binary serialization, so their targets are not written out with
        /// this object.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public Staerke()
        {
            fuehrer = unterfuehrer = helfer = gesamt = 0;
        }

        [Description("Anzahl der Fuehrer")]
        [DataMember()]
        public int Fuehrer
        {
            get { return fuehrer; }
            set
            {
                fuehrer = value;
                // Every count setter must end with this call, or Gesamt would no longer match the
                // three counts.
                UpdStaerke();
            }
        }

        [Description("Anzahl der Unterfuehrer")]
        [DataMember()]
        public int Unterfuehrer
        {
            get { return unterfuehrer; }
            set
            {
                unterfuehrer = value;
                UpdStaerke();
            }
        }

        [Description("Anzahl der Helfer")]
        [DataMember()]
        public int Helfer
        {
            get { return helfer; }
            set
            {
                helfer = value;
                UpdStaerke();
            }
        }

        /// <summary>
        /// Has no setter and no DataMember, because its value comes only from the three counts.
        /// </summary>
        [Browsable(false)]
        public int Gesamt
        {
            get
            {
                return gesamt;
            }
        }

        /// <summary>
        /// Aktualisieren der Stärke, interenn bei jedem Schreibzugriff auf Fuehrer Unterfuehrer und
        /// Helfer aufzurufen.
        /// </summary>
        private void UpdStaerke()
        {
            // For example, 1 Fuehrer, 2 Unterfuehrer and 9 Helfer give a total of 12.
            gesamt = fuehrer + unterfuehrer + helfer;

            // All four names are raised even when only one count changed.
            OnPropertyChanged("Gesamt");
            OnPropertyChanged("Helfer");
            OnPropertyChanged("Unterfuehrer");
            OnPropertyChanged("Fuehrer");
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Make a temporary copy of the event to avoid possibility of
            // a race condition if the last subscriber unsubscribes
            // immediately after the null check and before the event is raised.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);

                handler(this, e);
            }
        }

        public override string ToString()
        {
            // Produces the form "1/2/9=12".
            return fuehrer.ToString() + "/" + unterfuehrer.ToString() + "/" + helfer.ToString() + "=" + gesamt.ToString();
        }

        public static Staerke operator +(Staerke s1, Staerke s2)
        {
            // Fields are set directly, so the new instance computes its total once; neither
            // operand changes, and a null operand throws NullReferenceException.
            Staerke sr = new Staerke();
            sr.fuehrer = s1.fuehrer + s2.fuehrer;
            sr.unterfuehrer = s1.unterfuehrer + s2.unterfuehrer;
            sr.helfer = s1.helfer + s2.helfer;
            sr.UpdStaerke();
            return sr;
        }

        public static Staerke operator -(Staerke s1, Staerke s2)
        {
            Staerke sr = new Staerke();
            // Results are not clamped, so 1 minus 3 gives -2.
            sr.fuehrer = s1.fuehrer - s2.fuehrer;
            sr.unterfuehrer = s1.unterfuehrer - s2.unterfuehrer;
            sr.helfer = s1.helfer - s2.helfer;
            sr.UpdStaerke();
            return sr;
        }
    }
}
