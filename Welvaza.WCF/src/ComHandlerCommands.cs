/*
 * Defines the three WPF routed commands that switch the communication mode. Each command is
 * created once in the static constructor with a Ctrl+Alt gesture (C, O, S) and exposed through a
 * read-only property. Whether a command is enabled is decided by the CanExecute handlers of
 * WcfComHandler.
 */
using System.Windows.Input;

namespace Welvaza.WCF
{
    public static class ComHandlerCommands
    {
        private static RoutedUICommand setClient;
        private static RoutedUICommand setOffline;
        private static RoutedUICommand setService;

        /// <summary>
        /// Runs before the first property access, so the properties never return null and each
        /// gesture is registered once.
        /// </summary>
        static ComHandlerCommands()
        {
            setClient = new RoutedUICommand("Client", "SetClient", typeof(ComHandlerCommands));
            setClient.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt));

            setOffline = new RoutedUICommand("Offline", "SetOffline", typeof(ComHandlerCommands));
            setOffline.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Alt));

            setService = new RoutedUICommand("Service", "SetService", typeof(ComHandlerCommands));
            setService.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Alt));
        }

        public static RoutedUICommand SetClient
        {
            get
            {
                return setClient;
            }
        }

        public static RoutedUICommand SetOffline
        {
            get
            {
                return setOffline;
            }
        }

        public static RoutedUICommand SetService
        {
            get
            {
                return setService;
            }
        }
    }
}
