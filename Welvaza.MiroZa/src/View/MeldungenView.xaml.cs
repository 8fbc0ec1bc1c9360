/*
 * Code-behind for a message list that builds one toggle button per TaktNutzerRollen name in the
 * FilterToggles panel and keeps the names of the checked buttons in SichterFilter. That same
 * collection goes to the view model whenever ViewModel is assigned and after every toggle click.
 * The other buttons and the type combo box forward to view model methods, and deleting all
 * messages asks for confirmation first. Every handler except the combo box one expects ViewModel
 * to be set first.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.ViewModel;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.View
{
  public partial class MeldungenView : UserControl
  {
    MeldungenViewModel viewmodel;
    public MeldungenViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        DataContext = viewmodel;
        // The constructor has already put "alle" into the filter, so a newly assigned view model
        // starts with that filter.
        viewmodel.setSichterFilter(SichterFilter);
      }
    }    
    public MeldungenView()
    {
      this.InitializeComponent();
      SetToggleButtons();
    }

    /// <summary>
    /// The field initializer runs before the constructor body, so the collection already exists
    /// when SetToggleButtons fills it.
    /// </summary>
    ObservableCollection<string> SichterFilter = new ObservableCollection<string>();

    private void SetToggleButtons()
    {
      ToggleButton sichter;
      var margin = new Thickness(1);
      var padding = new Thickness(2);
    

      foreach (string rolle in Enum.GetNames(typeof(TaktNutzerRollen)))
      {
        sichter = new ToggleButton();
        // Sichter_Click reads Name back as the filter value, so Name and the enum name must stay
        // identical.
        sichter.Name = rolle;
        sichter.Content = rolle;
        sichter.Margin = margin;
        sichter.Padding = padding;
        sichter.MinWidth = 50;
        sichter.Click += new RoutedEventHandler(Sichter_Click);
        // Only "alle" starts checked, which matches the single entry added after the loop.
        if (rolle == "alle")
          sichter.IsChecked = true;
        FilterToggles.Children.Add(sichter);
      }
      SichterFilter.Add("alle");

    }
    
    private void AddEntry_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.newMeldung();
    }

    private void ClearAll_Click(object sender, RoutedEventArgs e)
    {
      if (MessageBox.Show("Sollen die Meldungen wirklich gelöscht werden ?\r\n Dies kann nichtrückgängig gemacht werden !", "elrinia", MessageBoxButton.OKCancel,MessageBoxImage.Warning)==MessageBoxResult.OK)
        viewmodel.ClearMeldungen();
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.OpenHelp("meldungen");
    }

    private void SortName_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.SortByName();
    }

    private void GroupTypeVor_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.GroupByTypeVor();
    }

    private void TypFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // This can fire before ViewModel is assigned, which is why the view model call below checks
      // for null.
      var selection = ((ComboBox)sender).SelectedValue.ToString();
      // Keeps the text after the last space, so "Item: Foo" becomes "Foo". A value with no space
      // gives index -1 + 1 = 0, which keeps the whole string.
      selection = selection.Substring(selection.LastIndexOf(" ") + 1);
      if (viewmodel != null)
      {
        viewmodel.FilterType(selection);
      }
    }

    private void Sichter_Click(object sender, RoutedEventArgs e)
    {
      // The filter is rebuilt from every checked toggle. If none are checked, an empty collection
      // goes to the view model.
      SichterFilter.Clear();
      foreach (ToggleButton sichter in FilterToggles.Children)
      {
        if (sichter.IsChecked.Value)
          SichterFilter.Add(sichter.Name);
      }
      viewmodel.setSichterFilter(SichterFilter);

    }
  }
}
