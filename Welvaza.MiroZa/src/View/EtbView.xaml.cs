/*
 * Code-behind for a WPF control that passes button clicks and a type-filter choice on to an
 * EtbViewModel. Setting ViewModel also makes it the DataContext. Every handler except the filter
 * one calls the view model without a null check, so ViewModel must be set before the buttons are
 * used.
 */
using System.Windows;
using System.Windows.Controls;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for EtbView.xaml
  /// </summary>
  public partial class EtbView : UserControl
  {
    private EtbViewModel viewmodel;

    #region Property

    public EtbViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        // The view model also becomes the DataContext, so the XAML bindings follow each newly
        // assigned view model.
        this.DataContext = viewmodel;
      }
    }

    #endregion

    #region Konstruktoren

    public EtbView()
    {
      InitializeComponent();
    }

    #endregion

    #region Events

    private void AddEntry_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.newManualEntry();
    }

    private void AddErgaenz_Click(object sender, RoutedEventArgs e)
    {
      EtbEintrag etb = EtbList.SelectedItem as EtbEintrag;
      if (etb != null)
      {
        // A supplement cannot be supplemented again, so only a message appears and nothing
        // changes.
        if (etb.Art == FsEnums.EtbTyp.Ergaenzung)
        {
          MessageBox.Show("Nur manuelle Einträge ergänzen !","elrinia",MessageBoxButton.OK,MessageBoxImage.Information);
        }
        else
        {
          etb.Status = FsEnums.EtbEntryState.ergaenzt.ToString();
          viewmodel.newErgaenzung(etb.Nummer);
        }
      }
    }

    private void ClearAll_Click(object sender, RoutedEventArgs e)
    {
      if (MessageBox.Show("Soll das ETB wirklich gelöscht werden ?\r\n Dies kann nichtrückgängig gemacht werden !","elrinia",MessageBoxButton.OKCancel,MessageBoxImage.Exclamation) == MessageBoxResult.OK)
      {
        viewmodel.ClearEtb();
      }
    }

    private void SortName_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.SortByName();
    }

    private void GroupType_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.GroupByType();
    }

    private void GroupErgaenz_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.GroupByErgaenz();
    }

    private void TypFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      string select = ((System.Windows.Controls.ComboBox)sender).SelectedValue.ToString();
      // Keeps the text after the last space, so "ComboBoxItem: Funk" gives "Funk". With no space,
      // LastIndexOf returns -1 and the whole string stays.
      select = select.Substring(select.LastIndexOf(" ") + 1);
      // The selection can change before ViewModel is assigned, for example while the XAML loads.
      if (viewmodel != null)
        viewmodel.FilterType(select);
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.OpenHelp("index");
    }

    #endregion
  }
}
