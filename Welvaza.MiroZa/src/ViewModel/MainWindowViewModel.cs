/*
 * Supplies the main window with the operation data, the personnel tree, the total strength and the
 * time of the last refresh. UpdateViewData takes everything from the model in one step and raises
 * a change event for each bound property, so it is called whenever the model changes. The
 * constructor calls it once, so the getters have data from the start.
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
    public class MainWindowViewModel : ViewModelBase
    {
        private Einsatzdaten einsatz;
        /// <summary>
        /// Time of the last UpdateViewData call, formatted by Stand.
        /// </summary>
        private DateTime stand;
        
        public MainWindowViewModel(IEinsatzService Model)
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

        public bool Changed
        {
            get
            {
                // Asked of the model on every read; UpdateViewData raises no event for it, so
                // bindings see a new value only when they re-read.
                return this.model.GetRoot().CheckChanged(true);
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
            OnPropertyChanged("FlatData"); 		//             -"-               
            OnPropertyChanged("Einsatz");
            OnPropertyChanged("GesStaerke");
            OnPropertyChanged("Stand");
        }
    }
}
