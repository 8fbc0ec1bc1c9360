using System;
using System.Runtime.Serialization;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Basis der taktischen Daten (Einheiten, Aufträge, ETB- und TBB-Einträge): ein Status,
    /// der Zeitpunkt der Erstellung und die Erinnerung, die der Nutzer quittiert.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class TactDataObject : FsBaseObject
    {
        #region Felder

        protected string status;
        protected DateTime timestamp;
        private bool notificationActive;

        #endregion

        #region constructor

        protected TactDataObject()
            : base()
        {
            timestamp = DateTime.Now;
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Status als Name des jeweiligen Statuswertes (TactElemState, AuftragState, EtbEntryState, TbbEntryState)
        /// </summary>
        [DataMember]
        public string Status
        {
            get { return status; }
            set
            {
                if (value == status) return;
                status = value;
                ObjectChanged("Status", status);
            }
        }

        /// <summary>
        /// Zeitpunkt, zu dem das Element erstellt wurde
        /// </summary>
        [DataMember]
        public DateTime TimeStamp
        {
            get { return timestamp; }
            set
            {
                if (value == timestamp) return;
                timestamp = value;
                OnPropertyChanged("TimeStamp");
            }
        }

        /// <summary>
        /// Derselbe Zeitpunkt wie TimeStamp, unter dem Namen der Einträge
        /// </summary>
        public DateTime Zeitpunkt
        {
            get { return TimeStamp; }
            set { TimeStamp = value; }
        }

        /// <summary>
        /// Erinnerung aktiv, bis der Nutzer sie quittiert
        /// </summary>
        [DataMember]
        public bool NotificationActive
        {
            get { return notificationActive; }
            set
            {
                if (value == notificationActive) return;
                notificationActive = value;
                OnPropertyChanged("NotificationActive");
            }
        }

        #endregion

        #region protected Methoden

        /// <summary>
        /// Meldet die Änderung einer Eigenschaft; das Projekt gilt damit als geändert.
        /// </summary>
        /// <param name="propertyName">Name der geänderten Eigenschaft</param>
        /// <param name="newValue">neuer Wert als Text</param>
        protected void ObjectChanged(string propertyName, string newValue)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion
    }
}
