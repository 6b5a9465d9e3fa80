/*
 * Exposes the static PluginContext services through an injectable interface. Each virtual property
 * reads PluginContext again on every access and can be overridden.
 */
using Brarovo.Front.Api.RendaVik.Interfaces;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    internal class PluginContextWrapper : IPluginContextWrapper
    {
        public virtual ILog Log => PluginContext.Log;
        public virtual IOperationService Operation => PluginContext.Operations;
        public virtual IPluginIntegrationService Integration => PluginContext.Integration;
        public virtual INotificationService Notification => PluginContext.Notifications;
    }
}
