/*
 * Declares a WCF duplex contract: plugins send events to the service, and the service calls back
 * to push host info, deactivate or execute.
 */
namespace Shared.Abstract
{
    #region Using Directives

    using System.ServiceModel;

    using Models;

    #endregion

    /// <summary>
    /// The session is required because a duplex callback channel is bound to the client's session.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IPluginManagerCallback), SessionMode = SessionMode.Required)]
    public interface IPluginService
    {
        /// <summary>
        /// One-way: the caller doesn't wait for a reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PluginEventReady(PluginEventContext context);
    }

    public interface IPluginManagerCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateHostInfo(HostInfoContext context);

        [OperationContract(IsOneWay = true)]
        void Deactivate();

        [OperationContract(IsOneWay = true)]
        void Execute(object[] args);
    }
}
