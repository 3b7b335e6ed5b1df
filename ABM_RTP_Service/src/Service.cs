using System;
using System.ServiceProcess;
using RemoteABMTransactionProcessor.Service;

namespace ABM_RTP_Service
{
    /// <summary>
    /// The Windows service: hosts the library's ServiceManager and tells the hosted service when it
    /// stops. Nothing starts before OnStart, since Main builds a Service for every verb.
    /// </summary>
    public class Service : ServiceBase, IHost
    {
        public const string Name = "ABMRTPService";

        private ServiceManager manager;

        public event Action<object, EventArgs> OnStopping;

        public Service()
        {
            ServiceName = Name;
        }

        protected override void OnStart(string[] args)
        {
            manager = new ServiceManager(this);
            manager.Start();
        }

        protected override void OnStop()
        {
            OnStopping?.Invoke(this, EventArgs.Empty);
            if (manager != null)
            {
                manager.Stop();
            }
        }
    }
}
