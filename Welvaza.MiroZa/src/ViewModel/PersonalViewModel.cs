/*
 * Exposes the personnel data from the service as this view model's data root; UpdateViewData
 * reloads it and raises change notifications for DataRoot and FlatData so bindings refresh.
 */
namespace Welvaza.MiroZa.ViewModel
{
    /// <summary>
    /// PersonalViewModel
    /// </summary>
    public class PersonalViewModel : ViewModelBase
    {
        #region Constructor

        public PersonalViewModel(Welvaza.MiroZa.Interfaces.IEinsatzService Model)
        {
            DisplayName = "S1";
            model = Model;
            UpdateViewData();
        }
        #endregion Constructor
        

        #region Methods
        public override void UpdateViewData()
        {
            dataroot = model.GetPersonal();
            OnPropertyChanged("DataRoot");
            OnPropertyChanged("FlatData");
        }
        #endregion Methods
    }
}
