/*
 * Shows the model's log: the constructor loads it once, and each UpdateViewData call fetches the
 * log again and tells the bound UI to re-read DataRoot and FlatData.
 */
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.FSControls;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;

namespace Welvaza.MiroZa.ViewModel
{
    public class LogViewModel : ViewModelBase
    {
        public LogViewModel(IEinsatzService Model)
        {
            DisplayName = "Log";
            model = Model;
            UpdateViewData();
        }

        public override void UpdateViewData()
        {
            dataroot = model.GetLog();
            OnPropertyChanged("DataRoot");      // bei Änderung Event an UI
            OnPropertyChanged("FlatData"); 	    //             -"-              
        }

    }
}
