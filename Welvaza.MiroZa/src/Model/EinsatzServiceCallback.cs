/*
 * Receives service callbacks and re-raises each changed object as OnServiceModelChanged on the WPF
 * application's dispatcher thread, beside a plain name getter and setter.
 */
using System.ServiceModel;
using System.Threading;
using System.Windows.Threading;
using System.Windows;
using mod = Welvaza.MiroZa;
namespace Welvaza.MiroZa.Model
{
    /// <summary>
    /// With no synchronization context, callbacks arrive on a service thread, so ModelChanged hops
    /// to the UI dispatcher itself.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant, UseSynchronizationContext = false)]
    public class EinsatzServiceCallback : Welvaza.MiroZa.Interfaces.IEinsatzServiceCallback
    {
        private string name = string.Empty;
        public event mod.Model.ServiceModelChangedHandler OnServiceModelChanged;

        public void ModelChanged(mod.Database.FsBaseObject fsbo)
        {
            DispatcherSynchronizationContext syncContext = new DispatcherSynchronizationContext(Application.Current.Dispatcher);
            SendOrPostCallback eventRaiser = (state) =>
            {
                OnServiceModelChanged?.Invoke(this, state as mod.Database.FsBaseObject);
            };
            // Post queues the raise asynchronously, so ModelChanged returns before handlers run;
            // fsbo travels as the callback state.
            syncContext.Post(eventRaiser, fsbo);
        }
        public string GetName()
        {
            return name;
        }
        public void SetName(string Name)
        {
            name = Name;
        }
    }
}
