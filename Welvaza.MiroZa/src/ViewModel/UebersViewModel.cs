/*
 * Feeds the overview screen with the operation data, total strength, handover notes, the three
 * newest entries of ETB, TBB and orders, a map image and the time of the last refresh. The summary
 * texts are built anew from the model's lists on each read. UpdateViewData reloads personnel and
 * operation data and raises a change event for every summary, so the UI re-reads them. The map
 * image is not reloaded there; it changes only through its setter.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Forms;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using Microsoft.Win32;
using Welvaza.MiroZa.FSControls;
using Welvaza.MiroZa.Interfaces;

using MessageBox = System.Windows.Forms.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using Application = System.Windows.Forms.Application;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

namespace Welvaza.MiroZa.ViewModel
{
    public class UebersViewModel : ViewModelBase
    {
        private Einsatzdaten einsatz;
        private DateTime stand;
        /// <summary>
        /// Held only here; set from outside and announced through its own change event.
        /// </summary>
        private BitmapSource lagekarteimg;
        
        public UebersViewModel(IEinsatzService Model)
        {
            this.DisplayName = "S1";
            this.model = Model;
            UpdateViewData();
        }

        // ########## Status ##############
        public Einsatzdaten Einsatz
        {
            get { return einsatz; }
        }

        public Staerke GesStaerke
        {
            get { return einsatz.GesamtStaerke; }
        }

        public String Uebergaben
        {
            get
            {
                // Each handover text ends with a line break; when there are none, the result stays
                // null.
                string str = null;
                foreach (string text in einsatz.Uebergabe)
                {
                    str = str + text + Environment.NewLine;
                }
                return str;
            }
        }

        public String Etb
        {
            get
            {
                string str = null;
                int count = 0;
                FsBaseObject ETB = model.GetEtb();

                // The loop walks back from the last child, so the newest entries come first. E.g.
                // with two entries it reads indexes 1 and 0, and the third step, at -1, throws and
                // ends the loop. With no entries the result stays null.
                count = ETB.Childs.Count - 1;
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        // Any exception, including a child of another type, stops the list at the
                        // entries read so far.
                        EtbEintrag etb = (EtbEintrag)ETB.Childs[count - i];
                        str = str + etb.Name + ", " + etb.TimeStamp.ToShortTimeString() + ": ";
                        str = str + etb.Inhalt + Environment.NewLine;
                    }
                    catch 
                    {
                        break;
                    }
                }
                return str;
            }
        }

        public String Tbb
        {
            get
            {
                string str = null;
                int count = 0;
                FsBaseObject TBB = model.GetTbb();

                // Same scheme as Etb: up to three entries from the end, with Beschreibung as the
                // text.
                count = TBB.Childs.Count - 1;
                for (int i = 0; i < 3; i++)
                {
                    try
                    {                       
                        TbbEintrag tbb = (TbbEintrag)TBB.Childs[count - i];
                        str = str + tbb.Name + ", " + tbb.TimeStamp.ToShortTimeString() + ": ";
                        str = str + tbb.Beschreibung + Environment.NewLine;
                    }
                    catch
                    {
                        break;
                    }
                }
                return str;
            }
        }

        public String Auftraege
        {
            get
            {
                string str = null;
                int count = 0;
                FsBaseObject AUFTR = model.GetAuftraege();

                // Same scheme again for orders, with Inhalt as the text.
                count = AUFTR.Childs.Count - 1;
                for (int i = 0; i < 3; i++)
                {
                    try
                    { 
                        Auftrag entry = (Auftrag)AUFTR.Childs[count - i];
                        str = str + entry.Name + ", " + entry.TimeStamp.ToShortTimeString() + ": ";
                        str = str + entry.Inhalt + Environment.NewLine;
                    }
                    catch
                    {
                        break;
                    }
                }
                return str;
            }
        }
                
        //get and set Lagebild
        public BitmapSource LagekarteImg
        {
            get { return lagekarteimg; }
            set
            {
                // The event is raised only when a different image is set.
                if (lagekarteimg != value)
                {
                    lagekarteimg = value;
                    OnPropertyChanged("LagekarteImg");
                }
            }
        }

        public string Stand
        {
            get
            {
                string str = "";
                // A refresh made today shows only the time; an older one shows time and date
                // joined by a comma.
                if (stand.Date == DateTime.Now.Date)
                {
                    str = stand.ToShortTimeString();
                }
                else
                {
                    str = stand.ToShortTimeString() + "," + stand.ToShortDateString();
                }
                return str;
            }
        }


        // ######## Funktionen ###############################
       
        // update VieModel from Database
        public override void UpdateViewData()
        {
            this.stand = DateTime.Now;
            dataroot = this.model.GetPersonal();
            // The root's first child is taken as the operation data; the cast throws if that child
            // has another type.
            einsatz = (Einsatzdaten)this.model.GetRoot().Childs[0];
            OnPropertyChanged("DataRoot");      // bei Änderung Event an UI
            OnPropertyChanged("Einsatz");
            OnPropertyChanged("GesStaerke");
            OnPropertyChanged("Etb");
            OnPropertyChanged("Tbb");
            OnPropertyChanged("Auftraege");
            OnPropertyChanged("Uebergaben");
            OnPropertyChanged("FlatData"); 		//             -"-               
            OnPropertyChanged("Stand");
        }
    }
}
