/*
 * Exposes the whole service root as the project tree, reloading it and notifying DataRoot and
 * FlatData in UpdateViewData, and decides which tree nodes may receive a drop.
 */
namespace Welvaza.MiroZa.ViewModel
{
    /// <summary>
    /// ProjectViewModel
    /// </summary>
    public class ProjectViewModel : ViewModelBase
    {
        #region Constructor

        public ProjectViewModel(Welvaza.MiroZa.Interfaces.IEinsatzService Model)
        {
            DisplayName = "Projekt";
            model = Model;
            UpdateViewData();
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Returns false for a null target or one named after any of five fixed names. Otherwise it
        /// returns false if any of seven named children of the root's first child, which also
        /// covers "Lagekarte" and "Unzugeordnet", satisfies IsParent(targetnode, true). The root
        /// must therefore have at least one child.
        /// </summary>
        public bool DragOnTargetAllowed(Welvaza.MiroZa.Database.FsBaseObject targetnode)
        {
            if (targetnode != null)
            {

                if (targetnode.Name == "Auftraege" || targetnode.Name == "Einsatztagebuch" || targetnode.Name == "Logbuch" || targetnode.Name == "Meldungen" || targetnode.Name == "Techn. Betriebsbuch")
                {
                    return false;
                }
                else
                {
                    bool isallowed = true;
                    foreach (Welvaza.MiroZa.Database.FsBaseObject tvi in model.GetRoot().Childs[0].Childs)
                    {
                        if (tvi.Name == "Auftraege" || tvi.Name == "Einsatztagebuch" || tvi.Name == "Logbuch" || tvi.Name == "Meldungen" || tvi.Name == "Lagekarte" || tvi.Name == "Unzugeordnet" || tvi.Name == "Techn. Betriebsbuch")
                        {
                            if (tvi.IsParent(targetnode, true))
                                isallowed = false;
                        }
                    }
                    return isallowed;
                }                
            }
            else
            {
                return false;
            }
        }

        public override void UpdateViewData()
        {
            dataroot = model.GetRoot();
            OnPropertyChanged("DataRoot");
            OnPropertyChanged("FlatData");
        }

        #endregion Methods
    }
}
