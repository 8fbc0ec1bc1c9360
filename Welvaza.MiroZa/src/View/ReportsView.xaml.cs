/*
 * Code-behind for the report tabs, each holding a WinForms WebBrowser inside a WindowsFormsHost.
 * Refreshing asks for confirmation when reports already exist, because regenerating them replaces
 * the old state. Print and print preview first write header and footer templates into the current
 * user's Internet Explorer PageSetup registry key, which the WebBrowser dialogs use, and then open
 * the matching dialog.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for ReportsView.xaml
  /// </summary>
  public partial class ReportsView : UserControl
  {
    private ReportsViewModel viewmodel;
    #region Konstruktoren

    public ReportsView()
    {
      InitializeComponent();
    }

    #endregion

    #region Property
    public ReportsViewModel ViewModel
    {
      get { return this.viewmodel; }
      set
      {
        this.viewmodel = value;
        this.DataContext = viewmodel;
      }
    }
    #endregion

    #region Events

    private void Refresh_Click(object sender, RoutedEventArgs e)
    {
      // With no tabs there is nothing to lose, so the refresh runs without asking.
      if (ReportTabs.Items.Count > 0)
      {
        if (MessageBox.Show("Soll der Bericht aktualisiert werden ?\r\n Der alte Stand geht hiermit verloren !", "elrinia", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
        {
          viewmodel.RefreshReports();
        }
      }
      else
      {
        viewmodel.RefreshReports();
      }
      // After either path the first report tab is shown, including when a confirmation was
      // cancelled.
      ReportTabs.SelectedIndex = 0;
    }

    private void Print_Click(object sender, RoutedEventArgs e)
    {
      // Before the first refresh there is no report tab to print.
      if (ReportTabs.SelectedContent == null) return;
      System.Windows.Forms.WebBrowser webcontrol = (System.Windows.Forms.WebBrowser)((System.Windows.Forms.Integration.WindowsFormsHost)ReportTabs.SelectedContent).Child;
      // If the PageSetup key cannot be opened writable and comes back null, no dialog is shown at
      // all. The written values remain set after the dialog closes.
      using (RegistryKey registrykey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\PageSetup", true))
      {
        if (registrykey != null)
        {
          // These use Internet Explorer page setup codes: &b splits the text into aligned
          // sections, &p is the current page, &P the page count, &w the window title, &T the time
          // and &d the date.
          registrykey.SetValue("footer", "elrinia - Berichte" + "&b" + "Seite &p von &P");
          registrykey.SetValue("header", "&w" + "&b" + "&T" + "&b" + "&d");
          webcontrol.ShowPrintDialog();
          registrykey.Close();
        }
      }
    }

    private void PrintPreview_Click(object sender, RoutedEventArgs e)
    {
      // Same steps as Print_Click, ending in the preview dialog instead of the print dialog.
      if (ReportTabs.SelectedContent == null) return;
      System.Windows.Forms.WebBrowser webcontrol = (System.Windows.Forms.WebBrowser)((System.Windows.Forms.Integration.WindowsFormsHost)ReportTabs.SelectedContent).Child;
      using (RegistryKey registrykey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\PageSetup", true))
      {
        if (registrykey != null)
        {
          registrykey.SetValue("footer", "elrinia - Berichte" + "&b" + "Seite &p von &P");
          registrykey.SetValue("header", "&w" + "&b" + "&T" + "&b" + "&d");
          webcontrol.ShowPrintPreviewDialog();
          registrykey.Close();
        }
      }
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.OpenHelp("berichte");
    }

    #endregion

  }
}
