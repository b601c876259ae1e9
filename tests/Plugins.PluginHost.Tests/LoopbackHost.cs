using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using Shared.Abstract;
using Shared.Models;

namespace Plugins.PluginHost.Tests
{
    /// <summary>
    /// The Ui's end of the channel in process: like a WCF channel it is a transparent proxy that
    /// is an IPluginService and an IClientChannel; it records the events and keeps the callback.
    /// </summary>
    internal sealed class LoopbackHost : RealProxy, IRemotingTypeInfo
    {
        public LoopbackHost()
            : base(typeof(IPluginService))
        {
        }

        public List<PluginEventContext> Events { get; } = new List<PluginEventContext>();

        public IPluginManagerCallback Callback { get; private set; }

        public bool Closed { get; private set; }

        public bool Aborted { get; private set; }

        /// <summary>
        /// Once set, every call fails as a call to a vanished pipe does.
        /// </summary>
        public bool Gone { get; set; }

        public string TypeName { get; set; }

        public IPluginService Connect(IPluginManagerCallback callback, string endpoint)
        {
            Callback = callback;
            return (IPluginService)GetTransparentProxy();
        }

        public bool CanCastTo(Type fromType, object o) => fromType == typeof(IPluginService) || fromType.IsAssignableFrom(typeof(IClientChannel));

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            // Abort never fails, as on a real channel.
            if (call.MethodName == nameof(IClientChannel.Abort))
                Aborted = true;
            else if (Gone)
                return new ReturnMessage(new EndpointNotFoundException(), call);

            lock (Events)
            {
                if (call.MethodName == nameof(IPluginService.PluginEventReady))
                    Events.Add((PluginEventContext)call.Args[0]);
                else if (call.MethodName == nameof(IClientChannel.Close))
                    Closed = true;
            }

            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }
}
