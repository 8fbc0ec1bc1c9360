/*
 * Switches the application between being offline, hosting a WCF service and being a duplex client
 * of one, holding either a ServiceHost or a channel factory. SetService and SetClient start only
 * from Offline and show LogonDialog for credentials. Each builds a NetTcpBinding with maximum size
 * quotas and changes the mode only after the host or channel has opened, so a failure leaves the
 * handler Offline. SetOffline tears down whichever object exists. IsOpened, Status and the
 * CanExecute handlers combine the mode with the live communication state.
 */
#region

using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using Welvaza.MiroZa.Interfaces;
using Welvaza.MiroZa.Model;
using Welvaza.WCF.Helper;
using Welvaza.WCF.UI;

#endregion

namespace Welvaza.WCF
{
    /// <summary>
    ///     Bereitstellung eines Textry für offline, client oder service in einem wcf-commonhandler
    /// </summary>
    public class WcfComHandler
    {
        /// <summary>
        /// Changed only by SetOffline, SetClient and SetService, never by channel events.
        /// </summary>
        private WcfComMode actComMode;
        private ServiceHost servicehost;
        private DuplexChannelFactory<IEinsatzService> cf;

        public WcfComHandler()
        {
            actComMode = WcfComMode.Offline;
        }

        public WcfComMode ActComMode
        {
            get
            {
                return actComMode;
            }
        }

        /// <summary>
        ///     True, wenn Service oder Client gestartet ist
        /// </summary>
        public bool IsOpened
        {
            get
            {
                // The mode alone is not enough: a client whose factory has faulted still has mode
                // Client but reports false here.
                if (ActComMode == WcfComMode.Client && cf != null && cf.State == CommunicationState.Opened)
                {
                    return true;
                }
                if (ActComMode == WcfComMode.Service && servicehost != null && servicehost.State == CommunicationState.Opened)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        ///     liefert eine Beschreibung des Clienten-Status
        /// </summary>
        public string Status
        {
            get
            {
                // Returns the CommunicationState name of the active object, such as "Opened" or
                // "Faulted", and the German fallback when offline.
                if (ActComMode == WcfComMode.Client && cf != null)
                {
                    return cf.State.ToString();
                }
                if (ActComMode == WcfComMode.Service && servicehost != null)
                {
                    return servicehost.State.ToString();
                }
                return "undefiniert";
            }
        }

        public void HandleClientCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ActComMode == WcfComMode.Offline);
        }

