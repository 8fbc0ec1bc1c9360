/*
 * Code-behind for a reminder list that a DispatcherTimer refreshes every five seconds, so the item
 * view is redrawn even without a change notification. The clear button switches off the
 * notification on each listed reminder.
 */
using System.Windows.Controls;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.ViewModel;
using System.Windows;
using System.Windows.Threading;
using System;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaktionslogik für ReminderView.xaml
  /// </summary>  
  public partial class ReminderView : UserControl
  {
    ReminderViewModel viewmodel;
    DispatcherTimer update;

    public ReminderView()
    {
      InitializeComponent();
      update = new DispatcherTimer();
      // Hours, minutes, seconds: a five-second tick.
      update.Interval = new TimeSpan(0, 0, 5);
      update.Tick += new EventHandler(update_Tick);
      update.Start();
    }

    private void update_Tick(object sender, EventArgs e)
    {
     Reminders.Items.Refresh();
            
    }

    public ReminderViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        DataContext = viewmodel;
      }
    }

    private void ClearAll_Click(object sender, RoutedEventArgs e)
    {
      // The cast assumes every item is a TactDataObject. Any other item type throws here.
      foreach (TactDataObject remind in Reminders.Items)
      {
        remind.NotificationActive = false;
      }
    }
  }
}
