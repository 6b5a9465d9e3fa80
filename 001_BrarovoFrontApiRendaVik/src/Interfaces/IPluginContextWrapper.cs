/*
 * Exposes the log, operation, integration and notification services together as one object.
 */
namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    internal interface IPluginContextWrapper
    {
        ILog Log { get; }
        IOperationService Operation { get; }
        IPluginIntegrationService Integration { get; }
        INotificationService Notification { get; }
    }
}