        /// <summary>
        /// Enabled in either connected mode, even when the host or channel is no longer open.
        /// </summary>
        public void HandleOfflineCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ActComMode == WcfComMode.Service || ActComMode == WcfComMode.Client);
        }

        public void HandleServiceCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ActComMode == WcfComMode.Offline);
        }

        /// <summary>
        /// Returns false without side effects when already offline; otherwise releases both
        /// objects, always ends in Offline and returns true.
        /// </summary>
        public bool SetOffline()
        {
            if (actComMode != WcfComMode.Offline)
            {
                if (servicehost != null && servicehost.State != CommunicationState.Closed)
                {
                    // Close throws on a faulted host, so that one is aborted.
                    if (servicehost.State == CommunicationState.Faulted)
                        servicehost.Abort();
                    else
                        servicehost.Close();
                    servicehost = null;
                }
                // The factory is aborted rather than closed, which drops the connection at once
                // without the close handshake and does not throw on a faulted factory.
                if (cf != null && cf.State != CommunicationState.Closed)
                {
                    cf.Abort();
                    cf = null;
                }

                actComMode = WcfComMode.Offline;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the opened channel as object, or null when not offline, when the dialog is
        /// cancelled or when connecting fails; the caller casts it to IEinsatzService. password
        /// receives the entered value as soon as OK is pressed, even if connecting then fails.
        /// </summary>
        public object SetClient(string servUri, string servAdress, EinsatzServiceCallback callback, out string password)
        {
            password = string.Empty;
            if (actComMode == WcfComMode.Offline)
            {

                LogonDialog ld = new LogonDialog("192.168.178.", "");
                ld.ShowDialog();
                // Only an explicit OK continues; Cancel or closing the window ends in null.
                if (ld.DialogResult.HasValue)
                {
                    if (ld.DialogResult.Value == true)
                    {
                        try
                        {
                            password = ld.pBPassw.Password;
                            string surihost = servUri.Replace("localhost", ld.Host) + "/" + ld.tBName.Text;

                            callback.SetName(ld.tBUserName.Text);
                            EndpointAddress endpoint = new EndpointAddress(surihost);

                            var binding = new NetTcpBinding();
                            binding.MaxBufferPoolSize = Int32.MaxValue;
                            binding.MaxBufferSize = Int32.MaxValue;
                            binding.MaxReceivedMessageSize = Int32.MaxValue;
                            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                            // Security is switched off when the box is unticked; client and
                            // service each apply this rule from their own dialog, so both must
                            // make the same choice to connect.
                            if (ld.cbSaveCon.IsChecked==false)
                            {
                                binding.Security.Mode = SecurityMode.None;
                            }


                            // The callback instance receives the messages the service sends back
                            // over the duplex channel.
                            cf = new DuplexChannelFactory<IEinsatzService>(callback, binding, endpoint);
                            // Opening the channel connects to the service; an unreachable host or
                            // rejected credentials throw here and end in the catch.
                            var conn = cf.CreateChannel();
                            ((ICommunicationObject)conn).Open();
                            // Subscribed only after a successful open, so faults while connecting
                            // are reported by the catch instead.
                            cf.Faulted += Cf_Faulted;

                            actComMode = WcfComMode.Client;

                            return conn;
                        }
                        catch (System.Exception ex)
                        {
                            // The exception message is appended to the fixed text so the user sees
                            // the cause.
                            MessageBox.Show(WCFStrings.setClientFailedMessage + "(" + ex.Message + ")", WCFStrings.ComHandlerDisplayName, MessageBoxButton.OK, MessageBoxImage.Hand);
                            if (cf != null)
                            {
                                cf.Abort();
                            }
                            actComMode = WcfComMode.Offline;

                            return null;
                        }
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only informs the user; mode and factory are left unchanged, so IsOpened turns false
        /// while ActComMode still reports Client until SetOffline is called.
        /// </summary>
        void Cf_Faulted(object sender, EventArgs e)
        {
            MessageBox.Show("channelfactory faulted", "elrinia", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Hosts servInstance under servUri and returns true on success. Returns false when not
        /// offline, when the dialog is cancelled, or when any step throws, in which case the host
        /// is aborted.
        /// </summary>
        public bool SetService(object servInstance, System.Type servContract, string servUri, string servAdress)
        {
            if (actComMode == WcfComMode.Offline)
            {

                LogonDialog ld = new LogonDialog("192.168.178.", "");
                // Hiding the name and host panels leaves only user name, password and the security
                // box, since the service listens at its own servUri.
                ld.sPEinsatzName.Visibility = Visibility.Collapsed;
                ld.sPHost.Visibility = Visibility.Collapsed;
                ld.ShowDialog();
                if (ld.DialogResult.HasValue)
                {
                    if (ld.DialogResult.Value == true)
                    {
                        Uri baseAddress;
                        try
                        {
                            baseAddress = new Uri(servUri);
                            servicehost = new ServiceHost(servInstance, baseAddress);

                            // The instance must be an EinsatzService; any other type throws here
                            // and is handled as a failed start.
                            EinsatzService service = (EinsatzService)servInstance;
                            service.OwnName = ld.tBUserName.Text;
                            service.PassWord = ld.pBPassw.Password;

                            // A ServiceHost built around an existing instance opens only when
                            // InstanceContextMode is Single, so the behavior is forced to Single;
                            // the exact type comparison skips subclasses of
                            // ServiceBehaviorAttribute.
                            foreach (var item in servicehost.Description.Behaviors)
                            {
                                if (item.GetType() == typeof(ServiceBehaviorAttribute))
                                {
                                    ServiceBehaviorAttribute behavior = (ServiceBehaviorAttribute)item;
                                    behavior.InstanceContextMode = InstanceContextMode.Single;
                                    behavior.IncludeExceptionDetailInFaults = true;

                                }
                            }


                            servAdress = servUri + "/" + servAdress;

                            var binding = new NetTcpBinding();
                            binding.MaxBufferPoolSize = Int32.MaxValue;
                            binding.MaxBufferSize = Int32.MaxValue;
                            binding.MaxReceivedMessageSize = Int32.MaxValue;
                            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                            if (ld.cbSaveCon.IsChecked == false)
                            {
                                binding.Security.Mode = SecurityMode.None;
                            }

                            // The endpoint must be added before Open, and the mode changes only
                            // after Open has succeeded.
                            servicehost.AddServiceEndpoint(servContract, binding, servAdress);
                            servicehost.Open();
                            actComMode = WcfComMode.Service;
                        }
                        catch (System.Exception)
                        {
                            MessageBox.Show(WCFStrings.setServiceFailedMessage, WCFStrings.ComHandlerDisplayName, MessageBoxButton.OK, MessageBoxImage.Hand);
                            if (servicehost != null)
                            {
                                servicehost.Abort();
                            }
                            actComMode = WcfComMode.Offline;
                            return false;
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
