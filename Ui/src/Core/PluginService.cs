/*
 * Hosts this object as a single WCF service over named pipes and passes each incoming plugin event
 * to a PluginManager. Construction starts the host unless running in the designer. Startup errors
 * are logged, and critical ones are rethrown. If the address is taken, startup retries with the
 * next instance number.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Ui.Constants;
using System.Net;
using System.ComponentModel;
using Shared.Abstract;
using Shared.Core;
using Shared.Models;

namespace Ui.Core
{
    [ServiceBehavior(Name = "PluginManager", InstanceContextMode = InstanceContextMode.Single)]
    public class PluginService : IPluginService
    {
        private PluginManager _manager;
        private ServiceHost _host;
        private string _actualEndpointAddress;

        public string ActualEndpointAddress
        {
            get { return _actualEndpointAddress; }
        }

        public PluginService(PluginManager manager)
        {
            _actualEndpointAddress = string.Empty;
            // Skipped in the designer so that no pipe host is opened there.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
                Initialize(manager);
        }

        private void Initialize(PluginManager manager)
        {
            _manager = manager;

            try
            {
                //create service
                StartServer();
                Logger.LogMessage("service started", Logger.Level.Info, string.Empty);
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                    throw;

                Logger.Log(ex, Logger.Level.Error, string.Empty);
            }
        }

        /// <summary>
        /// Each AddressAlreadyInUseException aborts the host and calls this method again with
        /// instanceNumber + 1, so if instance 0 is busy it tries 1, then 2.
        /// </summary>
        private void StartServer(int instanceNumber = 0)
        {
            string endpointAddress = string.Format(PMConstants.PluginServerAddressTemplate, IPAddress.Loopback.ToString(), PMConstants.PluginServerName, instanceNumber);
            NetNamedPipeBinding pipeBinding = new NetNamedPipeBinding();
            // MaxValue stops idle client channels from timing out on the receive side.
            pipeBinding.ReceiveTimeout = TimeSpan.MaxValue;

            _host = new ServiceHost(this);
            _host.AddServiceEndpoint(typeof(IPluginService), pipeBinding, endpointAddress);

            try
            {
                _host.Open();
                // Set only after Open succeeds, so the property stays empty until a host is open.
                _actualEndpointAddress = endpointAddress;
            }
            catch (AddressAlreadyInUseException)
            {
                _host.Abort();
                _host = null;
                instanceNumber = instanceNumber + 1;
                StartServer(instanceNumber);
                return;
            }
        }

        public void PluginEventReady(PluginEventContext context)
        {
            // Single instance mode means every client reaches this same object and manager.
            _manager.HandlePluginEvent(context);
        }
    }
}
