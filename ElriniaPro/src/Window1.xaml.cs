/*
 * Hosts the main window: it builds the project model from the command line or as an empty project,
 * binds twelve view models to a shared service interface, and routes file, network and auto-save
 * commands. The field mmi is the interface every view reads. Offline and as service it is the
 * local model; as client it is the remote proxy, and model then holds an empty placeholder.
 * Network mode changes go through comhandler and SetOffline, after which SetViews rebinds all
 * views, while model and callback events drive UpdateViews and the status bar. The print header
 * and footer values in the registry are replaced at start and restored on close.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;
using Welvaza.MiroZa.Events;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;
using Welvaza.MiroZa.Model;
using Welvaza.MiroZa.View;
using Welvaza.MiroZa.ViewModel;
using Welvaza.WCF;
using Welvaza.WCF.Helper;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using System.Windows.Controls.Primitives;

namespace ElriniaPro
{
    /// <summary>
    /// Interaktionslogik für Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        #region Members

        /// <summary>
        /// Local project; in client mode an empty placeholder, while the real data is reached
        /// through mmi.
        /// </summary>
        private EinsatzService model = null;
        /// <summary>
        /// Interface every view model reads from. It is the same object as model except in client
        /// mode, where it is the proxy returned by SetClient.
        /// </summary>
        private IEinsatzService mmi = null;
        /// <summary>
        /// Holds the network mode; its ActComMode decides which commands can run and which
        /// SetOffline branch runs.
        /// </summary>
        private WcfComHandler comhandler = null;
        /// <summary>
        /// Mode name as last shown in the status bar, compared with WcfComMode names in
        /// ComStateChanged so a log entry is written only on a change.
        /// </summary>
        private string actcomstate = WcfComMode.Offline.ToString();
        /// <summary>
        /// Only set while connected as client; SetOffline sets it back to null when leaving client
        /// mode.
        /// </summary>
        private EinsatzServiceCallback callbackhandler = null;
        /// <summary>
        /// Drives the model's auto timer handler; it is enabled only while the model reports an
        /// auto mode as active.
        /// </summary>
        private System.Timers.Timer autoTimer = null;
        /// <summary>
        /// Footer value found in the registry at startup, or null if there was none, in which case
        /// nothing is written back on close.
        /// </summary>
        private object oldFooter = null;
        private object oldHeader = null;
        /// <summary>
        /// Relative to HKEY_CURRENT_USER, so only the current user's print settings are touched.
        /// </summary>
        private const string keyName = "SOFTWARE\\Microsoft\\Internet Explorer\\PageSetup";

        #endregion //Members

        #region Window-Status

        /// <summary>
        /// Konstruktor des Hauptfensters
        /// </summary>
        public Window1()
        {
            this.InitializeComponent();
            
            // Opened writable because both values are overwritten; if the key does not exist, the
            // settings are left as they are and nothing is restored later.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Window1.keyName, true))
            {
                if (key != null)
                {
                    this.oldFooter = key.GetValue("footer");
                    this.oldHeader = key.GetValue("header");

                    // Print footer and header for reports. The earlier values were stored just
                    // above so OnClosing can put them back.
                    key.SetValue("footer", "www.einsatzleitung.example&bSeite &p von &P");
                    key.SetValue("header", "elrinia - Berichte&b&w&b&D");

                    key.Close();
                }
            }
            
            this.Title = "elrinia";

            // Status bar starts with the local user name; ComStateChanged replaces it when the
            // network mode changes.
            this.tBUserName.Text = System.Environment.UserName;

            // Modell erstellen und aus startargument laden
            string[] arg = System.Environment.GetCommandLineArgs();
            // Arguments starting with "-" are switches, and only "-god" is handled. All other
            // arguments after the program path are joined with spaces into the file name.
            if (arg.Length > 1)
            {
                // Each plain argument is prefixed with a space, so the arguments "a" and "b" give
                // " a b", and Trim below turns that into "a b".
                string filename = String.Empty;
                foreach (string a in arg.Skip(1))
                {
                    if (!a.StartsWith("-"))
                    {
                        if (!a.Contains("vshost")) // ignore when started with debugger
                            filename += " " + a;
                    }
                    else if (a == "-god")
                    {
                        // Only changes the title, for example to "god - elrinia"; no other
                        // behaviour depends on this switch.
                        this.Title = this.Title.Insert(0, "god - ");
                    }
                }
                // An empty name means only switches were passed, so model stays null and the
                // fallback below creates an empty project.
                if (filename != "")
                    this.model = new EinsatzService().LoadFile(filename.Trim(), "");
            }
            else
                this.model = new EinsatzService();

            // Catches both a LoadFile that returned null and a switch-only command line; only this
            // path sets OwnName in the constructor.
            if (this.model == null)
            {
                this.model = new EinsatzService();
                this.model.OwnName = System.Environment.UserName;
            }
            // Offline, the views work directly on the local model through the interface.
            this.mmi = this.model;

            // Timer mit Standard (min) initialisieren
            this.autoTimer = new System.Timers.Timer(60000) { AutoReset = true };
            // Always the current model, and on the UI thread, where SaveFileDialog and MessageBox run.
            this.autoTimer.Elapsed += (s, e) => this.Dispatcher.Invoke(new Action(() => this.model.AutoTimerElapsed(s, e)));
            // Timer starts only if the loaded project already has an auto mode enabled.
            this.autoTimer.Enabled = this.model.isAutoEnabled();

            // Statuslampen presetten
            this.imgOffline.Visibility = Visibility.Visible;
            // Only the offline lamp shows at start; ComStateChanged switches lamps later.
            this.imgClient.Visibility = Visibility.Collapsed;
            this.imgService.Visibility = Visibility.Collapsed;
            this.imgService_con.Visibility = Visibility.Collapsed;

            // Netzwerk initialisieren
            this.comhandler = new WcfComHandler();

            // Bindings setzen
            this.SetCommandBindings();

            // Views konfigurieren und Daten setzen
            this.SetViews(true);

            //Message setzen
            if (DateTime.Now.Hour <= 10)
                this.tBMessage.Text = "Morgähn";
            else if (DateTime.Now.Hour <= 12)
                this.tBMessage.Text = "Mahlzeit";
            else if (DateTime.Now.Hour <= 19)
                this.tBMessage.Text = "Tach auch";
            else
                this.tBMessage.Text = "Gähn";

            // Eventhandler für model
            this.model.ProjectChanged += this.model_ProjectChanged;
            // Attached after SetViews, and on every new model again in New, Open and Offline,
            // because handlers belong to the model instance.
            this.model.MessagesChanged += this.model_MessagesChanged;
        }

        /// <summary>
        /// Tooltip with connected clients appears only when there are any; the list is rebound on
        /// every hover so it is current.
        /// </summary>
        private void ComState_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.model.HasClients)
                this.TTclients.Visibility = Visibility.Visible;
            else
                this.TTclients.Visibility = Visibility.Hidden;

            this.ClientList.ItemsSource = this.model.Clients;
        }

        /// <summary>
        /// Uses mmi, so in client mode the messages come from the service.
        /// </summary>
        private void tBMessage_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.mmi.HasMessages())
                this.TTmessages.Visibility = Visibility.Visible;
            else
                this.TTmessages.Visibility = Visibility.Hidden;

            // Short messages are rebound on every hover.
            this.MessageList.ItemsSource = this.mmi.GetShortMessages();
        }

        /// <summary>
        /// Hauptfenster wird geschlossen
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // In client mode the connection is closed first and a fresh local model replaces the
            // placeholder, so the save check runs on a local project.
            if (this.comhandler.ActComMode == WcfComMode.Client)
            {
                this.SetOffline();
                this.model = new EinsatzService();
            }

            // CheckSave returning false means the user cancelled. Closing stops here, and the
            // registry values, timer and a running service are left alone so the window stays usable.
            if (this.model != null && !this.model.CheckSave())
            {
                e.Cancel = true;
                return;
            }

            // The service is shut down only after the save check passed; SetOffline may still ask
            // about connected clients.
            if (this.comhandler.ActComMode == WcfComMode.Service)
            {
                this.SetOffline();
            }

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Window1.keyName, true))
            {
                if (key != null)
                {
                    // Only values that existed at startup are written back; with null the footer
                    // and header set by the constructor remain.
                    if (this.oldFooter != null)
                        key.SetValue("footer", this.oldFooter);

                    if (this.oldHeader != null)
                        key.SetValue("header", this.oldHeader);

                    key.Close();
                }
            }

            // Stopped before disposal so no further elapsed event calls into the model.
            this.autoTimer.Enabled = false;
            this.autoTimer.Dispose();
            
            base.OnClosing(e);
        }

        /// <summary>
        /// Neues Projekt geladen
        /// </summary>
        private void model_ProjectChanged(object sender, ProjectChangedEventArgs e)
        {
            // UpdateViews refreshes every view model in place from mmi.
            this.UpdateViews(new Welvaza.MiroZa.Database.StructureObject());
        }

        /// <summary>
        /// Eintrag Ansicht Click
        /// </summary>
        private void Ansicht_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // Chooses the action by the menu caption, so the XAML headers must match these strings
            // exactly; any other caption does nothing.
            switch (mi.Header.ToString())
            {
                case "Standard":
                    // true selects the shared default layout file, false the layout of the current
                    // user.
                    this.RestoreDockLayout(true, string.Empty);
                    break;
                case "Layout laden":
                    this.RestoreDockLayout(false, string.Empty);
                    break;
                case "Layout sichern":
                    this.SaveDockLayout(string.Empty);
                    break;
                default:
                    break;
            }
        }

        private void AboutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Shown non-modally, so the main window stays usable.
            ElriniaAbout about = new ElriniaAbout();
            about.Show();
        }

        /// <summary>
        /// Schliessen Button wurde geklickt
        /// </summary>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Maximize Button wurde geklickt
        /// </summary>
        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
                this.WindowState = WindowState.Normal;
            else
                this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Minimieren Button wurde geklickt
        /// </summary>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Window kann verschoben werden (überschreibt die Windows Default-Verhalten)
        /// </summary>
        private void lTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless window be moved by its title; DragMove only works while the left
            // mouse button is pressed.
            this.DragMove();
        }

        #endregion //Window-Status

        #region Command-Handling

        /// <summary>
        /// Comhandler-Command, Offline
        /// </summary>
        private void HandleOfflineExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Read before SetOffline, which changes ActComMode.
            WcfComMode oldmode = this.comhandler.ActComMode;
            App.AppLogInterface.AddInformationEntry("Offline durch Nutzer ausgewählt.");

            this.SetOffline();
            // Leaving client mode: the placeholder is replaced by a new empty project, views are
            // rebound from the proxy to it, model events reattached and the auto menu re-enabled.
            // Leaving service mode keeps the local project and views.
            if (oldmode == WcfComMode.Client)
            {
                this.model = new EinsatzService();
                this.mmi = this.model;
                this.SetViews(false);
                this.model.ProjectChanged += this.model_ProjectChanged;
                this.model.MessagesChanged += this.model_MessagesChanged;
                this.AutoMenuItem.IsEnabled = true;
            }
        }

        /// <summary>
        /// Comhandler-Command, Service
        /// </summary>
        private void HandleServiceExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            App.AppLogInterface.AddInformationEntry("Service durch Nutzer ausgewählt.");
            
            // A project still named "neues Projekt" is offered for saving before it is published.
            if (this.mmi.GetRoot().Name == "neues Projekt")
            {
                MessageBoxResult result = MessageBox.Show("Das Projekt sollte erst gespeichert werden\r\nJetzt speichern?", "elrinia", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                // Yes saves, No publishes the unsaved project, Cancel stops without starting the
                // service.
                if (result == MessageBoxResult.Yes)
                    this.model.SaveFile();
                else if (result == MessageBoxResult.Cancel)
                    return;
            }
            // Read after the prompt and used as the service name that clients connect with.
            string name = this.mmi.GetRoot().Name;

            App.AppLogInterface.AddInformationEntry("comhandler SetService.");
            // Publishes the local model itself as the service implementation, so local edits and
            // client requests act on the same object.
            if (this.comhandler.SetService(this.mmi, typeof(IEinsatzService), "net.tcp://localhost/elrinia", name))
            {
                App.AppLogInterface.AddInformationEntry("comhandler SetService erfolgreich.");
                this.ComStateChanged(this.comhandler.ActComMode.ToString(), this.model.OwnName);
                // Client changes update the service lamp; SetOffline detaches this handler again.
                this.model.ClientsChanged += this.model_ClientsChanged;
            }
        }

        /// <summary>
        /// Comhandler-Command, Client
        /// </summary>
        private void HandleClientExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            App.AppLogInterface.AddInformationEntry("Client durch Nutzer ausgewählt.");
            // As with New and Open, the own project is offered for saving first, because a
            // client replaces it with an empty placeholder.
            if (!this.model.CheckSave())
                return;

            // Created before SetClient because it is passed in to receive notifications from the
            // service.
            this.callbackhandler = new EinsatzServiceCallback();
            App.AppLogInterface.AddInformationEntry("comhandler SetClient.");
            string setname;
            // setname receives the name chosen during connection and is used for Subscribe; a null
            // result means no connection and nothing changes.
            IEinsatzService newservice = (IEinsatzService)this.comhandler.SetClient("net.tcp://localhost/elrinia", this.mmi.GetRoot().Name, this.callbackhandler, out setname);
            if (newservice != null)
            {
                // From here on all views read through the proxy.
                this.mmi = newservice;

                App.AppLogInterface.AddInformationEntry("mmi Subscribe.");
                // Subscribe returns false when the service rejects the request or the login data.
                if (this.mmi.Subscribe(setname, this.callbackhandler.GetName()))
                {
                    // The local project is dropped for an empty placeholder, and SetViews binds
                    // all views to the proxy.
                    this.model = new EinsatzService();
                    this.SetViews(false);
                    // Further service updates refresh the views through
                    // callbackhandler_OnServiceModelChanged.
                    this.callbackhandler.OnServiceModelChanged += this.callbackhandler_OnServiceModelChanged;
                    this.ComStateChanged(this.comhandler.ActComMode.ToString(), this.callbackhandler.GetName());
                    // Auto save and backup are not offered in client mode, as HandleAutoCanExecute
                    // also states.
                    this.AutoMenuItem.IsEnabled = false;
                }
                else
                {
                    App.AppLogInterface.AddInformationEntry("Fehler subscribe --> comhandler SetOffline.");
                    MessageBox.Show("Verbindungsanfrage fehlgeschlagen.\r\n Anfrage abgelehnt oder falsche Anmelde-Daten.", "elrinia");
                    // On rejection, mmi is pointed back at the local model, which the views still
                    // show, so the project stays open and nothing uses the rejected proxy.
                    this.comhandler.SetOffline();
                    this.mmi = this.model;
                    this.ComStateChanged(this.comhandler.ActComMode.ToString(), System.Environment.UserName);
                }
            } 
        }

        /// <summary>
        /// Offline gehen
        /// </summary>
        private void SetOffline()
        {
            try
            {
                // Client mode: unsubscribe from the service before closing the channel.
                if (this.comhandler.ActComMode == WcfComMode.Client)
                {
                    App.AppLogInterface.AddInformationEntry("SetOffline Client.");
                    if (this.comhandler.IsOpened)
                    {
                        // Unsubscribe is only called on an open channel; otherwise the current
                        // status is logged instead.
                        if (!this.mmi.Unsubscribe())
                            App.AppLogInterface.AddErrorEntry("Unsubscribe nicht erfolgreich");
                    }
                    else
                        App.AppLogInterface.AddErrorEntry("Comhandler bereits in Status: " + this.comhandler.Status);
                    this.callbackhandler = null;
                }
                else if (this.comhandler.ActComMode == WcfComMode.Service)
                {
                    App.AppLogInterface.AddInformationEntry("SetOffline Service.");
                    // With connected clients the user must confirm; No returns before
                    // comhandler.SetOffline, so the service keeps running.
                    if (this.model.HasClients)
                    {
                        if (MessageBox.Show("Es bestehen noch Verbindungen zum Projekt! \r\nDies kann zu Fehlern bei den verbundenen Teilnehmern führen.\r\n Fortfahren ?", "WCF ComHandler", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        {
                            App.AppLogInterface.AddInformationEntry("SetOffline Service abgebrochen wegen Verbindungen.");
                            return;
                        }
                    }
                }
                else
                {
                    // Already offline: nothing to do.
                    App.AppLogInterface.AddErrorEntry("SetOffline bei comhandler.ActComMode != Client oder Service");
                    return;
                }

                App.AppLogInterface.AddInformationEntry("comhandler SetOffline.");
                // Status bar, owner name and client handler are only reset when comhandler reports
                // success.
                if (this.comhandler.SetOffline())
                {
                    this.model.OwnName = System.Environment.UserName;
                    this.ComStateChanged(this.comhandler.ActComMode.ToString(), System.Environment.UserName);
                    // Removing a handler that is not attached has no effect, so this also runs
                    // after client mode.
                    this.model.ClientsChanged -= this.model_ClientsChanged;
                    App.AppLogInterface.AddInformationEntry("comhandler SetOffline erfolgreich.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers continue with whatever mode
                // comhandler then has.
                App.AppLogInterface.AddExceptionEntry(ex);
            }
        }

        /// <summary>
        /// neues model vom Service empfangen
        /// </summary>
        private void callbackhandler_OnServiceModelChanged(object sender, Welvaza.MiroZa.Database.FsBaseObject fsbo)
        {
            // The previous override is kept and restored, so an outer wait cursor is not cleared.
            Cursor tempcursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            this.UpdateViews(fsbo);
            Mouse.OverrideCursor = tempcursor;
        }

        /// <summary>
        /// Comhandler-Command, New
        /// </summary>
        private void HandleNewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // false means the user cancelled; the current project stays open.
            if (!this.model.CheckSave())
                return;
            // The old project is closed before the new empty model replaces it.
            this.model.CloseFile();
            this.model = new EinsatzService();
            this.mmi = this.model;
            this.SetViews(false);

            this.model.ProjectChanged += this.model_ProjectChanged;
            this.model.MessagesChanged += this.model_MessagesChanged;
        }

        /// <summary>
        /// CanExecute-Abfrage für Befehl New
        /// </summary>
        private void HandleNewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only offline, so a published or connected project is not replaced.
            e.CanExecute = (this.comhandler.ActComMode == WcfComMode.Offline);
        }

        /// <summary>
        /// Comhandler-Command, Save
        /// </summary>
        private void HandleSaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.model.SaveFile();
        }

        /// <summary>
        /// CanExecute-Abfrage für Befehl Save
        /// </summary>
        private void HandleSaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only for unsaved changes, and never in client mode, where model is the
            // placeholder.
            e.CanExecute = (this.model.Changed && (this.comhandler.ActComMode != WcfComMode.Client));
        }

        /// <summary>
        /// Comhandler-Command, SaveAs
        /// </summary>
        private void HandleSaveAsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // null makes SaveAsFile run without a given target.
            this.model.SaveAsFile(null);
        }

        /// <summary>
        /// CanExecute-Abfrage für Befehl SaveAs
        /// </summary>
        private void HandleSaveAsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled in client mode, where model is only the placeholder.
            e.CanExecute = (this.comhandler.ActComMode != WcfComMode.Client);
        }

        /// <summary>
        /// Comhandler-Command, Open
        /// </summary>
        private void HandleOpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!this.model.CheckSave())
                return;
            this.model.CloseFile();
            // If loading returns null, the fields and views keep the previous project.
            EinsatzService newmodel = new EinsatzService().LoadFile(null, null);
            if (newmodel != null)
            {
                this.model = newmodel;
                this.mmi = this.model;
                this.SetViews(false);

                this.model.ProjectChanged += this.model_ProjectChanged;
                this.model.MessagesChanged += this.model_MessagesChanged;
            }
        }

        /// <summary>
        /// CanExecute-Abfrage für Befehl Open
        /// </summary>
        private void HandleOpenCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same rule as New: only offline.
            e.CanExecute = (this.comhandler.ActComMode == WcfComMode.Offline);
        }

        /// <summary>
        /// Comhandler-Command, Close
        /// </summary>
        private void HandleCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// CanExecute-Abfrage für Befehl Close
        /// </summary>
        private void HandleCloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Close and Help can always run.
            e.CanExecute = true;
        }

        /// <summary>
        /// Comhandler-Command, Help
        /// </summary>
        private void HandleHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the help start page.
            PublicFunctions.OpenHelp("index");
        }

        /// <summary>
        /// CanExecute-Abfrage für Befehl Help
        /// </summary>
        private void HandleHelpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// AutoSave-Command
        /// </summary>
        private void HandleAutoSaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Timer state is read back from the model after the command, so it runs only while an
            // auto mode is active.
            this.autoTimer.Enabled = this.model.isAutoEnabled();
        }

        /// <summary>
        /// AutoBackup-Command
        /// </summary>
        private void HandleAutoBackupExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.autoTimer.Enabled = this.model.isAutoEnabled();
        }

        /// <summary>
        /// AutoETB-Command
        /// </summary>
        private void HandleAutoEtbExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// CanExecute-Abfrage für Auto
        /// </summary>
        private void HandleAutoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Client mode is excluded because model there is an empty placeholder.
            e.CanExecute = (this.comhandler.ActComMode == WcfComMode.Offline || this.comhandler.ActComMode == WcfComMode.Service);
        }

        /// <summary>
        /// Bindings mit Commands des Models verknüpfen
        /// </summary>
        private void SetCommandBindings()
        {
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.New, this.HandleNewExecuted, this.HandleNewCanExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, this.HandleSaveExecuted, this.HandleSaveCanExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, this.HandleSaveAsExecuted, this.HandleSaveAsCanExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, this.HandleOpenExecuted, this.HandleOpenCanExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, this.HandleCloseExecuted, this.HandleCloseCanExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, this.HandleHelpExecuted, this.HandleHelpCanExecute));

            // These CanExecute handlers belong to comhandler, so it must exist before this method
            // runs; the constructor creates it first.
            this.CommandBindings.Add(new CommandBinding(ComHandlerCommands.SetClient, this.HandleClientExecuted, this.comhandler.HandleClientCanExecute));
            this.CommandBindings.Add(new CommandBinding(ComHandlerCommands.SetOffline, this.HandleOfflineExecuted, this.comhandler.HandleOfflineCanExecute));
            this.CommandBindings.Add(new CommandBinding(ComHandlerCommands.SetService, this.HandleServiceExecuted, this.comhandler.HandleServiceCanExecute));

            this.CommandBindings.Add(new CommandBinding(MainMenuCommands.SetAutoSaveMode, this.HandleAutoSaveExecuted, this.HandleAutoCanExecute));
            this.CommandBindings.Add(new CommandBinding(MainMenuCommands.SetAutoBackupMode, this.HandleAutoBackupExecuted, this.HandleAutoCanExecute));
            this.CommandBindings.Add(new CommandBinding(MainMenuCommands.SetAutoEtbMode, this.HandleAutoEtbExecuted, this.HandleAutoCanExecute));
        }

        #endregion // Command-Handling

        #region Anzeigeobjekte aktualisieren

        /// <summary>
        /// Alle Anzeigeobjekte mit Daten des Models erstellen
        /// </summary>
        /// <param name="setLibrary"></param>
        private void SetViews(bool setLibrary)
        {
            // Every call builds new view models over the current mmi, replacing the previous ones;
            // needed whenever mmi or model changes.
            ProjectViewModel projectvm = new ProjectViewModel(this.mmi);
            this.ProjectView.ViewModel = projectvm;

            PersonalViewModel personalvm = new PersonalViewModel(this.mmi);
            this.PersonalView.ViewModel = personalvm;

            KoordinationViewModel koordinationvm = new KoordinationViewModel(this.mmi);
            this.KoordinationView.ViewModel = koordinationvm;

            LagekarteViewModel lagekartevm = new LagekarteViewModel(this.mmi);
            this.LagekarteView.ViewModel = lagekartevm;

            EtbViewModel etbvm = new EtbViewModel(this.mmi);
            this.EtbView.ViewModel = etbvm;

            TbbViewModel tbbvm = new TbbViewModel(this.mmi);
            this.TbbView.ViewModel = tbbvm;

            MeldungenViewModel meldungenvm = new MeldungenViewModel(this.mmi);
            this.MeldungenView.ViewModel = meldungenvm;

            ReportsViewModel reportsvm = new ReportsViewModel(this.mmi);
            this.ReportsView.ViewModel = reportsvm;

            LogViewModel logvm = new LogViewModel(this.mmi);
            this.LogView.ViewModel = logvm;

            AuftragViewModel auftragvm = new AuftragViewModel(this.mmi);
            this.AuftragView.ViewModel = auftragvm;

            ReminderViewModel remindervm = new ReminderViewModel(this.mmi);
            this.ReminderView.ViewModel = remindervm;

            UebersViewModel uebersvm = new UebersViewModel(this.mmi);
            this.UebersView.ViewModel = uebersvm;

            // Cleared first so bindings refresh even for the same object; as gives null when mmi
            // is not an EinsatzService, leaving the status bar unbound.
            this.DataContext = null;
            this.DataContext = this.mmi as EinsatzService; // für Statusbar

            // Only set at startup, relative to the current working directory, for example
            // <dir>\ZeichenBib.
            if (setLibrary)
                this.LibraryExplorer.BasePath = System.Environment.CurrentDirectory + "\\ZeichenBib";

            this.UpdateMessages();

            // The overview shows the map image of the map view, so this is copied after both view
            // models exist.
            this.UebersView.ViewModel.LagekarteImg = this.LagekarteView.ViewModel.Map1Image;
            // Re-evaluated for the model now in use.
            this.autoTimer.Enabled = this.model.isAutoEnabled();
        }

        /// <summary>
        /// Anzeigeobjekte nach Änderung des Models anpassen
        /// </summary>
        /// <param name="fsbo"></param>
        private void UpdateViews(Welvaza.MiroZa.Database.FsBaseObject fsbo)
        {
            // Keeps the existing view models and only reloads their data, so bindings stay as
            // SetViews made them.
            this.ProjectView.ViewModel.UpdateViewData();
            this.PersonalView.ViewModel.UpdateViewData();
            this.LagekarteView.ViewModel.UpdateViewData();
            this.EtbView.ViewModel.UpdateViewData();
            this.AuftragView.ViewModel.UpdateViewData();
            this.LogView.ViewModel.UpdateViewData();
            this.UebersView.ViewModel.UpdateViewData();
            this.ReminderView.ViewModel.UpdateViewData();
            this.KoordinationView.ViewModel.UpdateViewData();
            this.TbbView.ViewModel.UpdateViewData();
            this.ReportsView.ViewModel.UpdateViewData();
            this.MeldungenView.ViewModel.UpdateViewData();
            this.UpdateMessages();

            // Copied after the map view model refreshed, so the overview gets the current image.
            this.UebersView.ViewModel.LagekarteImg = this.LagekarteView.ViewModel.Map1Image;
        }

        /// <summary>
        /// save layout
        /// </summary>
        private void SaveDockLayout(string filepath)
        {
            string _defaultpath = string.Empty;
            // An empty path selects the per-user file <StartupPath>\Resources\User\<user
            // name>.txt.
            if (filepath == string.Empty)
            {
                string username = System.Environment.UserName;
                _defaultpath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, @"Resources\User\") + username + ".txt";
            }
            else
                _defaultpath = filepath;
            XmlLayoutSerializer serializer = new XmlLayoutSerializer(this.dockManager);
            // StreamWriter overwrites an existing file; the Resources\User folder must already
            // exist.
            using (StreamWriter stream = new StreamWriter(_defaultpath))
            {
                serializer.Serialize(stream);
            }
        }

        /// <summary>
        /// restore layout
        /// </summary>
        private void RestoreDockLayout(bool reset, string filepath)
        {
            string _defaultpath = string.Empty;
            if (filepath == string.Empty)
            {
                string username = System.Environment.UserName;
                string pathname = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, @"Resources\User\");
                // Reset reads the shared default.txt, otherwise the current user's file written by
                // SaveDockLayout.
                if (reset)
                    _defaultpath = pathname + "default.txt";
                else
                    _defaultpath = pathname + username + ".txt";
            }
            else
                _defaultpath = filepath;
            // A missing file only shows a message; the current layout stays.
            if (System.IO.File.Exists(_defaultpath))
            {
                XmlLayoutSerializer serializer = new XmlLayoutSerializer(this.dockManager);
                serializer.LayoutSerializationCallback += (s, args) =>
                {
                    args.Content = args.Content; //will be fill the view 
                };
                using (StreamReader stream = new StreamReader(_defaultpath))
                {
                    serializer.Deserialize(stream);
                }
            }
            else
                MessageBox.Show("Datei nicht gefunden!", "elrinia", MessageBoxButton.OK, MessageBoxImage.Stop);
        }

        private void UpdateMessages()
        {
            // The newest message, the last in the list, goes to the status bar; without messages
            // an empty string clears it.
            if (!this.mmi.HasMessages())
                MessageStateChanged(String.Empty);
            else
                MessageStateChanged(this.mmi.GetMessages()[this.mmi.GetMessages().Count - 1]);
        }

        /// <summary>
        /// Statusbar bearbeiten
        /// </summary>
        private void ComStateChanged(string State, string Name)
        {
            // A log entry is written only when the mode name differs from the last one shown.
            if (this.actcomstate != State)
            {
                this.model.AddLogEntry("Neuer Verbindungsstatus: " + State);
                this.actcomstate = State;
            }
            this.tBUserName.Text = Name;

            // All lamps are hidden first so exactly one becomes visible below.
            this.imgOffline.Visibility = Visibility.Collapsed;
            this.imgClient.Visibility = Visibility.Collapsed;
            this.imgService.Visibility = Visibility.Collapsed;
            this.imgService_con.Visibility = Visibility.Collapsed;

            if (this.actcomstate == WcfComMode.Offline.ToString())
                this.imgOffline.Visibility = Visibility.Visible;

            else if (this.actcomstate == WcfComMode.Client.ToString())
                this.imgClient.Visibility = Visibility.Visible;

            else if (this.actcomstate == WcfComMode.Service.ToString())
            {
                // In service mode the lamp shows whether clients are connected, for example
                // "Service" with one client shows imgService_con.
                if (this.model.HasClients)
                    this.imgService_con.Visibility = Visibility.Visible;
                else
                    this.imgService.Visibility = Visibility.Visible;
            }

            App.AppLogInterface.AddInformationEntry("Neuer Com-Status: " + State);
        }

        /// <summary>
        /// Event wird ausgelöst wenn im model sich etwas an den Clients geändert hat
        /// </summary>
        private void model_ClientsChanged(object sender, EventArgs e)
        {
            this.ComStateChanged(this.comhandler.ActComMode.ToString(), this.model.OwnName);
        }

        /// <summary>
        /// Statusbar bearbeiten
        /// </summary>
        private void MessageStateChanged(string message)
        {
            // The message must have the form "text;priority;type" with at least three fields, or
            // teile[2] throws. Example: "Brand;1;ETB" shows "Brand", a red gradient border and the
            // ETB icon.
            if (message != String.Empty && message.Contains(";"))
            {
                string[] teile = message.Split(';');
                this.tBMessage.Text = teile[0];
                // Third field is the message type; "ETB" and "Meldung" each show their icon, any
                // other value shows none.
                switch (teile[2])
                {
                    case "ETB":
                        this.imgMeldung.Visibility = Visibility.Collapsed;
                        this.imgEtb.Visibility = Visibility.Visible;
                        break;
                    case "Meldung":
                        this.imgMeldung.Visibility = Visibility.Visible;
                        this.imgEtb.Visibility = Visibility.Collapsed;
                        break;
                    default:
                        this.imgMeldung.Visibility = Visibility.Collapsed;
                        this.imgEtb.Visibility = Visibility.Collapsed;
                        break;
                }
                // Gradient runs top to bottom from a quarter of the height down, fading to
                // transparent.
                Point start = new Point(0.5, 0.25);
                Point end = new Point(0.5, 1);
                // Second field is the priority: "0" maroon, "1" red, "2" orange red, "3" dark
                // orange, anything else no border.
                switch (teile[1])
                {
                    case "0":
                        PrioBorder.BorderBrush = new LinearGradientBrush(Colors.Maroon, Colors.Transparent, start, end);
                        break;
                    case "1":
                        PrioBorder.BorderBrush = new LinearGradientBrush(Colors.Red, Colors.Transparent, start, end);
                        break;
                    case "2":
                        PrioBorder.BorderBrush = new LinearGradientBrush(Colors.OrangeRed, Colors.Transparent, start, end);
                        break;
                    case "3":
                        PrioBorder.BorderBrush = new LinearGradientBrush(Colors.DarkOrange, Colors.Transparent, start, end);
                        break;
                    default:
                        PrioBorder.BorderBrush = Brushes.Transparent;
                        break;
                }
            }
            else
            {
                // Text without a semicolon, or an empty string, is shown as is, with no icon and
                // no priority border.
                this.tBMessage.Text = message;
                this.imgMeldung.Visibility = Visibility.Collapsed;
                this.imgEtb.Visibility = Visibility.Collapsed;
                PrioBorder.BorderBrush = Brushes.Transparent;
            }
        }

        private void model_MessagesChanged(object sender, MessagesChangedEventArgs e)
        {
            // Each new message from the model goes straight to the status bar.
            this.MessageStateChanged(e.Message);
        }

        #endregion //Anzeigeobjekte aktualisieren
    }
}
